using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian
{
    /// <summary>
    /// Defines the directions of references that are to be included in the
    /// set of objects within a related resource
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [System.Flags]
    public enum RelationReferenceFlags
    {
        /// <summary>
        /// All outgoing references when finding relationships for a document
        /// </summary>
        [EnumMember]
        Outgoing = 0x01,
        /// <summary>
        /// All incoming references when finding relationships for a document
        /// </summary>
        [EnumMember]
        Incoming = 0x02,
        /// <summary>
        /// All incoming and outgoing references
        /// </summary>
        [EnumMember]
        All = 0x03
    }
}
