/*
 * Builds the M360 settings from the registry under the M360 subkey of the QuadeLor key. Each value
 * is taken from the user's value first, then the machine's, then from M360Defaults. The three
 * proxy values have no default, and the proxy password is decrypted after it is read.
 */
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Defaults;
using FenveTor.QuadeLor.Client.Configuration.Settings;

namespace FenveTor.QuadeLor.Client.Configuration.Providers
{
    /// <summary>
    /// Configuration provider for the M360 sign-in service; unset values take M360Defaults.
    /// </summary>
    public class M360ConfigurationProvider : AuthConfigurationProviderBase
    {
        public M360ConfigurationProvider(IRegistryReader registryReader)
            : base(registryReader)
        {
        }

        /// <summary>
        /// Appended to the QuadeLor key path, so the values are read from ...\QuadeLor\M360 in both
        /// hives.
        /// </summary>
        protected override string ProviderSubKey => "M360";

        /// <summary>
        /// IXMEFEN, the same type that M360OidcSettings reports.
        /// </summary>
        public override AuthProviderType ProviderType => AuthProviderType.IXMEFEN;

        public override IOidcSettings GetSettings()
        {
            // The username is read from the registry value "ProxyUserName". ProxyPassword comes
            // out null both when it is unset and when it cannot be decrypted.
            return new M360OidcSettings
            {
                M360Domain = this.ReadValue("M360Domain", M360Defaults.M360Domain),
                M360Tenant = this.ReadValue("M360Tenant", M360Defaults.M360Tenant),
                IssuerUri = this.ReadValue("IssuerUri", M360Defaults.IssuerUri),
                ClientID = this.ReadValue("ClientID", M360Defaults.ClientID),
                ClientSecret = this.ReadValue("ClientSecret", M360Defaults.ClientSecret),
                RedirectUri = this.ReadValue("RedirectUri", M360Defaults.RedirectUri),
                Scope = this.ReadValue("Scope", M360Defaults.Scope),
                ProxyAddress = this.ReadValue("ProxyAddress", null),
                ProxyUsername = this.ReadValue("ProxyUserName", null),
                ProxyPassword = Decrypt(this.ReadValue("ProxyPassword", null)),
            };
        }
    }
}
