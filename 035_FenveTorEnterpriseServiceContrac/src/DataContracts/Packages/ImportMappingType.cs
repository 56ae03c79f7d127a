using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ImportMappingType
    {
        /// <summary>
        /// Values are implicit, so None is 0, the value an unset mapping holds.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// User defined constant value
        /// </summary>
        [EnumMember]
        FixedValue,
        /// <summary>Property field in the source package
        /// </summary>
        [EnumMember]
        SourceField,
        /// <summary>
        /// Expression is the last implicit value, 3; new members go after it to keep stored values.
        /// </summary>
        [EnumMember]
        Expression,
        // Names used by 007 (data layer).
        Package,
        // Names the package part (010) uses; same value where they mean the same.
        DoNotMap = None,
        DefaultValue = FixedValue,
        SourceIndex = SourceField,
        MappingScript = Expression,
        LookupTable = 5,
    }
}
