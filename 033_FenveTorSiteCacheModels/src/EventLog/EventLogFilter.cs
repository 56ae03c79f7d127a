/*
 * Serializable query for log entries that combines match criteria with paging. No defaults are
 * set, so omitted ints read as 0 and omitted strings read as null.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.EventLog
{
    [Serializable]
    [JsonObject]
    public class EventLogFilter
    {
        [JsonProperty("Channel")]
        public string Channel { get; set; }
        [JsonProperty("MaxLevel")]
        public int MaxLevel { get; set; }
        [JsonProperty("User")]
        public string User { get; set; }
        [JsonProperty("FileName")]
        public string FileName { get; set; }
        [JsonProperty("MsgContains")]
        public string MsgContains { get; set; }
        [JsonProperty("DaysSkip")]
        public int DaysSkip { get; set; }
        [JsonProperty("Page")]
        public int Page { get; set; }
        [JsonProperty("PerPage")]
        public int PerPage { get; set; }
    }
}
