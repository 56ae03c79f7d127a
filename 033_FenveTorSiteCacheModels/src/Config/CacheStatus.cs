/*
 * Serializable cache usage snapshot. The file count is an int, while the three byte quantities are
 * longs, so sizes above the int range of about 2 GB still fit.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonObject]
    public class CacheStatus
    {
        [JsonProperty("NumberOfFiles")]
        public int NumberOfFiles { get; set; }
        [JsonProperty("DiskSpaceUsed")]
        public long DiskSpaceUsed { get; set; }
        [JsonProperty("FreeBytesAvailable")]
        public long FreeBytesAvailable { get; set; }
        [JsonProperty("TotalNumberOfBytes")]
        public long TotalNumberOfBytes { get; set; }
    }

}
