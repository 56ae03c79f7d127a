using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Task input of User Sync Service
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserSyncInput : TaskInputBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserSyncInput"/> class.
        /// </summary>
        public UserSyncInput()
        {
            // The constructor runs the same initialisation as deserialization.
            // DataContractSerializer does not call constructors, so the [OnDeserializing] hook is
            // the only point where defaults are applied on the wire path. The initialiser is empty
            // here, so SyncConfiguration stays null unless the payload supplies it.
            OnDeserializing();
        }

        /// <summary>
        /// Sets mapping fields and group mapping configuration
        /// </summary>
        [DataMember]
        public UserSyncConfiguration SyncConfiguration { get; set; }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // The hook runs before member values are read. Anything set here is overwritten by
            // members in the payload and kept for members the payload omits.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
        }
    }
}
