/*
 * Bit flags for weeks of a month, which can be combined with OR.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScWhichWeek
    {
         Empty = 0,
         FirstWeek = 0x1,
         SecondWeek = 0x2,
         ThirdWeek = 0x4,
         FourthWeek = 0x8,
         LastWeek = 0x10,
         /// <summary>
         /// The OR of all five week bits: 1 | 2 | 4 | 8 | 16 = 31.
         /// </summary>
         AllWeeks = 0x1F
    }
}
