/*
 * Reads the first command-line argument, lower-cases it, and routes it to one action that either
 * prints the current browser selection or changes the stored browser preference through
 * BrowserRegistryConfiguration. Every action that changes the preference writes its setting first
 * and then calls ShowStatus, so the status printed comes from a read made after the write. Running
 * with no argument prints help and returns normally. An unknown command, or any exception thrown
 * by an action, ends the process with exit code 1. Only args[0] is read, and any further arguments
 * are ignored.
 */
using System;
using FenveTor.QuadeLor.Browser;

namespace FenveTor.QuadeLor.Utilities
{
    /// <summary>
    /// Command-line utility for configuring browser selection.
    /// Usage: QuadeLor.BrowserConfig.exe [command]
    /// 
    /// Commands:
    ///   status          - Show current configuration
    ///   webview2        - Force WebView2
    ///   ie              - Force Internet Explorer
    ///   auto            - Enable auto-detection (default)
    ///   clear           - Clear configuration
    ///   help            - Show this help
    /// </summary>
    public class BrowserConfigUtility
    {
        /// <summary>
        /// The exit code is 0 when help or an action finishes, and this includes a cancelled
        /// WebView2 prompt. It is 1 only for an unknown command or a caught exception, so scripts
        /// can test the result.
        /// </summary>
        public static void Main(string[] args)
        {
            Console.WriteLine("QuadeLor Browser Configuration Utility");
            Console.WriteLine("=========================================");
            Console.WriteLine();

            if (args.Length == 0)
            {
                ShowHelp();
                return;
            }

            // ToLowerInvariant makes matching case-insensitive without depending on the current
            // culture, so "WebView2" and "WEBVIEW2" both reach the "webview2" case below.
            string command = args[0].ToLowerInvariant();

            // Failures from the registry calls or from the factory are caught below and reported
            // as a single "ERROR:" line with exit code 1, instead of as an unhandled exception.
            try
            {
                switch (command)
                {
                    case "status":
                    case "info":
                        ShowStatus();
                        break;

                    case "auto":
                    case "default":
                        SetAutoDetect();
                        break;

                    case "edge":
                    case "webview2":
                        SetWebView2();
                        break;

                    case "ie":
                    case "internetexplorer":
                        SetInternetExplorer();
                        break;

                    case "disable-webview2":
                        DisableWebView2();
                        break;

                    case "clear":
                        ClearConfiguration();
                        break;

                    case "--help":
                    case "help":
                    case "-?":
                    case "/?":
                    case "?":
                        ShowHelp();
                        break;

                    default:
                        Console.WriteLine($"Unknown command: {command}");
                        Console.WriteLine();
                        ShowHelp();
                        Environment.Exit(1);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                Console.WriteLine($"ERROR: {ex.Message}");
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// The help omits the accepted aliases "info", "default", "edge", "internetexplorer", "-?",
        /// "/?" and "?". Add any new alias here if users should see it.
        /// </summary>
        private static void ShowHelp()
        {
            Console.WriteLine("Usage:");
            Console.WriteLine("  QuadeLor.BrowserConfig.exe <command>");
            Console.WriteLine();
            Console.WriteLine("Commands:");
            Console.WriteLine("  status             Show current configuration and browser selection");
            Console.WriteLine("  auto               Enable auto-detection (default behavior)");
            Console.WriteLine("  webview2           Force use of Edge WebView2");
            Console.WriteLine("  ie                 Force use of Internet Explorer");
            Console.WriteLine("  disable-webview2   Disable WebView2 (compatibility flag)");
            Console.WriteLine("  clear              Clear all configuration");
            Console.WriteLine("  help               Show this help message");
            Console.WriteLine();
            Console.WriteLine("Registry Location:");
            // The path is printed text only and nothing in this class reads it. It must be kept in
            // step by hand with wherever BrowserRegistryConfiguration actually writes.
            Console.WriteLine("  HKEY_CURRENT_USER\\SOFTWARE\\Teldavio\\AutoManager Meridian\\CurrentVersion\\QuadeLor");
            Console.WriteLine();
            Console.WriteLine("Notes:");
            Console.WriteLine("  - Configuration is per-user (HKCU)");
            Console.WriteLine("  - Auto-detection uses WebView2 if runtime is available");
            Console.WriteLine("  - Static override in code takes precedence over registry");
        }

        private static void ShowStatus()
        {
            Console.WriteLine("Current Configuration:");
            Console.WriteLine("---------------------");
            Console.WriteLine();

            // A new factory is built on each call. Because every setter calls this after its
            // write, the diagnostics are gathered fresh each time.
            var factory = new BrowserFactory();
            string info = factory.GetDiagnosticInfo();

            Console.WriteLine(info);
        }

        private static void SetAutoDetect()
        {
            Console.WriteLine("Setting browser to AUTO-DETECT mode...");

            // Clear any forced browser type
            BrowserRegistryConfiguration.SetForcedBrowserType(null);

            Console.WriteLine("SUCCESS: Auto-detection enabled");
            Console.WriteLine();
            ShowStatus();
        }

        private static void SetWebView2()
        {
            Console.WriteLine("Setting browser to FORCE WEBVIEW2 mode...");

            // Check if WebView2 is available
            if (!WebView2RuntimeDetector.IsAvailable())
            {
                // The prompt appears only when the runtime check fails. When the runtime is
                // present, WebView2 is forced without asking.
                Console.WriteLine();
                Console.WriteLine("WARNING: WebView2 runtime is NOT currently installed!");
                Console.WriteLine("         The application will fail to start unless runtime is installed.");
                Console.WriteLine("         Download from: https://go.microsoft.com/fwlink/p/?LinkId=2124703");
                Console.WriteLine();
                Console.Write("Continue anyway? (y/n): ");
                string response = Console.ReadLine();
                // Only "y" or "Y" continues. Anything else cancels without writing the setting,
                // including "yes", an empty line, or null at end of input, which string.Equals
                // handles without throwing. In that case Main still exits with code 0.
                if (!string.Equals(response, "y", StringComparison.OrdinalIgnoreCase))
                {
                    Console.WriteLine("Operation cancelled.");
                    return;
                }
            }

            // Set forced WebView2
            BrowserRegistryConfiguration.SetForcedBrowserType(BrowserType.EdgeWebView2);

            Console.WriteLine("SUCCESS: Forced to Edge WebView2");
            Console.WriteLine();
            ShowStatus();
        }

        /// <summary>
        /// Unlike SetWebView2, this method makes no availability check and asks for no confirmation
        /// before writing.
        /// </summary>
        private static void SetInternetExplorer()
        {
            Console.WriteLine("Setting browser to FORCE INTERNET EXPLORER mode...");

            // Set forced IE
            BrowserRegistryConfiguration.SetForcedBrowserType(BrowserType.InternetExplorer);

            Console.WriteLine("SUCCESS: Forced to Internet Explorer");
            Console.WriteLine();
            ShowStatus();
        }

        private static void DisableWebView2()
        {
            // This sets a separate compatibility flag through its own method, not through
            // SetForcedBrowserType, so it is a distinct setting from the forced type that auto,
            // webview2 and ie change.
            Console.WriteLine("DISABLING WebView2 (compatibility mode)...");

            // Set compatibility flag
            BrowserRegistryConfiguration.DisableWebView2();

            Console.WriteLine("SUCCESS: WebView2 disabled (will use IE only)");
            Console.WriteLine();
            ShowStatus();
        }

        /// <summary>
        /// Auto mode only passes null as the forced type. This method instead delegates to
        /// ClearConfiguration, which the help text describes as clearing all configuration.
        /// </summary>
        private static void ClearConfiguration()
        {
            Console.WriteLine("Clearing all browser configuration...");

            // Clear everything
            BrowserRegistryConfiguration.ClearConfiguration();

            Console.WriteLine("SUCCESS: All configuration cleared (using defaults)");
            Console.WriteLine();
            ShowStatus();
        }
    }
}
