/*
 * Exposes the embedded application icon and a title string for the launcher's forms.
 */
using System.Drawing;
using LilyLaunch.Properties;

namespace LilyLaunch
{
    class LilyResources
    {
        public static Icon Icon
        {
            get
            {
                return Resources.icon;
            }
        }

        public static string title = "Lily";
    }
}
