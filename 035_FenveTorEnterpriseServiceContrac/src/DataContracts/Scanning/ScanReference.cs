using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Maps to non-binary attachments
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanReference : ScanResult
    {
        /// <summary>
        /// Gets or sets the name of the reference, if non-empty, this should
        /// replace display name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets path to the referenced file
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets type ID to assign
        /// </summary>
        [DataMember]
        public string TypeID { get; set; }

        /// <summary>
        /// Gets or sets the type name of the referenced Type ID
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the xref that the scanned
        /// binary attachment points to was found at given <see cref="Path"/>
        /// </summary>
        [DataMember]
        public bool FileFound { get; set; }
    }
}
