using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Defines the options for ordering entity groups
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DmsEntityGroupOrderKind
    {
        /// <summary>
        /// Order entities by database identity
        /// </summary>
        [EnumMember]
        Default = 0,
        /// <summary>
        /// Order entities by Name
        /// </summary>
        [EnumMember]
        DocumentName = 1,
        /// <summary>
        /// Order entities by specified PropertyName
        /// </summary>
        [EnumMember]
        PropertyValue = 2
    }
}
