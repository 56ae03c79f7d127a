/*
 * Task outcome: success, or a failure caused by wrong credentials. JSON stores it by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Tasks
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScResult
    {
        Ok, 
        WrongUsernameOrPassword 
    }
}
