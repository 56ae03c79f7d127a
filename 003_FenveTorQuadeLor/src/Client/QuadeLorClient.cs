/*
 * Serves COM callers an access token, trying the cheapest source first: the cached token, then a
 * refresh token taken from memory or from TokenStore, then an interactive OIDC sign-in. The
 * constructor picks a configuration provider and a matching behavior once, from the AuthProvider
 * registry value. Before each network attempt, LoadSettings lays the COM properties over the
 * provider's settings and the proxy is applied. Accept is the one place where the token fields
 * change; when the behavior persists tokens, it also writes the refresh token to TokenStore.
 * Tokens live as long as the instance does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FenveTor.QuadeLor.Browser;
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Providers;
using FenveTor.QuadeLor.Client.Configuration.Settings;
using FenveTor.QuadeLor.Utilities;
using IdentityModel.Client;
using IdentityModel.Meridian.Constants;
using IdentityModel.Meridian.Routines;
using IdentityModel.OidcClient;
using Microsoft.Win32;

namespace FenveTor.QuadeLor.Client
{
    /// <summary>
    /// The COM sign-in component: gets an access token for the configured sign-in service, from a
    /// still valid token, a refresh token, or an interactive sign-in in the browser window that
    /// BrowserFactory picks. Failures are traced and give null, as for a cancelled sign-in.
    /// </summary>
    [ComVisible(true)]
    [Guid("7C1D0E5B-3F4A-4B8E-9E57-2A6C1B9D4F21")]
    [ProgId("FenveTor.QuadeLorClient")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class QuadeLorClient : IQuadeLorClient, IQuadeLorClient2
    {
        /// <summary>
        /// Tokens count as expired one minute early. For example, a token expiring at 10:00:30 is
        /// not reused at 09:59:40, because 09:59:40 plus one minute is past its expiry.
        /// </summary>
        private static readonly TimeSpan ExpiryMargin = TimeSpan.FromMinutes(1);

        private readonly IBrowserFactory _browserFactory;
        private readonly IAuthConfigurationProvider _provider;
        private readonly IProviderBehavior _behavior;

        /// <summary>
        /// These three fields are written together, only by Accept; _expiresAt is kept in UTC.
        /// </summary>
        private string _accessToken;
        private string _refreshToken;
        private DateTime? _expiresAt;

        /// <summary>
        /// The COM entry point, using the real browser factory and registry reader.
        /// </summary>
        public QuadeLorClient() : this(new BrowserFactory(), new RegistryReader())
        {
        }

        internal QuadeLorClient(IBrowserFactory browserFactory, IRegistryReader registryReader)
        {
            _browserFactory = browserFactory;
            // The user's value wins over the machine's, the same order the providers use.
            var providerName = registryReader.ReadString(RegistryHive.CurrentUser, QuadeLorRegistry.KeyPath, QuadeLorRegistry.AuthProvider)
                ?? registryReader.ReadString(RegistryHive.LocalMachine, QuadeLorRegistry.KeyPath, QuadeLorRegistry.AuthProvider);
            // Only a value that parses, ignoring case, to Okta selects the Okta provider and
            // behavior; a missing or unknown value, or any other type, falls back to M360.
            if (Enum.TryParse(providerName, true, out AuthProviderType type) && type == AuthProviderType.Okta)
            {
                _provider = new OktaConfigurationProvider(registryReader);
                _behavior = new OktaProviderBehavior();
            }
            else
            {
                _provider = new M360ConfigurationProvider(registryReader);
                _behavior = new M360ProviderBehavior();
            }
        }

        /// <summary>
        /// Optional overrides set through COM; a null or empty value leaves the configured value in
        /// place (see Pick).
        /// </summary>
        public string M360Domain { get; set; }
        public string M360Tenant { get; set; }
        public string IssuerUri { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUri { get; set; }
        /// <summary>
        /// Taken from the claims of the last accepted token, and kept when a newer token names no
        /// user.
        /// </summary>
        public string LoggedInUser { get; private set; }

        /// <summary>
        /// Expiry of the current access token in local time, as text; empty before a sign-in.
        /// </summary>
        public string TokenExpiration => _expiresAt?.ToLocalTime().ToString() ?? string.Empty;

        /// <summary>
        /// Blocks until a token is available, including a whole interactive sign-in. Any exception,
        /// whether thrown directly or from the task, is traced and gives null.
        /// </summary>
        public string GetAccessToken()
        {
            try
            {
                // Off the caller's (COM, STA) thread so that the async calls never wait on it.
                return Task.Run(GetAccessTokenAsync).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[QuadeLorClient] GetAccessToken failed: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Applies the proxy, then opens the page in whichever browser the factory makes; it does
        /// nothing for any other browser type.
        /// </summary>
        public void BrowserNavigate(string navigateURL, string frameTitle)
        {
            ProxyHelper.ApplyGlobalProxy(LoadSettings());
            switch (_browserFactory.CreateBrowser())
            {
                case WinFormsWebView2Browser webView2:
                    webView2.Navigate(navigateURL, frameTitle);
                    break;
                case WinFormsEmbeddedBrowser embedded:
                    embedded.Navigate(navigateURL, frameTitle);
                    break;
            }
        }

        private async Task<string> GetAccessTokenAsync()
        {
            // A null _expiresAt makes the lifted comparison false, so a token with no expiry is
            // never reused.
            if (_accessToken != null && _expiresAt > DateTime.UtcNow + ExpiryMargin)
                return _accessToken;

            var settings = LoadSettings();
            ProxyHelper.ApplyGlobalProxy(settings);
            // The same handler serves the refresh request and the OIDC back channel.
            var handler = ProxyHelper.CreateHandler(settings);
            // An empty secret is sent as null, not as an empty string.
            var options = new OidcClientOptions
            {
                Authority = settings.IssuerUri,
                ClientId = settings.ClientID,
                ClientSecret = string.IsNullOrEmpty(settings.ClientSecret) ? null : settings.ClientSecret,
                RedirectUri = settings.RedirectUri,
                Scope = settings.Scope,
                BackchannelHandler = handler,
            };
            // The behavior may change the options before they are used.
            _behavior.ConfigureOptions(options);

            var userIdentifier = _behavior.GetUserIdentifier(settings);
            // A token held in memory wins; TokenStore is read only when the behavior persists
            // tokens.
            var refreshToken = _refreshToken ?? (_behavior.ShouldPersistTokens ? TokenStore.Read(userIdentifier) : null);
            if (refreshToken != null)
            {
                var tokenEndpoint = await _behavior.ResolveTokenEndpointAsync(options, handler);
                // Passing false means that disposing the HttpClient leaves the handler open,
                // because options.BackchannelHandler still needs it for the sign-in below.
                using (var http = new HttpClient(handler, false))
                {
                    var response = await http.RequestRefreshTokenAsync(new RefreshTokenRequest
                    {
                        Address = tokenEndpoint,
                        ClientId = options.ClientId,
                        ClientSecret = options.ClientSecret,
                        RefreshToken = refreshToken
                    });
                    if (!response.IsError)
                    {
                        // The old refresh token is kept when the response brings no new one. The
                        // expiry is now plus ExpiresIn, so 3600 gives one hour ahead, in UTC.
                        Accept(userIdentifier, response.AccessToken, response.RefreshToken ?? refreshToken,
                            DateTime.UtcNow.AddSeconds(response.ExpiresIn), response.IdentityToken);
                        return _accessToken;
                    }
                    Trace.WriteLine($"[QuadeLorClient] Refresh failed ({response.Error}), signing in again");
                    // Clears every token, and the stored one when tokens are persisted, so the
                    // rejected refresh token is not tried again.
                    Accept(userIdentifier, null, null, null, null);
                }
            }

            _behavior.PreLogin(settings, handler);
            // Set through the type name before the browser is created, so the value is shared by
            // the whole process, not just this client.
            ExtendedWebView2.PersistentUserIdentifier = userIdentifier;
            options.Browser = _browserFactory.CreateBrowser();
            // The "as" cast gives null extra parameters when the behavior returns anything other
            // than an IDictionary<string, string>.
            var result = await new OidcClient(options).LoginAsync(new LoginRequest
            {
                FrontChannelExtraParameters = _behavior.GetExtraLoginParameters(settings) as IDictionary<string, string>
            });
            // Accept is not called here, so the token fields keep whatever they held at this
            // point.
            if (result.IsError)
            {
                Trace.WriteLine($"[QuadeLorClient] Sign-in failed: {result.Error}");
                return null;
            }

            // Converted to UTC to match the refresh path, which uses DateTime.UtcNow.
            Accept(userIdentifier, result.AccessToken, result.RefreshToken, result.AccessTokenExpiration.ToUniversalTime(), result.IdentityToken);
            return _accessToken;
        }

        /// <summary>
        /// With a null accessToken, this clears the token state and leaves LoggedInUser unchanged.
        /// When tokens are persisted, a null refresh token deletes the stored value.
        /// </summary>
        private void Accept(string userIdentifier, string accessToken, string refreshToken, DateTime? expiresAt, string identityToken)
        {
            _accessToken = accessToken;
            _refreshToken = refreshToken;
            _expiresAt = expiresAt;
            if (accessToken != null)
            {
                // The identity token's claims are tried before the access token's; if neither
                // names a user, the previous name stays.
                LoggedInUser = JwtRoutines.GetUserName(JwtRoutines.ReadPayload(identityToken))
                    ?? JwtRoutines.GetUserName(JwtRoutines.ReadPayload(accessToken))
                    ?? LoggedInUser;
            }
            if (_behavior.ShouldPersistTokens)
                TokenStore.Save(userIdentifier, refreshToken);
        }

        /// <summary>
        /// The provider's settings, with the COM properties that were set laid over them unless
        /// the provider ignores them.
        /// </summary>
        private IOidcSettings LoadSettings()
        {
            var settings = _provider.GetSettings();
            // With overrides ignored, the provider's own settings object, and its type, are
            // returned as they are.
            if (_behavior.IgnoreComPropertyOverrides)
                return settings;

            // Here the result is always an M360OidcSettings; Scope and the proxy values come only
            // from the provider.
            return new M360OidcSettings
            {
                M360Domain = Pick(M360Domain, (settings as M360OidcSettings)?.M360Domain),
                M360Tenant = Pick(M360Tenant, (settings as M360OidcSettings)?.M360Tenant),
                IssuerUri = Pick(IssuerUri, settings.IssuerUri),
                ClientID = Pick(ClientID, settings.ClientID),
                ClientSecret = Pick(ClientSecret, settings.ClientSecret),
                RedirectUri = Pick(RedirectUri, settings.RedirectUri),
                Scope = settings.Scope,
                ProxyAddress = settings.ProxyAddress,
                ProxyUsername = settings.ProxyUsername,
                ProxyPassword = settings.ProxyPassword,
            };
        }

        /// <summary>
        /// Pick("", "x") and Pick(null, "x") both give "x", while Pick("y", "x") gives "y".
        /// </summary>
        private static string Pick(string comValue, string configured)
        {
            return string.IsNullOrEmpty(comValue) ? configured : comValue;
        }
    }
}
