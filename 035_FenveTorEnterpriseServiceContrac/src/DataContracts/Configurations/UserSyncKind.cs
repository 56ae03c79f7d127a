/*
 * Lists user synchronization modes as a data contract. Every member carries EnumMember, so all six
 * are serialized by name, and with no explicit values they are numbered 0 to 5 in declared order.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// User synchronization options
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum UserSyncKind
    {
        [EnumMember]
        Always,
        [EnumMember]
        PrimaryOnly,
        [EnumMember]
        Never,
        // Modes other parts use.
        [EnumMember]
        GroupOnlyOnInsert,
        [EnumMember]
        SynchronizeAndControl,
        [EnumMember]
        SynchronizeControlDomainUsers
    }
}
