using System.Diagnostics;
using System.Net;
using System.Net.Http;
using FenveTor.QuadeLor.Client.Configuration.Settings;

namespace FenveTor.QuadeLor.Utilities
{
    /// <summary>
    /// Centralises proxy configuration for all HTTP operations in the OIDC library.
    /// All network calls (token refresh, browser login, HTTP requests) should use
    /// the handler or proxy returned by this helper so that the configured proxy
    /// settings are consistently applied.
    /// </summary>
    public static class ProxyHelper
    {
        /// <summary>
        /// Creates an <see cref="HttpClientHandler"/> configured with proxy settings
        /// from the provided <paramref name="settings"/>.
        /// </summary>
        /// <param name="settings">OIDC settings that may contain proxy configuration.</param>
        /// <returns>An <see cref="HttpClientHandler"/> with the configured proxy applied.</returns>
        public static HttpClientHandler CreateHandler(IOidcSettings settings)
        {
            // Default credentials are enabled even when no proxy is set, so the handler
            // authenticates to the target server as the current Windows user.
            var handler = new HttpClientHandler
            {
                UseDefaultCredentials = true
            };

            // A null settings object yields a handler that uses the system proxy, not an error.
            if (settings == null)
            {
                return handler;
            }

            var proxy = ResolveProxy(settings);

            // When no address is configured the handler keeps its default proxy behaviour instead
            // of being forced to go direct.
            if (proxy != null)
            {
                handler.Proxy = proxy;
                handler.UseProxy = true;
                Trace.WriteLine("[ProxyHelper] Proxy configured on HttpClientHandler");
            }

            return handler;
        }

        /// <summary>
        /// Applies the proxy settings globally to <see cref="WebRequest.DefaultWebProxy"/>
        /// so that any legacy code using <see cref="WebRequest"/> or <c>HttpWebRequest</c>
        /// (including third-party libraries such as IdentityModel.OidcClient) also
        /// benefits from the configured proxy.
        /// </summary>
        /// <param name="settings">OIDC settings that may contain proxy configuration.</param>
        public static void ApplyGlobalProxy(IOidcSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            var proxy = ResolveProxy(settings);

            if (proxy != null)
            {
                // This changes process-wide state and is left as it was when no proxy address is
                // configured, so calling it again with empty settings does not undo an earlier
                // proxy.
                WebRequest.DefaultWebProxy = proxy;
                Trace.WriteLine("[ProxyHelper] Global WebRequest.DefaultWebProxy set");
            }
        }

        /// <summary>
        /// Resolves the proxy based on the configured <paramref name="settings"/>.
        /// Falls back to the system default proxy when no explicit proxy address is configured.
        /// </summary>
        private static IWebProxy ResolveProxy(IOidcSettings settings)
        {
            // Null, empty or whitespace addresses all mean "no explicit proxy"; the null return
            // tells callers to leave system defaults in place.
            if (string.IsNullOrWhiteSpace(settings.ProxyAddress))
            {
                Trace.WriteLine("[ProxyHelper] No proxy address configured, using system defaults");
                return null;
            }

            Trace.WriteLine("[ProxyHelper] Configuring proxy: " + settings.ProxyAddress);

            // The WebProxy constructor throws on an address it cannot parse as a URI, and that
            // exception reaches the caller.
            var proxy = new WebProxy(settings.ProxyAddress)
            {
                BypassProxyOnLocal = true
            };

            // A username with a null password is sent with an empty password. Without a username
            // the proxy authenticates as the current Windows user.
            if (!string.IsNullOrWhiteSpace(settings.ProxyUsername))
            {
                proxy.Credentials = new NetworkCredential(
                    settings.ProxyUsername,
                    settings.ProxyPassword ?? string.Empty);

                Trace.WriteLine("[ProxyHelper] Proxy credentials set for user: " + settings.ProxyUsername);
            }
            else
            {
                proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                Trace.WriteLine("[ProxyHelper] Using default network credentials for proxy");
            }

            return proxy;
        }
    }
}
