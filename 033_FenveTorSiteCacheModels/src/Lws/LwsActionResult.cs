using FenveTor.SiteCache.Models.Support;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    [Serializable]
    [JsonObject]
    public class LwsActionResult
    {
        /// <summary>
        /// Result status of the action.
        /// </summary>
        [JsonProperty("Status"), JsonConverter(typeof(StringEnumConverter))]
        public LwsActionStatus Status { get; set; }
        /// <summary>
        /// returns passed action. 
        /// </summary>
        [JsonProperty("Action")]
        public LwsAction Action { get; set; }
        /// <summary>
        /// Optional message explaining the result. Requires desktop client to display it.
        /// </summary>
        [JsonProperty("Message")]
        public string Message { get; set; }

        /// <summary>
        /// A second status that goes with Status. It is written as the enum name, so renaming a
        /// member changes the wire format.
        /// </summary>
        [JsonProperty("ExtStatus"), JsonConverter(typeof(StringEnumConverter))]
        public LwsActionExtStatus ExtStatus { get; set; }

        /// <summary>
        /// Web Access Only - URL - based on session being on work
        /// </summary>
        [JsonProperty("URL")]
        public string URL { get; set; }

        /// <summary>
        /// Can be null for non-file types, for example Folders
        /// </summary>
        [JsonProperty("FilePath")]
        public string FilePath { get; set; }

    }
}
