using System.Collections.ObjectModel;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;

namespace FenveTor.EnterpriseService.Contracts.Renditions
{
    /// <summary>
    /// Configuration calls specific to MicroStation rendering jobs. ValidateSpcFilePath returns
    /// void, so an invalid path can only be reported to the client as a fault raised by the call
    /// and not through a return value. GetMicroStationTargetExtensionFromFile is documented to
    /// return an empty string instead of null when nothing is found, so callers should check for
    /// empty.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("MicroStationConfigurationService")]
    public interface IMicroStationConfigurationService
    {

        /// <summary>
        /// Retrieves the file extension that is used in the target rendering job (MicroStation)
        /// </summary>
        /// <param name="resourceName">The name to be used when searching</param>
        /// <returns>Returns the value, empty if not found</returns>
        [OperationContract]
        string GetMicroStationTargetExtensionFromFile(string resourceName);

        /// <summary>
        /// Gets confirmation from the service if the file config file has a valid MicroStation SPC path
        /// </summary>
        /// <param name="filePath">The path of the SPC file</param>
        [OperationContract]
        void ValidateSpcFilePath(string filePath);

    }

    /// <summary>
    /// General function of rendition services
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("RenditionService")]
    public interface IRenditionService
    {
        /// <summary>
        /// Gets the rendering capabilities of the cluster
        /// </summary>
        /// <returns>Returns the array of cluster capabilities</returns>
        [OperationContract]
        Collection<RenderingClusterCapability> GetRenderCapabilities();

        /// <summary>
        /// Scans a remote machine for the rendering capabilities and update the database.
        /// Takes time to process based on the version/plugin to scan
        /// </summary>
        /// <param name="machineName">This can be a machine name or IP address to scan</param>
        /// <param name="requestedByUserID">The user who initiates the scan</param>
        [OperationContract]
        TaskToken ScanRenderCapabilities(string machineName, int requestedByUserID);

        /// <summary>
        /// Gets all the configurations saved on the cluster.
        /// </summary>
        /// <returns>Collection of rendering capabilities saved in the database</returns>
        [OperationContract]
        Collection<RenderingConfiguration> GetAllConfigurations();

        /// <summary>
        /// Saves the rendering configuration to the database. Use this to rename the name of rendering config.
        /// </summary>
        /// <param name="configuration">The rendering configuration to be saved and replace current database settin</param>
        /// <param name="newName">An input value if the name is different from the current name in the paramter. If empty or null, will use the current name in the config</param>
        /// <param name="requestedByUserID">The requesting user</param>
        [OperationContract]
        void SaveConfiguration(RenderingConfiguration configuration, int requestedByUserID, string newName = null);

        /// <summary>
        /// Gets a configuration by a given name
        /// </summary>
        /// <param name="name">The name of a configuration to retrieve</param>
        /// <returns>Returns the found configuration, NULL if not found</returns>
        [OperationContract]
        RenderingConfiguration GetConfigurationByName(string name);

        /// <summary>
        /// Removes an existing configuration by name
        /// </summary>
        /// <param name="name">The name of the configuration to be removed</param>
        /// <param name="requestedByUserID">The requesting user</param>
        [OperationContract]
        void RemoveConfigurationByName(string name, int requestedByUserID);

        /// <summary>
        /// Gets the post render definition as saved in the clusters 
        /// </summary>
        [OperationContract]
        PostRenderingCapability GetPostRenderCapability();

        /// <summary>
        /// Gets the autocad rendering definition/capability including the allowed fonts
        /// </summary>
        [OperationContract]
        AutoCadCapability GetAutoCadRenderCapability(string machineName, string applicationId);

        /// <summary>
        /// Copies a configration from a given source name to a target name. If a target name exists, it will be overwriten.
        /// </summary>
        /// <param name="machineName">The machine name of the rendering cluster</param>
        /// <param name="sourceName">The source configuration name</param>
        /// <param name="targetName">The target configuration name</param>
        /// <param name="requestedByUserID">The user who requested the copy</param>
        [OperationContract]
        void CopyConfiguration(string machineName, string sourceName, string targetName, int requestedByUserID);

        /// <summary>
        /// Renames a configuration
        /// </summary>
        /// <param name="sourceName">The current name of the configuration</param>
        /// <param name="targetName">The new name for the configuration</param>
        [OperationContract]
        void RenameConfiguration(string sourceName, string targetName, int requestedByUserID);
    }
}
