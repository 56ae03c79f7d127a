/*
 * Days of the week as single bits, Sunday 0x1 to Saturday 0x40, ORed into sets: Monday|Friday is
 * 0x22 and all seven 0x7F; Json.NET writes names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScDaysOfTheWeek
    {
         Empty = 0,
         Sunday = 0x1,
         Monday = 0x2,
         Tuesday = 0x4,
         Wednesday = 0x8,
         Thursday = 0x10,
         Friday = 0x20,
         Saturday = 0x40,
         AllDays = 0x7F
    }
}
