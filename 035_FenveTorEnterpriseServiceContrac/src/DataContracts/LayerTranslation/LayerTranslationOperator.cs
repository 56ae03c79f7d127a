using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    /// <summary>
    /// Describes the translation operators for layer names on rendering applications
    /// </summary>
    [Serializable]
    public enum LayerTranslationOperator
    {
        /// <summary>
        /// The values are implicit, Any being 0, and no DataContract is given, so the EnumMember
        /// marks are not read by the DataContract serializer.
        /// </summary>
        [EnumMember]
        Any,
        [EnumMember]
        Contains,
        [EnumMember]
        StartsWith,
        [EnumMember]
        Equal,
        [EnumMember]
        WildCard,
        [EnumMember]
        RegExp,
        // 038's names (PDF layer translation).
        [EnumMember]
        EndsWith,
        Equals = Equal,
        Regex = RegExp,
        WildCards = WildCard
    }
}
