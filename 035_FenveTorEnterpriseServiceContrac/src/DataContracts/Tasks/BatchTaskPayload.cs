using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Defines input for the batch tasking object
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class BatchTaskPayload : TaskInputBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BatchTaskPayload"/> class.
        /// </summary>
        public BatchTaskPayload()
        {
            // This shares the initialiser with deserialization, so Items is never null after
            // either construction or deserialization.
            OnDeserializing();
        }

        #region Serializable Properties

        /// <summary>
        /// Gets the items within the batch
        /// </summary>
        [DataMember]
        public Collection<BatchTaskPayloadItem> Items { get; set; }

        #endregion

        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // DataContractSerializer skips constructors. Without this hook, a payload that omits
            // Items would leave it null rather than empty.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // The collection is created before members are read, so a serialized Items value still
            // replaces this empty instance.
            Items = new Collection<BatchTaskPayloadItem>();
        }

        #endregion
    }
}
