/*
 * Stores and reads the browser-selection settings under a fixed per-user registry key that holds
 * two values: ForceBrowserType, a string naming the browser, and DisableWebView2, a numeric flag.
 * GetForcedBrowserType is the read path BrowserFactory consults, and a non-zero DisableWebView2
 * wins over ForceBrowserType. SetForcedBrowserType, DisableWebView2 and ClearConfiguration write
 * or remove these values, and rethrow any failure after tracing it. The two read methods swallow
 * failures and report auto-detect or an error string instead. A null result from the read path
 * means no forced choice, so the caller auto-detects.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using IdentityModel.OidcClient.Browser;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Browser type configuration via Windows Registry
    /// </summary>
    public static class BrowserRegistryConfiguration
    {
        /// <summary>
        /// Opened only under HKEY_CURRENT_USER, so each Windows user account has its own setting.
        /// </summary>
        private const string REGISTRY_KEY_PATH = @"SOFTWARE\Teldavio\AutoManager Meridian\CurrentVersion\QuadeLor";
        private const string VALUE_FORCE_BROWSER_TYPE = "ForceBrowserType";
        private const string VALUE_DISABLE_WEBVIEW2 = "DisableWebView2";

        /// <summary>
        /// Read forced browser type from registry
        /// Returns null if not configured (auto-detect mode)
        /// </summary>
        public static BrowserType? GetForcedBrowserType()
        {
            try
            {
                // Opened read-only. A missing key means nothing was configured, and selection is
                // left to auto-detection.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY_PATH))
                {
                    if (key == null)
                    {
                        return null;
                    }

                    // Check if WebView2 is explicitly disabled
                    object disableValue = key.GetValue(VALUE_DISABLE_WEBVIEW2);
                    // Checked before ForceBrowserType so the flag overrides an explicit type.
                    // Convert.ToInt32 accepts the DWORD written by DisableWebView2 and also a
                    // string such as "1". A value it cannot convert, such as "yes", throws, and
                    // the catch returns null.
                    if (disableValue != null && Convert.ToInt32(disableValue) != 0)
                    {
                        Trace.WriteLine("[BrowserRegistryConfiguration] WebView2 disabled via registry (DisableWebView2=1)");
                        return BrowserType.InternetExplorer;
                    }

                    // Check for explicit browser type
                    object value = key.GetValue(VALUE_FORCE_BROWSER_TYPE);
                    if (value == null)
                    {
                        return null; // Auto-detect mode
                    }

                    // Trimmed, so " IE " matches. A value made only of whitespace is treated as
                    // unset.
                    string typeStr = value.ToString().Trim();
                    if (string.IsNullOrEmpty(typeStr))
                    {
                        return null;
                    }

                    // Parse browser type
                    if (typeStr.Equals("EdgeWebView2", StringComparison.OrdinalIgnoreCase) ||
                        typeStr.Equals("WebView2", StringComparison.OrdinalIgnoreCase) ||
                        typeStr.Equals("Edge", StringComparison.OrdinalIgnoreCase))
                    {
                        Trace.WriteLine($"[BrowserRegistryConfiguration] Forcing EdgeWebView2 via registry (ForceBrowserType={typeStr})");
                        return BrowserType.EdgeWebView2;
                    }

                    if (typeStr.Equals("InternetExplorer", StringComparison.OrdinalIgnoreCase) ||
                        typeStr.Equals("IE", StringComparison.OrdinalIgnoreCase))
                    {
                        Trace.WriteLine($"[BrowserRegistryConfiguration] Forcing InternetExplorer via registry (ForceBrowserType={typeStr})");
                        return BrowserType.InternetExplorer;
                    }

                    // An unrecognised name such as "Chrome" is logged and ignored rather than
                    // mapped to a default.
                    Trace.WriteLine($"[BrowserRegistryConfiguration] Unknown browser type in registry: {typeStr}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as denied access or an unconvertible DisableWebView2 value,
                // falls back to auto-detection instead of stopping browser creation.
                Trace.WriteLine($"[BrowserRegistryConfiguration] Error reading registry: {ex.Message}");
                return null; // Fall back to auto-detect
            }
        }

        /// <summary>
        /// Write forced browser type to registry (for testing/configuration)
        /// </summary>
        public static void SetForcedBrowserType(BrowserType? type)
        {
            try
            {
                // CreateSubKey opens the key for writing, and creates it first when it does not
                // exist.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY_PATH))
                {
                    if (key == null)
                    {
                        throw new InvalidOperationException("Failed to create registry key");
                    }

                    if (type.HasValue)
                    {
                        // Writes the canonical names, and GetForcedBrowserType parses each of them
                        // back to the same enum value.
                        string typeStr = type.Value == BrowserType.EdgeWebView2
                            ? "EdgeWebView2"
                            : "InternetExplorer";

                        key.SetValue(VALUE_FORCE_BROWSER_TYPE, typeStr, RegistryValueKind.String);
                        Trace.WriteLine($"[BrowserRegistryConfiguration] Set ForceBrowserType={typeStr}");

                        // Ensure DisableWebView2 does not override the forced type
                        if (key.GetValue(VALUE_DISABLE_WEBVIEW2) != null)
                        {
                            // GetForcedBrowserType reads the flag before the type, so leaving the
                            // flag set would turn a forced EdgeWebView2 into InternetExplorer.
                            key.DeleteValue(VALUE_DISABLE_WEBVIEW2, false);
                            Trace.WriteLine("[BrowserRegistryConfiguration] Cleared DisableWebView2 flag");
                        }
                    }
                    else
                    {
                        // Clear both values for auto-detect mode
                        if (key.GetValue(VALUE_FORCE_BROWSER_TYPE) != null)
                        {
                            // Passing false lets the delete tolerate a value that disappeared
                            // after the existence check.
                            key.DeleteValue(VALUE_FORCE_BROWSER_TYPE, false);
                            Trace.WriteLine("[BrowserRegistryConfiguration] Cleared ForceBrowserType (auto-detect)");
                        }

                        if (key.GetValue(VALUE_DISABLE_WEBVIEW2) != null)
                        {
                            key.DeleteValue(VALUE_DISABLE_WEBVIEW2, false);
                            Trace.WriteLine("[BrowserRegistryConfiguration] Cleared DisableWebView2 flag");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[BrowserRegistryConfiguration] Error writing registry: {ex.Message}");
                // Rethrown so a caller changing the configuration learns that the write failed,
                // unlike the read path, which returns null instead.
                throw;
            }
        }

        /// <summary>
        /// Disable WebView2 globally (convenience method for troubleshooting)
        /// </summary>
        public static void DisableWebView2()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY_PATH))
                {
                    if (key == null)
                    {
                        throw new InvalidOperationException("Failed to create registry key");
                    }

                    // Leaves any ForceBrowserType in place. The flag still wins because it is read
                    // first, and only SetForcedBrowserType or ClearConfiguration remove it.
                    key.SetValue(VALUE_DISABLE_WEBVIEW2, 1, RegistryValueKind.DWord);
                    Trace.WriteLine("[BrowserRegistryConfiguration] Set DisableWebView2=1");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[BrowserRegistryConfiguration] Error writing registry: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Get diagnostic information about registry configuration
        /// </summary>
        public static string GetDiagnosticInfo()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY_PATH))
                {
                    if (key == null)
                    {
                        return "Registry Key: Not found (using defaults)";
                    }

                    // key.Name is the full path, including the HKEY_CURRENT_USER root.
                    string info = $"Registry Key: {key.Name}\n";

                    object forceType = key.GetValue(VALUE_FORCE_BROWSER_TYPE);
                    // Shows the raw stored values. These can differ from the resolved type below,
                    // for example when the stored value is an alias or an unknown name.
                    info += $"  {VALUE_FORCE_BROWSER_TYPE}: {forceType ?? "(not set)"}\n";

                    object disableWv2 = key.GetValue(VALUE_DISABLE_WEBVIEW2);
                    info += $"  {VALUE_DISABLE_WEBVIEW2}: {disableWv2 ?? "(not set)"}\n";

                    // Goes through the normal read path, which opens the key again, so the report
                    // shows exactly what BrowserFactory would receive.
                    var resolved = GetForcedBrowserType();
                    info += $"  Resolved Type: {(resolved.HasValue ? resolved.Value.ToString() : "Auto-detect")}";

                    return info;
                }
            }
            catch (Exception ex)
            {
                // Returned as text rather than thrown, so a diagnostics display still has
                // something to show.
                return $"Registry Error: {ex.Message}";
            }
        }

        /// <summary>
        /// Delete all configuration (reset to defaults)
        /// </summary>
        public static void ClearConfiguration()
        {
            try
            {
                // Opened writable without creating it, so a missing key means there is nothing to
                // clear and nothing is logged. Only the two values are removed; the key itself
                // stays.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY_PATH, writable: true))
                {
                    if (key != null)
                    {
                        if (key.GetValue(VALUE_FORCE_BROWSER_TYPE) != null)
                        {
                            key.DeleteValue(VALUE_FORCE_BROWSER_TYPE, false);
                        }

                        if (key.GetValue(VALUE_DISABLE_WEBVIEW2) != null)
                        {
                            key.DeleteValue(VALUE_DISABLE_WEBVIEW2, false);
                        }

                        Trace.WriteLine("[BrowserRegistryConfiguration] Cleared all configuration values");
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[BrowserRegistryConfiguration] Error clearing registry: {ex.Message}");
                throw;
            }
        }
    }
}
