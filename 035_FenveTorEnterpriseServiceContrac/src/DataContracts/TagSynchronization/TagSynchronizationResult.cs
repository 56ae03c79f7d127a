/*
 * Reports the result of a tag synchronization run as a success flag, a message and a timestamp
 * held as text.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.TagSynchronization
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class TagSynchronizationResult
    {
        public TagSynchronizationResult()
        {
            OnDeserializing();
        }

        [DataMember]
        public String TimeStamp { get; set; }
        
        [DataMember]
        public Boolean Success { get; set; }

        [DataMember]
        public String Message { get; set; }

        #region On Deserializing
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Does nothing, but the constructor and deserialization both call it, so any default
        /// placed here applies on both paths.
        /// </summary>
        void OnDeserializing()
        {
        }
        #endregion Deserializing
    }
}
