using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    /// <summary>
    /// Values have no explicit numbers, so the wire name is what DataContract serialization sends;
    /// reordering still changes any stored integer values.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AuditApplication
    {
        [EnumMember]
        Publisher,
        [EnumMember]
        Client,
        [EnumMember]
        UserManagement,
        // Names the Explorer server (013) uses.
        Explorer = 3,
        // Names the Enterprise Service program (006) uses.
        ECMConfiguratorWeb = UserManagement,
        UI = Client,
        [EnumMember]
        Scheduler = 4,
    }

}
