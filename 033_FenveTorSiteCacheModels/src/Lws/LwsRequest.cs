using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// One batch of actions between two connections. The result echoes RequestId and both
    /// connection ids so the reply can be matched to its request.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class LwsRequest
    {
        /// <summary>
        /// Callers match results to requests by this id.
        /// </summary>
        [JsonProperty("RequestId")]
        public string RequestId { get; set; }
        /// <summary>
        /// The connection that issued the request. It is echoed in
        /// LwsRequestResult.SourceConnectionId.
        /// </summary>
        [JsonProperty("SourceConnectionId")]
        public string SourceConnectionId { get; set; }
        /// <summary>
        /// target connection id
        /// </summary>
        [JsonProperty("TargetConnectionId")]
        public string TargetConnectionId { get; set; }
        /// <summary>
        /// repository name
        /// </summary>
        [JsonProperty("RepositoryName")]
        public string RepositoryName { get; set; }
        /// <summary>
        /// list of action for the request
        /// </summary>
        [JsonProperty("Actions")]
        public List<LwsAction> Actions { get; set; }
        /// <summary>
        /// user name Null or empty for Explorer Client to
        /// use the cache folder where user logged on.
        /// </summary>
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        /// <summary>
        /// Client expiration time for this request.
        /// 0 means No Expiration and request will live as
        /// long as the connection is open.
        /// </summary>
        [JsonProperty("ExpiresAtTicks")]
        public long ExpiresAtTicks { get; set; }
        /// <summary>
        /// list of explorer client shared folders
        /// </summary>
        [JsonProperty("SharedFolders")]
        public List<LwsSharedFolder> SharedFolders { get; set; }
        /// <summary>
        /// the attribute contains web access view id
        /// </summary>
        [JsonProperty("ViewID")]
        public string ViewID { get; set; }

    }
}
