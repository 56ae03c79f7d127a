/*
 * Wraps a TagSynchronizationResult as the tag synchronization task's output, so the result travels
 * as one data member named TaskResult.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.TagSynchronization
{
    /// <summary>
    /// Represents the tag synchronization task output.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public sealed class TagSynchronizationTaskOutput
    {
        [DataMember]
        public TagSynchronizationResult TaskResult { get; set; }
    }
}
