using Microsoft.Web.WebView2.Core;
using System;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Utility class for detecting WebView2 Runtime availability
    /// </summary>
    internal static class WebView2RuntimeDetector
    {
        /// <summary>
        /// Null means not yet checked; the cached answer is kept for the process until ResetCache
        /// clears it.
        /// </summary>
        private static bool? _isAvailable;
        private static string? _version;

        /// <summary>
        /// Checks if WebView2 Runtime is installed and available
        /// Result is cached after first check for performance
        /// </summary>
        /// <returns>True if WebView2 Runtime is available</returns>
        public static bool IsAvailable()
        {
            if (_isAvailable.HasValue)
            {
                return _isAvailable.Value;
            }

            try
            {
                // Throws when no runtime is installed, which is mapped to false below.
                _version = CoreWebView2Environment.GetAvailableBrowserVersionString();
                _isAvailable = !string.IsNullOrEmpty(_version);
                return _isAvailable.Value;
            }
            catch
            {
                _isAvailable = false;
                _version = null;
                return false;
            }
        }

        /// <summary>
        /// Gets the version string of the installed WebView2 Runtime
        /// </summary>
        /// <returns>Version string (e.g., "120.0.2210.121") or null if not available</returns>
        public static string? GetVersion()
        {
            if (!IsAvailable())
            {
                return null;
            }

            // Always set by the IsAvailable call above when it returns true.
            return _version;
        }

        /// <summary>
        /// Resets the cached availability check
        /// </summary>
        internal static void ResetCache()
        {
            _isAvailable = null;
            _version = null;
        }
    }
}
