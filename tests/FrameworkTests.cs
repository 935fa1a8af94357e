using System;
using System.Diagnostics;
using System.IO;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void TwoProcessesSeeTheValuesOfOneSharedMemory()
        {
            string name = "FrameworkTests." + Guid.NewGuid().ToString("N");
            using var memory = new ADXIESharedMemory(name, 256, 4);
            memory[0] = "written by the test";

            string peer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SharedMemoryPeer.exe");
            var start = new ProcessStartInfo("mono", "\"" + peer + "\" " + name)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal("written by the test", output.Trim());
            }

            Assert.Equal(42L, memory[1]);
            Assert.Null(memory[2]);
        }
    }
}
