using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Represents extracted title block with some assumptions
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanText : ScanResult
    {
        /// <summary>
        /// Gets or sets the value of the property
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
