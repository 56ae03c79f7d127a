using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// The reply to an LwsRequest. It holds one LwsActionResult per action, plus the ids copied
    /// from the request.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class LwsRequestResult
    {
        /// <summary>
        /// this attribute should contain value initially passed with the request
        /// </summary>
        [JsonProperty("RequestId")]
        public string RequestId { get; set; }
        /// <summary>
        /// should contatain same value as passed with the request
        /// </summary>
        [JsonProperty("SourceConnectionId")]
        public string SourceConnectionId { get; set; }
        /// <summary>
        /// should contatain same value as passed with the request
        /// </summary>
        [JsonProperty("TargetConnectionId")]
        public string TargetConnectionId { get; set; }
        /// <summary>
        /// List of action results
        /// </summary>
        [JsonProperty("Results")]
        public List<LwsActionResult> Results { get; set; }
        /// <summary>
        /// when the first result returned
        /// </summary>
        [JsonProperty("Issued")]
        public DateTime Issued { get; set; }
    }
    /// <summary>
    /// Request result extensions
    /// </summary>
    public static class LwsRequestResultExtensions
    {
        /// <summary>
        /// returns true if any action pending 
        /// </summary>
        /// <param name="rr"></param>
        /// <returns></returns>
        public static bool IsPending(this LwsRequestResult rr)
        {
            // Throws if Results is null. An empty list gives false, meaning nothing pending.
            return rr.Results.Any(ar => ar.Status == LwsActionStatus.Pending);
        }
    }
}
