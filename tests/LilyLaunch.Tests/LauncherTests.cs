/*
 * Runs LilyLaunch.exe under Mono, each test in a fresh temp folder holding a copy of the build
 * output, and checks it by exit codes, a shared stderr.log and on-screen windows. Run starts every
 * process with that folder as working directory. Start wraps a command in sh so its stderr is
 * appended to stderr.log, where the launcher and the copied LilyMain.exe record their calls and
 * arguments. Launch waits for the launcher to end, WaitFor polls the log, and PressOk finds and
 * clicks an OK message box with xdotool. Dispose kills whatever is still running before it deletes
 * the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LilyLaunch.Tests
{
    /// <summary>
    /// Runs the launcher as its start command does, in a new app folder per test, and reads what it
    /// and the stand-ins write on stderr.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// 137 is 128 plus signal 9 (SIGKILL), so the launcher did not exit by itself but was
        /// killed while its splash was up.
        /// </summary>
        private const int Splashed = 137; // the launcher was up until LilyMain ended it
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lily-" + Guid.NewGuid().ToString("N"));

        public LauncherTests()
        {
            Directory.CreateDirectory(folder);
            // Each test gets its own LilyLaunch.exe, LilyMain.exe and log, so a test may delete or
            // overwrite them without touching other tests.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }

        public void Dispose()
        {
            // Launchers are matched by full command line and LilyMain by exact process name, which
            // also catches processes left behind by a failed assertion; exit codes are ignored
            // because pkill fails when nothing matches.
            Exec("pkill", "-KILL -f \"mono LilyLaunch.exe\"");
            Exec("pkill", "-KILL -x LilyMain.exe");
            // An ended LilyMain still counts as running until it is reaped.
            for (var i = 0; i < 100 && Exec("pgrep", "-x LilyMain.exe") == 0; i++)
                Thread.Sleep(100);
            // One test moves the working directory into the folder, so it is moved back before the
            // folder is deleted.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(folder, true);
        }

        private string Log
        {
            get
            {
                var log = Path.Combine(folder, "stderr.log");
                // Stays empty until a started command writes to stderr, so callers can search it
                // at any time.
                return File.Exists(log) ? File.ReadAllText(log) : "";
            }
        }

        private Process Run(string file, string arguments)
        {
            var info = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            };
            // Mono's path mapping, set to all, lets Windows-style paths used by the launcher
            // resolve on Linux.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private int Exec(string file, string arguments)
        {
            var process = Run(file, arguments);
            process.WaitForExit();
            return process.ExitCode;
        }

        private Process Start(string command)
        {
            // exec replaces the shell with the command, so the returned Process's exit code and
            // HasExited belong to the command; 2>> appends, so every process writes its stderr in
            // order into one log.
            return Run("/bin/sh", "-c \"exec " + command + " 2>>stderr.log\"");
        }

        private int Launch(string arguments = "")
        {
            var launcher = Start("mono LilyLaunch.exe " + arguments);
            Assert.True(launcher.WaitForExit(20000));
            return launcher.ExitCode;
        }

        private void WaitFor(string text)
        {
            for (var i = 0; i < 100 && !Log.Contains(text); i++)
                Thread.Sleep(100);
            Assert.Contains(text, Log);
        }

        private void PressOk(Process launcher)
        {
            // timeout caps xdotool's --sync wait at 40 seconds, giving 0 only if a visible window
            // titled exactly OK appeared, and the launcher must still be running while it shows.
            Assert.Equal(0, Exec("timeout", "40 xdotool search --sync --onlyvisible --name ^OK$"));
            Assert.False(launcher.HasExited);
            // Clicks 5 pixels inside the box's corner; dismissing it must end the launcher with
            // exit code 0.
            Exec("xdotool", "search --onlyvisible --name ^OK$ mousemove --window %1 5 5 click 1");
            Assert.True(launcher.WaitForExit(10000));
            Assert.Equal(0, launcher.ExitCode);
        }

        [Fact]
        public void SplashStartRunsLilyMainWhichEndsTheLauncher()
        {
            Assert.Equal(Splashed, Launch());
            Assert.Contains("LilyMain -run\n", Log);
        }

        [Theory]
        [InlineData(true, true, "正在加载预数据...请稍等...")]
        [InlineData(false, true, ".net程序首次启动..系统正在JIT编译..\n仅第一次占用稍许时间..")]
        [InlineData(true, false, "正在建立图像缓存..请稍后..缓存建立一次,下次极速启动.")]
        [InlineData(false, false, "正在建立图像缓存..请稍后..缓存建立一次,下次极速启动.")]
        public void SplashMessageFollowsSettingAndIconCache(bool setting, bool iconCache, string message)
        {
            // Rows: both files give the pre-data message, only the cache gives the JIT message,
            // and without iconCache.res the cache-building message shows whatever setting.json
            // holds.
            if (setting)
                File.WriteAllText(Path.Combine(folder, "setting.json"), "{}");
            if (iconCache)
                File.WriteAllText(Path.Combine(folder, "iconCache.res"), "");
            // MainForm's relative file checks then resolve inside the test folder.
            Environment.CurrentDirectory = folder;
            using (var form = new MainForm())
            {
                // OnLoad is protected, so it is reached through reflection on Form; being virtual,
                // the call runs MainForm's override.
                typeof(Form).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { EventArgs.Empty });
                Assert.Equal(message, form.Controls[0].Text);
            }
        }

        [Theory]
        [InlineData("{\"general\":{\"HideLoadDataView\":true}}", 0)]
        [InlineData("{\"general\":{\"HideLoadDataView\":false}}", Splashed)]
        [InlineData("{\"general\":", Splashed)]
        [InlineData("{}", Splashed)]
        public void QuickStartOnlyWhenSettingHidesTheSplash(string setting, int exitCode)
        {
            // Only a setting that hides the splash lets the launcher exit by itself with 0; false,
            // cut-off JSON and a missing general section all fall back to the splash.
            File.WriteAllText(Path.Combine(folder, "setting.json"), setting);
            Assert.Equal(exitCode, Launch());
            // LilyMain may write to the log after the launcher has already exited, so the log is
            // polled.
            WaitFor("LilyMain -run\n");
        }

        [Fact]
        public void NoMainProgramShowsMessageAndExits()
        {
            File.Delete(Path.Combine(folder, "LilyMain.exe"));
            PressOk(Start("mono LilyLaunch.exe"));
            Assert.DoesNotContain("LilyMain", Log);
        }

        [Fact]
        public void StartTimeoutShowsMessageAndExits()
        {
            // LilyMain becomes a script that only logs its arguments, so nothing ends the
            // launcher; it must still be up after 25 seconds and then show its timeout message.
            File.WriteAllText(Path.Combine(folder, "LilyMain.exe"), "#!/bin/sh\necho LilyMain \"$@\" >&2\n");
            var launcher = Start("mono LilyLaunch.exe");
            WaitFor("LilyMain -run\n");
            Assert.False(launcher.WaitForExit(25000));
            PressOk(launcher);
        }

        [Fact]
        public void RunningInstanceIsBroughtToTheFront()
        {
            // Started without arguments, LilyMain logs a bare name and keeps running as the
            // instance the launcher should find.
            Start("./LilyMain.exe");
            WaitFor("LilyMain\n");
            Assert.Equal(0, Launch());
            Assert.Contains("ShowWindowAsync(0, 1)\nSetForegroundWindow(0)\n", Log);
            Assert.DoesNotContain("-run", Log);
        }

        [Fact]
        public void RestartEndsTheRunningInstanceAndStartsAnew()
        {
            var running = Start("./LilyMain.exe");
            WaitFor("LilyMain\n");
            // -restart must end the running LilyMain and then start a new one with -run behind the
            // splash.
            Assert.Equal(Splashed, Launch("-restart"));
            Assert.True(running.HasExited);
            Assert.Contains("LilyMain -run\n", Log);
        }

        [Fact]
        public void FixRunsLilyMainAsAdministrator()
        {
            Assert.Equal(0, Launch("-fix"));
            // The logged arguments show the runas verb, -fix passed on, and the app folder as
            // working directory.
            Assert.Contains("ShellExecute(0, runas, LilyMain.exe, -fix, " + folder + ", 1)\n", Log);
            WaitFor("LilyMain -fix\n");
            Assert.DoesNotContain("-run", Log);
        }

        [Theory]
        [InlineData("", "Wow64DisableWow64FsRedirection Wow64RevertWow64FsRedirection")]
        [InlineData("-fix", "Wow64DisableWow64FsRedirection ShellExecute Wow64RevertWow64FsRedirection")]
        public void RedirectionIsOffAroundChecksAndStarts(string arguments, string calls)
        {
            Launch(arguments);
            // Keeps the name before '(' of each Wow64 or ShellExecute log line, e.g.
            // "ShellExecute(0, runas, ...)" becomes ShellExecute, so that the order of the calls
            // can be compared.
            var names = Log.Split('\n').Where(line => line.StartsWith("Wow64") || line.StartsWith("ShellExecute"))
                .Select(line => line.Substring(0, line.IndexOf('(')));
            Assert.Equal(calls, string.Join(" ", names));
        }
    }
}
