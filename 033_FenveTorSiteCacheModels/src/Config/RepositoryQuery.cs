using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    /// <summary>
    /// A named repository query. Name is the fixed key and DisplayName is the label users can edit.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class RepositoryQuery
    {
        /// <summary>
        /// Fixed - unique query name
        /// </summary>

        [JsonProperty("Name")]
        public string Name { get; set; }

        /// <summary>
        /// User changeable, default is Name
        /// </summary>
        [JsonProperty("DisplayName")]
        public string DisplayName { get; set; }

    }

}
