using System;
using System.Collections.Generic;
using FenveTor.SiteCache.Api.Client.Support;

namespace FenveTor.SiteCache.Api.Client
{
    /// <summary>
    /// Health of a site cache server: the users that are active on it.
    /// </summary>
    public class HealthyApi : RestHelper
    {
        public HealthyApi(string siteCacheUrl, ICustomTokenHandler tokenHandler)
            : base(BearerTokenHandler.Create(tokenHandler))
        {
            SetServerUrl(siteCacheUrl, "api/healthy/");
        }

        /// <summary>
        /// Returns the active users, or null with the reason in error when the server does not answer.
        /// </summary>
        public List<string> HealthyUsers(out string error)
        {
            error = null;
            try
            {
                return HttpGet<List<string>>("users") ?? new List<string>();
            }
            catch (Exception ex)
            {
                error = ex.GetBaseException().Message;
                return null;
            }
        }
    }
}
