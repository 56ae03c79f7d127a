/*
 * Stores refresh tokens in HKCU as protected string values, one value per user identifier, under
 * the Tokens subkey of the QuadeLor key. Save writes a value or deletes it, and Read unprotects
 * it. Read turns any failure into null, while Save lets its exceptions reach the caller.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using IdentityModel.Meridian.Constants;
using IdentityModel.Meridian.Routines;

namespace FenveTor.QuadeLor.Client
{
    /// <summary>
    /// Refresh tokens kept between sessions, one per user identifier, under the QuadeLor key in
    /// HKCU, protected for the current user.
    /// </summary>
    internal static class TokenStore
    {
        private const string KeyPath = QuadeLorRegistry.KeyPath + "\\" + QuadeLorRegistry.TokensSubKey;

        public static string Read(string userIdentifier)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                {
                    var value = key?.GetValue(userIdentifier) as string;
                    // A missing key, a missing value and an empty string all read as null, and so
                    // does a value that fails to unprotect, through the catch.
                    return string.IsNullOrEmpty(value) ? null : ProtectedValue.Unprotect(value);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[TokenStore] Cannot read stored token: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so the first save also creates the key.
        /// </summary>
        public static void Save(string userIdentifier, string refreshToken)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                // A null or empty token deletes the value; passing false means no error is raised
                // when the value is already absent.
                if (string.IsNullOrEmpty(refreshToken))
                    key.DeleteValue(userIdentifier, false);
                else
                    key.SetValue(userIdentifier, ProtectedValue.Protect(refreshToken), RegistryValueKind.String);
            }
        }
    }
}
