/*
 * Builds Okta OIDC settings from values read through the base provider's ReadValue, with "Okta"
 * given to AuthConfigurationProviderBase as this provider's subkey name. GetSettings looks up each
 * value by its name in ValueNames and passes a default for each lookup. It runs the stored proxy
 * password through Decrypt before handing every value to OktaOidcSettings.
 */
using System.Diagnostics;
using Microsoft.Win32;
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Settings;

namespace FenveTor.QuadeLor.Client.Configuration.Providers
{
    /// <summary>
    /// Configuration provider for Okta OIDC.
    /// </summary>
    public class OktaConfigurationProvider : AuthConfigurationProviderBase
    {
        public OktaConfigurationProvider(IRegistryReader registryReader)
            : base(registryReader)
        {
        }

        protected override string ProviderSubKey => "Okta";

        public override AuthProviderType ProviderType => AuthProviderType.Okta;

        public override IOidcSettings GetSettings()
        {
            var issuerUri = this.ReadValue(ValueNames.IssuerUri, "");
            var clientId = this.ReadValue(ValueNames.ClientID, "");

            // A missing or empty client ID only writes a trace warning. Settings are still
            // returned with an empty ClientID rather than the method throwing.
            if (string.IsNullOrEmpty(clientId))
            {
                Trace.WriteLine($"[{this.GetType().Name}] WARNING: ClientID is not configured in registry. Okta authentication will fail.");
            }

            // Issuer, client ID and secret default to empty strings, but the three proxy values
            // default to null. The proxy password value is passed to Decrypt even when its default
            // of null is used.
            return new OktaOidcSettings(
                authority: issuerUri,
                clientId: clientId,
                clientSecret: this.ReadValue(ValueNames.ClientSecret, ""),
                redirectUri: this.ReadValue(ValueNames.RedirectUri, "http://localhost/QuadeLor/"),
                scope: this.ReadValue(ValueNames.Scope, "openid email profile powerwebapi sitecacheapi hyperionapi offline_access"),
                proxyAddress: this.ReadValue(ValueNames.ProxyAddress, null),
                proxyUserName: this.ReadValue(ValueNames.ProxyUserName, null),
                proxyPassword: Decrypt(this.ReadValue(ValueNames.ProxyPassword, null)));
        }

        /// <summary>
        /// These are the value names GetSettings reads, and each constant's text matches its field
        /// name.
        /// </summary>
        private static class ValueNames
        {
            public const string IssuerUri = "IssuerUri";
            public const string ClientID = "ClientID";
            public const string ClientSecret = "ClientSecret";
            public const string RedirectUri = "RedirectUri";
            public const string Scope = "Scope";
            public const string ProxyAddress = "ProxyAddress";
            public const string ProxyUserName = "ProxyUserName";
            public const string ProxyPassword = "ProxyPassword";
        }
    }
}
