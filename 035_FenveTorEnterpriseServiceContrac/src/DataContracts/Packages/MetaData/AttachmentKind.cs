using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData
{
    /// <summary>
    /// Kind for file references included in an import that are not renditions
    /// </summary>
    [Serializable]
    public enum AttachmentKind
    {
        /// <summary>
        /// Undefined is 0, so an unset kind reads as undefined; no DataContract is given, so
        /// EnumMember is not read by the DataContract serializer.
        /// </summary>
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Redlines = 1,
        [EnumMember]
        Thumbnail = 2
    }
}
