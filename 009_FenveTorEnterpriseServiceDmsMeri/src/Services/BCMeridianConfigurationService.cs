/*
 * Exposes configuration operations for registered content vaults as a per-call WCF service:
 * registering and unregistering vault systems with audit records, discovering the data stores on a
 * server, reading metadata definitions, and managing sync settings, directory-account caches and
 * incremental publish baselines. Most vault operations build a BCRepository or BCServer from a
 * specification's DataStore and Server, use it inside a using block, and either log and return a
 * fallback value or log and rethrow on failure. Settings persistence goes through DbSettingsDao
 * and AppConfigManager, while long-running work is handed to the task engine and returned as a
 * TaskToken. Batch-sync methods first read the current settings and do nothing when batch
 * synchronization is off.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using System;
using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Publishing.Incremental;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.EnterpriseService.Dms.Meridian.Supports;
using FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Security;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement;
using BCServer = FenveTor.IxvoRa.Meridian.Server.BCServer;
using BCRepository = FenveTor.IxvoRa.Meridian.Server.BCRepository;
using BCUserGroup = FenveTor.IxvoRa.Meridian.Server.BCUserGroup;
using FenveTor.Afx.Extensions.AppConfiguration;
using System.IO;
using System.ServiceModel;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Explorer;
using FenveTor.MeridianToExplorer.Meridian;

namespace FenveTor.EnterpriseService.Dms.Meridian.Services
{
    /// <summary>
    /// PerCall means WCF creates a new instance for every request, so no state carries over between
    /// calls except what is persisted through the DAOs, the configuration manager or the task
    /// engine.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [DmsServiceAttribute(DmsCategory.IntelligentContentMgmt)]
    [BCProtectedServiceBehavior]
    public class BCMeridianConfigurationService : EnterpriseServiceBase,
        IMeridianConfiguration, IMeridianFamilyDmsService, IGenericDmsService
    {
        /// <summary>
        /// Read by the task-queueing methods, each of which sets UseSurrogateProcess on its task
        /// input to the inverse of this flag.
        /// </summary>
        private readonly bool _executeInProcess;

        /// <summary>
        /// WCF builds each per-call instance through this parameterless constructor, which sets
        /// nothing, so the readonly field keeps its default.
        /// </summary>
        public BCMeridianConfigurationService() { }

        #region IMeridianConfiguration Members


        /// <summary>
        /// Falls back to VaultRegSettingsData.Default when nothing is stored for the system name,
        /// so callers never receive null from this path.
        /// </summary>
        public VaultRegSettingsData GetRegisteredVaultSettings(string systemName)
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>()
                    .LoadDmsConfigurationData<VaultRegSettingsData>(systemName,
                        DmsCategory.IntelligentContentMgmt) ?? VaultRegSettingsData.Default;
        }

        /// <summary>
        /// Returns true whenever the DAO call does not throw; a storage failure reaches the caller
        /// as an exception rather than a false result.
        /// </summary>
        public bool SaveRegisteredVaultSettings(string systemName, VaultRegSettingsData vrsd)
        {
            PersistanceHelper.GetDao<DbSettingsDao>()
                    .SaveDmsConfigurationData<VaultRegSettingsData>(systemName, DmsCategory.IntelligentContentMgmt, vrsd);
            return true;
        }

        /// <summary>
        /// A null list is not an error and yields true. The user is looked up once and reused for
        /// every audit record.
        /// </summary>
        public bool RegisterSystem(List<MeridianSpecification> specs, int requestedByUserID)
        {
            if (specs != null)
            {
                var requestedBy = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
                var configService = Wcf.Catalog.GetService<IConfigurationService>();
                var dao = PersistanceHelper.GetDao<DbSettingsDao>();
                // Each spec is audited only when the DAO reports that it registered the repository
                // and the configuration service can be resolved. A spec the DAO declines, for
                // example a duplicate, is skipped without audit and the method still returns true.
                foreach (var spec in specs)
                {
                    if (dao.RegisterRepository(spec))
                    {
                        if (configService != null)
                        {
                            var propAudit = new AuditRecord(AuditActionType.MeridianVaultRegistered, spec.Name, requestedBy, Dms.Meridian.Properties.DmsMeridianResources.ModuleName);
                            configService.Audit(new List<AuditRecord> { propAudit });
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike registration, the whole loop sits inside a try, so the first failure stops
        /// processing. Names handled before it stay unregistered and keep their audit records,
        /// while the method logs the error and returns false.
        /// </summary>
        public bool UnregisterSystem(List<string> names, int requestedByUserID)
        {
            if (names != null)
            {
                try
                {
                    var requestedBy = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
                    var configService = Wcf.Catalog.GetService<IConfigurationService>();
                    var dao = PersistanceHelper.GetDao<DbSettingsDao>();
                    foreach (var name in names)
                    {
                        // Unregistration is scoped to the IntelligentContentMgmt category, and an
                        // audit record follows each name only when the configuration service
                        // resolved.
                        dao.UnregisterDmsSystem(name, DmsCategory.IntelligentContentMgmt);
                        if (configService != null)
                        {
                            var propAudit = new AuditRecord(AuditActionType.MeridianVaultUnregistered, name, requestedBy, Dms.Meridian.Properties.DmsMeridianResources.ModuleName);
                            configService.Audit(new List<AuditRecord> { propAudit });
                        }
                    }
                }
                catch (Exception exception)
                {
                    LogFacade.WriteError(exception, Logging.LogCategory.System);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps only IntelligentContentMgmt entries. The as cast turns any entry that is not a
        /// MeridianSpecification into a null element rather than dropping it.
        /// </summary>
        public List<MeridianSpecification> LoadAllRegisteredSystems()
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredSystems().
                    Where(p => p.Category == DmsCategory.IntelligentContentMgmt).Select(p => p as MeridianSpecification).ToList();
        }

        public DmsSpecification LoadRegisteredSystem(string name, DmsCategory dmsCategory)
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystem(name, DmsCategory.IntelligentContentMgmt);
        }

        public void UpdateRegisteredSystem(MeridianSpecification specs)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().UpdateRegisteredSystem(specs);
        }

        /// <summary>
        /// Lists every data store installed on the given server as a freshly built specification
        /// and keeps stored registrations in step with the live web access settings. The returned
        /// list comes from the server, not from the registrations, so it includes data stores that
        /// were never registered.
        /// </summary>
        public List<MeridianSpecification> GetVaultCollection(string server)
        {
            var dynamicSpecs = new List<MeridianSpecification>();
            // The registered systems are fetched through the service catalog before the server is
            // opened; the later comparison and update run against this snapshot.
            var cachedSpecs = Wcf.Catalog.GetService<IMeridianConfiguration>().LoadAllRegisteredSystems();
            try
            {
                using (var repoServer = new BCServer(server))
                {
                    var dataStores = repoServer.InstalledDataStores;
                    foreach (var dataStore in dataStores)
                    {
                        using (var repo = new BCRepository(dataStore, server))
                        {
                            var streamRoot = string.Empty;
                            string localMachineName = MachineName.GetLocalMachineName(true);
                            // For a server on this machine the content path is resolved locally
                            // and any error text from the helper is discarded. Otherwise a UNC
                            // share path is built, e.g. server SRV1 and data store Vault1 give
                            // \\SRV1\BC-Meridian Vaults\Vault1.
                            if (MachineName.IsSameMachine(server, localMachineName, true))
                            {
                                var errors = string.Empty;
                                streamRoot = Dms.Meridian.Supports.MeridianContentHelper.GetMeridianContentPath(server, dataStore, out errors);
                            }
                            else
                                streamRoot = string.Format("\\\\{0}\\BC-Meridian Vaults\\{1}", server, dataStore);

                            var spec = new MeridianSpecification
                                {
                                    Server = server,
                                    DataStore = dataStore,
                                    StreamRoot = streamRoot,
                                    WebAccessLocationID = repo.WebAccessLocationID,
                                    WebAccessRoot = repo.WebAccessVirtualDirectory
                                };
                            // The display name is derived from the spec's own ToString once Server
                            // and DataStore are set, so this assignment must come after the
                            // initializer.
                            spec.Name = spec.ToString();

                            // Server and data store are matched case-insensitively, so a
                            // registration stored as "srv1"/"vault1" matches live values
                            // "SRV1"/"Vault1".
                            var cachedSpec = cachedSpecs.FirstOrDefault(p => p.Server.Equals(server, StringComparison.OrdinalIgnoreCase) && p.DataStore.Equals(dataStore, StringComparison.OrdinalIgnoreCase));
                            if (cachedSpec != null)
                            {
                                // The stored registration is rewritten only when the web access
                                // location or root differs ignoring case. A change in casing alone
                                // therefore causes no update.
                                if (!spec.WebAccessLocationID.Equals(cachedSpec.WebAccessLocationID, StringComparison.OrdinalIgnoreCase)
                                    || !spec.WebAccessRoot.Equals(cachedSpec.WebAccessRoot, StringComparison.OrdinalIgnoreCase))
                                 {
                                    cachedSpec.WebAccessLocationID = spec.WebAccessLocationID;
                                    cachedSpec.WebAccessRoot = spec.WebAccessRoot;
                                    Wcf.Catalog.GetService<IMeridianConfiguration>().UpdateRegisteredSystem(cachedSpec);
                                }
                            }

                            dynamicSpecs.Add(spec);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                WriteError(exception);
                throw;
            }

            return dynamicSpecs;
        }

        /// <summary>
        /// Returns the names of the repository's global search queries. On failure it logs and
        /// returns whatever was collected so far, which may be an empty list.
        /// </summary>
        public List<string> GetSharedDynamicCollectionNames(MeridianSpecification meridianSpec)
        {
            var retValue = new List<string>();

            try
            {
                using (var repo = new BCRepository(meridianSpec.DataStore, meridianSpec.Server))
                {
                    foreach (BCGlobalSearchQuery globalQuery in repo.Environment.GlobalSearchQueries)
                    {
                        retValue.Add(globalQuery.Name);
                    }
                }
            }
            catch (Exception exception)
            {
                WriteError(exception);
            }

            return retValue;
        }

        /// <summary>
        /// A blank or whitespace collection name runs a new query from NewSearchQuery; otherwise
        /// the named global query is executed. Any failure, including an unknown name, is logged
        /// and reported as a count of 0.
        /// </summary>
        public int GetSharedDynamicCollectionDocumentCount(MeridianSpecification meridianSpec, string collectionName)
        {
            try
            {
                using (var repo = new BCRepository(meridianSpec.DataStore, meridianSpec.Server))
                {
                    var query = repo.NewSearchQuery();

                    if (!string.IsNullOrWhiteSpace(collectionName))
                    {
                        query = repo.Environment.GlobalSearchQueries[collectionName];
                    }

                    return repo.ExecuteQuery(query).RowCount;
                }
            }
            catch (Exception exception)
            {
                WriteError(exception);
                return 0;
            }
        }

        public DmsCategory GetSystemCategory()
        {
            return DmsCategory.None;
        }

        /// <summary>
        /// Counts the vault as online when a repository connection can be opened. Up to three
        /// attempts are made with a one-second pause between them: the first failure sets the
        /// counter to 1 and sleeps, the second sets it to 2 and sleeps, and the third sets it to 3
        /// and breaks, so two pauses at most.
        /// </summary>
        public bool RepositoryIsOnline(DmsSpecification systemSpec)
        {
            Exception connectionExecution = null;
            var retriesIndex = 0;
            while (true)
            {
                try
                {
                    var meridianSpec = systemSpec as MeridianSpecification;
                    using (new BCRepository(meridianSpec.DataStore, meridianSpec.Server))
                    {
                        return true;
                    }
                }
                catch (Exception connectionException)
                {
                    connectionExecution = connectionException;
                }

                if (++retriesIndex >= 3)
                {
                    break;
                }

                System.Threading.Thread.Sleep(1000);
            }

            // Only the exception from the last attempt is logged; the earlier ones are
            // overwritten.
            WriteError(connectionExecution);

            return false;
        }

        /// <summary>
        /// The BusinessObjectCategory picks the kind of definition in this group of methods: Object
        /// for documents, Item for object tags and Area for areas. Each reads the data store and
        /// server from the spec and delegates to IcmConfigurationHelper.
        /// </summary>
        public List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Object;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllProperties(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        public List<DmsMetaDataDefinition> GetObjectTagPropertyDefinitions(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Item;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllProperties(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        public List<DmsMetaDataDefinition> GetAreaPropertyDefinitions(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Area;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllProperties(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        public List<DmsMetaDataDefinition> GetDocumentTypes(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Object;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllItemTypes(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        public List<DmsMetaDataDefinition> GetObjectTagTypes(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Item;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllItemTypes(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        public List<DmsMetaDataDefinition> GetAreaTypes(DmsSpecification systemSpec)
        {
            var bizObjCategory = BusinessObjectCategory.Area;
            var meridianSpec = systemSpec as MeridianSpecification;
            return IcmConfigurationHelper.GetAllItemTypes(bizObjCategory, meridianSpec.DataStore, meridianSpec.Server);
        }

        /// <summary>
        /// Reference types for documents and object tags are requested with isSimpleType set to
        /// false in both methods, which differ only in the business object category passed.
        /// </summary>
        public List<DmsMetaDataDefinition> GetDocumentReferenceTypes(DmsSpecification systemSpec)
        {
            var isSimpleType = false;
            var bizObjCategory = BusinessObjectCategory.Object;
            var meridianSpec = systemSpec as MeridianSpecification;
            var dataStore = meridianSpec.DataStore;
            var server = meridianSpec.Server;
            return IcmConfigurationHelper.GetAllReferenceTypes(bizObjCategory, dataStore, server, isSimpleType);
        }

        public List<DmsMetaDataDefinition> GetObjectTagReferenceTypes(DmsSpecification systemSpec)
        {
            var isSimpleType = false;
            var bizObjCategory = BusinessObjectCategory.Item;
            var meridianSpec = systemSpec as MeridianSpecification;
            var dataStore = meridianSpec.DataStore;
            var server = meridianSpec.Server;
            return IcmConfigurationHelper.GetAllReferenceTypes(bizObjCategory, dataStore, server, isSimpleType);
        }

        /// <summary>
        /// Folder lookups pass the path through to the helper unchanged, with the data store and
        /// server taken from the spec.
        /// </summary>
        public List<string> GetSubFolderNames(DmsSpecification systemSpec, string folderPath)
        {
            var meridianSpec = systemSpec as MeridianSpecification;
            var dataStore = meridianSpec.DataStore;
            var server = meridianSpec.Server;
            return IcmConfigurationHelper.GetSubFolderNames(dataStore, server, folderPath);
        }

        public string GetFolderIDFromPath(DmsSpecification systemSpec, string folderPath)
        {
            var meridianSpec = systemSpec as MeridianSpecification;
            var dataStore = meridianSpec.DataStore;
            var server = meridianSpec.Server;
            return IcmConfigurationHelper.GetFolderIDFromPath(dataStore, server, folderPath);
        }

        /// <summary>
        /// Clears the same helper metadata cache as ResetMetadataCache further down; the two entry
        /// points do the same work.
        /// </summary>
        public void ReserMetaDataCache()
        {
            IcmConfigurationHelper.ResetMetadataCache();
        }

        /// <summary>
        /// Returns a list of User groups on the specified machine name
        /// </summary>
        /// <param name="machineName">Machine Name</param>
        /// <returns>List of User Groups</returns>
        /// <remarks>
        /// I added the server name with parameter. 
        /// The caller should be aware of the server user security is managed with.
        /// </remarks>
        public Collection<EnterpriseUserGroup> GetUserGroups(string machineName)
        {
            // Only each group's name is copied into the result. Connection or enumeration errors
            // are not caught here and reach the caller.
            var retValue = new Collection<EnterpriseUserGroup>();
            using (var server = new BCServer(machineName))
            {
                foreach (BCUserGroup userGroup in server.UserDB.Groups)
                {
                    retValue.Add(new EnterpriseUserGroup { Name = userGroup.Name });
                }
            }

            return retValue;
        }

        /// <summary>
        /// Retrieves mapped AD User Groups from cache database
        /// </summary>
        /// <returns>cache User Group mappings</returns>
        public List<UserGroupMapStorageItem> GetADUserGroupsCache()
        {
            return ADCacheBuildTask.LoadCachedGroups();
        }

        public List<UserFieldMapStorageItem> GetADUserFieldsCache()
        {
            return ADCacheBuildTask.LoadCachedUserFields();
        }

        /// <summary>
        /// Checks whether AD User Groups mapping cache is already built
        /// </summary>
        /// <returns>null if not build, otherwise the built timestamp</returns>
        public DateTime? IsADUserGroupsCacheBuilt()
        {
            return ADCacheBuildTask.IsADUserGroupsCacheBuilt();
        }

        public void UpdateADUserGroupCacheItem(UserGroupMapStorageItem[] items)
        {
            ADCacheBuildTask.UpdateADUserGroupCacheItem(items);
        }

        public void UpdateADUserFieldCacheItem(UserFieldMapStorageItem[] items)
        {
            ADCacheBuildTask.UpdateADUserFieldCacheItem(items);
        }

        /// <summary>
        /// Get the Directory Accounts get cached in the local DB
        /// </summary>
        public TaskToken GetUserGroupsCache(string userSyncConfigName)
        {
            // The sync configuration is matched by name ignoring case, and the first match wins.
            // When the list is null or no name matches, the method ends with the
            // ApplicationException below.
            var mappings = PersistanceHelper.GetDao<DbSecurityDao>().GetSyncConfigurations();
            if (mappings != null)
            {
                var mapping = mappings.FirstOrDefault(p => p.Name.Equals(userSyncConfigName, StringComparison.OrdinalIgnoreCase));
                if (mapping != null)
                {
                    // The task description embeds the directory server, e.g. "Directory Accounts
                    // cache - DC01". The group and field mappings of the chosen configuration are
                    // what the task will cache.
                    var input = new ADCacheBuildInput
                    {
                        Description = string.Format("Directory Accounts cache - {0}", mapping.ActiveDirectory.Server),
                        ActiveDirectory = mapping.ActiveDirectory,
                        UserGroups = mapping.GroupMappings,
                        UserFields = mapping.FieldMappings,
                        UseSurrogateProcess = !_executeInProcess
                    };
                    // The task is only queued here; the returned token is how the caller tracks
                    // its progress, and the cache is not built when this returns.
                    return TaskExecution.Engine.EnqueueExecutionRequest<ADCacheBuildTask, ADCacheBuildInput>(input);
                }
            }

            throw new ApplicationException(string.Format("Error occured while attempting to build AD cache - {0}.",
                                                         userSyncConfigName));
        }

        /// <summary>
        /// Uses the same case-insensitive first-match lookup as the cache build, but queues a user
        /// synchronization task that receives the whole sync configuration.
        /// </summary>
        public TaskToken CopyMicrosoftDirectoryUsers(string userSyncConfigName)
        {
            var mappings = PersistanceHelper.GetDao<DbSecurityDao>().GetSyncConfigurations();
            if (mappings != null)
            {
                var mapping = mappings.FirstOrDefault(p => p.Name.Equals(userSyncConfigName, StringComparison.OrdinalIgnoreCase));
                if (mapping != null)
                {
                    var input = new UserSyncInput
                    {
                        Description =
                            string.Format("Directory Accounts synchronization - {0}",
                                          mapping.ActiveDirectory.Server),
                        SyncConfiguration = mapping,
                        UseSurrogateProcess = !_executeInProcess
                    };
                    return TaskExecution.Engine.EnqueueExecutionRequest<UserSyncTask, UserSyncInput>(input);
                }
            }

            throw new ApplicationException(string.Format("Error occured while attempting to execute {0} Synchronization.",
                                                         userSyncConfigName));
        }

        /// <summary>
        /// Export needs only the target path. Import below instead passes an import key and the
        /// requesting user ID, and both run as queued tasks.
        /// </summary>
        public TaskToken ExportGroupMappings(string path, string taskDescription)
        {
            var input = new GroupMappingsTaskInput
            {
                Path = path,
                Description = taskDescription,
                UseSurrogateProcess = !_executeInProcess
            };

            return TaskExecution.Engine.EnqueueExecutionRequest<GroupMappingsExportTask, GroupMappingsTaskInput>(input);
        }

        public TaskToken ImportGroupMappings(string importKey, int userID, string taskDescription)
        {
            var input = new GroupMappingsTaskInput
            {
                ImportKey = importKey,
                RequestedByUserID = userID,
                Description = taskDescription,
                UseSurrogateProcess = !_executeInProcess
            };

            return TaskExecution.Engine.EnqueueExecutionRequest<GroupMappingsImportTask, GroupMappingsTaskInput>(input);
        }

        /// <summary>
        /// Returns the document state for all the documents belonging to a particular vault.
        /// </summary>
        /// <param name="vault">Specification of the vault for which document states are to be fetched</param>
        /// <returns></returns>
        public List<FSObjectState> GetDocumentStateForDocuments(MeridianSpecification vault, string collectionName)
        {
            // Document states come from the incremental sync helper, filtered to the named
            // collection; project states below are read for the whole vault.
            return Dms.Meridian.Supports.BCMeridianIncrementalSync.GetAllDocumentStates(vault, collectionName);
        }

        public List<FSObjectState> GetProjectState(MeridianSpecification vault)
        {
            return Dms.Meridian.Supports.BCMeridianIncrementalSync.GetAllProjectStates(vault);
        }

        public void SetModifiedFlagForDocuments(MeridianSpecification vault, List<string> globalIds)
        {
            Dms.Meridian.Supports.BCMeridianIncrementalSync.SetModifiedFlagForDocuments(vault, globalIds);
        }

        public void SetModifiedFlagForProjects(MeridianSpecification vault, List<string> globalIds)
        {
            Dms.Meridian.Supports.BCMeridianIncrementalSync.SetModifiedFlagForProjects(vault, globalIds);
        }

        public List<DmsMetaDataDefinition> GetNavigationViewDefinitions(MeridianSpecification meridianSpec)
        {
            var navigationViews = new List<DmsMetaDataDefinition>();

            try
            {
                using (var repo = new BCRepository(meridianSpec.DataStore, meridianSpec.Server))
                {
                    foreach (BCNavigationView view in repo.Environment.NavigationViews)
                    {
                        navigationViews.Add(new DmsMetaDataDefinition { Name = view.Name, DisplayName = view.DisplayName });
                    }
                }
            }
            catch (Exception exception)
            {
                WriteError(exception);
            }

            return navigationViews;
        }

        /// <summary>
        /// Guarantees a non-null ExplorerSync section and resolves its DataFolder through
        /// FileHelper, so an empty stored folder is turned into whatever root the helper chooses.
        /// </summary>
        public MeridianDmsSettings GetMeridianDmsSettings()
        {
            var data = AppConfigManager.GetConfigurationOrDefault<MeridianDmsSettings>();
            data.ExplorerSync = data.ExplorerSync ?? new ExplorerSync();
            data.ExplorerSync.DataFolder = FileHelper.GetRootFolderForSyncData(data.ExplorerSync.DataFolder);
            data.ExplorerSync.ArchiveDataFiles = data.ExplorerSync.ArchiveDataFiles;

            return data;
        }

        /// <summary>
        /// Normalizes the incoming settings before saving them. Values outside their ranges are
        /// clamped: TransactionSpan 0 becomes 1 and 2000 becomes 1440, ItemsPerFile 50 becomes 100,
        /// and NumberOfThreads 500 becomes 128.
        /// </summary>
        public void SetMeridianDmsSettings(MeridianDmsSettings data, bool onAllNodes)
        {
            // Turns a blank path, or one whose trimmed form is not an existing directory, into an
            // empty string, and returns the trimmed path otherwise.
            Func<string, string> emptyOrDirectory = p =>
            {
                if (string.IsNullOrWhiteSpace(p)) return string.Empty;
                var path = p.Trim();
                if (!Directory.Exists(path)) return string.Empty;
                return path;
            };
            data.ExplorerSync = data.ExplorerSync ?? new ExplorerSync();
            data.TransactionSpan = Math.Min(1440, Math.Max(1, data.TransactionSpan));
            data.ExplorerSync.ItemsPerFile = Math.Min(100000, Math.Max(100, data.ExplorerSync.ItemsPerFile));
            data.ExplorerSync.DataFolder = emptyOrDirectory(data.ExplorerSync.DataFolder);
            data.ExplorerSync.ArchiveDataFiles = data.ExplorerSync.ArchiveDataFiles;
            data.ExplorerSync.NumberOfThreads = Math.Min(128, Math.Max(1, data.ExplorerSync.NumberOfThreads));

            // In cluster mode each node's service is called with onAllNodes false, so every node
            // clamps the values again and saves locally without fanning out any further.
            if (onAllNodes)
            {
                var failedFor = new List<string>();

                TaskExecution.ForEachNodeInCluster<IMeridianConfiguration>((node, service) =>
                    {
                        try
                        {
                            service.SetMeridianDmsSettings(data, false);
                        }
                        catch (Exception exception)
                        {
                            // Failures are collected rather than thrown, so one unreachable node
                            // does not stop the remaining nodes from being updated.
                            failedFor.Add("Failed to update settings on cluster node '" + node.Server + "'. " + exception.Message);
                        }
                    });

                if (failedFor.Count > 0)
                {
                    // Once every node has been tried, all failure messages are joined with new
                    // lines into a single exception.
                    throw new Exception(string.Join(Environment.NewLine, failedFor.ToArray()));
                }
            }
            else
            {
                AppConfigManager.SetConfiguration(data);
            }
        }

        /// <summary>
        /// Builds the status from the batch export and import bookkeeping when batch
        /// synchronization is on, and from the incremental publishing tables otherwise. The
        /// item-in-scope count is filled in both cases.
        /// </summary>
        public IncrementalPublishStatus GetIncrementalPublishStatus(string jobName, MeridianSpecification source, ExplorerSpecification target, string sourceCollectionName)
        {
            var status = new IncrementalPublishStatus();
            var settings = GetMeridianDmsSettings();
            if (settings != null && settings.ExplorerSync?.EnableBatchSynchronization == true)
            {
                long lastFileWritten;
                int numberOfPendingItems;
                int numberOfRetryItems;
                MeridianExporter.GetSyncStatus(settings, jobName, source, target, out lastFileWritten, out numberOfPendingItems, out numberOfRetryItems);
                // The exporter's last-written value is read as UTC ticks, and zero or negative
                // means nothing has been written yet, which gives a null LastSynchronized.
                status.LastSynchronized = lastFileWritten <= 0 ? (DateTime?)null : new DateTime(lastFileWritten, DateTimeKind.Utc);
                status.NumberOfPendingItems = numberOfPendingItems;
                status.NumberOfRetryItems = numberOfRetryItems;

                long lastFileImported;
                long numberOfFilesInProgress;
                int numberOfImportFailedFiles;
                int numberOfMasterCacheFailedFiles;
                ExplorerImporter.GetImportStatus(target.Name, source, jobName, out lastFileImported, out numberOfFilesInProgress, out numberOfImportFailedFiles, out numberOfMasterCacheFailedFiles);
                status.ImportCompletedUntil = lastFileImported;
                status.ImportInProgress = numberOfFilesInProgress;
                status.AllDataImported = false;
                // Everything counts as imported only when some file was written and the importer's
                // last imported value equals it, e.g. both 638000000000000000. Otherwise the
                // pending file count is read from the import folder.
                if (lastFileWritten > 0 && lastFileImported == lastFileWritten)
                {
                    status.ImportPendingFileCount = 0;
                    status.AllDataImported = true;
                }
                else
                {
                    status.ImportPendingFileCount =
                        ExplorerImporter.CountFilesPendingForImport(settings, target.Name, source, jobName);
                }
            }
            else
            {
                // In table mode the job's execution ID links the baseline timestamp and the
                // pending item count. Retry and import fields keep their defaults.
                var dao = PersistanceHelper.GetDao<DbIncrementalPublishingDao>();
                var jobExecID = dao.GetJobExecID(jobName, source, target);
                status.LastSynchronized = dao.GetJobBaseline(jobExecID);
                status.NumberOfPendingItems = dao.GetItemCount(jobExecID);
            }

            // Runs a live query on the source vault, so this returns 0 when the vault cannot be
            // reached.
            status.NumberOfItemsInScope = GetSharedDynamicCollectionDocumentCount(source, sourceCollectionName);
            return status;
        }

        /// <summary>
        /// Does nothing unless batch synchronization is enabled. A positive tick value moves the
        /// exporter baseline to that time, while zero or less deletes it. The importer is reset
        /// with the same tick value in both branches.
        /// </summary>
        public void ResetBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target, long lastSyncTimeTicks)
        {
            var settings = GetMeridianDmsSettings();
            if (settings?.ExplorerSync?.EnableBatchSynchronization != true)
                return;

            if (lastSyncTimeTicks > 0L)
            {
                MeridianExporter.UpdateBaseline(settings, jobName, source, target.Name, lastSyncTimeTicks);
                ExplorerImporter.ResetBaseline(target.Name, source, jobName, lastSyncTimeTicks);
            }
            else
            {
                MeridianExporter.DeleteBaseline(settings, jobName, source, target.Name);
                ExplorerImporter.ResetBaseline(target.Name, source, jobName, lastSyncTimeTicks);
            }

            // After the reset, every data file for this job and source in the importer's output
            // folder is handled (-1L is the value passed as the cutoff). The archive setting and
            // its inverse decide between moving the files to the archive folder and deleting them.
            var inFolder = ExplorerImporter.GetOutputFolder(target.Name, settings);
            var archiveFolder = ExplorerImporter.GetArchiveFolder(settings, target.Name);
            var dataFileNames = FileHelper.GetAllDataFileNamesFromFolder(inFolder, jobName, source, -1L);
            FileHelper.MoveFilesToArchiveFolderOrDelete(archiveFolder, dataFileNames, settings.ExplorerSync.ArchiveDataFiles, !settings.ExplorerSync.ArchiveDataFiles);
        }

        /// <summary>
        /// Removes the listed items from the exporter's failed-item baseline; when batch
        /// synchronization is off the call returns without doing anything.
        /// </summary>
        public void RemovePendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, List<string> list)
        {
            var settings = GetMeridianDmsSettings();
            if (settings?.ExplorerSync?.EnableBatchSynchronization != true)
                return;

            MeridianExporter.UpdateBaselineRemoveFailedItems(settings, jobName, source, target.Name, list);
        }

        public List<IncrementalPublishingItem> GetFailedItemsForSyncJob(string jobName,
            MeridianSpecification source, ExplorerSpecification target, int pageNumber, int pageSize, out int totalCount)
        {
            // totalCount is set before the early return so the out parameter is always assigned. A
            // caller then sees a null list with a count of 0 when batch synchronization is off.
            totalCount = 0;
            var settings = GetMeridianDmsSettings();
            if (settings?.ExplorerSync?.EnableBatchSynchronization != true)
                return null;

            return MeridianExporter.GetBaselineFailedItems(settings, jobName, source, target.Name, pageNumber, pageSize, out totalCount);
        }

        /// <summary>
        /// Returns list of ID's that exists in the vault based on given list of FSObjectID's
        /// Overload - Method used by Folder Archival Utility
        /// </summary>
        /// <param name="source">Meridian Vault Specification</param>
        /// <param name="fsObjectIds">list of FSObjectID's to validate</param>
        /// <returns>list of FSObjectID's that already exists in the Vault</returns>
        public List<string> ReturnExistingFsObjectIDs(MeridianSpecification source, List<string> fsObjectIds)
        {
            try
            {
                using (var repository = new BCRepository(source.DataStore, source.Server))
                {
                    // Blank IDs are dropped before the repository is asked, and the remaining IDs
                    // keep their input order, duplicates included. A null list fails here and goes
                    // to the catch.
                    return
                        fsObjectIds
                            .Where(i => !string.IsNullOrWhiteSpace(i))
                            .Where(i => repository.FSObjectExists(i))
                            .ToList();
                }
            }
            catch (Exception exception)
            {
                // The original exception is logged, and the caller gets a new ApplicationException
                // that names the vault.
                WriteError(exception);
                throw new ApplicationException("Error occured while validating id's against vault '" + source.Name + "'.");
            }
        }

        public void ResetUserGroupsCache()
        {
            try
            {
                // Clearing the execution context's identity cache is best effort; a failure is
                // logged and the per-server resets below still run.
                BCExecutionContext.Current.ClearUserIdentityCache();
            }
            catch (Exception exp)
            {
                LogFacade.WriteError(exp, Logging.LogCategory.System);
            }

            // Each distinct server among the registered IntelligentContentMgmt systems is reset
            // once. Distinct uses default string equality, so "SRV1" and "srv1" count as two
            // servers.
            foreach (var server in PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredSystems().Where(p => p.Category == DmsCategory.IntelligentContentMgmt).Select(p => (p as MeridianSpecification).Server).Distinct().ToList())
            {
                try
                {
                    using (var meridianServer = new BCServer(server))
                    {
                        // The reset needs the native IAMServer15 interface. A server without it
                        // raises an exception that the catch below logs before moving on to the
                        // next server.
                        var native = meridianServer.UnderlyingObject as IxvoRa.Interop.AMOm.IAMServer15;
                        if (native == null)
                        {
                            throw new Exception("Meridian EDM server on " + server + " does not support IAMServer15 interface");
                        }

                        native.ResetUserGroupsCache();
                    }
                }
                catch (Exception exp)
                {
                    WriteError(exp);
                }
            }
        }

        /// <summary>
        /// Returns the count from UnlockDocuments, or -1 when the repository could not be opened or
        /// the call failed. With checkOnly set, the count is returned without committing.
        /// </summary>
        public int UnlockDocumentsForUser(MeridianSpecification meridianSpec, string userName, bool checkOnly)
        {
            int retValue = -1;
            try
            {
                using (var repo = new BCRepository(meridianSpec.DataStore, meridianSpec.Server))
                {                    
                    retValue = repo.UnlockDocuments(userName, checkOnly);
                    // Changes are committed only when documents were actually unlocked, so a count
                    // of 0 or a check-only call leaves the repository uncommitted.
                    if (retValue > 0 && !checkOnly)
                        repo.Commit();
                }
            }
            catch (Exception exception)
            {
                WriteError(exception);
            }

            return retValue;
        }

        /// <summary>
        /// Clears the cached metadata held by IcmConfigurationHelper, so the next definition lookup
        /// reads it from the repository again.
        /// </summary>
        public void ResetMetadataCache()
        {
            IcmConfigurationHelper.ResetMetadataCache();
        }

        #endregion
    }
}
