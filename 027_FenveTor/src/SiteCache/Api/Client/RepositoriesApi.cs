/*
 * Changes which content repositories a site cache server caches, through PUT and DELETE calls
 * relative to api/repositories/; each call's result is discarded.
 */
using System.Collections.Generic;
using FenveTor.SiteCache.Api.Client.Support;
using FenveTor.SiteCache.Models.Config;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// The content repositories that a site cache server caches.
    /// </summary>
    public class RepositoriesApi : RestHelper
    {
        public RepositoriesApi(string siteCacheUrl, ICustomTokenHandler tokenHandler)
            : base(BearerTokenHandler.Create(tokenHandler))
        {
            SetServerUrl(siteCacheUrl, "api/repositories/");
        }

        public void UpdateRepositories(List<ContentRepository> repositories)
        {
            // An empty route sends the whole list to the api/repositories/ base in one PUT.
            HttpPut<object>("", repositories);
        }

        public void UpdateRepository(string name, ContentRepository repository)
        {
            // The name becomes a path segment, so EscapeRouteString encodes it before it is
            // appended.
            HttpPut<object>(EscapeRouteString(name), repository);
        }

        public void UnregisterRepository(string name)
        {
            HttpDelete(EscapeRouteString(name));
        }
    }
}
