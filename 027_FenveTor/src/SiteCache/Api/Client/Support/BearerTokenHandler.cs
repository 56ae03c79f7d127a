using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace FenveTor.SiteCache.Api.Client.Support
{
    /// <summary>
    /// Sends the access token of the token handler as a bearer token with each request; without a
    /// token handler the requests go with the default credentials.
    /// </summary>
    public class BearerTokenHandler : DelegatingHandler
    {
        private readonly ICustomTokenHandler _tokenHandler;

        private BearerTokenHandler(ICustomTokenHandler tokenHandler)
            : base(new HttpClientHandler() { UseDefaultCredentials = true })
        {
            _tokenHandler = tokenHandler;
        }

        public static HttpMessageHandler Create(ICustomTokenHandler tokenHandler)
        {
            return tokenHandler == null ? null : new BearerTokenHandler(tokenHandler);
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _tokenHandler.AccessToken);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
