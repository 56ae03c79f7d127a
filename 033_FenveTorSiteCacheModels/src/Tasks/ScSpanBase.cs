/*
 * Time spans whose numeric values are seconds, each with a Description label for display. JSON
 * carries the member name. This is the widest list, and every value in ScSpanDelay,
 * ScSpanDuration, ScSpanInterval and ScSpanLimit appears here too, so a numeric cast from any of
 * them gives a named member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScSpanBase
    {
        [Description("No delay")]
        NoDelay = 0,
        [Description("30 sec")]
        ThirtySecs = 30,
        [Description("1 min")]
        OneMin = 60,
        [Description("5 min")]
        FiveMins = 5 * 60,
        [Description("10 min")]
        TenMins = 10 * 60,
        [Description("15 min")]
        FifteenMins = 15 * 60,
        [Description("30 min")]
        ThirtyMins = 30 * 60,
        [Description("1 hour")]
        OneHour = 60 * 60,
        /// <summary>
        /// 60 * 60 * 2 = 7200 seconds.
        /// </summary>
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
        /// Three days: 60 * 60 * 3 * 24 = 259200 seconds, the largest span.
        /// </summary>
        [Description("3 day")]
        ThreeDays = 60 * 60 * 3 * 24
    }
}
