/*
 * Shows a small always-on-top loading window while it launches LilyMain.exe from the current
 * directory. On load it picks a status message based on whether setting.json and iconCache.res
 * exist, starts the main program with -run, and arms a 30-second timer. If that timer ever fires,
 * the launch is treated as timed out and the launcher exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace LilyLaunch
{
    public partial class MainForm : DSkin.Forms.DSkinForm
    {
        public MainForm()
        {
            InitializeComponent();

            this.Icon = LilyResources.Icon;
        }

        private void LoadForm_Load(object sender, EventArgs e)
        {
            WinAPI.SetEnableWow64FSRedirection(false);
            // A missing executable is reported and the launcher exits without starting anything,
            // though redirection is still restored at the end of this handler.
            if (File.Exists(Environment.CurrentDirectory + "\\LilyMain.exe"))
            {
                if (File.Exists("setting.json"))
                {
                    dSkinLabel1.Text = "正在加载预数据...请稍等...";
                }
                else
                {
                    dSkinLabel1.Text = ".net程序首次启动..系统正在JIT编译.." + Environment.NewLine +
                                       "仅第一次占用稍许时间..";
                }

                // Checked after setting.json, so a missing cache replaces whichever message was
                // set above.
                if (!File.Exists("iconCache.res"))
                {
                    dSkinLabel1.Text = "正在建立图像缓存..请稍后..缓存建立一次,下次极速启动.";
                }

                Process.Start(new ProcessStartInfo()
                {
                    FileName = Environment.CurrentDirectory + "\\LilyMain.exe",
                    UseShellExecute = true,
                    WorkingDirectory = Environment.CurrentDirectory,
                    Arguments = "-run"
                });
                timer1.Enabled = true;
            }
            else
            {
                MessageBox.Show("未找到Lily主程序LilyMain.exe,请确保主程序存在.");
                Application.Exit();
            }

            WinAPI.SetEnableWow64FSRedirection(true);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            this.TopMost = false;
            MessageBox.Show("主程序启动超时，请确保LilyMain.exe未被删除或避免被杀毒软件拦截");
            Application.Exit();
        }
    }
}
