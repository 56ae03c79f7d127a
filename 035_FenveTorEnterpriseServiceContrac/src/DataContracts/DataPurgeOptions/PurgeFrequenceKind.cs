using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions
{
    /// <summary>
    /// Describes how often the data package purge process will be triggered
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PurgeFrequenceKind
    {
        /// <summary>
        /// Never is 0, so an unset purge setting means no purge.
        /// </summary>
        [EnumMember]
        Never,
        [EnumMember]
        Older,
        [EnumMember]
        LimitExceeding,
        // Names used by 007 (data layer).
        Automatic,
        Daily,
        IntervalPurge
    }
}
