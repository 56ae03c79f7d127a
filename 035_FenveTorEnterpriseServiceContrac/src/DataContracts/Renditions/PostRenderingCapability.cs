using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Provides postrendering capability information to client applications
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class PostRenderingCapability
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PostRenderingCapability"/> class.
        /// </summary>
        public PostRenderingCapability()
        {
            // This shares the initialiser with deserialization, so both collections exist and
            // PageOrientations defaults to Portrait and Landscape.
            OnDeserializing();
        }

        #endregion

        #region Serializable Properties

        /// <summary>
        /// Gets the list of installed paper sizes
        /// </summary>
        [DataMember]
        public Collection<string> PageMediaSizeNames { get; set; }

        /// <summary>
        /// Gets the list of supported page orientations
        /// </summary>
        [DataMember]
        public Collection<PageOrientation> PageOrientations { get; set; }

        /// <summary>
        /// Installation's default signature file
        /// </summary>
        [DataMember]
        public string DefaultSignaturePageTemplateFile { get; set; }

        /// <summary>
        /// Default GS+ Print stamp file
        /// </summary>
        [DataMember]
        public string DefaultPrintStampJsFile { get; set; }

        #endregion

        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // This runs before members are read. Payload values replace the defaults, and omitted
            // members keep them.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // The paper size list starts empty. It is filled from installed sizes elsewhere.
            PageMediaSizeNames = new Collection<string>();
            // Portrait and Landscape are the default orientations. A serialized PageOrientations
            // value replaces this collection entirely rather than adding to it.
            PageOrientations = new Collection<PageOrientation>(new PageOrientation[] { PageOrientation.Portrait, PageOrientation.Landscape });
        }

        #endregion
    }
}
