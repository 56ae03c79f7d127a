/*
 * Looks up a user's workstation instances on a site cache server and sends requests to them:
 * ExecuteLwsRequest posts a request, and GetRequestResult reads a result by its request ID.
 */
using System;
using FenveTor.SiteCache.Api.Client.Support;
using FenveTor.SiteCache.Models.Lws;
using FenveTor.SiteCache.Models.Support;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// The workstations (LWS instances) connected to a site cache server and the requests sent to them.
    /// </summary>
    public class WorkspacesApi : RestHelper
    {
        public WorkspacesApi(string siteCacheUrl, ICustomTokenHandler tokenHandler)
            : base(BearerTokenHandler.Create(tokenHandler))
        {
            SetServerUrl(siteCacheUrl, "api/workspaces/");
        }

        public PagedCollection<LwsInstance> GetUserInstances(string accountName)
        {
            // A null account name is sent as an empty userName value, since EscapeDataString
            // throws on null.
            return HttpGet<PagedCollection<LwsInstance>>("instances?userName=" + Uri.EscapeDataString(accountName ?? ""));
        }

        public LwsRequestResult ExecuteLwsRequest(LwsRequest request)
        {
            return HttpPost<LwsRequestResult>("requests", request);
        }

        public LwsRequestResult GetRequestResult(string requestId)
        {
            return HttpGet<LwsRequestResult>("requests/" + EscapeRouteString(requestId));
        }
    }
}
