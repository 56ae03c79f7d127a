using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// Where an application of the suite runs (a row of BCAppLocationCatalog).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class AppLocation
    {
        [DataMember]
        public ApplicationType AppType { get; set; }

        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public DateTime LastModified { get; set; }
    }
}
