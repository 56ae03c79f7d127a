using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    /// <summary>
    /// This contract inherits from IMeridianFamilyDmsService and so also exposes every operation
    /// from IGenericDmsService on the same endpoint.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "BCMeridianConfigurationService"),
    EnterpriseService("BCMeridianConfigurationService")]
    public interface IMeridianConfiguration : IMeridianFamilyDmsService
    {
        #region registered Vaults Settings

        /// <summary>
        /// gets the settings of the meridian configuration registered vault
        /// </summary>
        /// <param name="systemName">the target meridian system name</param>
        /// <returns>the register vault settings</returns>
        [OperationContract]
        VaultRegSettingsData GetRegisteredVaultSettings(string systemName);

        /// <summary>
        /// saves the registered vault settings of the Meridian Configuration Service.
        /// </summary>
        /// <param name="systemName">the target meridian system name</param>
        /// <param name="vrsd">the registered vault settings</param>
        /// <returns>the execution result</returns>
        [OperationContract]
        bool SaveRegisteredVaultSettings(string systemName, VaultRegSettingsData vrsd);
      #endregion

        #region registered Systems
        /// <summary>
        /// registers the specified endpoints(Meridian) in the meridian control service
        /// </summary>
        /// <param name="specs"></param>
        /// <param name="requestedByUserID"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
          IsInitiating = true,
          IsOneWay = false,
          IsTerminating = false)]
        bool RegisterSystem(List<MeridianSpecification> specs, int requestedByUserID);

        /// <summary>
        /// un-register the specified endpoints
        /// </summary>
        /// <param name="specs"></param>
        /// <param name="requestedByUserID"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
          IsInitiating = true,
          IsOneWay = false,
          IsTerminating = false)]
        bool UnregisterSystem(List<string> specs, int requestedByUserID);

        /// <summary>
        /// gets a loaded and decrypted list of meridian registered specifications
        /// </summary>
        /// <returns>the list of meridian registered specifications</returns>
        [OperationContract(AsyncPattern = false,
          IsInitiating = true,
          IsOneWay = false,
          IsTerminating = false)]
        List<MeridianSpecification> LoadAllRegisteredSystems();

        /// <summary>
        /// loads and decrypts the specific registered meridian system
        /// </summary>
        /// <param name="name">the name of the system to load and decrypt</param>
        /// <param name="dmsCategory">the DMS System Type</param>
        /// <returns>the specificed registered meridian system</returns>
        [OperationContract(AsyncPattern = false,
            IsInitiating = true,
            IsOneWay = false,
            IsTerminating = false)]
        DmsSpecification LoadRegisteredSystem(string name, DmsCategory dmsCategory);

        /// <summary>
        /// updates the specs for an existing registered meridian system in the database
        /// </summary>
        /// <param name="specs"></param>
        [OperationContract]
        void UpdateRegisteredSystem(MeridianSpecification specs);
      #endregion  

        #region Vault Collections
        /// <summary>
        /// this function gets central vault information like ID, Name, Database and server
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        [OperationContract]
        List<MeridianSpecification> GetVaultCollection(string server);
        #endregion Vault Collections

        #region Shared Dynamic Collection
        /// <summary>
        /// This function gets a list of Shared Dynamic Collections
        /// </summary>
        /// <param name="meridianSpec"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
               IsInitiating = true,
               IsOneWay = false,
               IsTerminating = false)]
        List<string> GetSharedDynamicCollectionNames(MeridianSpecification meridianSpec);

        /// <summary>
        /// Gets a list of Shared Dynamic Collection document count
        /// </summary>
        /// <param name="meridianSpec"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
                       IsInitiating = true,
                       IsOneWay = false,
                       IsTerminating = false)]
        int GetSharedDynamicCollectionDocumentCount(MeridianSpecification meridianSpec, string collectionName);

        #endregion

        #region User Cache

        /// <summary>
        /// This function gets a list of user cache
        /// </summary>
        /// <param name="machineName"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
                       IsInitiating = true,
                       IsOneWay = false,
                       IsTerminating = false)]
        TaskToken GetUserGroupsCache(string machineName);

        /// <summary>
        /// The next cache operations have no initiation flags set, so they fall back to the WCF
        /// defaults.
        /// </summary>
        [OperationContract]
        List<UserGroupMapStorageItem> GetADUserGroupsCache();

        [OperationContract]
        List<UserFieldMapStorageItem> GetADUserFieldsCache();

        /// <summary>
        /// This returns null when there is no built time to report. Callers should check HasValue
        /// rather than treat the result as a plain bool.
        /// </summary>
        [OperationContract]
        DateTime? IsADUserGroupsCacheBuilt();

        /// <summary>
        /// The call takes an array, so several cache items can be updated in one call, and an empty
        /// array is still a valid request.
        /// </summary>
        [OperationContract]
        void UpdateADUserGroupCacheItem(UserGroupMapStorageItem[] item);

        /// <summary>
        /// This is the field-map counterpart of UpdateADUserGroupCacheItem and also takes an array
        /// of items.
        /// </summary>
        [OperationContract]
        void UpdateADUserFieldCacheItem(UserFieldMapStorageItem[] item);
        
        /// <summary>
        /// The copy runs as a task: the TaskToken is returned before the work finishes, and the
        /// result is read later through the token.
        /// </summary>
        [OperationContract]
        TaskToken CopyMicrosoftDirectoryUsers(string userSyncConfigName);
        #region Group Mapping

        /// <summary>
        /// The export also runs as a task and hands back a token instead of the data.
        /// </summary>
        [OperationContract]
        TaskToken ExportGroupMappings(string path, string taskDescription);

        /// <summary>
        /// importKey names the input for the import. userID and taskDescription are passed with the
        /// task that the token tracks.
        /// </summary>
        [OperationContract]
        TaskToken ImportGroupMappings(string importKey, int userID, string taskDescription);

        #endregion

        #endregion User Cache

        #region Incremental Publishing
        /// <summary>
        /// this function gets the state of documents for all documents
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="collectionName"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
            IsInitiating = true,
            IsOneWay = false,
            IsTerminating = false)]
        List<FSObjectState> GetDocumentStateForDocuments(MeridianSpecification vault, string collectionName);
        /// <summary>
        /// this function gets the project state
        /// </summary>
        /// <param name="vault"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = false,
            IsInitiating = true,
            IsOneWay = false,
            IsTerminating = false)]
        List<FSObjectState> GetProjectState(MeridianSpecification vault);

        /// <summary>
        /// this function sets the modified flag for documents
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="globalIds"></param>
        [OperationContract(AsyncPattern = false,
              IsInitiating = true,
              IsOneWay = false,
              IsTerminating = false)]
        void SetModifiedFlagForDocuments(MeridianSpecification vault, List<string> globalIds);

        /// <summary>
        /// this function sets the modified flag for projects
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="globalIds"></param>
        [OperationContract(AsyncPattern = false,
              IsInitiating = true,
              IsOneWay = false,
              IsTerminating = false)]
        void SetModifiedFlagForProjects(MeridianSpecification vault, List<string> globalIds);

        /// <summary>
        /// this function gets the navigation page views
        /// </summary>
        /// <param name="meridianSpec"></param>
        /// <returns></returns>
        [OperationContract]
        List<DmsMetaDataDefinition> GetNavigationViewDefinitions(MeridianSpecification meridianSpec);

        /// <summary>
        /// Get the configuration settings saved to the cache.
        /// This call executed on the current server where accessed on.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        MeridianDmsSettings GetMeridianDmsSettings();

        /// <summary>
        /// Sets the passed settings to the cache
        /// </summary>
        /// <param name="data">Settings to save</param>
        /// <param name="onAllNodes">Whether to execute on all server nodes or only host. should be used only when something has changed in settings.</param>
        [OperationContract]
        void SetMeridianDmsSettings(MeridianDmsSettings data, bool onAllNodes);
        #endregion Incremental Publishing

        #region GUI
        /// <summary>
        /// gets the incremental status of the publish job
        /// </summary>
        /// <param name="jobName">the name of the job </param>
        /// <param name="source">the source system for the job (a Meridian system)</param>
        /// <param name="target">the target file system for the job</param>
        /// <param name="sourceCollectionName">the source collection name job (if any)</param>
        /// <returns>the incremental status of the publish job for the last publish from the source to target</returns>
        [OperationContract(AsyncPattern = false,
           IsInitiating = true,
           IsOneWay = false,
           IsTerminating = false)]
        IncrementalPublishStatus GetIncrementalPublishStatus(string jobName, MeridianSpecification source, ExplorerSpecification target, string sourceCollectionName);

        /// <summary>
        /// resets the lastsync time of the specified sync job to the last publish session time 
        /// </summary>
        /// <param name="jobName">the name of the job </param>
        /// <param name="source">the source system for the job (a Meridian system)</param>
        /// <param name="target">the target file system for the job</param>
        /// <param name="lastSyncTimeTicks">the last time the job synchronized.</param>
        [OperationContract(AsyncPattern = false,
          IsInitiating = true,
          IsOneWay = false,
          IsTerminating = false)]
        void ResetBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target, long lastSyncTimeTicks);

        /// <summary>
        /// removes the specified existing objects (files and folders) from the pending jobs list of the provided job configuration.
        /// </summary>
        /// <param name="jobName">the name of the job </param>
        /// <param name="source">the source system for the job (a Meridian system)</param>
        /// <param name="target">the target file system for the job</param>
        /// <param name="list">a list of file or folder global ids</param>
        [OperationContract(AsyncPattern = false,
          IsInitiating = true,
          IsOneWay = false,
          IsTerminating = false)]
        void RemovePendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, List<string> list);

        /// <summary>
        /// returns a subset of items that have failed sync for the specified job name
        /// </summary>
        /// <param name="jobName">the name of the job </param>
        /// <param name="source">the source system for the job (a Meridian system)</param>
        /// <param name="target">the target file system for the job</param>
        /// <param name="pageNumber">the 1-indexed page number for pagination</param>
        /// <param name="pageSize">the number of items per page</param>
        /// <param name="totalCount">total count of items(output parameter)</param>
        /// <returns>a list of failed sync items for the given job</returns>
        [OperationContract(AsyncPattern = false,
         IsInitiating = true,
         IsOneWay = false,
         IsTerminating = false)]
        List<IncrementalPublishingItem> GetFailedItemsForSyncJob(string jobName, MeridianSpecification source, ExplorerSpecification target, int pageNumber, int pageSize, out int totalCount);

        /// <summary>
        /// returns the list of global ids that have ever been created in the file system dms (non delta)
        /// </summary>
        /// <param name="source">An instance of the Meridian Dms Specification.</param>
        /// <param name="emptyFolderGlobalIds">A list of global Ids that did not have a matching file system object and hence are not created.</param>
        /// <returns>A list of global Ids that have ever been successfully published to Explorer.</returns>
        [OperationContract]
        List<string> ReturnExistingFsObjectIDs(MeridianSpecification source, List<string> emptyFolderGlobalIds);
        #endregion GUI

        /// <summary>
        /// Resets CachedUserGroups table, which will be repopuated at next usage.
        /// </summary>
        [OperationContract]
        void ResetUserGroupsCache();

        /// <summary>
        ///  This function unlocks all document for this user
        /// </summary>
        [OperationContract]
        int UnlockDocumentsForUser(MeridianSpecification meridianSpec, string userName, bool checkOnly);

        /// <summary>
        /// This function resets the Meridian Metadata cache(s)
        /// </summary>
        [OperationContract]
        void ResetMetadataCache();
    }
}
