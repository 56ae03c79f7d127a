/*
 * Holds a tenancy domain name, package import and scan flags, a polling interval and a landing
 * URL. The constructor and the OnDeserializing callback both apply the default tenancy domain,
 * because deserialization skips the constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    public class Meridian360Portal
    {
        [DataMember]
        public bool ScanReceivedPackages { get; set; } = true;

        public Meridian360Portal()
        {
            OnDeserializing();
        }

        [DataMember]
        public string TenancyDomainName { get; set; }

        [DataMember]
        public bool ImportReceivedPackages { get; set; }

        [DataMember]
        public int PollPackagesInterval { get; set; }

        [DataMember]
        public string LandingUrl { get;  set; }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            TenancyDomainName = "meridian360.example";
        }
    }
}
