namespace FenveTor.Hyperion.Business.WebCache
{
    using System;
    using System.Web;
    using System.Web.Caching;

    /// <summary>
    /// Objects the web application keeps between two requests (e.g. an uploaded comment attachment
    /// until the comment is posted), in the application's cache. An entry not read for 30 minutes
    /// is dropped.
    /// </summary>
    public sealed class HyperionCache
    {
        private const string KeyPrefix = "HYPERION_CACHE_";
        private static readonly TimeSpan SlidingExpiration = TimeSpan.FromMinutes(30);

        public static readonly HyperionCache Current = new HyperionCache();

        private HyperionCache()
        {
        }

        public void SetCachedObject(string key, object value)
        {
            HttpRuntime.Cache.Insert(KeyPrefix + key, value, null, Cache.NoAbsoluteExpiration, SlidingExpiration);
        }

        /// <summary>
        /// The object stored under the key; null when there is none (or it expired).
        /// </summary>
        public object GetCachedObject(string key)
        {
            return HttpRuntime.Cache[KeyPrefix + key];
        }

        public void RemoveObjectFromCache(string key)
        {
            HttpRuntime.Cache.Remove(KeyPrefix + key);
        }
    }
}
