/*
 * Wraps a site cache server's configuration endpoints, reading its settings and adding or removing
 * web application addresses through RestHelper calls relative to api/configuration/.
 */
using System;
using FenveTor.SiteCache.Api.Client.Support;
using FenveTor.SiteCache.Models.Config;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Settings of a site cache server and the web application addresses registered with it.
    /// </summary>
    public class ConfigurationApi : RestHelper
    {
        public ConfigurationApi(string siteCacheUrl, ICustomTokenHandler tokenHandler)
            : base(BearerTokenHandler.Create(tokenHandler))
        {
            SetServerUrl(siteCacheUrl, "api/configuration/");
        }

        public ServerSettings GetSettings()
        {
            return HttpGet<ServerSettings>("settings");
        }

        public void RegisterHyperionURL(string url)
        {
            HttpPost<object>("hyperionurls", url);
        }

        public void UnregisterHyperionURL(string url)
        {
            // The address travels in the query string, so EscapeDataString encodes characters such
            // as & or ? that would otherwise split it.
            HttpDelete("hyperionurls?url=" + Uri.EscapeDataString(url));
        }
    }
}
