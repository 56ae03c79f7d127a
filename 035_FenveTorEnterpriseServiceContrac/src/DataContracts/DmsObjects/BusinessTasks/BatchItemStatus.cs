using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks
{
    /// <summary>
    /// Combination of both batch processing general status and item specific status
    /// </summary> 
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum BatchItemStatus
    {
        /// <summary>
        /// Item in general has not been processed yet
        /// </summary>
        [EnumMember]
        Pending,
        /// <summary>
        /// Item in general (for this specific operation) has passed the validation rules to be processed, 
        /// its execution process has not started yet
        /// </summary>
        [EnumMember]
        Validated,
        /// <summary>
        /// Item has not passed the validation rules to be processed (for this specific operation)
        /// </summary>
        [EnumMember]
        InvalidOperation,
        /// <summary>
        /// The user does not have enough privileges to execute the opeartion on this item
        /// </summary>
        [EnumMember]
        UnauthorizedOperation,
        /// <summary>
        /// Item passed successfully through the processing stage, its final state is considered complete
        /// and operation has been executed
        /// </summary>
        [EnumMember]
        Succeeded,
        /// <summary>
        /// Item failed during the processing stage; its final state is considered complete and 
        /// the operation has not been executed. If this status is in the entire batch,
        /// it indicates the entire batch processing failed
        /// </summary>
        [EnumMember]
        Failed,
        /// <summary>
        /// The operation has not been executed for this item because some kind of validation failed
        /// </summary>
        [EnumMember]
        Skipped,
        // Name used by 014.
        [EnumMember]
        Success = Succeeded
    }
}
