using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TelneVik;
using Xunit;

namespace Tests
{
    /// <summary>
    /// TelneVik's updater run as its own process in each of its modes. Internet Explorer is not
    /// here, so its wait ends at once; a shell script named IEXPLORE.EXE on the path stands for the
    /// browser that the updater starts again, and the program folder is a temporary one.
    /// </summary>
    public class GuncellemeProgramiTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "GuncellemeProgramiTests." + Guid.NewGuid().ToString("N"));
        private readonly string addonFolder;

        public GuncellemeProgramiTests()
        {
            addonFolder = Path.Combine(root, "Program Files (x86)", "Zalvedor Bilgisayar Yazılım", "TelneVik");
            Directory.CreateDirectory(addonFolder);
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            Script(Path.Combine(root, "bin", "IEXPLORE.EXE"), "echo \"$@\" > '" + Path.Combine(root, "browser.txt") + "'");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void TheDllModeSwapsInTheNewAddonAndStartsTheBrowserAgain()
        {
            File.WriteAllText(Path.Combine(addonFolder, "TelneVik.dll"), "old");
            File.WriteAllBytes(Path.Combine(addonFolder, "TelneVikYeni.dll"), new byte[2200001]);

            Assert.Equal(0, Run("tur="));

            Assert.Equal(2200001, new FileInfo(Path.Combine(addonFolder, "TelneVik.dll")).Length);
            Assert.False(File.Exists(Path.Combine(addonFolder, "TelneVikYeni.dll")));
            Assert.Equal("http://portal.example/sorgulamalar.aspx", File.ReadAllText(Path.Combine(root, "browser.txt")).Trim());
        }

        [Fact]
        public void TheExeModeStartsTheAddonsProgram()
        {
            Script(Path.Combine(addonFolder, "TelneVik.exe"), "echo started > '" + Path.Combine(root, "exe.txt") + "'");

            Assert.Equal(0, Run("tur=exe"));

            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(root, "exe.txt")), 5000));
            Assert.False(File.Exists(Path.Combine(root, "browser.txt")));
        }

        [Fact]
        public void TheJavaPatchModeEndsWithoutAJavaRuntime()
        {
            Assert.Equal(0, Run("tur=halkpatch"));
            Assert.False(File.Exists(Path.Combine(root, "browser.txt")));
        }

        [Fact]
        public void WithoutArgumentsTheWindowOpensAndItsUpdateButtonEndsTheProgram()
        {
            Assert.Equal(0, Run(string.Empty, process =>
                XDoTool("search --sync --onlyvisible --name 'Zalvedor Sigorta' mousemove --window %1 141 100 click 1")));
        }

        [Fact]
        public void TheUrlModeSendsThePageToTheToolbarsPipeAndEnds()
        {
            using var module = new IEModule();
            var browser = new TelneVikBrowser();
            FrameworkTests.AttachToBrowser(module, browser);
            FrameworkTests.Deliver(module, 11782, IntPtr.Zero, IntPtr.Zero);
            try
            {
                // The updater is another process: it reads the pipe's name from the registry's file.
                Utilities.GetRegister.Flush();
                Assert.Equal(0, Run("ihsanislem:http://127.0.0.1/kvkk?id=20", process =>
                {
                    // It shows the pipe's name first and waits for its OK.
                    XDoTool("search --sync --onlyvisible --name '^OK$' mousemove --window %1 20 10 click 1");
                    Pump(() => process.HasExited, 20000);
                }));
                Assert.True(Pump(() => browser.Opened.Count > 0, 10000));
                Assert.Equal("http://127.0.0.1/kvkk?id=20 " + 0x800, browser.Opened.Single());
            }
            finally
            {
                module.ToolBars[0].ToolBarObj.Dispose();
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zalvedor Bilgisayar Yazılım", false);
            }
        }

        /// <summary>
        /// Runs the updater with the argument and waits for it to end; while it runs, the action
        /// plays the user. Returns its exit code.
        /// </summary>
        private int Run(string argument, Action<Process> during = null)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GuncellemeProgrami.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + argument) { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["ProgramFiles(x86)"] = Path.Combine(root, "Program Files (x86)");
            start.EnvironmentVariables["PATH"] = Path.Combine(root, "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process process = Process.Start(start))
            {
                during?.Invoke(process);
                if (!process.WaitForExit(30000))
                {
                    process.Kill();
                    throw new TimeoutException("The updater did not end.");
                }
                return process.ExitCode;
            }
        }

        private static void Script(string path, string line)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + line + "\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
        }

        private static void XDoTool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("timeout", "20 xdotool " + arguments) { UseShellExecute = false }))
                xdotool.WaitForExit();
        }

        private static bool Pump(Func<bool> until, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }
    }
}
