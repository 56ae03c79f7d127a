/*
 * Interval choices in seconds with display labels. Each value matches the ScSpanBase member of the
 * same name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScSpanInterval
    {
        [Description("No delay")]
        NoDelay = 0,
        [Description("5 min")]
        FiveMins = 5 * 60,
        [Description("10 min")]
        TenMins = 10 * 60,
        [Description("15 min")]
        FifteenMins = 15 * 60,
        [Description("30 min")]
        ThirtyMins = 30 * 60,
        /// <summary>
        /// 3600 seconds, the longest interval here.
        /// </summary>
        [Description("1 hour")]
        OneHour = 60 * 60
    }
}
