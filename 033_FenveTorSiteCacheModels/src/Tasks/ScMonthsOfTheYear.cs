/*
 * Months as single bits, January 0x1 to December 0x800, ORed into sets: March|June is 0x24 and all
 * twelve 0xFFF; Json.NET writes them by name, as "March, June".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScMonthsOfTheYear
    {
         Empty = 0,
         January = 0x1,
         February = 0x2,
         March = 0x4,
         April = 0x8,
         May = 0x10,
         June = 0x20,
         July = 0x40,
         August = 0x80,
         September = 0x100,
         October = 0x200,
         November = 0x400,
         December = 0x800,
         AllMonths = 0xFFF
    }
}
