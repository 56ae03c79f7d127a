using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Base class that provides information
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResult"/> class
        /// </summary>
        public ScanResult()
        {
            // These reset to the values a new result starts with: not processed, no error, no
            // message. The deserializer bypasses this constructor, so on the wire the defaults
            // come from omitted members instead.
            Processed = false;
            HasError = false;
            ErrorMessage = null;
        }

        /// <summary>
        /// Gets or sets whether this activity was processed
        /// </summary>
        [DataMember]
        public bool Processed { get; set; }

        /// <summary>
        /// Gets or sets whether this activity encountered an error while
        /// being processed
        /// </summary>
        [DataMember]
        public bool HasError { get; set; }

        /// <summary>
        /// Gets or sets the error message encountered while processing
        /// this file.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
