/*
 * Maps setting.json; general.HideLoadDataView decides whether startup skips the loading form.
 */
namespace LilyLaunch
{
    public class SettingJson
    {
        public General general { get; set; }
    }

    public class General
    {
        public bool HideLoadDataView { get; set; }
    }
}
