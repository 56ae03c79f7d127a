using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using IdentityModel.Meridian.Constants;

namespace IdentityModel.Meridian.Routines
{
    /// <summary>
    /// Reads the payload of a JWT without validating it (the token came straight from the token
    /// endpoint over the back channel).
    /// </summary>
    public static class JwtRoutines
    {
        public static JObject ReadPayload(string jwt)
        {
            var parts = (jwt ?? "").Split('.');
            if (parts.Length < 2)
                return null;
            try
            {
                return JObject.Parse(Encoding.UTF8.GetString(Base64Url.Decode(parts[1])));
            }
            catch (Exception)
            {
                // An opaque (non-JWT) token has no payload to read.
                return null;
            }
        }

        public static string GetUserName(JObject payload)
        {
            return payload == null ? null : UserClaimTypes.DisplayOrder
                .Select(c => (string)payload[c])
                .FirstOrDefault(v => !string.IsNullOrEmpty(v));
        }
    }

    /// <summary>
    /// Values kept in the registry are protected for the current user (DPAPI), base64 encoded.
    /// </summary>
    public static class ProtectedValue
    {
        public static string Protect(string value)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
        }

        public static string Unprotect(string value)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
        }
    }
}
