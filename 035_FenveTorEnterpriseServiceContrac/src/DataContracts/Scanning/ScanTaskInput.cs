using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Scan operation task input
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class ScanTaskInput : TaskInputBase
    {
        /// <summary>
        /// Gets or sets the activity
        /// </summary>
        [DataMember]
        public ScanActivityManifest ActivityManifest { get; set; }
    }
}
