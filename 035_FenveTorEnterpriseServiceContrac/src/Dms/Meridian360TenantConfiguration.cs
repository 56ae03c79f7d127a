/*
 * Data contract carrying one tenant's id, names, file size and count limits, and web API URL, in
 * the shared service namespace. Each property is a DataMember without an explicit Name, so
 * renaming a property changes its name on the wire.
 */
namespace FenveTor.EnterpriseService.Contracts.Dms
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class Meridian360TenantConfiguration
    {
        [DataMember]
        public Guid TenantId { get; set; }
        [DataMember]
        public string TenantName { get; set; }
        [DataMember]
        public string TenantDisplayName { get; set; }
        [DataMember]
        public long MaxTotalFilesSize { get; set; }
        [DataMember]
        public int MaxTotalFilesCount { get; set; }
        [DataMember]
        public string PlatformWebApiUrl { get; set; }
    }
}
