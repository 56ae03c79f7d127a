using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Provides user field mapping details
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class UserFieldMap
    {
        /// <summary>
        /// Gets or sets the source field
        /// </summary>
        [DataMember]
        public string SourceField { get; set; }

        /// <summary>
        /// Gets or sets the target field
        /// </summary>
        [DataMember]
        public string TargetField { get; set; }
    }
}
