/*
 * Declares a user synchronization task input with no members beyond TaskInputBase.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Represents the user synchronization task input.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
       public class M360UserSynchronizationInput : TaskInputBase
           
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public M360UserSynchronizationInput() : base() { OnDeserializing(); }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context) { OnDeserializing(); }

        /// <summary>
        /// The constructor and the deserialization callback share this empty method as the one
        /// place for defaults.
        /// </summary>
        void OnDeserializing() { }
    }
}
