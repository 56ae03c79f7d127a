/*
 * Data contract for one site cache server registration. WCF and binary serialization both carry
 * it, and RegisterSiteCacheServer receives it together with the acting user.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.SiteCache.Models.Administration
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices", Name = nameof(RegisteredSiteCacheServer))]
    public class RegisteredSiteCacheServer
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string PreferableForSubnets { get; set; }
    }
}
