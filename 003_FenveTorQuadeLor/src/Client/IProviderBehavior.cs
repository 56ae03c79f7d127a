/*
 * Per-provider hooks for an OIDC login: they identify the user, prepare before login with the HTTP
 * handler, add login parameters, adjust client options and resolve the token endpoint. Two flags
 * decide whether tokens are persisted and whether COM property overrides are ignored.
 */
using FenveTor.QuadeLor.Client.Configuration.Settings;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenveTor.QuadeLor.Client
{
    internal interface IProviderBehavior
    {
        string GetUserIdentifier(IOidcSettings settings);

        void PreLogin(IOidcSettings settings, HttpMessageHandler handler);

        object GetExtraLoginParameters(IOidcSettings settings);

        void ConfigureOptions(OidcClientOptions options);

        Task<string> ResolveTokenEndpointAsync(OidcClientOptions options, HttpMessageHandler handler);

        bool ShouldPersistTokens { get; }

        bool IgnoreComPropertyOverrides { get; }
    }
}
