/*
 * Schedule trigger kinds numbered from 1, so the default value 0 matches no named member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScTriggerType
    {
         Time = 1,
         Daily = 2,
         Weekly = 3,
         Monthly = 4,
         MonthlyDOW = 5
    }
}
