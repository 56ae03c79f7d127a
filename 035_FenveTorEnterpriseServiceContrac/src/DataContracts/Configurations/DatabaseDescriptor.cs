using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// A database: its provider and connection string, and whether it could be reached.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DatabaseDescriptor
    {
        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public DbProviderCategory Provider { get; set; }

        [DataMember]
        public bool IsUnavailable { get; set; }
    }
}
