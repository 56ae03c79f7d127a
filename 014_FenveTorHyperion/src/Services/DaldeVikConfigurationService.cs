using FenveTor.EnterpriseService.Contracts.Dms;
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using FenveTor.Hyperion.Services.Inspectors;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.IFilterCrawler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.Discovery;

namespace FenveTor.Hyperion.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public partial class DaldeVikConfigurationService : ServiceBase<IDaldeVikConfiguration>, IDaldeVikConfiguration, IMeridianFamilyDmsService, IGenericDmsService
    {
        #region Views

        /// <summary>
        /// Gets all production view names.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public List<ExplorerRepositoryView> GetAllProductionViewNames()
        {
            // A fresh client is opened through GetClientContract on every call, and the using
            // block disposes it once the back-end call returns or throws. The list comes back
            // exactly as the back-end built it, with nothing filtered here.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetAllProductionViewNames();
        }

        #endregion Views

        #region Task

        /// <summary>
        /// Creates or upgrades the explorer database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public TaskToken CreateOrUpgradeExplorerDatabase(DatabaseCreateTaskInput config)
        {
            // The call throws before the input is read, so a null config also gets
            // NotSupportedException rather than an argument error. No task is started and no token
            // is issued.
            throw new NotSupportedException();
        }

        #endregion Task

        #region DbIndexRepair

        /// <summary>
        /// Builds the indexes.
        /// </summary>
        /// <param name="indexInput">Input operation details.</param>
        public TaskToken BuildIndexes(DbIndexRepairInput indexInput)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the text indexes.
        /// </summary>
        /// <param name="indexInput">Input operation details.</param>
        public TaskToken BuildTextIndexes(DbIndexRepairInput indexInput)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Takes the repository offline.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public void TakeOffline(string repository, int requestedByUserID)
        {
            // The repository name and requesting user are ignored, and the repository's state is
            // not changed.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Brings the repository online.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public void BringOnline(string repository, int requestedByUserID)
        {
            throw new NotSupportedException();
        }
        #endregion DbIndexRepair

        #region Export

        public TaskToken ExportData(DataExportTaskInput exportInput)
        {
            // Export is refused both when it starts and when its output is collected. No token can
            // therefore come from this service for GetExportDataOutput to redeem.
            throw new NotSupportedException();
        }

        public DataExportTaskOutput GetExportDataOutput(TaskToken token)
        {
            throw new NotSupportedException();
        }
        #endregion Export

        #region ExplorerSettings

        /// <summary>
        /// Gets the database creation response.
        /// </summary>
        public DatabaseCreationResponse GetDatabaseCreationResponse(TaskToken token)
        {
            throw new NotSupportedException();
        }
        #endregion ExplorerSettings

        #region Crawler

        public TaskToken CrawlIFilters(IFilterCrawlerInput crawInput)
        {
            throw new NotSupportedException();
        }

        public FullTextFilteReportDto GetInstalledIFilterComponents(bool is32Bit)
        {
            throw new NotSupportedException();
        }
        #endregion #Crawler

        #region OCR

        /// <summary>
        /// Every get and save pair in this region throws. A configuration saved elsewhere can never
        /// be read back through this service.
        /// </summary>
        public FullTextConfig GetFullTextConfiguration(string repositoryName)
        {
            throw new NotSupportedException();
        }
        public void SaveFullTextConfiguration(string repositoryName, FullTextConfig config)
        {
            throw new NotSupportedException();
        }
        public ThumbnailConfig GetThumbnailConfiguration(string repositoryName)
        {
            throw new NotSupportedException();
        }
        public void SaveThumbnailConfiguration(string repositoryName, ThumbnailConfig config)
        {
            throw new NotSupportedException();
        }
        public HotspotConfig GetHotspotConfiguration(string repositoryName)
        {
            throw new NotSupportedException();
        }
        public void SaveHotspotConfiguration(string repositoryName, HotspotConfig config)
        {
            throw new NotSupportedException();
        }
        public TaskToken GenerateThumbnails(string repositoryName)
        {
            throw new NotSupportedException();
        }

        public TaskToken UpdateFullTextCatalog(string repositoryName, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Repositories

        public ExplorerSpecification GetExplorerSpecification(string repositoryName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the repository collection.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public List<ExplorerSpecification> GetRepositoryCollection()
        {
            // This passes straight through to the back-end. Nothing here catches, so an empty list
            // or a back-end exception reaches the caller unchanged.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetRepositoryCollection();
        }

        /// <summary>
        /// Gets the lookup tables.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public List<string> GetLookupTables()
        {
            // Table names are returned as the back-end gives them, in its order and with any
            // duplicates.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetLookupTables();
        }

        /// <summary>
        /// Gets the toggles.
        /// </summary>
        /// <param name="toggleNames">The toggle names.</param>
        [ServiceOperationBehavior(true)]
        public List<ToggleData> GetToggles(List<string> toggleNames)
        {
            // This method carries the same attribute as the forwarding reads, but it still throws.
            // The attribute alone does not route a call to the back-end.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Process a GetWebAccessServers request.
        /// </summary>
        /// <returns>A list of URLs</returns>
        [ServiceOperationBehavior(true)]
        public List<string> GetWebAccessServers()
        {
            // This follows the same pass-through pattern as the other reads. The URLs are not
            // checked or normalised here.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetWebAccessServers();
        }

        /// <summary>
        /// Registers the web access server.
        /// </summary>
        /// <param name="serverUrl">The server URL.</param>
        public void RegisterWebAccessServer(string serverUrl, string serverDesc)
        {
            // Both arguments are forwarded unchecked, so the back-end decides whether a null or
            // malformed URL or description is accepted. Nothing is returned, so the only sign of
            // success is that no exception was thrown.
            using (var sMgr = GetClientContract())
                sMgr.Client.RegisterWebAccessServer(serverUrl, serverDesc);
        }

        /// <summary>
        /// Unregisters the web access server.
        /// </summary>
        /// <param name="serverUrl">The server URL.</param>
        public void UnregisterWebAccessServer(string serverUrl)
        {
            // The URL is forwarded as given. Whether it must match a registered entry exactly is
            // up to the back-end.
            using (var sMgr = GetClientContract())
                sMgr.Client.UnregisterWebAccessServer(serverUrl);
        }

        /// <summary>
        /// Deletes the explorer repository.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        public bool DeleteExplorerRepository(string repositoryName, int requestedByUserID)
        {
            // The method throws instead of returning false. A caller therefore never gets a result
            // it could read as "nothing was deleted".
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reset the explorer server cache.
        /// </summary>
        /// <param name="dir">The cache request direction.</param>
        public void ResetCache(ResetCacheRequestDirection dir)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the database upgrade script.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public bool RunDatabaseUpgradeScript(DbConnectionSpecification connection)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restores the layouts.
        /// </summary>
        /// <param name="layout2012Xml">Layouts.2012.xml</param>
        /// <param name="commit">if set to <c>true</c> [commit].</param>
        public bool RestoreLayouts(EnterpriseUser user, string layout2012Xml, bool commit, List<string> availableRepositories)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restarts the server.
        /// </summary>
        public void RestartServer()
        {
            // The method throws before doing anything, so the server is not restarted.
            throw new NotSupportedException();
        }

            #endregion


        #region Synchronization

            /// <summary>
            /// Gets the sync validation output.
            /// </summary>
            /// <param name="token">The token.</param>
        public SyncValidationTaskOutput GetSyncValidationOutput(TaskToken token)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Starts the validate synchronization.
        /// </summary>
        /// <param name="vault">The vault.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="checkForOutOfScopeItems">if set to <c>true</c> [check for out of scope items].</param>
        /// <param name="removeOutOfScopeItems">if set to <c>true</c> [remove out of scope items].</param>
        public TaskToken StartValidateSynchronization(MeridianSpecification vault, string jobName, bool checkForOutOfScopeItems, bool removeOutOfScopeItems, bool checkoutDatedItems, bool registerOutDatedItems)
        {
            // Both StartValidateSynchronization overloads throw, whatever the flags are set to.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Starts the validate synchronization for repository.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="taskDescription">The task description.</param>
        /// <param name="repair">The repair.</param>
        public TaskToken StartValidateSynchronizationForRepository(string repositoryName, string taskDescription, bool repair, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IEnterpriseAdmin

        /// <summary>
        /// Starts the delete documents.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="filterName">Name of the filter.</param>
        /// <param name="deleteAll">if set to <c>true</c> [delete all].</param>
        public TaskToken StartDeleteDocuments(string repositoryName, string filterName, bool deleteAll)
        {
            // The call is refused whatever deleteAll or filterName hold, and no documents are
            // deleted.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Starts the delete object tags.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="filterName">Name of the filter.</param>
        /// <param name="deleteAll">if set to <c>true</c> [delete all].</param>
        public TaskToken StartDeleteObjectTags(string repositoryName, string filterName, bool deleteAll)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Starts the delete projects.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="filterName">Name of the filter.</param>
        /// <param name="deleteAll">if set to <c>true</c> [delete all].</param>
        public TaskToken StartDeleteProjects(string repositoryName, string filterName, bool deleteAll)
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// All the metadata definition lookups throw for any systemSpec, null included.
        /// </summary>
        public List<DmsMetaDataDefinition> GetObjectTagPropertyDefinitions(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }

        public List<DmsMetaDataDefinition> GetAreaPropertyDefinitions(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }


        public List<DmsMetaDataDefinition> GetDocumentTypes(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }

        public List<DmsMetaDataDefinition> GetAreaTypes(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }

        public List<DmsMetaDataDefinition> GetDocumentReferenceTypes(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }

        public List<DmsMetaDataDefinition> GetObjectTagReferenceTypes(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }


        #endregion IEnterpriseAdmin

        #region IGenericDmsService


        public DmsCategory GetSystemCategory()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// The method throws instead of answering, so an exception from it says nothing about
        /// whether the repository is online.
        /// </summary>
        public bool RepositoryIsOnline(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }


        public List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// This overload also throws, even with a caption and requesting user supplied.
        /// </summary>
        public TaskToken StartValidateSynchronization(string taskCaption, MeridianSpecification vault, string jobName, bool checkForOutOfScopeItems, bool removeOutOfScopeItems, bool checkoutDatedItems, bool registerOutDatedItems, int requestedByUserID)
        {
            throw new NotSupportedException();
        }

        public List<ScheduleSpecDto> LoadRepositoryTask(string repositoryName, ScheduledTaskType tasktype)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Repository configuration export and import are both refused, so no configuration moves
        /// through this service in either direction.
        /// </summary>
        public TaskToken ExportRepositoryConfiguration(RepositoryConfigurationTaskInput input)
        {
            throw new NotSupportedException();
        }

        public TaskToken ImportRepositoryConfiguration(RepositoryConfigurationTaskInput input)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Export and import of user groups throw even though GetUserGroups forwards. Groups can be
        /// read here but not moved.
        /// </summary>
        public TaskToken ExportUserGroups(UserGroupsTaskInput input)
        {
            throw new NotSupportedException();
        }

        public List<ESUserGroup> GetUserGroups()
        {
            // This is the only IGenericDmsService member here that reaches the back-end. Every
            // other member of that interface throws.
            using (var sMgr = GetClientContract())
                return sMgr.Client.GetUserGroups();
        }

        public TaskToken ImportUserGroups(UserGroupsTaskInput input)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
