using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// this info passed with all requests
    /// </summary>
    [Serializable]
    [JsonObject]
    public class LwsInstance
    {
        /// <summary>
        /// user name
        /// </summary>
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        /// <summary>
        /// machine name
        /// </summary>
        [JsonProperty("MachineName")]
        public string MachineName { get; set; }
        /// <summary>
        /// connection id for both Web Access and Explorer Client. Unique.
        /// </summary>
        [JsonProperty("ConnectionId")]
        public string ConnectionId { get; set; }
    }
}
