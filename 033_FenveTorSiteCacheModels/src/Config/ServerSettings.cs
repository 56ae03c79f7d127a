/*
 * Serializable server settings made of three plain strings. None of them is parsed or validated
 * here, and PreferableForSubnets stays a single unparsed string.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonObject]
    public class ServerSettings
    {
        [JsonProperty("CacheFolder")]
        public string CacheFolder { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("PreferableForSubnets")]
        public string PreferableForSubnets { get; set; }

    }
}
