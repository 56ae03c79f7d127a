using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// A site of the Enterprise Server (a row of BCSite) with its user and administrator groups.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseSite
    {
        [DataMember]
        public int BCID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int UserGroupID { get; set; }

        [DataMember]
        public int AdminGroupID { get; set; }
    }
}
