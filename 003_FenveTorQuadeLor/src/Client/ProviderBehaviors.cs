/*
 * Two sign-in policies for OIDC login, M360 and Okta, each answering the same questions through
 * IProviderBehavior: whether tokens are kept, whether COM property overrides are ignored, which
 * user key tokens belong to, how the browser is prepared, which extra authorize parameters go out,
 * and where the token endpoint is. Both use the authorization code flow with redirect response
 * mode. They differ in profile loading, cookie handling and how the token endpoint is found.
 * PreLogin writes the static ExtendedWebView2.EnableCredentialPersistence, so the PreLogin that
 * ran last sets it for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Security.Principal;
using System.Threading.Tasks;
using FenveTor.QuadeLor.Browser;
using FenveTor.QuadeLor.Client.Configuration.Settings;
using IdentityModel.Client;
using IdentityModel.OidcClient;

namespace FenveTor.QuadeLor.Client
{
    /// <summary>
    /// M360 sign-in: the COM properties apply, the refresh token is kept per Windows user and
    /// tenant, and the token endpoint comes from the issuer's discovery document.
    /// </summary>
    internal class M360ProviderBehavior : IProviderBehavior
    {
        public bool ShouldPersistTokens => true;

        public bool IgnoreComPropertyOverrides => false;

        public string GetUserIdentifier(IOidcSettings settings)
        {
            var tenant = (settings as M360OidcSettings)?.M360Tenant;
            return $"{WindowsIdentity.GetCurrent().Name}@{tenant}";
        }

        public void PreLogin(IOidcSettings settings, HttpMessageHandler handler)
        {
            ExtendedWebView2.EnableCredentialPersistence = true;
        }

        public object GetExtraLoginParameters(IOidcSettings settings)
        {
            var m360 = settings as M360OidcSettings;
            // Missing settings give empty strings instead of dropping the keys, so both "tenant"
            // and "domain" are always present.
            return new Dictionary<string, string> { { "tenant", m360?.M360Tenant ?? "" }, { "domain", m360?.M360Domain ?? "" } };
        }

        public void ConfigureOptions(OidcClientOptions options)
        {
            options.Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode;
            options.ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect;
            // The userinfo endpoint is not called, so claims come only from the tokens.
            options.LoadProfile = false;
        }

        public async Task<string> ResolveTokenEndpointAsync(OidcClientOptions options, HttpMessageHandler handler)
        {
            // An endpoint already known from provider information is returned without any network
            // call.
            if (!string.IsNullOrEmpty(options.ProviderInformation?.TokenEndpoint))
                return options.ProviderInformation.TokenEndpoint;

            // Passing false keeps the caller's handler usable after this client is disposed.
            using (var http = new HttpClient(handler, false))
            {
                var disco = await http.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                {
                    Address = options.Authority,
                    Policy = options.Policy.Discovery
                });
                // A failed discovery throws instead of returning a null endpoint.
                if (disco.IsError)
                    throw new InvalidOperationException("Discovery failed: " + disco.Error);
                return disco.TokenEndpoint;
            }
        }
    }

    /// <summary>
    /// Okta sign-in: only the Okta registry settings apply, nothing is kept after the session, and
    /// the token endpoint follows Okta's fixed layout under the authorization server.
    /// </summary>
    internal class OktaProviderBehavior : IProviderBehavior
    {
        public bool ShouldPersistTokens => false;

        public bool IgnoreComPropertyOverrides => true;

        public string GetUserIdentifier(IOidcSettings settings)
        {
            // Okta tokens are keyed by client ID instead of tenant.
            return $"{WindowsIdentity.GetCurrent().Name}@{settings.ClientID}";
        }

        public void PreLogin(IOidcSettings settings, HttpMessageHandler handler)
        {
            // WebView2 is told not to keep credentials, matching the fresh sign-in asked for
            // below.
            ExtendedWebView2.EnableCredentialPersistence = false;
            try
            {
                // A new sign-in each time: the legacy control forgets its cookies.
                WinInetHelper.SupressCookiePersist();
                WinInetHelper.EndBrowserSession();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // wininet.dll exists on Windows only; elsewhere the legacy control is not used.
                Trace.WriteLine($"[OktaProviderBehavior] WinInet not available: {ex.Message}");
            }
        }

        public object GetExtraLoginParameters(IOidcSettings settings)
        {
            // The standard OIDC prompt=login value asks the provider for credentials even when a
            // session exists.
            return new Dictionary<string, string> { { "prompt", "login" } };
        }

        public void ConfigureOptions(OidcClientOptions options)
        {
            options.Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode;
            options.ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect;
            options.LoadProfile = true;
        }

        public Task<string> ResolveTokenEndpointAsync(OidcClientOptions options, HttpMessageHandler handler)
        {
            return Task.FromResult(options.Authority.TrimEnd('/') + "/v1/token");
        }
    }
}
