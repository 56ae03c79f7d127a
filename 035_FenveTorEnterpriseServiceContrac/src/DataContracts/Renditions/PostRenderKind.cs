using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Describes types of post rendition functions that a renderer applicaiton can perform before and/or after
    /// generating the output
    /// </summary>
    /// <remarks>
    /// A sample usage is I.e. watermark removal from borders of document in a PDF since it is not allowed in Win64. Historical documents that had a stamp signature which 
    /// cannot be removed with all components will be the case.
    /// </remarks>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PostRenderKind
    {
        /// <summary>
        /// The values are not all separate bits: DynamicPrintStamp is 3, equal to Watermark
        /// combined with ESignature, so these are not combinable flags. Preview at 0x0400 is set
        /// apart from the other kinds.
        /// </summary>
        [EnumMember]
        Watermark = 0x0001,
        [EnumMember]
        ESignature = 0x0002,
        [EnumMember]
        DynamicPrintStamp = 0x0003,
        [EnumMember]
        SignaturePage = 0x0004,

        /// <summary>
        /// Preview flag for rendering options, used for instant-based publishing from 
        /// activity view
        /// </summary>
        [EnumMember]
        Preview = 0x0400
    }
}
