/*
 * Runs the QuadeLor.BrowserConfig program as its own Mono process and checks its console output
 * and exit code for each command. Each test instance gets a fresh HOME folder, so the program
 * starts from an empty registry, and Dispose deletes that folder afterwards. Run sends the given
 * text to standard input, which is how a command that prompts gets its answer.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.QuadeLor
{
    public class BrowserConfigTests : IDisposable
    {
        // Mono keeps HKCU under $HOME/.mono/registry: a HOME of its own keeps the user's key apart.
        readonly string _home = Path.Combine(Path.GetTempPath(), "quadelor-home-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        // Runs the utility as the program it is, through its own Main.
        int Run(string command, out string output, string input = "")
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuadeLor.BrowserConfig.exe");
            var psi = new ProcessStartInfo("mono", $"\"{exe}\" {command}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            psi.EnvironmentVariables["HOME"] = _home;
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(input);
                // Closing input ends what the program can read, so a prompt never waits for more
                // than the text given.
                p.StandardInput.Close();
                // Output is read to the end before WaitForExit, so the child can't block on a full
                // output pipe.
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void StatusThenWebView2ThenClear()
        {
            // On an empty registry, "status" reports defaults and exits 0.
            Assert.Equal(0, Run("status", out var output));
            Assert.Contains("Registry Key: Not found (using defaults)", output);
            Assert.Contains("Selected Browser Type: InternetExplorer", output); // no WebView2 runtime here

            // The runtime is missing, so the utility asks before forcing it.
            Assert.Equal(0, Run("WebView2", out output, "y\n"));
            Assert.Contains("WARNING: WebView2 runtime is NOT currently installed!", output);
            Assert.Contains("ForceBrowserType: EdgeWebView2", output);
            Assert.Contains("Selected Browser Type: EdgeWebView2", output);

            // "clear" removes the forced type, so resolution goes back to auto-detect.
            Assert.Equal(0, Run("clear", out output));
            Assert.Contains("ForceBrowserType: (not set)", output);
            Assert.Contains("Resolved Type: Auto-detect", output);
        }

        [Fact]
        public void DeclinedWebView2PromptWritesNothing()
        {
            // "edge" leads to the same prompt as "WebView2"; answering "n" cancels it and still
            // exits 0.
            Assert.Equal(0, Run("edge", out var output, "n\n"));
            Assert.Contains("Operation cancelled.", output);
            // The key is still absent afterwards, which shows that the declined prompt wrote
            // nothing.
            Run("info", out output);
            Assert.Contains("Registry Key: Not found (using defaults)", output);
        }

        [Fact]
        public void UnknownCommandExitsWith1()
        {
            // An unknown command prints the usage and exits with 1 rather than 0.
            Assert.Equal(1, Run("bogus", out var output));
            Assert.Contains("Unknown command: bogus", output);
            Assert.Contains("Usage:", output);
        }
    }
}
