using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Marks a replacement for the E-Signature activity
    /// </summary>
    [Serializable]
    [DataContract(Name = "ESignature", Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ESignature : Watermark
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ESignature"/> class.
        /// </summary>
        public ESignature()
        {
            // The mode is fixed here. On deserialization the constructor is skipped, so Mode comes
            // from the payload value.
            Mode = PostRenderKind.ESignature;
        }
    }
}
