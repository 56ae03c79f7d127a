using System;
using System.Runtime.InteropServices;
using System.Threading;
using FenveTor.SiteCache.Api.Client;
using FenveTor.SiteCache.LwsClient.WebView;

namespace FenveTor.SiteCache.LwsClient.Authentication
{
    /// <summary>
    /// Wrapper for FenveTor.QuadeLor COM component
    /// Provides OpenID Connect authentication on .NET Framework 4.7.1 via Regasm COM interop
    /// </summary>
    public class QuadeLorClientWrapper : IDisposable
    {
        /// <summary>
        /// Late bound, so member names are checked only at run time. A misspelled property fails
        /// only when that line runs.
        /// </summary>
        private dynamic _comClient;
        private bool _disposed;
        private string _cachedAccessToken;
        private DateTime? _cachedTokenExpiration;
        private string _cachedUserName;
        private readonly SemaphoreSlim _tokenLock = new SemaphoreSlim(1, 1);
        private static readonly TimeSpan LockTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Initializes a new instance via COM object creation
        /// </summary>
        public QuadeLorClientWrapper()
        {
            // Create COM instance using late binding (works without compile-time PIA reference).
            // CreateObject is the ProgID lookup of COM on Windows; where there is no COM (Mono),
            // where GetTypeFromProgID throws, it makes the class whose ProgId attribute fits.
            object comObject;
            try { comObject = Microsoft.VisualBasic.Interaction.CreateObject("FenveTor.QuadeLorClient"); }
            catch (Exception) { comObject = null; }
            // A ProgID that is not registered gives null here rather than an exception.
            if (comObject == null)
            {
                throw new InvalidOperationException(
                    "QuadeLorClient COM component is not registered. " +
                    "Please ensure FenveTor.QuadeLor.dll is registered.");
            }

            _comClient = comObject;
            Program.WriteLog("QuadeLorClient: COM instance created successfully");
        }

        /// <summary>
        /// Configures the wrapper with OpenID Connect settings
        /// </summary>
        /// <param name="settings">OpenID Connect configuration settings</param>
        public void Configure(OpenIdConnectSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            try
            {
                // Set configuration properties via late binding
                _comClient.M360Domain = settings.M360Domain ?? string.Empty;
                _comClient.M360Tenant = settings.M360TenantName ?? string.Empty;
                _comClient.IssuerUri = settings.IssuerUri ?? string.Empty;
                _comClient.ClientID = settings.ClientId ?? string.Empty;
                _comClient.ClientSecret = settings.ClientSecret ?? string.Empty;

                // Redirect URI for WebView2
                _comClient.RedirectUri = "https://localhost/lwsclient";

                Program.WriteLog($"QuadeLorClient: Configured for tenant '{settings.M360TenantName}' on domain '{settings.M360Domain}'");
            }
            catch (Exception ex)
            {
                Program.WriteLog($"QuadeLorClient.Configure failed: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Gets the OpenID Connect access token (JWT)
        /// </summary>
        /// <returns>JWT access token, or null if authentication failed or user cancelled</returns>
        public string GetAccessToken()
        {
            // The lock is held for the whole COM call, so a second caller that waits more than
            // five seconds gets null without an exception. It cannot tell this apart from a
            // cancelled sign-in.
            if (!_tokenLock.Wait(LockTimeout))
            {
                Program.WriteLog("QuadeLorClient.GetAccessToken: Failed to acquire lock");
                return null;
            }

            try
            {
                Program.WriteLog("QuadeLorClient.GetAccessToken: Requesting token from QuadeLor");

                string token = _comClient.GetAccessToken();

                // A null or empty result leaves the earlier cached token and user name in place,
                // and is returned to the caller unchanged.
                if (!string.IsNullOrEmpty(token))
                {
                    _cachedAccessToken = token;
                    // Cache the logged-in user for later use after logout resets the COM object
                    try { _cachedUserName = _comClient.LoggedInUser; }
                    catch { /* ignore - user may already be logged out */ }
                    Program.WriteLog($"QuadeLorClient.GetAccessToken: Token obtained successfully for user '{_cachedUserName}'");
                }
                else
                {
                    Program.WriteLog("QuadeLorClient.GetAccessToken: No token returned (user may have cancelled)");
                }

                return token;
            }
            catch (Exception ex)
            {
                Program.WriteLog($"QuadeLorClient.GetAccessToken failed: {ex.Message}");
                throw;
            }
            finally
            {
                _tokenLock.Release();
            }
        }

        /// <summary>
        /// Gets the logged-in user reported by the COM component
        /// Falls back to cached username if the COM object was reset after logout
        /// </summary>
        public string LoggedInUser
        {
            get
            {
                // This never returns null. A null or failing COM value falls back to the cached
                // name, then to an empty string.
                try { return _comClient.LoggedInUser ?? _cachedUserName ?? string.Empty; }
                catch { return _cachedUserName ?? string.Empty; }
            }
        }

        /// <summary>
        /// Gets the token expiration time reported by the COM component
        /// </summary>
        public DateTime? TokenExpiration
        {
            get
            {
                try
                {
                    object result = _comClient.TokenExpiration;
                    // The value is parsed from its string form with the current culture. An
                    // unparseable value keeps the previously cached expiration.
                    if (result != null && DateTime.TryParse(result.ToString(), out DateTime exp))
                        _cachedTokenExpiration = exp;
                }
                catch { /* return cached */ }
                return _cachedTokenExpiration;
            }
        }

        /// <summary>
        /// Updates the settings with the current session info
        /// </summary>
        /// <param name="settings">Settings to update</param>
        public void UpdateSettings(OpenIdConnectSettings settings)
        {
            if (settings == null) return;
            
            // Stored as an empty string rather than null when no token has been obtained.
            settings.AccessToken = _cachedAccessToken ?? string.Empty;
            settings.UserName = LoggedInUser;
        }

        /// <summary>
        /// Clears the cached session values and ends the browser session
        /// </summary>
        public void ClearSession()
        {
            Program.WriteLog("QuadeLorClient.ClearSession: Clearing local token cache");

            // Clear cached values
            _cachedAccessToken = null;
            _cachedTokenExpiration = null;
            _cachedUserName = null;

            // The caches are cleared first, so a failure here still leaves them empty. It is
            // logged and not rethrown.
            try { WinInetHelper.EndBrowserSession(); }
            catch (Exception ex) { Program.WriteLog($"QuadeLorClient.ClearSession: Error ending browser session: {ex.Message}"); }
        }

        /// <summary>
        /// Disposes of managed and unmanaged resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Releases the COM object and cleans up resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The semaphore is a managed object, so it is disposed only on explicit
                    // Dispose and not from the finalizer.
                    _tokenLock?.Dispose();
                }
                
                // The COM reference is released on both the Dispose path and the finalizer path.
                if (_comClient != null)
                {
                    try
                    {
                        Marshal.ReleaseComObject(_comClient);
                    }
                    catch
                    {
                        // Ignore errors during cleanup
                    }
                    _comClient = null;
                }

                // Further Dispose calls do nothing.
                _disposed = true;
            }
        }

        /// <summary>
        /// Finalizer to ensure COM object is released
        /// </summary>
        ~QuadeLorClientWrapper()
        {
            Dispose(false);
        }
    }
}
