using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Provides postrendering configuration information for the Web UI
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class PostRenderingConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PostRenderingConfiguration"/> class.
        /// </summary>
        public PostRenderingConfiguration()
        {
            // Defaults are shared with the deserialization hook, so collections and strings are
            // non-null on both paths.
            OnDeserializing();
        }

        /// <summary>
        /// Gets the available watermarks
        /// </summary>
        [DataMember]
        public Collection<WatermarkDefinition> Watermarks { get; set; }

        /// <summary>
        /// Gets the available signature pages
        /// </summary>
        [DataMember]
        public Collection<SignaturePageDefinition> SignaturePages { get; set; }

        /// <summary>
        /// Shows if the watermark is enabled
        /// </summary>
        [DataMember]
        public bool EnableWatermarks { get; set; }

        /// <summary>
        /// Gets or sets whether to secure the PDF after processing
        /// </summary>
        [DataMember]
        public bool SecurePDF { get; set; }

        /// <summary>
        /// Shows if the signature page is enabled
        /// </summary>
        [DataMember]
        public bool EnableSignaturePages { get; set; }

        /// <summary>
        /// Gets or sets whether to enable custom pages
        /// </summary>
        [DataMember]
        public bool EnableCustomPages { get; set; }

        /// <summary>
        /// Gets or sets whether to wait the custom pages to stop running
        /// </summary>
        [DataMember]
        public bool WaitForUserJobFinish { get; set; }

        /// <summary>
        /// Gets or sets the file name of the executable
        /// </summary>
        [DataMember]
        public string CustomExecutable { get; set; }

        /// <summary>
        /// Gets or sets the execution options 
        /// </summary>
        [DataMember]
        public string ExecutableOptions { get; set; }

        /// <summary>
        /// Gets or sets the file name of the output pdf file
        /// </summary>
        [DataMember]
        public string KeyForPdfFile { get; set; }

        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Constructors are skipped on deserialization. This hook gives omitted members their
            // defaults instead of nulls.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // EnableWatermarks, SecurePDF and EnableSignaturePages are not set here. They default
            // to false through the language on construction and through the deserializer
            // otherwise.
            Watermarks = new Collection<WatermarkDefinition>();
            SignaturePages = new Collection<SignaturePageDefinition>();
            EnableCustomPages = false;
            WaitForUserJobFinish = false;
            // Empty strings, not null, mark unset values, so callers can test them with
            // string.IsNullOrEmpty.
            CustomExecutable = string.Empty;
            ExecutableOptions = string.Empty;
            KeyForPdfFile = string.Empty;
        }

        #endregion
    }
}
