/*
 * Serializable cache settings holding an expiration in days, a size limit in a long, and a flag
 * for whether that limit is calculated automatically.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonObject]
    public class CacheConfig
    {

        [JsonProperty("DaysExpiration")]
        public int DaysExpiration { get; set; }
        [JsonProperty("MaxCacheSize")]
        public long MaxCacheSize { get; set; }
        [JsonProperty("IsMaxCacheSizeCalculatedAutomatically")]
        public bool IsMaxCacheSizeCalculatedAutomatically { get; set; }
    }
}
