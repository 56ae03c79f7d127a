/*
 * Serializable pair of a validity flag and a folder status code, written under JSON keys that
 * match the property names.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonObject]
    public class CacheFolderStatus
    {
        [JsonProperty("IsValid")]
        public bool IsValid { get; set; }
        [JsonProperty("ErrorCode")]
        public SiteCacheFolderStatusCode ErrorCode { get; set; }
    }

}
