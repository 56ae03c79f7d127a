/*
 * Kinds of Lws action, with explicit numbers that skip 2 and 5. JSON uses the names, but any
 * numeric form depends on these values, so don't renumber them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LwsActionType
    {
        Download = 0,
        ConflictDownload = 1,
        Upload = 3,
        ConflictUpload = 4,
        Open = 6,
        Delete = 7,
        Print = 8,
        CheckESignature = 9
    }
}
