using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.SiteCache.Models.Lws;

namespace FenveTor.SiteCache.Models.Services
{
    /// <summary>
    /// Site cache instance data
    /// </summary>
    [Serializable]
    [DataContract(Name = "ScInstance", Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScInstance
    {
        /// <summary>
        /// server url
        /// </summary>
        [DataMember]
        public string ServerUri { get; set; }
        /// <summary>
        /// instance data, optional; based on cache settings
        /// </summary>
        [DataMember]
        public LwsInstance LwsInstance { get; set; }
    }

    /// <summary>
    /// site cache helth status
    /// </summary>
    [DataContract(Name = "ScHelthStatus", Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScHelthStatus
    {
        /// <summary>
        /// server uri
        /// </summary>
        [DataMember]
        public string ServerUri { get; set; }
        /// <summary>
        /// slow response from storage, flag marker
        /// </summary>
        [DataMember]
        public bool Unavailable { get; set; }
        /// <summary>
        /// web access connection ids
        /// </summary>
        [DataMember]
        public List<string> ActiveUsers { get; set; }
    }
}
