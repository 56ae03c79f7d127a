using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    /// <summary>
    /// Base for configuration models; the XmlInclude list lets XmlSerializer write and read these
    /// derived types through a DmsConfigBase reference, so a new derived config must be added here.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ThumbnailConfig))]
    [XmlInclude(typeof(HotspotConfig))]
    [XmlInclude(typeof(FullTextConfig))]
    [XmlInclude(typeof(VaultRegSettingsData))]
    public abstract class DmsConfigBase
    {
        /// <summary>
        /// Gets the configuration category of the explorer configuration
        /// </summary>
        [XmlIgnore]
        [ScriptIgnore]
        public string Category { get { return GetConfigurationCategory(); } }

        /// <summary>
        /// Overridden by derived classes to provide a string value that represents the configuration category
        /// </summary>
        /// <returns>A string representing the configuration category</returns>
        protected abstract string GetConfigurationCategory();

        /// <summary>
        /// Gets the type of serialization expected by this configuration model.
        /// </summary>
        [XmlIgnore]
        [ScriptIgnore]
        public SerializationModel SerializationModel { get { return GetSerializationModel(); } }

        /// <summary>
        /// Allows derived classes to override and provide a serialization method.
        /// </summary>
        /// <returns>The serialization method used by this explorer configuration</returns>
        protected virtual SerializationModel GetSerializationModel()
        {
            // XML is the default; derived classes override this to ask for another serialization
            // model.
            return SerializationModel.XmlSerialization;
        }
    }
}
