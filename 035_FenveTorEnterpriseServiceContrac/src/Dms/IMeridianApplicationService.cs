using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
  /// <summary>
  /// control service contract for meridian. defines all available operations for executing and controlling the meridian dms service.
  /// </summary>
  [ServiceContract(Namespace = "http://garvetia.com/enterpriseservices"),
  EnterpriseService("MeridianApplicationService")]
  public interface IMeridianApplicationService
  {
    #region "Generic Task Retriever"
    /// <summary>
    /// This is the single place to read the result of any TaskToken, so every token-returning
    /// operation depends on it.
    /// </summary>
    [OperationContract(AsyncPattern = false,
        IsInitiating = true,
        IsOneWay = false,
        IsTerminating = false)]
    DataContracts.DmsObjects.BusinessTasks.BatchOperationTaskOutput GetCommandExecutionResult(DataContracts.TaskToken token);
    #endregion

    #region Redline ECOs

    /// <summary>
    /// Extracts the redlines from gathered list of RDLX/XML and outputs it in the destination folder.
    /// </summary>
    /// <param name="compoundFilePath">Compound document path to extract redlines from.</param>
    /// <param name="destinationPath">Saving location for the extracted redlines</param>
    [OperationContract(AsyncPattern = false,
        IsInitiating = true,
        IsOneWay = false,
        IsTerminating = false)]
    ExtractRedlinesResult ExtractRedlines(string compoundFilePath, string destinationPath);
    #endregion
  }

    /// <summary>
    /// No directory specification is passed to these operations, so the service must resolve the
    /// target directory itself, unlike IMicrosoftDirectoryService.
    /// </summary>
    [ServiceContract(Namespace = "http://garvetia.com/enterpriseservices")]
    [EnterpriseService("MicrosoftAzureDirectoryService")]
    public interface IMicrosoftAzureDirectoryService
    {
        /// <summary>
        /// Gets the list of User Groups
        /// </summary>
        /// <param name="filter">example: "{'key':'prefix', 'value':'admin', 'isEqual':false, 'isCompound':false,'isStartsCondition':true,'isEndsCondition':false,'isLikePattern':false}"</param>
        /// <returns> a collection of enterprise user groups</returns>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        System.Collections.ObjectModel.Collection<DataContracts.Identity.EnterpriseUserGroup> GetUserGroups(string filter = null);

        /// <summary>
        ///  Gets the list of users for a specific user group
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns>A collection of microsoft directory users</returns>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        System.Collections.ObjectModel.Collection<DataContracts.MicrosoftDirectory.MicrosoftDirectoryUser> GetUsers(string groupName);

        /// <summary>
        ///  Check if a valid directory can be reached or not
        /// </summary>
        /// <returns>if valid</returns>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        bool IsValidAd();
    }

    /// <summary>
    /// Each operation here takes the directory specification explicitly. The validity check is
    /// spelled IsValidAD here but IsValidAd on the Azure contract.
    /// </summary>
    [ServiceContract(Namespace = "http://garvetia.com/enterpriseservices")]
    [EnterpriseService("MicrosoftDirectoryService")]
    public interface IMicrosoftDirectoryService
    {
        /// <summary>
        /// Gets the list of User Groups
        /// </summary>
        /// <param name="filter">example: "{'key':'prefix', 'value':'admin', 'isEqual':false, 'isCompound':false,'isStartsCondition':true,'isEndsCondition':false,'isLikePattern':false}"</param>
        /// <returns> a collection of enterprise user groups</returns>
        [OperationContract]
        System.Collections.ObjectModel.Collection<DataContracts.Identity.EnterpriseUserGroup> GetUserGroups(DataContracts.MicrosoftDirectory.MicrosoftDirectorySpecification activeDirectory, string filter=null);

        /// <summary>
        ///  Gets the list of users for a specific user group
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns>A collection of microsoft directory users</returns>
        [OperationContract]
        System.Collections.ObjectModel.Collection<DataContracts.MicrosoftDirectory.MicrosoftDirectoryUser> GetUsers(DataContracts.MicrosoftDirectory.MicrosoftDirectorySpecification activeDirectory, string groupName);

        /// <summary>
        ///  Check if a valid directory can be reached or not
        /// </summary>
        /// <returns>if valid</returns>
        [OperationContract]
        bool IsValidAD(DataContracts.MicrosoftDirectory.MicrosoftDirectorySpecification activeDirectory);
    }

    /// <summary>
    /// Name matches the interface name without its leading I, so the wire name stays fixed if the
    /// interface is renamed.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices", Name="UserSyncConfigurationService")]
    [EnterpriseService("UserSyncConfigurationService")]
    public interface IUserSyncConfigurationService
    {
        /// <summary>
        /// saves the User Sync Configuration
        /// </summary>
        /// <param name="configuration">user sync configuration</param>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        void SaveConfiguration(DataContracts.Configurations.UserSyncConfiguration configuration);

        /// <summary>
        /// gets the User Sync Configurations
        /// </summary>
        /// <returns>the user sync configurations collection</returns>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        System.Collections.ObjectModel.Collection<DataContracts.Configurations.UserSyncConfiguration> GetConfigurations();

        /// <summary>
        /// removes the User Sync Configurations matching the User Sync Configuration Name
        /// </summary>
        /// <param name="name">user sync configuration name</param>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        void RemoveConfigurationByName(string name);


        /// <summary>
        /// Loads the Schedule history for a specified job
        /// </summary>
        /// <returns>The Schedule history for a specified job</returns>
        [OperationContract(AsyncPattern = false, IsInitiating = true, IsOneWay = false, IsTerminating = false)]
        List<FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler.ScheduleSpecDto> LoadScheduleHistory(string name);
    }
}
