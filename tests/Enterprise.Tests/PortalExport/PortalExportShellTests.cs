using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.PortalExport
{
    public class PortalExportShellTests
    {
        /// <summary>
        /// Runs the program as built in its part folder under Mono in a virtual X display, to its
        /// end; returns what it logged (its log goes to the trace listeners, which Mono writes to
        /// the file MONO_TRACE_LISTENER names).
        /// </summary>
        internal static string RunShell(string arguments)
        {
            string dir = Path.GetDirectoryName(typeof(PortalExportShellTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            string exe = Path.Combine(dir, "019_FenveTorPortalExportShell", "bin", "Debug", "FenveTor.PortalExportShell.exe");
            string log = Path.GetTempFileName();
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_TRACE_LISTENER"] = log;
            using (Process shell = Process.Start(start))
            {
                shell.StandardOutput.ReadToEnd();
                Assert.True(shell.WaitForExit(60000));
            }
            string output = File.ReadAllText(log);
            File.Delete(log);
            return output;
        }

        /// <summary>
        /// With fewer than the 9 arguments the window opens, validation fails, the failure is
        /// logged and the window closes, so the process ends without contacting the service.
        /// </summary>
        [Fact]
        public void TooFewArgumentsTakeTheErrorPath()
        {
            string output = RunShell("127.0.0.1:8686 \"Profile A\"");
            Assert.Contains("ValidateArguments failed", output);
            Assert.DoesNotContain("SendToPortal", output);
        }
    }
}
