using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian
{
    /// <summary>
    /// Defines the options for finding related entities to a given one
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum EntityRelationKind
    {
        /// <summary>
        /// Values are single bits, but there is no Flags attribute.
        /// </summary>
        [EnumMember]
        DocumentReference = 0x01,
        [EnumMember]
        PropertyValue = 0x02,
        // Names the vault module (009) uses.
        Reference = DocumentReference,
        Property = PropertyValue,
    }
}
