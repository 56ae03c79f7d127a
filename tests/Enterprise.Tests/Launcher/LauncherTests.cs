/*
 * Starts the launcher under mono as a child process and captures its standard output. It checks
 * macro expansion, argument quoting and exit codes. PROCESSOR_ARCHITECTURE is set or removed for
 * each run to control which platform the launcher reports.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.Launcher
{
    public class LauncherTests
    {
        // Runs the launcher as the program it is, so its own Main reads the command line.
        static int Run(string args, out string output, string arch = null)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "FenveTor.IxvoRa.Deployment.Launcher.exe");
            var psi = new ProcessStartInfo("mono", $"\"{exe}\" {args}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Removing this variable leaves PROCESSOR_ARCHITECTURE, or its absence, as the only
            // platform input.
            psi.EnvironmentVariables.Remove("PROCESSOR_ARCHITEW6432");
            if (arch != null) psi.EnvironmentVariables["PROCESSOR_ARCHITECTURE"] = arch;
            else psi.EnvironmentVariables.Remove("PROCESSOR_ARCHITECTURE");
            using (var p = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // output pipe.
                output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void FillsMacrosAndQuotesArgumentsWithSpaces()
        {
            // With AMD64 the platform macro gives x64. Arguments containing spaces reach echo as
            // single arguments, so their double spaces survive. Without the variable the result is
            // x86, and the macro name matches in any case.
            Assert.Equal(0, Run("/bin/echo '$(platform)' '$(quote)a  b$(quote)' 'c  d'", out var output, "AMD64"));
            Assert.Equal("x64 a  b c  d", output);
            Run("/bin/echo '$(PLATFORM)'", out output);
            Assert.Equal("x86", output);
        }

        [Fact]
        public void ReturnsTheProgramsExitCodeZeroWithoutProgramAnd13OnError()
        {
            Assert.Equal(0, Run("", out _));
            Assert.Equal(1, Run("/bin/false", out _));
            // A program that cannot be started gives 13, unlike a program's own failure code of 1.
            Assert.Equal(13, Run("/no/such/program", out _));
        }
    }
}
