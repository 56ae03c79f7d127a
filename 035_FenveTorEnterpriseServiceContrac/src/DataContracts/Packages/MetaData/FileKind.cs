using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData
{
    /// <summary>
    /// Kind of file references to be included in the import package
    /// </summary>
    [Serializable]
    public enum FileKind
    {
        /// <summary>
        /// Undefined is 0, the value of an unset file kind.
        /// </summary>
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Source = 1,
        [EnumMember]
        HybridPart = 2,
        [EnumMember]
        Rendition = 3
    }
}
