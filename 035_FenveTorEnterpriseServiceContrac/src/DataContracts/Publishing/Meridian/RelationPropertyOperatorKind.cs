using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian
{
    /// <summary>
    /// Describes the operations that one can perform when evaluation a 2-terms in a relationship condition
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RelationPropertyOperatorKind
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not an operator and marks an unset value.
        /// </summary>
        [EnumMember]
        Equals = 1,
        [EnumMember]
        Contains = 2,
        // Names the vault module (009) uses.
        Equal = Equals,
        NotEqual = 3,
    }
}
