using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Describe the possible options to import documents when those do not have any binary data (attachments)
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum NoContentOption
    {
        /// <summary>
        /// Skip importing the document
        /// </summary>
        [EnumMember]
        Skip = 0,
        /// <summary>
        /// Ignore the no content state of the document for importing
        /// </summary>
        [EnumMember]
        IgnoreContent = 1,
        /// <summary>
        /// Document will not be imported however document information will go into target system to be used as reference
        /// </summary>
        [EnumMember]
        AsReference = 2,
        // Names the package part (010) uses.
        NotToImport = Skip,
        Required = 3,
        StopImport = 4,
        UseExisting = 5,
        // The name the web application (014) uses: documents without content get no special
        // treatment, as with IgnoreContent.
        None = IgnoreContent,
    }
}
