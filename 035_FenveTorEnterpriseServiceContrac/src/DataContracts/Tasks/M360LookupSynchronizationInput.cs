/*
 * Declares a lookup synchronization task input that adds no members of its own to TaskInputBase.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Represents the lookup synchronization task input.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
       public class M360LookupSynchronizationInput : TaskInputBase
           
    {
        #region Constructor Methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public M360LookupSynchronizationInput() : base() { OnDeserializing(); }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context) { OnDeserializing(); }

        /// <summary>
        /// Empty, but the constructor and deserialization both call it, so any default placed here
        /// applies on both paths.
        /// </summary>
        void OnDeserializing()
        {
           
        }
        #endregion
    }
}
