/*
 * Supplies an OpenID Connect access token, returning an empty string when that authentication is
 * turned off in configuration. The token is cached in memory with its UTC expiry and reused until
 * under a minute remains. A new one is then requested from the issuer's /connect/token endpoint
 * with the configured client id and secret, under a lock. An error response or failing to get the
 * lock within 60 seconds raises InvalidOperationException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;

using IdentityModel.Client;

using log4net;

using IXMEFEN.MeridianEdm.Domain.Facades;

using Newtonsoft.Json;

namespace IXMEFEN.MeridianEdm.Domain.Security
{
    [ExcludeFromCodeCoverage]
    public class TokenProvider : ITokenProvider
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IEnterpriseWebAppConfig _enterpriseConfiguration;
        private readonly IAuthorizationConfig _authorizationConfig;

        /// <summary>
        /// Cached token and its UTC expiry; both are written only inside the locked block in
        /// GetToken.
        /// </summary>
        private string _token;
        private DateTime _expiresAt;
        private readonly object _lock = new object();

        public TokenProvider(IEnterpriseWebAppConfig enterpriseConfiguration, IAuthorizationConfig authorizationConfig)
        {
            _enterpriseConfiguration = enterpriseConfiguration;
            _authorizationConfig = authorizationConfig;
        }

        public string GetToken()
        {
            if (!_enterpriseConfiguration.UseOpenIdConnectAuthentication)
            {
                return string.Empty;
            }

            if (IsTokenExpiring())
            {
                // Waits up to 60 seconds for the lock; expiry is not checked again after entering,
                // so a thread that waited out another thread's refresh still sends its own
                // request.
                if (Monitor.TryEnter(_lock, 60000))
                {
                    var url = _enterpriseConfiguration.IssuerUri + "/connect/token";
                    var uid = _authorizationConfig.OpenIdConnectBootstrapManagerClientId;
                    var pwd = _authorizationConfig.OpenIdConnectBootstrapManagerClientSecret;
                    
                    try
                    {
                        Log.Debug(">Request access token. Url: " + url);
                        var client = new TokenClient(new System.Net.Http.HttpClient(), new TokenClientOptions { Address = url, ClientId = uid, ClientSecret = pwd });
                        // Runs synchronously by blocking on the async request; the response's
                        // AccessToken and ExpiresIn fill the cache below.
                        var task = client.RequestPasswordTokenAsync("any", "any", "powerwebapi");
                        var tokenResponse = task.GetAwaiter().GetResult();
                        if (tokenResponse.IsError)
                            throw new InvalidOperationException("Authorization access token retrieval error occured. Error: " + tokenResponse.Error + ", Details: " + tokenResponse.Json?.ToString(Formatting.None));

                        _token = tokenResponse.AccessToken;
                        // ExpiresIn is in seconds; e.g. 3600 sets expiry one hour ahead, and
                        // IsTokenExpiring reports true from 59 minutes on.
                        _expiresAt = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn);
                        return _token;
                    }
                    finally
                    {
                        // Releases the lock whether the request succeeded or threw, so a failed
                        // refresh does not block later callers.
                        Monitor.Exit(_lock);
                        Log.Debug("<Request access token");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Could not obtain lock to request access token.");
                }
            }
            return _token;
        }

        private bool IsTokenExpiring()
        {
            // No token yet, as on the first call or after an empty response, forces a request.
            if (string.IsNullOrEmpty(_token))
            {
                return true;
            }
            // Treats the token as expiring one minute early, so a cached token is replaced once
            // fewer than 60 seconds remain.
            return DateTime.UtcNow >= _expiresAt.AddMinutes(-1);
        }
    }
}
