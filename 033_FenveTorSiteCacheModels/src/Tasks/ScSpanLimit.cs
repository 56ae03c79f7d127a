/*
 * Limit choices in seconds with display labels, running from thirty minutes to three days besides
 * zero. Each value matches the ScSpanBase member of the same name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScSpanLimit
    {
        /// <summary>
        /// Zero is the only value below thirty minutes.
        /// </summary>
        [Description("No delay")]
        NoDelay = 0,
        [Description("30 min")]
        ThirtyMins = 30 * 60,
        [Description("1 hour")]
        OneHour = 60 * 60,
        [Description("2 hour")]
        TwoHours = 60 * 60 * 2,
        [Description("4 hour")]
        FourHours = 60 * 60 * 4,
        [Description("8 hour")]
        EightHours = 60 * 60 * 8,
        [Description("12 hour")]
        TwelveHours = 60 * 60 * 12,
        [Description("1 day")]
        OneDay = 60 * 60 * 24,
        /// <summary>
        /// 60 * 60 * 3 * 24 = 259200 seconds.
        /// </summary>
        [Description("3 day")]
        ThreeDays = 60 * 60 * 3 * 24
    }
}
