using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    /// <summary>
    /// Describes the possitble actions to be done for the archive member if the archive already exists.
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ArchiveAction
    {
        /// <summary>
        /// Applies to a member only when the archive already exists; declaration order fixes the
        /// implicit values, Merge being 0.
        /// </summary>
        [EnumMember]
        Merge,
        [EnumMember]
        Replace,
        [EnumMember]
        Error,
        [EnumMember]
        Ignore
    }

    /// <summary>
    /// Describes the possible behaviors for archive/file overwriting
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum Overwrite
    {
        /// <summary>
        /// Implicit values run 0 to 2 in declaration order, so inserting a member shifts every
        /// later stored value.
        /// </summary>
        [EnumMember]
        Always,
        [EnumMember]
        IfNewer,
        [EnumMember]
        Never
    }
}
