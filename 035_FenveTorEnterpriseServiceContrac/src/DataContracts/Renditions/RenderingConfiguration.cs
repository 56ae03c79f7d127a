using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Contains a named rendering engine configuration
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class RenderingConfiguration
    {
        /// <summary>
        /// Gets or sets the engine configuration name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the engine configuration settings
        /// </summary>
        [DataMember]
        public RenderingModuleSettings EngineSettings { get; set; }
    }
}
