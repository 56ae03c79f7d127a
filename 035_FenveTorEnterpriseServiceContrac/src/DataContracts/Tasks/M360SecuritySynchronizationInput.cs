/*
 * Declares a security synchronization task input that adds no data of its own to TaskInputBase.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Represents the security synchronization task input.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
       public class M360SecuritySynchronizationInput : TaskInputBase
           
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public M360SecuritySynchronizationInput() : base() { OnDeserializing(); }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context) { OnDeserializing(); }

        /// <summary>
        /// Left empty; the constructor and the OnDeserializing callback both run it, so defaults
        /// added here reach constructed and received instances alike.
        /// </summary>
        void OnDeserializing()
        {
           
        }
    }
}
