using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Provides information about file to be scanned
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanFileActivity : ScanResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanFileActivity"/> class.
        /// </summary>
        public ScanFileActivity()
        {
            // These two lists are pre-created only in the constructor. SupportedRefTypes and
            // TextBits are not initialised and start null.
            References = new List<ScanReference>();
            // After deserialization, these lists may also be null if the payload omits them,
            // because the constructor does not run.
            Properties = new List<ScanProperty>();
        }


        /// <summary>
        /// Gets or sets the name of the file that needs to be scanned.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path of the file that needs to be scanned.
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// Shows if the scan is required for References
        /// </summary>
        [DataMember]
        public bool IsScanReferencesRequired { get; set; }

        /// <summary>
        /// Shows if the scan is required for Properties
        /// </summary>
        [DataMember]
        public bool IsScanPropertiesRequired { get; set; }

        /// <summary>
        /// Shows if the scan is required for Text
        /// </summary>
        [DataMember]
        public bool IsScanTextRequired { get; set; }

        /// <summary>
        /// File types that are supported by the file scanning
        /// </summary>
        [DataMember]
        public IList<string> SupportedRefTypes { get; set; }

        /// <summary>
        /// Gets the references (if any) found in the file.
        /// </summary>
        [DataMember]
        public IList<ScanReference> References { get; set; }

        /// <summary>
        /// Gets the properties (if any) found in the file.
        /// </summary>
        [DataMember]
        public IList<ScanProperty> Properties { get; set; }

        /// <summary>
        /// Gets or sets the text (if any) found in the file.
        /// </summary>
        [DataMember]
        public IList<ScanText> TextBits { get; set; }
    }
}
