/*
 * Carries the synchronization configuration and the time of the last successful run into a tag
 * synchronization task.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.TagSynchronization
{
    /// <summary>
    /// The tag synchronization task
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public sealed class TagSynchronizationTaskInput : TaskInputBase
    {
        #region Constructor Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TagSynchronizationTaskInput() : base()
        {
            // Deserialization skips constructors, so this default is not applied to received
            // instances.
            Description = "Tag synchronization.";
        }
        #endregion Constructor Methods

        [DataMember]
        public TagSynchronizationConfiguration TaskConfiguration { get; set; }

        /// <summary>
        /// Nullable, so it stays null until a time is set.
        /// </summary>
        [DataMember]
        public DateTime? LastSuccesfullExecutionTime { get; set; }
    }
}
