using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Provides information about properties scanning
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanProperty : ScanResult
    {
        /// <summary>
        /// Gets or sets the name of the property
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the property
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the property action
        /// </summary>
        [DataMember]
        public ScanPropertyActions PropertyAction { get; set; }
    }
}
