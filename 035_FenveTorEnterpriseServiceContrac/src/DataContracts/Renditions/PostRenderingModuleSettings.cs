using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Base class for post-rendering module configurations
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [KnownType(typeof(Watermark))]
    [KnownType(typeof(SignaturePage))]
    [KnownType(typeof(ESignature))]
    [KnownType(typeof(PrintStamp))]
    public abstract class PostRenderingModuleSettings : ModuleSettings
    {
        /// <summary>
        /// Gets or sets if this module is enabled
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Defines current object's mode
        /// </summary>
        [DataMember]
        public PostRenderKind Mode { get; set; }
    }
}
