/*
 * Holds the two shapes of IOidcSettings. OktaOidcSettings is fixed once its constructor has run,
 * while M360OidcSettings has setters, so the M360 provider and QuadeLorClient can fill it in one
 * value at a time. Each type reports a ProviderType that is fixed in code.
 */
using FenveTor.QuadeLor.Client.Configuration.Common;

namespace FenveTor.QuadeLor.Client.Configuration.Settings
{
    public class OktaOidcSettings : IOidcSettings
    {
        /// <summary>
        /// authority becomes IssuerUri; every other argument goes to the property of the matching
        /// name.
        /// </summary>
        public OktaOidcSettings(string authority, string clientId, string clientSecret, string redirectUri, string scope,
            string proxyAddress, string proxyUserName, string proxyPassword)
        {
            IssuerUri = authority;
            ClientID = clientId;
            ClientSecret = clientSecret;
            RedirectUri = redirectUri;
            Scope = scope;
            ProxyAddress = proxyAddress;
            ProxyUsername = proxyUserName;
            ProxyPassword = proxyPassword;
        }

        public string IssuerUri { get; }
        public string ClientID { get; }
        public string ClientSecret { get; }
        public string RedirectUri { get; }
        public string Scope { get; }
        /// <summary>
        /// Fixed in code; it is not taken from configuration.
        /// </summary>
        public AuthProviderType ProviderType => AuthProviderType.Okta;
        public string ProxyAddress { get; }
        public string ProxyUsername { get; }
        public string ProxyPassword { get; }
    }

    /// <summary>
    /// M360 settings; the COM properties of QuadeLorClient override them value by value.
    /// </summary>
    public class M360OidcSettings : IOidcSettings
    {
        /// <summary>
        /// M360Domain and M360Tenant exist only on this type; QuadeLorClient reads them through an
        /// "as" cast, which gives null for other settings types.
        /// </summary>
        public string M360Domain { get; set; }
        public string M360Tenant { get; set; }
        public string IssuerUri { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUri { get; set; }
        public string Scope { get; set; }
        /// <summary>
        /// This stays IXMEFEN even when QuadeLorClient.LoadSettings copies the values of a
        /// different provider into this type.
        /// </summary>
        public AuthProviderType ProviderType => AuthProviderType.IXMEFEN;
        public string ProxyAddress { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
    }
}
