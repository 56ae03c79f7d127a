using System;
using Enterprise.Tests.QuadeLor;
using FenveTor.QuadeLor.Client;
using FenveTor.SiteCache.LwsClient.Authentication;
using Xunit;

namespace Enterprise.Tests.LwsClient
{
    public class QuadeLorClientWrapperTests
    {
        [Fact]
        public void WrapperGetsTokenFromTheSignInComponentThroughRefresh()
        {
            // A random tenant keeps this test's stored token apart from any other run.
            var tenant = "tenant-" + Guid.NewGuid().ToString("N");
            using (var service = new SignInStandIn())
            {
                TokenStore.Save(QuadeLorClientTests.UserId(tenant), "rt-1");
                try
                {
                    // As the LWS client does: 003's COM object by its ProgID, configured, then asked.
                    using (var wrapper = new QuadeLorClientWrapper())
                    {
                        wrapper.Configure(new OpenIdConnectSettings
                        {
                            M360Domain = "example.test", M360TenantName = tenant, IssuerUri = service.Authority, ClientId = "lws"
                        });
                        Assert.Equal(SignInStandIn.AccessToken, wrapper.GetAccessToken());
                        Assert.Equal("jdoe@example.test", wrapper.LoggedInUser);
                        // The window from 58 to 61 minutes allows for the time the test itself
                        // takes.
                        Assert.InRange(wrapper.TokenExpiration.Value, DateTime.Now.AddMinutes(58), DateTime.Now.AddMinutes(61));

                        // Still valid: served from memory, not asked again.
                        Assert.Equal(SignInStandIn.AccessToken, wrapper.GetAccessToken());
                    }
                    // A single token request proves the second GetAccessToken call was answered
                    // from the cached token.
                    Assert.Single(service.TokenRequests);
                    Assert.Contains("client_id=lws", service.TokenRequests[0]);
                    // The refresh token returned by the service must replace the seeded one.
                    Assert.Equal("rt-2", TokenStore.Read(QuadeLorClientTests.UserId(tenant)));
                }
                finally { TokenStore.Save(QuadeLorClientTests.UserId(tenant), null); }
            }
        }
    }
}
