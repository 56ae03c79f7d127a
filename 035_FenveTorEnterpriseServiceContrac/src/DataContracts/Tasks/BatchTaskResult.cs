using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Represents batch task result
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class BatchTaskResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BatchTaskResult"/> class.
        /// </summary>
        public BatchTaskResult()
        {
            // This shares the initialiser with the deserialization hook, so ItemStates starts as
            // an empty collection on both paths.
            OnDeserializing();
        }


        /// <summary>
        /// Gets or sets a collection of <see cref="TaskToken"/>
        /// </summary>
        [DataMember]
        public Collection<TaskToken> ItemStates { get; set; }


        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Constructors are bypassed when deserializing. This hook keeps ItemStates non-null
            // when the payload has no ItemStates element.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // This empty collection is the default. A serialized ItemStates value set afterwards
            // replaces it.
            ItemStates = new Collection<TaskToken>();
        }

        #endregion
    }
}
