/*
 * Declares the Win32 calls the launcher uses to show and focus a window, shell-execute a program,
 * and switch WOW64 file system redirection. Redirection is changed only through
 * SetEnableWow64FSRedirection, which keeps the current state and the saved value in static fields
 * so that each disable can later be matched by a revert.
 */
using System;
using System.Runtime.InteropServices;

namespace LilyLaunch
{
    public static class WinAPI
    {
        /// <summary>
        /// Values mirror the Win32 SW_ constants, and aliases share numbers, such as SW_SHOWNORMAL
        /// and SW_NORMAL both being 1.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }

        //开启/关闭 64位系统下文件系统转向(true/false)
        private static IntPtr wow64Value = IntPtr.Zero;
        /// <summary>
        /// True while redirection is on as far as this class tracks it; wow64Value holds what the
        /// disable call returned, for the revert call to use.
        /// </summary>
        private static bool wow64FsRedirectionStatus = true;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow); //显示，设置窗口状态

        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd); //放到前端

        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters,
            string lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// Does nothing on a 32-bit OS, and a repeated call with the same argument is a no-op
        /// because of the state check.
        /// </summary>
        public static void SetEnableWow64FSRedirection(bool enable)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                if (enable)
                {
                    if (!wow64FsRedirectionStatus)
                    {
                        // A failed revert leaves the state false, so a later enable tries again.
                        wow64FsRedirectionStatus = Wow64RevertWow64FsRedirection(wow64Value);
                    }
                }
                else if (wow64FsRedirectionStatus)
                {
                    if (Wow64DisableWow64FsRedirection(ref wow64Value))
                    {
                        wow64FsRedirectionStatus = false;
                    }
                }
            }
        }
    }
}
