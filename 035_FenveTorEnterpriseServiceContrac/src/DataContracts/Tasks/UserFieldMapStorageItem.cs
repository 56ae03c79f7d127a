using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Provides mapping the fields between the active directory and the user model
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserFieldMapStorageItem
    {
        /// <summary>
        /// Gets or sets the identifier of the mapping
        /// </summary>
        [DataMember]
        public int BCID { get; set; }

        /// <summary>
        /// Source field in active directory
        /// </summary>
        [DataMember]
        public string SourceField { get; set; }

        /// <summary>
        /// Target Field according to the user model
        /// </summary>
        [DataMember]
        public string TargetField { get; set; }
    }
}
