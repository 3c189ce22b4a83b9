/*
 * Entry point of the launcher: it handles the -fix and -restart arguments, then either brings an
 * already running LilyMain process to the front or starts it. When no instance runs, the
 * HideLoadDataView flag in setting.json decides between starting LilyMain.exe directly and showing
 * MainForm, which starts it itself. WOW64 file system redirection is turned off around the file
 * checks and launches and turned back on afterwards.
 */
using LilyLaunch.Properties;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LilyLaunch
{
    static class Program
    {
        /// <summary>
        /// Returns the first process whose name matches LilyMain ignoring case, or null when none
        /// does.
        /// </summary>
        private static Process RunningInstance()
        {
            foreach (var process in Process.GetProcesses())
                if (process.ProcessName.Equals("LilyMain", StringComparison.OrdinalIgnoreCase))
                    return process;
            return null;
        }

        private static void HandleRunningInstance(Process instance)
        {
            // When the process has no main window, the handle is zero.
            WinAPI.ShowWindowAsync(instance.MainWindowHandle, (int)WinAPI.ShowCommands.SW_SHOWNORMAL); //显示，可以注释掉
            WinAPI.SetForegroundWindow(instance.MainWindowHandle); //放到前端
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // -fix relaunches LilyMain.exe elevated through the runas verb with the same argument
            // and ends without showing a window; -restart kills every process named exactly
            // LilyMain, case-sensitively unlike RunningInstance, pausing 1.5 seconds after each,
            // then falls through to a normal start.
            if (args.Length != 0)
                if (args[0].Equals("-fix"))
                {
                    WinAPI.SetEnableWow64FSRedirection(false);
                    WinAPI.ShellExecute(IntPtr.Zero, "runas", "LilyMain.exe", "-fix",
                        Environment.CurrentDirectory, WinAPI.ShowCommands.SW_SHOWNORMAL);
                    WinAPI.SetEnableWow64FSRedirection(true);
                    Application.Exit();
                    return;
                }
                else if (args[0].Equals("-restart"))
                {
                    foreach (var process in Process.GetProcesses())
                        if (process.ProcessName.Equals("LilyMain"))
                        {
                            process.Kill();
                            Thread.Sleep(1500);
                        }
                }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any other argument is ignored and reaches this point just like an empty argument
            // list.
            var instance = RunningInstance();
            if (instance == null)
            {
                WinAPI.SetEnableWow64FSRedirection(false);
                if (File.Exists(Environment.CurrentDirectory + "\\setting.json"))
                {
                    // An unreadable file, invalid JSON, or a null result or general section throws
                    // here, and the catch falls back to showing MainForm.
                    try
                    {
                        if (JsonConvert
                            .DeserializeObject<SettingJson>(
                                File.ReadAllText(Environment.CurrentDirectory + "\\setting.json"))
                            .general.HideLoadDataView)
                        {
                            // With the flag set, LilyMain starts directly, so no launcher window
                            // or timeout check runs.
                            Process.Start(new ProcessStartInfo()
                            {
                                FileName = Environment.CurrentDirectory + "\\LilyMain.exe",
                                UseShellExecute = true,
                                WorkingDirectory = Environment.CurrentDirectory,
                                Arguments = "-run"
                            });
                        }
                        else
                        {
                            Application.Run(new MainForm());
                        }
                    }
                    catch
                    {
                        Application.Run(new MainForm());
                    }
                }
                else
                {
                    Application.Run(new MainForm());
                }

                WinAPI.SetEnableWow64FSRedirection(true);
            }
            else
            {
                HandleRunningInstance(instance);
            }
        }
    }
}
