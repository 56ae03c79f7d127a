using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Enum to represent the PropertyType (kind of property) property
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PropertyType
    {
        /// <summary>
        /// System is 0, so an unset property type reads as System.
        /// </summary>
        [EnumMember]
        System = 0,
        [EnumMember]
        Custom = 1,
        [EnumMember]
        External = 2,
        // 012's names (Explorer property definitions).
        [EnumMember]
        Native = 3,
        [EnumMember]
        Cloned = 4,
        // Names the Explorer server (013) uses.
        CustomData = 5,
        GlobalCustom = 6,
        Lookup = 7,
        MultiValued = 8,
        Regular = Custom,
        SingleValued = 10,
        pText = 11,
        // Names the vault module (009) uses.
        User = Custom,
        // Names the DMS Explorer module (008) uses.
        Tag = 12,
        ComputedProperty = 13,
        CustomProperty = Custom,
        // Name the web application (014) uses for the system-maintained properties.
        Internal = System,
    }
}
