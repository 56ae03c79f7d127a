using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Identifies the rules for setting document types when package generation is to occur
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentTypeKind
    {
        /// <summary>
        /// Original is 0, the value an unset rule holds.
        /// </summary>
        [EnumMember]
        Original = 0,
        [EnumMember]
        FromProperty = 1,
        [EnumMember]
        Custom = 2
    }
}
