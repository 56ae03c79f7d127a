/*
 * Delay choices in seconds with display labels. Each value matches the ScSpanBase member of the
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
    public enum ScSpanDelay
    {
        [Description("No delay")]
        NoDelay = 0,
        [Description("30 sec")]
        ThirtySecs = 30,
        [Description("1 min")]
        OneMin = 60,
        [Description("30 min")]
        ThirtyMins = 30 * 60,
        [Description("1 hour")]
        OneHour = 60 * 60,
        /// <summary>
        /// 60 * 60 * 8 = 28800 seconds. Nothing lies between one hour and eight hours.
        /// </summary>
        [Description("8 hour")]
        EightHours = 60 * 60 * 8,
        [Description("1 day")]
        OneDay = 60 * 60 * 24
    }
}
