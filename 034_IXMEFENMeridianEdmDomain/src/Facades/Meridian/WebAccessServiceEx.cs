/*
 * Extends the web access service client so that each outgoing web request carries a bearer token
 * from the token provider in its Authorization header.
 */
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Domain.WebAccessService;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    [ExcludeFromCodeCoverage]
    public class WebAccessServiceEx : ICWebAccessService
    {
        private readonly ITokenProvider _tokenProvider;

        public WebAccessServiceEx(ITokenProvider tokenProvider)
        {
            _tokenProvider = tokenProvider;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var webRequest = base.GetWebRequest(uri);

            // The token is fetched for every request; a null or empty token sends the request
            // without the header.
            var bearerToken = _tokenProvider.GetToken();

            if (!string.IsNullOrEmpty(bearerToken))
            {
                webRequest.Headers.Add("Authorization", "Bearer " + bearerToken);
            }

            return webRequest;
        }
    }
}
