/*
 * Duration choices in seconds with display labels. Each value matches the ScSpanBase member of the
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
    public enum ScSpanDuration
    {
        [Description("No delay")]
        NoDelay = 0,
        [Description("15 min")]
        FifteenMins = 15 * 60,
        [Description("30 min")]
        ThirtyMins = 30 * 60,
        [Description("1 hour")]
        OneHour = 60 * 60,
        /// <summary>
        /// 60 * 60 * 12 = 43200 seconds. Nothing lies between one hour and twelve hours.
        /// </summary>
        [Description("12 hour")]
        TwelveHours = 60 * 60 * 12,
        [Description("1 day")]
        OneDay = 60 * 60 * 24
    }
}
