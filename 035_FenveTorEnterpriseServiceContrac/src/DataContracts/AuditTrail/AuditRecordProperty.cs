using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    /// <summary>
    /// Describes the properties of an audit record allowed to return
    /// </summary>
    /// <remarks>
    /// The naming convention pattern is the exact property name.
    /// </remarks>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AuditRecordProperty
    {
        /// <summary>
        /// Member names match the audit record property names exactly, so renaming one breaks the
        /// name-based lookup of the returned property.
        /// </summary>
        [EnumMember]
        Id,
        [EnumMember]
        ActionName,
        [EnumMember]
        RepositoryName,
        [EnumMember]
        Context,
        [EnumMember]
        UserName,
        [EnumMember]
        UserFullName,
        [EnumMember]
        ActionArg1,
        [EnumMember]
        ActionArg2,
        [EnumMember]
        ActionArg3,
        [EnumMember]
        ActionDate,
        [EnumMember]
        ObjectID,
        [EnumMember]
        ObjectName,
        [EnumMember]
        ObjectPath,
        [EnumMember]
        ObjectRevision
    }
}
