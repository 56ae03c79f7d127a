using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    /// <summary>
    /// Status of a repository. Count matters only while the repository is in the Cleaning state.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class RepositorySatus
    {
        /// <summary>
        /// current state
        /// </summary>
        [JsonProperty("State"), JsonConverter(typeof(StringEnumConverter))]
        public RepositoryState State { get; set; }
        /// <summary>
        /// for RepositoryState.Cleaning sets how many files to clean 
        /// </summary>
        [JsonProperty("Count")]
        public int Count { get; set; }
    }

}
