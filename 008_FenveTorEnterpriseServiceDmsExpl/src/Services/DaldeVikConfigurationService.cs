/*
 * Exposes configuration and administration operations for Explorer repositories as a per-call WCF
 * service. Most methods follow one of three paths: they read or write settings through DAOs from
 * PersistanceHelper, they call the ExplorerServerHelper services directly, or they queue long work
 * on TaskExecution.Engine and return a TaskToken. A caller later passes that token to a matching
 * Get...Output or Get...Response method to fetch the result. Calls that add or remove repositories
 * or databases restart the Explorer server so it picks up the change. Metadata lookups go through
 * private Core helpers that map publish-service definitions onto DmsMetaDataDefinition objects.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.IFilterCrawler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Scheduler;
using FenveTor.EnterpriseService.Data.LookupLists;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Configuration;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.DataExport;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.DbIndexRepair;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.IFilterCrawler;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.ImportContent;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using Wcf = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf;
using TaskExecution = FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Logging;

#endregion

namespace FenveTor.EnterpriseService.Dms.Explorer.Services
{
    /// <summary>
    /// PerCall gives every WCF request a fresh instance. The class declares no fields, so no state
    /// carries from one call to the next, and each method must fetch its services and DAOs itself.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [DmsServiceAttribute(DmsCategory.Explorer)]
    [BCProtectedServiceBehavior]
    public class DaldeVikConfigurationService : EnterpriseServiceBase, IDaldeVikConfiguration, IMeridianFamilyDmsService, IGenericDmsService
    {
        /// <summary>
        /// Chooses the upgrade path from the provider category: Sql gets an update, and every other
        /// category goes to the Oracle create-or-update path.
        /// </summary>
        public bool RunDatabaseUpgradeScript(DbConnectionSpecification connection)
        {
            if (connection.Category == DbProviderCategory.Sql)
            {
                DatabaseCreationTask.UpdateSqlDatabase(connection);
            }
            else
            {
                DatabaseCreationTask.CreateOrUpdateOracleDatabase(connection);
            }

            // The result is true whenever the call returns, so a failed upgrade can only reach the
            // caller as an exception thrown from the task methods.
            return true;
        }

        /// <param name="availableRepositories">
        /// The repositories currently available on the target system.
        /// Only layouts matching available repositories will be processed.
        /// </param>
        public bool RestoreLayouts(
            EnterpriseUser user,
            string layout2012Xml,
            bool commit,
            List<string> availableRepositories)
        {
            // The XML is expected to hold a serialized list of repository layouts. The list is
            // null-checked before use, and a null or empty list makes the method return false
            // without touching stored layouts.
            List<RepositoryLayoutConfiguration> layouts2012 = CommonUtilities.Deserialize<List<RepositoryLayoutConfiguration>>(layout2012Xml);

            if (layouts2012 != null && layouts2012.Count > 0)
            {
                // The merge starts from the newest editable set. Draft layouts are used first,
                // production layouts if there is no draft, and a new empty container if neither
                // exists.
                LayoutContainerDto layoutCollectionLatest =
                    ExplorerServerHelper.ServerAdministrationService.LoadDraftLayouts() ??
                    ExplorerServerHelper.ServerAdministrationService.LoadProductionLayouts() ??
                    new LayoutContainerDto();

                // The modification track records this machine, the UTC time and the requesting
                // user. It is set on the in-memory container even when commit is false, but it
                // only reaches storage through the save below.
                layoutCollectionLatest.Track = new LayoutModificationTrackDto
                {
                    MachineName = MachineName.GetLocalMachineName(true),
                    TimeStamp = DateTime.UtcNow,
                    UserName = user.Name
                };

                #region Only include 2012 layouts that the current server actually has the repository

                // A container that is loaded or newly built may have no layout list, so one is
                // created before the Clear and AddRange calls below.
                if (layoutCollectionLatest.Layouts == null)
                {
                    layoutCollectionLatest.Layouts = new List<RepositoryLayoutConfiguration>();
                }

                // Drops incoming layouts whose repository is not in availableRepositories,
                // comparing names case-insensitively; availableRepositories must not be null. For
                // example, with available ["Plant"] and incoming "plant" and "Old", only "plant"
                // is kept.
                layouts2012 = layouts2012.Where(p => availableRepositories.Exists(r => r.Equals(p.RepositoryName, StringComparison.OrdinalIgnoreCase))).ToList();
                // Keeps the existing layouts for repositories that the filtered incoming set does
                // not cover, so incoming layouts replace existing ones by repository name. For
                // example, existing A and B with incoming b and C gives A, then b, then C. ToList
                // materializes this list, which is what lets it survive the Clear on the next
                // line.
                List<RepositoryLayoutConfiguration> layoutsClusterOnly = layoutCollectionLatest.Layouts.Where(p => !layouts2012.Exists(r => r.RepositoryName.Equals(p.RepositoryName, StringComparison.OrdinalIgnoreCase))).ToList();
                // Rebuilds the container's list in place: existing-only layouts come first, then
                // the incoming ones in their original order.
                layoutCollectionLatest.Layouts.Clear();
                layoutCollectionLatest.Layouts.AddRange(layoutsClusterOnly);
                layoutCollectionLatest.Layouts.AddRange(layouts2012);

                #endregion

                // With commit false the merge is a dry run. Nothing is stored, but the method
                // still reports success. A committed merge is saved as the draft, not as
                // production.
                if (commit)
                {
                    ExplorerServerHelper.ServerAdministrationService.SaveDraftLayouts(layoutCollectionLatest);
                }

                // True means the deserialized list was non-empty, even if the repository filter
                // removed every layout from it.
                return true;
            }

            return false;
        }

        public void RestartServer()
        {
            ExplorerServerHelper.Restart();
        }

        /// <summary>
        /// Always restarts the local Explorer server first. A server that is not the primary WCF
        /// host then forwards the request to the primary. The primary's own call restarts its
        /// server and, because the direction is ToPrimaryES, also queues the surrogate cache reset.
        /// A call that reaches the primary with any other direction only restarts.
        /// </summary>
        public void ResetCache(ResetCacheRequestDirection dir)
        {
            ExplorerServerHelper.Restart();

            if (!Wcf.Catalog.IsCurrentAppDomainIsWCFHostAndPrimaryEnterpriseServer)
            {
                // The client wrapper is disposed by the using block. A null client means the
                // primary server's service could not be reached, which is logged and not thrown.
                using (ServiceClientWrapper<IDaldeVikConfiguration> client = Wcf.Catalog.GetServiceClientInPrimaryES<IDaldeVikConfiguration>())
                {
                    if (client != null)
                    {
                        client.Client.ResetCache(ResetCacheRequestDirection.ToPrimaryES);
                    }
                    else
                    {
                        LogFacade.WriteError(@"DaldeVikConfiguration service not available.");
                    }
                }
            }
            else if (dir == ResetCacheRequestDirection.ToPrimaryES)
            {
                // Queued on the thread pool so the WCF call returns without waiting for the
                // surrogate reset. The try/catch inside is required because an unhandled exception
                // on a pool thread ends the whole process.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    try
                    {
                        IBCSurrogateToWcfCommunicationService surrogateService = Wcf.Catalog.GetService<IBCSurrogateToWcfCommunicationService>();
                        // A missing surrogate service is skipped silently; only exceptions are
                        // logged.
                        if (surrogateService != null) surrogateService.ResetExplorerCache();
                    }
                    catch (Exception e)
                    {
                        LogFacade.WriteError(e, LogCategory.EnvironmentError);
                    }
                });
            }
        }

        /// <summary>
        /// Returns at once with a token; GetDatabaseCreationResponse reads the task's result with
        /// that token.
        /// </summary>
        public TaskToken CreateOrUpgradeExplorerDatabase(DatabaseCreateTaskInput config)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<DatabaseCreationTask, DatabaseCreateTaskInput>(config);
        }

        /// <summary>
        /// Unregisters the repository and then restarts the server so it drops the repository
        /// before the audit is written. The audit is skipped when the configuration service is
        /// unavailable. Either way the method returns true whenever no exception is thrown.
        /// </summary>
        public bool DeleteExplorerRepository(string repositoryName, int requestedByUserID)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().UnregisterDmsSystem(repositoryName, DmsCategory.Explorer);
            ExplorerServerHelper.Restart();

            // The user is resolved from the ID only so that the audit record can name who asked
            // for the deletion.
            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
            IConfigurationService configManService = Wcf.Catalog.GetService<IConfigurationService>();
            if (configManService != null)
            {
                AuditRecord record = new AuditRecord(AuditActionType.DeleteExplorerRepository
                    , repositoryName, user, DmsExplorerResources.ModuleName, null, null);
                configManService.Audit(new List<AuditRecord>() { record });
            }

            return true;
        }

        /// <summary>
        /// Queues index building; the token identifies the queued task.
        /// </summary>
        public TaskToken BuildIndexes(DbIndexRepairInput indexInput)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<BuildIndexTask, DbIndexRepairInput>(indexInput);
        }

        /// <summary>
        /// Same queueing as BuildIndexes, but runs the text index task on the same input type.
        /// </summary>
        public TaskToken BuildTextIndexes(DbIndexRepairInput indexInput)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<BuildTextIndexTask, DbIndexRepairInput>(indexInput);
        }


        /// <summary>
        /// Queues the export; pass the returned token to GetExportDataOutput to read the result.
        /// </summary>
        public TaskToken ExportData(DataExportTaskInput exportInput)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<DataExportTask, DataExportTaskInput>(exportInput);
        }

        public DataExportTaskOutput GetExportDataOutput(TaskToken token)
        {
            // Reads the output stored by the export task for this token.
            return TaskExecution.Engine.GetOutputData<DataExportTaskOutput>(token);
        }

        public DatabaseCreationResponse GetDatabaseCreationResponse(TaskToken token)
        {
            // The response must not be null, because Succeed is read straight away. Each call that
            // sees a successful response restarts the server again so the new or upgraded database
            // is loaded.
            DatabaseCreationResponse response = TaskExecution.Engine.GetOutputData<DatabaseCreationResponse>(token);
            if (response.Succeed)
            {
                ExplorerServerHelper.Restart();
            }

            return response;
        }

        /// <summary>
        /// Marks the repository offline in settings and writes an audit record. Unlike
        /// DeleteExplorerRepository, it does not restart the server.
        /// </summary>
        public void TakeOffline(string repository, int requestedByUserID)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().TakeOffline(repository);

            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
            IConfigurationService configManService = Wcf.Catalog.GetService<IConfigurationService>();
            if (configManService != null)
            {
                AuditRecord record = new AuditRecord(AuditActionType.TakeRepositoryOffline
                    , repository, user, DmsExplorerResources.ModuleName, null, null);
                configManService.Audit(new List<AuditRecord>() { record });
            }
        }

        /// <summary>
        /// Mirror of TakeOffline: it changes the stored state and audits the change under the
        /// requesting user, with no restart.
        /// </summary>
        public void BringOnline(string repository, int requestedByUserID)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().BringOnline(repository);

            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestedByUserID);
            IConfigurationService configManService = Wcf.Catalog.GetService<IConfigurationService>();
            if (configManService != null)
            {
                AuditRecord record = new AuditRecord(AuditActionType.BringRepositoryOnline
                    , repository, user, DmsExplorerResources.ModuleName, null, null);
                configManService.Audit(new List<AuditRecord>() { record });
            }
        }

        /// <summary>
        /// Each of the four configuration get/save pairs reads and writes through the same DAO
        /// calls, keyed by repository name and the Explorer category. Each read passes its type's
        /// Default as the fallback value.
        /// </summary>
        public FullTextConfig GetFullTextConfiguration(string repositoryName)
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData(repositoryName, DmsCategory.Explorer, FullTextConfig.Default);
        }

        /// <summary>
        /// Stores the full-text settings under the same repository-and-category key that
        /// GetFullTextConfiguration reads.
        /// </summary>
        public void SaveFullTextConfiguration(string repositoryName, FullTextConfig config)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().SaveDmsConfigurationData(repositoryName, DmsCategory.Explorer, config);
        }

        /// <summary>
        /// Reads the import-content settings and passes ImportContentConfig.Default as the
        /// fallback.
        /// </summary>
        public ImportContentConfig GetImportContentConfig(string repositoryName)
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData(repositoryName, DmsCategory.Explorer, ImportContentConfig.Default);
        }

        /// <summary>
        /// Stores the import-content settings under the key that GetImportContentConfig reads.
        /// </summary>
        public void SaveImportContentConfig(string repositoryName, ImportContentConfig config)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().SaveDmsConfigurationData(repositoryName, DmsCategory.Explorer, config);
        }

        /// <summary>
        /// Reads the thumbnail settings and passes ThumbnailConfig.Default as the fallback.
        /// </summary>
        public ThumbnailConfig GetThumbnailConfiguration(string repositoryName)
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData(repositoryName, DmsCategory.Explorer, ThumbnailConfig.Default);
        }

        /// <summary>
        /// Stores the thumbnail settings under the key that GetThumbnailConfiguration reads.
        /// </summary>
        public void SaveThumbnailConfiguration(string repositoryName, ThumbnailConfig config)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().SaveDmsConfigurationData(repositoryName, DmsCategory.Explorer, config);
        }

        /// <summary>
        /// Reads the hotspot settings and passes HotspotConfig.Default as the fallback.
        /// </summary>
        public HotspotConfig GetHotspotConfiguration(string repositoryName)
        {
            return
                PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData(repositoryName, DmsCategory.Explorer, HotspotConfig.Default);
        }

        /// <summary>
        /// Stores the hotspot settings under the key that GetHotspotConfiguration reads.
        /// </summary>
        public void SaveHotspotConfiguration(string repositoryName, HotspotConfig config)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().SaveDmsConfigurationData(repositoryName, DmsCategory.Explorer, config);
        }

        /// <summary>
        /// Crawling runs as a queued task, while the listing in GetInstalledIFilterComponents runs
        /// synchronously on the calling thread.
        /// </summary>
        public TaskToken CrawlIFilters(IFilterCrawlerInput crawInput)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<IFilterCrawingTask, IFilterCrawlerInput>(crawInput);
        }

        public FullTextFilteReportDto GetInstalledIFilterComponents(bool is32Bit)
        {
            // The flag picks whether the registered 32-bit or the other set of filters is read.
            return IFilterCrawingTask.LoadRegisteredIFilters(is32Bit);
        }

        public DmsCategory GetSystemCategory()
        {
            // Fixed category, matching the DmsServiceAttribute on the class.
            return DmsCategory.Explorer;
        }

        /// <summary>
        /// 确定指定的存储库是否已上线并准备好。
        /// </summary>
        /// <param name="systemSpec">
        /// 要测试的系统说明。
        /// </param>
        public bool RepositoryIsOnline(DmsSpecification systemSpec)
        {
            // A repository counts as online only if it appears in the server's repository list
            // fetched with these arguments. Names are compared case-insensitively.
            return ExplorerServerHelper.ServerAdministrationService.GetRepositories(false, true).Any(p => p.Name.Equals(systemSpec.Name, StringComparison.OrdinalIgnoreCase));
        }

        public List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec)
        {
            // All eight public metadata wrappers pass true, so callers receive base
            // DmsMetaDataDefinition objects built from the generic branch of each Core helper.
            return GetDocumentPropertyDefinitionsCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetObjectTagPropertyDefinitions(DmsSpecification systemSpec)
        {
            return GetObjectTagPropertyDefinitionsCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetAreaPropertyDefinitions(DmsSpecification systemSpec)
        {
            return GetAreaPropertyDefinitionsCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetDocumentTypes(DmsSpecification systemSpec)
        {
            return GetDocumentTypesCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetObjectTagTypes(DmsSpecification systemSpec)
        {
            return GetObjectTagTypesCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetAreaTypes(DmsSpecification systemSpec)
        {
            return GetAreaTypesCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetDocumentReferenceTypes(DmsSpecification systemSpec)
        {
            return GetDocumentReferenceTypesCore(systemSpec, true);
        }

        public List<DmsMetaDataDefinition> GetObjectTagReferenceTypes(DmsSpecification systemSpec)
        {
            return GetObjectTagReferenceTypesCore(systemSpec, true);
        }

        /// <summary>
        /// The folder tree of a repository is the root folders of its import sources; the root
        /// path ("" or "\\") lists them, and they have no sub folders of their own here.
        /// </summary>
        public List<string> GetSubFolderNames(DmsSpecification spec, string folderPath)
        {
            // A null path counts as empty, and backslashes are trimmed from both ends, so "", "\\"
            // and "\\\\" all mean the root. Any other path, such as "Docs", returns an empty list.
            if (!string.IsNullOrEmpty((folderPath ?? string.Empty).Trim('\\')))
                return new List<string>();
            // The root listing is the names of the repository's import-source root folders, in the
            // order the configuration service returns them.
            return ExplorerServerHelper.ConfigurationService.GetImportSourceRootFolders(spec.Name).Select(p => p.Name).ToList();
        }

        /// <summary>
        /// The ID of the root folder named by the path, or an empty string when there is none.
        /// </summary>
        public string GetFolderIDFromPath(DmsSpecification spec, string folderPath)
        {
            // Trimming turns "\\Docs\\" into "Docs". Inner backslashes are kept, so a nested path
            // such as "A\\B" matches only a root folder whose name is literally "A\\B".
            var name = (folderPath ?? string.Empty).Trim('\\');
            // The first case-insensitive name match wins; if nothing matches, the result is an
            // empty string.
            var folder = ExplorerServerHelper.ConfigurationService.GetImportSourceRootFolders(spec.Name)
                .FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            return folder != null ? folder.ID : string.Empty;
        }

        public List<ScheduleSpecDto> LoadRepositoryTask(string repositoryName, ScheduledTaskType tasktype)
        {
            var taskSchedularService = Wcf.Catalog.GetService<ITaskSchedulerService>();
            // The specification carries only the repository name, which is enough for the
            // scheduler to select that repository's schedules of the given type.
            var spec = new ExplorerSpecification { Name = repositoryName };
            return taskSchedularService.GetByType(tasktype, spec).ToList();
        }

        public TaskToken GenerateThumbnails(string repositoryName)
        {
            GetThumbnailConfiguration(repositoryName);

            // The description joins the resource text with the repository name in parentheses. For
            // example, "Repo1" gives "<resource text> (Repo1)".
            ThumbnailTaskInput input = new ThumbnailTaskInput();
            input.RepositoryName = repositoryName;
            input.Description = DmsExplorerResources.LOG_UPDATETHUMMAILS + " (" + repositoryName + ")";
            return TaskExecution.Engine.EnqueueExecutionRequest<ThumbnailTask, ThumbnailTaskInput>(input);
        }

        public TaskToken UpdateFullTextCatalog(string repositoryName, int requestedByUserID)
        {
            return null;
        }

        public ExplorerSpecification GetExplorerSpecification(string repositoryName)
        {
            // The as-cast returns null when the DAO finds nothing or returns a specification that
            // is not an ExplorerSpecification.
            DmsSpecification spec = PersistanceHelper.GetDao<DbSettingsDao>().GetExplorerRepositoryByName(repositoryName);
            return spec as ExplorerSpecification;
        }

        public List<ExplorerSpecification> GetRepositoryCollection()
        {
            // Copies the repositories into a new list so the caller gets an empty list, never
            // null, when the DAO returns null.
            List<ExplorerSpecification> repositories = new List<ExplorerSpecification>();

            List<ExplorerSpecification> explorerRepositories = PersistanceHelper.GetDao<DbSettingsDao>().GetAllExplorerRepositories();
            if (explorerRepositories != null)
            {
                foreach (ExplorerSpecification repository in explorerRepositories)
                {
                    repositories.Add(repository);
                }
            }

            return repositories;
        }

        public List<string> GetLookupTables()
        {
            return PersistanceHelper.GetDao<DbLookupListsDao>().GetLookupTables();
        }

        public List<ToggleData> GetToggles(List<string> toggleNames)
        {
            // Passing null loads every toggle; the name filter is then applied in memory.
            List<ToggleData> allToggles = PersistanceHelper.GetDao<DbSettingsDao>().GetToggles(null);

            // A null name list returns all toggles. An empty list returns none, because nothing
            // can match.
            if (toggleNames == null)
            {
                return allToggles;
            }
            else
            {
                // Names are compared exactly, with case. Requested names that have no toggle are
                // ignored, and repeated names do not repeat a toggle, since the filter walks the
                // toggles and not the names.
                return allToggles.Where(td => toggleNames.Any(tn => tn.Equals(td.Name))).ToList();
            }
        }

        public List<string> GetWebAccessServers()
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetWebAccessServers();
        }

        public void RegisterWebAccessServer(string serverUrl, string serverDesc)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().RegisterWebAccessServer(serverUrl, serverDesc);
        }

        public void UnregisterWebAccessServer(string serverUrl)
        {
            PersistanceHelper.GetDao<DbSettingsDao>().UnregisterWebAccessServer(serverUrl);
        }

        public List<ExplorerRepositoryView> GetAllProductionViewNames()
        {
            List<ExplorerRepositoryView> result = new List<ExplorerRepositoryView>();
            // Repositories come from GetRepositoryCollection, so a null DAO result simply yields
            // no views.
            List<ExplorerSpecification> repositories = this.GetRepositoryCollection();

            foreach (ExplorerSpecification repository in repositories)
            {
                // Repositories without a production layout add nothing to the result.
                RepositoryLayoutConfiguration layout = ExplorerServerHelper.ServerAdministrationService.LoadProductionLayout(repository.Name);

                if (layout != null)
                {
                    // A view that is not disabled adds one entry per enabled schema, up to three.
                    // For example, a view with InternalID 7 whose document and area schemas are
                    // enabled adds "DOC_7" and "AREA_7".
                    foreach (RepositoryView view in layout.RepositoryViews)
                    {
                        if (!view.IsDisabled && view.DocumentViewSchema.Enabled)
                        {
                            result.Add(new ExplorerRepositoryView { RepositoryName = layout.RepositoryName, ViewId = "DOC_" + view.InternalID, SchemaDescription = view.DocumentViewSchema.Description });
                        }

                        if (!view.IsDisabled && view.ObjectTagViewSchema.Enabled)
                        {
                            result.Add(new ExplorerRepositoryView { RepositoryName = layout.RepositoryName, ViewId = "TAG_" + view.InternalID, SchemaDescription = view.ObjectTagViewSchema.Description });
                        }

                        if (!view.IsDisabled && view.AreaViewSchema.Enabled)
                        {
                            result.Add(new ExplorerRepositoryView { RepositoryName = layout.RepositoryName, ViewId = "AREA_" + view.InternalID, SchemaDescription = view.AreaViewSchema.Description });
                        }
                    }
                }
            }

            return result;
        }

        public TaskToken ExportRepositoryConfiguration(RepositoryConfigurationTaskInput input)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<ConfigurationExportTask, RepositoryConfigurationTaskInput>(input);
        }

        public TaskToken ImportRepositoryConfiguration(RepositoryConfigurationTaskInput input)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<ConfigurationImportTask, RepositoryConfigurationTaskInput>(input);
        }

        public TaskToken ExportUserGroups(UserGroupsTaskInput input)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<UserGroupsExportTask, UserGroupsTaskInput>(input);
        }

        /// <summary>
        /// Builds one ESUserGroup per group, filled with its member user names and subgroup names.
        /// This takes two extra DAO calls for every group.
        /// </summary>
        public List<ESUserGroup> GetUserGroups()
        {
            List<ESUserGroup> groups = new List<ESUserGroup>();

            // The helpers below catch and log their own failures and return empty collections. A
            // failed lookup therefore gives a group with empty lists, or no groups at all, instead
            // of failing the call.
            foreach (EnterpriseUserGroup group in GetUserGroupsCollection(new StringBuilder()).Items)
            {
                ESUserGroup newGroup = new ESUserGroup(group);
                newGroup.UserNames.AddRange(GetUsersForGroup(group.BCID).Items.Select(p => p.Name));
                newGroup.SubGroupNames.AddRange(GetSubGroupsForGroup(group.BCID).Select(p => p.Name));
                groups.Add(newGroup);
            }

            return groups;
        }

        private static EnterpriseUserGroupCollection GetUserGroupsCollection(StringBuilder details)
        {
            // The empty collection is created first so that it is returned when the DAO call
            // throws.
            EnterpriseUserGroupCollection coll = new EnterpriseUserGroupCollection();
            try
            {
                // Reads groups with the arguments 0 and int.MaxValue, the same bounds
                // GetUsersForGroup passes.
                coll = PersistanceHelper.GetDao<DbSecurityDao>().GetGroups(0, int.MaxValue, null);
            }
            catch (Exception e)
            {
                LogFacade.WriteError(string.Format(@"Failed to retrieve user groups. ERROR: {0}", e.Message));
            }

            return coll;
        }

        private static List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            // Starts with an empty list so a failed lookup returns no subgroups instead of null.
            var collection = new List<EnterpriseUserGroup>();

            try
            {
                collection = PersistanceHelper.GetDao<DbSecurityDao>().GetSubGroupsForGroup(groupID);
            }
            catch (Exception e)
            {
                // Only the exception message and the group ID are logged; the stack trace is not.
                LogFacade.WriteError(string.Format(@"Failed to retrieve subgroups for group {0}. ERROR: {1}", groupID, e.Message));
            }

            return collection;
        }

        private static EnterpriseUserCollection GetUsersForGroup(int groupID)
        {
            // Starts with an empty collection so a failed lookup returns no users instead of null.
            var collection = new EnterpriseUserCollection();

            try
            {
                collection = PersistanceHelper.GetDao<DbSecurityDao>().GetUsersForGroup(groupID, 0, int.MaxValue, null);
            }
            catch (Exception e)
            {
                LogFacade.WriteError(string.Format(@"Failed to retrieve users for group {0}. ERROR: {1}", groupID, e.Message));
            }

            return collection;
        }

        /// <summary>
        /// Queued like ExportUserGroups, sharing the same input type but running the import task.
        /// </summary>
        public TaskToken ImportUserGroups(UserGroupsTaskInput input)
        {
            return TaskExecution.Engine.EnqueueExecutionRequest<UserGroupsImportTask, UserGroupsTaskInput>(input);
        }

        #region private functions ......

        /// <summary>
        /// The generic branch copies name, display name, property-set names, data type, property
        /// type and length. The Explorer branch also records the metadata category and the two
        /// index flags. In both branches ReadOnly is true only for properties of type Tag.
        /// </summary>
        private static List<DmsMetaDataDefinition> GetDocumentPropertyDefinitionsCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            List<PropertyDefinition> defs = ExplorerServerHelper.PublishService.GetPropertyDefinitions(systemSpec.Name, BusinessObjectCategory.Document, false);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (PropertyDefinition def in defs)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       DataType = def.DataType,
                                       PropertyType = def.PropertyType,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       MetadataCategory = MetadataCategory.DocumentProperty,
                                       PropertyType = def.PropertyType,
                                       DataType = def.DataType,
                                       IsIndexed = def.IsIndexed,
                                       IsTextIndexed = def.IncludeInFullTextIndex,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
            }

            return result;
        }

        private static List<DmsMetaDataDefinition> GetObjectTagPropertyDefinitionsCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            // Same mapping as the document helper, but reads ObjectTag properties and tags the
            // Explorer form as ObjectTagProperty.
            List<PropertyDefinition> defs = ExplorerServerHelper.PublishService.GetPropertyDefinitions(systemSpec.Name, BusinessObjectCategory.ObjectTag, false);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (PropertyDefinition def in defs)
            {

                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       DataType = def.DataType,
                                       PropertyType = def.PropertyType,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       MetadataCategory = MetadataCategory.ObjectTagProperty,
                                       PropertyType = def.PropertyType,
                                       DataType = def.DataType,
                                       IsIndexed = def.IsIndexed,
                                       IsTextIndexed = def.IncludeInFullTextIndex,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
            }

            return result;
        }

        private static List<DmsMetaDataDefinition> GetAreaPropertyDefinitionsCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            // Area properties are read with BusinessObjectCategory.Project; the Explorer form is
            // tagged AreaProperty.
            List<PropertyDefinition> defs = ExplorerServerHelper.PublishService.GetPropertyDefinitions(systemSpec.Name, BusinessObjectCategory.Project, false);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (PropertyDefinition def in defs)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       DataType = def.DataType,
                                       PropertyType = def.PropertyType,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(def.Name, def.DisplayName, def.PropertySet.Name, def.PropertySet.DisplayName)
                                   {
                                       MetadataCategory = MetadataCategory.AreaProperty,
                                       PropertyType = def.PropertyType,
                                       DataType = def.DataType,
                                       IsIndexed = def.IsIndexed,
                                       IsTextIndexed = def.IncludeInFullTextIndex,
                                       Length = def.Length,
                                       ReadOnly = def.PropertyType == PropertyType.Tag
                                   });
                }
            }

            return result;
        }

        /// <summary>
        /// Type definitions have no property set, so the type's GroupName fills both group slots of
        /// the definition.
        /// </summary>
        private static List<DmsMetaDataDefinition> GetDocumentTypesCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            List<DocumentType> types = ExplorerServerHelper.PublishService.GetAllDocumentTypes(systemSpec.Name);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (DocumentType type in types)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName));
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName)
                                   {
                                       MetadataCategory = MetadataCategory.DocumentType
                                   });
                }
            }

            return result;
        }

        private static List<DmsMetaDataDefinition> GetObjectTagTypesCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            // Same shape as GetDocumentTypesCore, using object tag types and the ObjectTagType
            // category.
            List<ObjectTagType> types = ExplorerServerHelper.PublishService.GetAllObjectTagTypes(systemSpec.Name);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (ObjectTagType type in types)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName));
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName)
                                   {
                                       MetadataCategory = MetadataCategory.ObjectTagType
                                   });
                }
            }

            return result;
        }

        private static List<DmsMetaDataDefinition> GetAreaTypesCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            // Area types come from the publish service's project-type list, with GroupName in both
            // group slots.
            List<AreaType> types = ExplorerServerHelper.PublishService.GetAllProjectTypes(systemSpec.Name);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (AreaType type in types)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName));
                }
                else
                {
                    result.Add(new ExplorerMetaDataDefinition(type.Name, type.DisplayName, type.GroupName, type.GroupName)
                                   {
                                       MetadataCategory = MetadataCategory.AreaType
                                   });
                }
            }

            return result;
        }

        /// <summary>
        /// Reference types carry no group, so their own name and display name also fill the group
        /// slots.
        /// </summary>
        private static List<DmsMetaDataDefinition> GetDocumentReferenceTypesCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            List<DocumentReferenceType> types = ExplorerServerHelper.PublishService.GetAllDocumentReferenceTypes(systemSpec.Name);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (DocumentReferenceType type in types)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(type.Name, type.DisplayName, type.Name, type.DisplayName));
                }
                else
                {
                    // The Explorer form copies IsPart from the document reference type.
                    result.Add(new ExplorerMetaDataDefinition(type.Name, type.DisplayName, type.Name, type.DisplayName)
                                   {
                                       IsPart = type.IsPart,
                                       MetadataCategory = MetadataCategory.DocumentReferenceType
                                   });
                }
            }

            return result;
        }

        private static List<DmsMetaDataDefinition> GetObjectTagReferenceTypesCore(DmsSpecification systemSpec, bool useGenericClasses)
        {
            List<ObjectTagReferenceType> types = ExplorerServerHelper.PublishService.GetAllObjectTagReferenceTypes(systemSpec.Name);
            List<DmsMetaDataDefinition> result = new List<DmsMetaDataDefinition>();

            foreach (ObjectTagReferenceType type in types)
            {
                if (useGenericClasses)
                {
                    result.Add(new DmsMetaDataDefinition(type.Name, type.DisplayName, type.Name, type.DisplayName));
                }
                else
                {
                    // Object tag reference types carry no part flag here, so the Explorer form
                    // always sets IsPart to false.
                    result.Add(new ExplorerMetaDataDefinition(type.Name, type.DisplayName, type.Name, type.DisplayName)
                                   {
                                       IsPart = false,
                                       MetadataCategory = MetadataCategory.ObjectTagReferenceType
                                   });
                }
            }

            return result;
        }

        #endregion

        public SyncValidationTaskOutput GetSyncValidationOutput(TaskToken token)
        {
            // Reads the output stored by either StartValidateSynchronization variant for this
            // token.
            return TaskExecution.Engine.GetOutputData<SyncValidationTaskOutput>(token);
        }

        public TaskToken StartValidateSynchronization(string taskCaption, MeridianSpecification vault, string jobName, bool checkForOutOfScopeItems, bool removeOutOfScopeItems, bool checkoutDatedItems, bool registerOutDatedItems, int requestedByUserID)
        {
            // Validates against a vault rather than a repository, so RepositoryName is empty.
            // checkoutDatedItems maps to FindMissingItems and registerOutDatedItems to
            // AddMissingItems. The task runs exclusively.
            SyncValidationTaskInput taskInput = new SyncValidationTaskInput
            {
                Description = taskCaption,
                AlwaysRunExclusively = true,
                RepositoryName = "",
                MeridianVault = vault,
                JobName = jobName,
                FindOutOfScopeItems = checkForOutOfScopeItems,
                PurgeOutOfScopeItems = removeOutOfScopeItems,
                FindMissingItems = checkoutDatedItems,
                AddMissingItems = registerOutDatedItems,
                RequestedByUserID = requestedByUserID
            };

            // Every synchronization, content and purge task in this class sets this flag after
            // building its input.
            taskInput.UseSurrogateProcess = true;

            return TaskExecution.Engine.EnqueueExecutionRequest<SyncValidationTask, SyncValidationTaskInput>(taskInput);
        }

        public TaskToken StartValidateSynchronizationForRepository(string repositoryName, string taskDescription, bool repair, int requestedByUserID)
        {
            // Both checks always run. The single repair flag controls both the purging of
            // out-of-scope items and the adding of missing ones, so repair false gives a
            // report-only run.
            SyncValidationTaskInput taskInput = new SyncValidationTaskInput
            {
                Description = taskDescription,
                AlwaysRunExclusively = true,
                RepositoryName = repositoryName,
                FindOutOfScopeItems = true,
                PurgeOutOfScopeItems = repair,
                FindMissingItems = true,
                AddMissingItems = repair,
                RequestedByUserID = requestedByUserID
            };

            taskInput.UseSurrogateProcess = true;

            return TaskExecution.Engine.EnqueueExecutionRequest<SyncValidationTask, SyncValidationTaskInput>(taskInput);
        }

        public TaskToken StartImportContentTask(string repositoryName, string taskDescription, int requestedByUserID)
        {

            // Content import needs only the repository, description and requester, and runs
            // exclusively in the surrogate process.
            RepositoryTaskInput taskInput = new RepositoryTaskInput
            {
                Description = taskDescription,
                AlwaysRunExclusively = true,
                RepositoryName = repositoryName,
                RequestedByUserID = requestedByUserID
            };

            taskInput.UseSurrogateProcess = true;

            return TaskExecution.Engine.EnqueueExecutionRequest<ImportContentTask, RepositoryTaskInput>(taskInput);
        }

        public TaskToken StartRemoveContentTask(string repositoryName, string taskDescription, int requestedByUserID)
        {
            // Same input shape as StartImportContentTask, queued for the remove-content task.
            RepositoryTaskInput taskInput = new RepositoryTaskInput
            {
                Description = taskDescription,
                AlwaysRunExclusively = true,
                RepositoryName = repositoryName,
                RequestedByUserID = requestedByUserID
            };

            taskInput.UseSurrogateProcess = true;

            return TaskExecution.Engine.EnqueueExecutionRequest<RemoveContentTask, RepositoryTaskInput>(taskInput);
        }

        public TaskToken StartDeleteDocuments(string repositoryName, string filterID, bool deleteAll)
        {
            // With deleteAll true, FilterID is cleared and the filterID argument is ignored.
            // Otherwise the filter selects which documents are purged. The description is built
            // from a resource template and the repository name.
            PurgeTaskInput taskInput = new PurgeTaskInput
            {
                AlwaysRunExclusively = true,
                RepositoryName = repositoryName,
                Description = string.Format(DmsExplorerResources.TASK_DELETEDOCUMENTS, repositoryName),
                Category = BusinessObjectCategory.Document,
                PurgeAll = deleteAll,
                FilterID = deleteAll ? string.Empty : filterID
            };
            taskInput.UseSurrogateProcess = true;
            return TaskExecution.Engine.EnqueueExecutionRequest<PurgeTask, PurgeTaskInput>(taskInput);
        }

        public TaskToken StartDeleteObjectTags(string repositoryName, string filterID, bool deleteAll)
        {
            // Same purge input as StartDeleteDocuments, with the ObjectTag category and its own
            // description template.
            PurgeTaskInput taskInput = new PurgeTaskInput
            {
                AlwaysRunExclusively = true,
                Description = string.Format(DmsExplorerResources.TASK_DELETETAGS, repositoryName),
                RepositoryName = repositoryName,
                Category = BusinessObjectCategory.ObjectTag,
                PurgeAll = deleteAll,
                FilterID = deleteAll ? string.Empty : filterID
            };
            taskInput.UseSurrogateProcess = true;
            return TaskExecution.Engine.EnqueueExecutionRequest<PurgeTask, PurgeTaskInput>(taskInput);
        }

        public TaskToken StartDeleteProjects(string repositoryName, string filterID, bool deleteAll)
        {
            // Same purge input, with the Project category and the projects description template.
            PurgeTaskInput taskInput = new PurgeTaskInput
            {
                AlwaysRunExclusively = true,
                Description = string.Format(DmsExplorerResources.TASK_DELETEPROJECTS, repositoryName),
                RepositoryName = repositoryName,
                Category = BusinessObjectCategory.Project,
                PurgeAll = deleteAll,
                FilterID = deleteAll ? string.Empty : filterID
            };
            taskInput.UseSurrogateProcess = true;
            return TaskExecution.Engine.EnqueueExecutionRequest<PurgeTask, PurgeTaskInput>(taskInput);
        }

        public void UpdatePropertyVisibility(string repositoryName, Dictionary<string, bool> visibilityMap)
        {
            // The visibility map is passed unchanged to the configuration service for document
            // properties.
            ExplorerServerHelper.ConfigurationService.UpdateDocumentPropertyVisibility(repositoryName, visibilityMap);
        }
    }
}
