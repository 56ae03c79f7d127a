/*
 * Serializable log record. Level is free text rather than an enum, and LoggedTime is nullable, so
 * an entry without a time serializes as JSON null.
 */
using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.EventLog
{
    [Serializable]
    [JsonObject]
    public class EventLogEntry
    {
        [JsonProperty("Message")]
        public string Message { get; set; }
        [JsonProperty("Level")]
        public string Level { get; set; }
        [JsonProperty("LoggedTime")]
        public DateTime? LoggedTime { get; set; }
        [JsonProperty("User")]
        public string User { get; set; }
        [JsonProperty("FileName")]
        public string FileName { get; set; }
    }
}
