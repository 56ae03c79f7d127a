/*
 * Checks that QuadeLorClient drops a refresh token that the sign-in service rejects and returns
 * null when the user cancels interactive sign-in. SignInStandIn serves OpenID discovery, an empty
 * key set and a token endpoint through HttpListener on a free loopback port.
 * CancellingBrowserFactory plays the user by cancelling every sign-in window and counting how many
 * were opened. The test saves a rejected token under a user identifier built from a unique tenant,
 * so no other stored token is touched, and it clears that entry in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FenveTor.QuadeLor.Browser;
using FenveTor.QuadeLor.Client;
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Settings;
using IdentityModel.OidcClient.Browser;
using Xunit;

namespace Enterprise.Tests.QuadeLor
{
    // The sign-in service's stand-in: discovery, keys and a token endpoint on 127.0.0.1 that takes
    // the refresh token "rt-1" only.
    sealed class SignInStandIn : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly string Authority;
        public readonly List<string> TokenRequests = new List<string>();
        public const string AccessToken = "eyJhbGciOiJub25lIn0.eyJwcmVmZXJyZWRfdXNlcm5hbWUiOiJqZG9lQGV4YW1wbGUudGVzdCJ9.x";

        public SignInStandIn()
        {
            // Port 0 makes the system pick a free port. The probe is stopped so that HttpListener
            // can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Authority = $"http://127.0.0.1:{port}/m360";
            // HttpListener prefixes must end in "/", so the prefix covers every path under the
            // authority.
            _listener.Prefixes.Add(Authority + "/");
            _listener.Start();
            // Serve runs in the background; the constructor returns once the listener has started.
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContextAsync throws once Dispose closes the listener, and that ends the loop.
                try { ctx = await _listener.GetContextAsync(); } catch { return; }
                var path = ctx.Request.Url.AbsolutePath;
                string body = null; var status = 200;
                // Paths are matched by suffix, so they work under the "/m360" base of the
                // authority.
                if (path.EndsWith("/.well-known/openid-configuration"))
                    body = $"{{\"issuer\":\"{Authority}\",\"authorization_endpoint\":\"{Authority}/authorize\",\"token_endpoint\":\"{Authority}/token\",\"jwks_uri\":\"{Authority}/jwks\"}}";
                else if (path.EndsWith("/jwks"))
                    body = "{\"keys\":[]}";
                else if (path.EndsWith("/token"))
                {
                    // The whole form body is recorded so that a test can see which grant was
                    // tried.
                    var form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    lock (TokenRequests) TokenRequests.Add(form);
                    // Only a refresh with token "rt-1" succeeds, and it returns "rt-2" as the next
                    // refresh token. Anything else, such as the "revoked" token this test saves,
                    // gets 400 invalid_grant.
                    if (form.Contains("grant_type=refresh_token") && form.Contains("refresh_token=rt-1"))
                        body = $"{{\"access_token\":\"{AccessToken}\",\"token_type\":\"Bearer\",\"expires_in\":3600,\"refresh_token\":\"rt-2\"}}";
                    else { status = 400; body = "{\"error\":\"invalid_grant\"}"; }
                }
                else status = 404;
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                // Paths that are not served have no body, so the 404 is sent with an empty one.
                var bytes = Encoding.UTF8.GetBytes(body ?? "");
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }

    // Stands in for the user at the sign-in window: closes it.
    class CancellingBrowserFactory : IBrowserFactory, IBrowser
    {
        public int Opened;
        public IBrowser CreateBrowser() => this;
        public BrowserType GetBrowserType() => BrowserType.InternetExplorer;
        /// <summary>
        /// Every call counts one opening and reports a user cancel at once, without showing a
        /// window.
        /// </summary>
        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            Opened++;
            return Task.FromResult(new BrowserResult { ResultType = BrowserResultType.UserCancel });
        }
    }

    public class QuadeLorClientTests
    {
        /// <summary>
        /// Gives the identifier the M360 provider behaviour makes for a tenant, which the test uses
        /// as its TokenStore key.
        /// </summary>
        internal static string UserId(string tenant) =>
            new M360ProviderBehavior().GetUserIdentifier(new M360OidcSettings { M360Tenant = tenant });

        [Fact]
        public void RejectedRefreshTokenIsDroppedAndCancelledSignInGivesNull()
        {
            var tenant = "tenant-" + Guid.NewGuid().ToString("N");
            using (var service = new SignInStandIn())
            {
                // A stored token the service rejects forces the client past the refresh step into
                // interactive sign-in.
                TokenStore.Save(UserId(tenant), "revoked");
                try
                {
                    var browser = new CancellingBrowserFactory();
                    var client = new QuadeLorClient(browser, new RegistryReader())
                    {
                        M360Tenant = tenant, IssuerUri = service.Authority, ClientID = "lws", RedirectUri = "https://localhost/lwsclient"
                    };
                    // The rejected refresh leads to exactly one browser opening, and the cancel
                    // gives null rather than an exception.
                    Assert.Null(client.GetAccessToken());
                    Assert.Equal(1, browser.Opened);
                    // After the rejection the stored token is gone, so the next run does not retry
                    // it.
                    Assert.Null(TokenStore.Read(UserId(tenant)));
                    // With no token, TokenExpiration is the empty string.
                    Assert.Equal("", client.TokenExpiration);
                }
                finally { TokenStore.Save(UserId(tenant), null); }
            }
        }
    }
}
