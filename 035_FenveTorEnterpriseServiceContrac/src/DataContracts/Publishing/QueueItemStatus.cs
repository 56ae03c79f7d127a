using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Overall status for a queue item in the publishing queue
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum QueueItemStatus
    {
        /// <summary>
        /// Completed is 0, so an unset status reads as completed, not pending.
        /// </summary>
        [EnumMember]
        Completed = 0,
        [EnumMember]
        Failed = 1,
        [EnumMember]
        Canceled = 2,
        [EnumMember]
        Obsolete = 3,
        [EnumMember]
        Pending = 4,
        // Names used by 007 (data layer).
        AwaitingProcessing = 5,
        AwaitingPublishing = 6,
        Success = 7,
        // Name used by the Explorer source adapter (008).
        Fail = Failed,
        // Names the vault module (009) uses.
        Error = 8,
        // Name used by 014 (web application).
        Ok = Success,
    }
}
