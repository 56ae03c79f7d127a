/*
 * A read-only view of one provider's OIDC client settings, plus an optional proxy address and
 * credentials for outbound HTTP calls.
 */
using FenveTor.QuadeLor.Client.Configuration.Common;

namespace FenveTor.QuadeLor.Client.Configuration.Settings
{
    public interface IOidcSettings
    {
        string IssuerUri { get; }
        string ClientID { get; }
        string ClientSecret { get; }
        string RedirectUri { get; }
        string Scope { get; }
        AuthProviderType ProviderType { get; }

        string ProxyAddress { get; }
        string ProxyUsername { get; }
        string ProxyPassword { get; }
    }
}
