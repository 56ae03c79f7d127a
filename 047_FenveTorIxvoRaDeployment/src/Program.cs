/*
 * Starts the program named by its first argument, passes on the remaining arguments after
 * expanding the $(platform) and $(quote) macros, and returns that program's exit code. Any
 * exception is traced and returned as exit code 13.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace FenveTor.IxvoRa.Deployment;

static class Program
{
    private const int ERROR_INVALID_DATA = 13;

    private const string MACRO_PLATFORM = "platform";
    private const string MACRO_QUOTE = "quote";

    [STAThread]
    static int Main()
    {
        try
        {
            var cla = Environment.GetCommandLineArgs();
            Trace.WriteLine($"Run Input: {string.Join(" ", cla)}");

            // 1st argument is program.
            // if only 1 argument describes, then there is no program to run
            if (cla.Length < 2)
            {
                return 0;
            }

            // Index 0 is this launcher itself, so the target program is at index 1 and its
            // arguments start at index 2.
            var processFullPath = cla[1];
            var platformValue = GetPlatformValue();
            var args = new StringBuilder();
            for (var i = 2; i < cla.Length; i++)
            {
                var argument = cla[i];
                // replace platform in arguments
                if (Regex.IsMatch(argument, $@"\$\({MACRO_PLATFORM}\)", RegexOptions.IgnoreCase))
                {
                    argument = Regex.Replace(argument,
                        $@"\$\({MACRO_PLATFORM}\)",
                        platformValue,
                        RegexOptions.IgnoreCase);
                }

                // replace quotes in arguments
                if (argument.IndexOf($"$({MACRO_QUOTE})", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    argument = Regex.Replace(argument,
                        $@"\$\({MACRO_QUOTE}\)",
                        @"""",
                        RegexOptions.IgnoreCase);
                }
                // surround the argument in quotes in case it has spaces.
                else if (argument.Contains(" "))
                {
                    // This runs only when no $(quote) was found, so an argument that brings its
                    // own quotes is not wrapped again; for example, a b becomes "a b".
                    argument = $@"""{argument}""";
                }

                // Every argument, including the last one, is followed by a space.
                args.Append($@"{argument} ");
            }

            Trace.WriteLine($"Run Output: {processFullPath} {args}");
            var process = Process.Start(processFullPath, args.ToString());
            // Waits for the child to exit so that its exit code can be returned as this process's
            // result.
            process.WaitForExit();
            
            return process.ExitCode;
        }
        catch (Exception ex)
        {
            Trace.WriteLine($"ERROR: {ex}");
            return ERROR_INVALID_DATA;
        }
    }

    private static string GetPlatformValue()
    {
        var arch =
            Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")
            ?? "x86";
        var arch6432 =
            Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")
            ?? "x86";
        // A 32-bit process on 64-bit Windows reports x86 plus AMD64 in PROCESSOR_ARCHITEW6432, so
        // either variable gives x64; other values such as ARM64 pass through unchanged.
        if (arch == "AMD64" || arch6432 == "AMD64")
        {
            return "x64";
        }

        return arch;
    }
}
