using Newtonsoft.Json;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// An Explorer Client shared folder that is listed in LwsRequest.SharedFolders.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class LwsSharedFolder
    {
        /// <summary>
        /// Unique ID for this shared folder
        /// </summary>
        [JsonProperty("ID")]
        public string ID { get; set; }
        /// <summary>
        /// Repository where the shared folder is created.
        /// Enterprise Services will run a process on the repository
        /// where this shared folders was created.
        /// </summary>
        [JsonProperty("Vault")]
        public string Vault { get; set; }
        /// <summary>
        /// Local folder where the document will be copied to.
        /// </summary>
        [JsonProperty("WorkspaceLocation")]
        public string WorkspaceLocation { get; set; }
    }
}
