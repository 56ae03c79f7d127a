using System;
using System.Configuration;
using System.Text;
using IXMEFEN.MeridianEdm.Domain.Security;

namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    /// <summary>
    /// Each property reads appSettings on every access; nothing is cached.
    /// </summary>
    public class AuthorizationConfig : IAuthorizationConfig
    {
        /// <summary>Gets the authorization audience, which is typically the URL of the resource being accessed.</summary>
        public string Audience
        {
            get { return ConfigurationManager.AppSettings["Authorization.Audience"]; }
        }

        /// <summary>Gets the authorization issuer, which is typically the URL of the server issuing tokens.</summary>
        public string Issuer
        {
            get { return ConfigurationManager.AppSettings["Authorization.Issuer"]; }
        }

        /// <summary>Gets the authorization key, which is the passphrase used to sign and validate tokens.</summary>
        public byte[] Key
        {
            get
            {
                var key = ConfigurationManager.AppSettings["Authorization.Key"];
                // The key is the UTF-8 bytes of the setting, so a non-ASCII character adds more
                // than one byte. A missing setting makes GetBytes throw.
                return Encoding.UTF8.GetBytes(key);
            }
        }

        /// <summary>Gets the authorization token timeout.</summary>
        public TimeSpan TokenTimeout
        {
            get
            {
                TimeSpan timeout;
                // A missing or unparsable value gives 30 minutes. The value uses TimeSpan format:
                // "00:45:00" is 45 minutes, while a bare "45" parses as 45 days.
                if (!TimeSpan.TryParse(ConfigurationManager.AppSettings["Authorization.TokenTimeout"], out timeout)) { timeout = TimeSpan.FromMinutes(30); }
                return timeout;
            }
        }

        /// <summary>Gets the client Id used to logon to OpenId</summary>
        public string OpenIdConnectBootstrapManagerClientId
        {
            get { return ConfigurationManager.AppSettings["OpenIdConnect.BootstrapManagerClientId"]; }
        }

        /// <summary>Gets the client secret used to logon to OpenId</summary>
        public string OpenIdConnectBootstrapManagerClientSecret
        {
            get { return ConfigurationManager.AppSettings["OpenIdConnect.BootstrapManagerClientSecret"]; }
        }
    }
}
