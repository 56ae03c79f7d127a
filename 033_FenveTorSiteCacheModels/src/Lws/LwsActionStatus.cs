/*
 * Three-way outcome of an Lws action, written to JSON by name rather than by number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LwsActionStatus
    {
        Succeeded,
        Failed,
        Pending,
    }
}
