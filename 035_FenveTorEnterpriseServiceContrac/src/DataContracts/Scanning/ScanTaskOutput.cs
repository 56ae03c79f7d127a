using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Provides information about scan activity
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class ScanTaskOutput
    {
        /// <summary>
        /// Gets or sets the activity
        /// </summary>
        [DataMember]
        public ScanActivityManifest ActivityManifest { get; set; }
    }
}
