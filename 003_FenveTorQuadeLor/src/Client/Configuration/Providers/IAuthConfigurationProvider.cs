/*
 * A source of auth configuration reports which provider it serves and builds that provider's OIDC
 * settings on request.
 */
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Settings;

namespace FenveTor.QuadeLor.Client.Configuration.Providers
{
    public interface IAuthConfigurationProvider
    {
        AuthProviderType ProviderType { get; }
        IOidcSettings GetSettings();
    }
}
