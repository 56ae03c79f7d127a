using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Describes the actions regarding identities in pending operations.
    /// When an object is moved/deleted it will originate a move a delete operation respectively. 
    /// However, when an object is moved and then moved again, then we need to perform an 
    /// additional action on the initial move pending operation to keep consistency.
    /// In the same way, when an object is moved and then deleted, the move will have to be removed
    /// and maybe a explicit purge of the identity should performed.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PendingItemRemoveKind
    {
        /// <summary>
        /// Values are implicit, so Keep is 0 and is the result when none is set.
        /// </summary>
        [EnumMember]
        Keep,
        [EnumMember]
        Cancel,
        [EnumMember]
        Purge,
        // Names used by 007 (data layer).
        Remove = Purge
    }
}
