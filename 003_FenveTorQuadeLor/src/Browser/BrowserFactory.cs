/*
 * Chooses which embedded browser implementation the OIDC sign-in uses, and builds it. Every
 * CreateBrowser overload calls GetBrowserType, which takes the first answer from three sources in
 * order: the process-wide static override, the registry settings read through
 * BrowserRegistryConfiguration, and then a WebView2 runtime probe. When none of these gives an
 * answer, it falls back to the Internet Explorer type. The choice is made again on each call, so a
 * registry or override change affects the next browser created without a restart.
 * GetDiagnosticInfo reports each source separately, next to the resolved type.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using IdentityModel.OidcClient.Browser;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Browser instance factory with dynamic selection support
    /// </summary>
    public class BrowserFactory : IBrowserFactory
    {
        /// <summary>
        /// Shared by every BrowserFactory instance. Null means the override is inactive, and
        /// selection falls through to the registry.
        /// </summary>
        private static BrowserType? _forcedType = null;

        /// <summary>
        /// Static override for browser type (for testing/debugging)
        /// </summary>
        public static BrowserType? ForceBrowserType
        {
            get { return _forcedType; }
            // Setting null clears the override. The trace line records which way it went, because
            // the setter changes what every later CreateBrowser call returns.
            set
            {
                _forcedType = value;
                if (value.HasValue)
                {
                    Trace.WriteLine($"[BrowserFactory] Static override: ForceBrowserType={value.Value}");
                }
                else
                {
                    Trace.WriteLine("[BrowserFactory] Static override cleared, will use registry or auto-detect");
                }
            }
        }

        /// <summary>
        /// Create the browser with factory-selected type
        /// </summary>
        public IdentityModel.OidcClient.Browser.IBrowser CreateBrowser()
        {
            BrowserType browserType = GetBrowserType();

            // EdgeWebView2 gets the WebView2 host. InternetExplorer and any other enum value land
            // on the embedded browser, so an unexpected type still yields a browser.
            switch (browserType)
            {
                case BrowserType.EdgeWebView2:
                    return new WinFormsWebView2Browser("Authenticating ...", 1024, 768);
                case BrowserType.InternetExplorer:
                default:
                    return new WinFormsEmbeddedBrowser("Authenticating ...", 1024, 768);
            }
        }

        /// <summary>
        /// Create the browser with custom options
        /// </summary>
        public IdentityModel.OidcClient.Browser.IBrowser CreateBrowser(string title, int width, int height)
        {
            BrowserType browserType = GetBrowserType();

            switch (browserType)
            {
                case BrowserType.EdgeWebView2:
                    return new WinFormsWebView2Browser(title, width, height);
                case BrowserType.InternetExplorer:
                default:
                    return new WinFormsEmbeddedBrowser(title, width, height);
            }
        }

        /// <summary>
        /// Create the browser with custom form
        /// </summary>
        public IdentityModel.OidcClient.Browser.IBrowser CreateBrowser(Func<Form> formFactory)
        {
            // The form factory is passed on unchanged, so the caller's form is used whichever
            // implementation is selected.
            BrowserType browserType = GetBrowserType();

            switch (browserType)
            {
                case BrowserType.EdgeWebView2:
                    return new WinFormsWebView2Browser(formFactory);
                case BrowserType.InternetExplorer:
                default:
                    return new WinFormsEmbeddedBrowser(formFactory);
            }
        }

        /// <summary>
        /// Get browser type with precedence:
        /// 1. Static override (_forcedType)
        /// 2. Registry configuration
        /// 3. Auto-detect (WebView2 when its runtime is available)
        /// </summary>
        public BrowserType GetBrowserType()
        {
            // 1. Check static override
            if (_forcedType.HasValue)
            {
                Trace.WriteLine($"[BrowserFactory] Using static override: {_forcedType.Value}");
                return _forcedType.Value;
            }

            // 2. Check registry configuration
            var registryType = BrowserRegistryConfiguration.GetForcedBrowserType();
            // A registry answer beats auto-detection even when it names EdgeWebView2 on a machine
            // without the runtime, because no availability check is made on this path.
            if (registryType.HasValue)
            {
                Trace.WriteLine($"[BrowserFactory] Using registry configuration: {registryType.Value}");
                return registryType.Value;
            }

            // 3. Auto-detect based on WebView2 availability
            if (WebView2RuntimeDetector.IsAvailable())
            {
                Trace.WriteLine("[BrowserFactory] Auto-detected: EdgeWebView2 (runtime available)");
                return BrowserType.EdgeWebView2;
            }

            Trace.WriteLine("[BrowserFactory] Fallback: InternetExplorer (WebView2 runtime not available)");
            return BrowserType.InternetExplorer;
        }

        /// <summary>
        /// Get diagnostic information about browser selection
        /// </summary>
        public string GetDiagnosticInfo()
        {
            // Runs the full selection first, so its trace lines appear in the log before the
            // report is assembled.
            BrowserType browserType = GetBrowserType();

            string info = $"Selected Browser Type: {browserType}\n\n";

            info += "=== Static Override ===\n";
            if (_forcedType.HasValue)
            {
                info += $"ForceBrowserType: {_forcedType.Value} (ACTIVE)\n";
            }
            else
            {
                info += "ForceBrowserType: (not set)\n";
            }

            info += "\n";
            info += "=== Registry Configuration ===\n";
            info += BrowserRegistryConfiguration.GetDiagnosticInfo();

            info += "\n\n";
            info += "=== Runtime Detection ===\n";
            // Probed again rather than reused from GetBrowserType, because the static override or
            // the registry may have returned there before the probe ran.
            bool webView2Available = WebView2RuntimeDetector.IsAvailable();
            info += $"WebView2 Available: {webView2Available}\n";

            if (webView2Available)
            {
                string version = WebView2RuntimeDetector.GetVersion();
                info += $"WebView2 Version: {version}\n";
            }

            return info;
        }
    }
}
