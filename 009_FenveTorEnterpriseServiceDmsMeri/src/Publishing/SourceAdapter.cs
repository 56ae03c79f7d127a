/*
 * Reads documents, folders and projects from a Meridian vault into publishing work items, filling
 * in their metadata, content paths, relations and folder paths, and writes synchronization state
 * back to the source after publishing. The lazily resolved MeridianSpecification supplies the data
 * store and server for every CreateMeridianTransaction call, so each operation runs in its own
 * short-lived repository transaction. JobInitializeCore must run first because it loads the
 * tag-document settings and vault registry data that later reads depend on. Per item,
 * ReadEntityCore drives DoReadEntity, which splits a work item into revision or drawing-layout
 * sub-items held in its Dependencies list and consumes one sub-item per call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using FenveTor.Publisher;
using FenveTor.Publisher.Metadata;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.MeridianProxy;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.EnterpriseService.Dms.Meridian.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;
using FenveTor.EnterpriseService.Contracts.Dms;
using static FenveTor.EnterpriseService.Dms.Meridian.Supports.Synchronization;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Dms.Meridian.Tasks.AssetManagement;
using FenveTor.EnterpriseService.Data.Settings;

using Afx = FenveTor.Afx;

using CpfTask = FenveTor.EnterpriseService.TaskManagement.Tasks;
using DmsObjects = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Publisher.Modules;
using FenveTor.Afx.Extensions;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// Registered as the publishing module for the source DMS category. The instance fields below
    /// hold per-job state that JobInitializeCore and JobCompleteCore reset.
    /// </summary>
    [PublishingModule(DmsCategory.SourceDms)]
    public sealed class SourceAdapter : PublishSourceAdapterBase, IMeridianPublishAdapter, IPublishSourceItemProvider, IEntityRelatationProvider, IMeridianSupport
    {
        /// <summary>
        /// Backing cache for the MeridianSpecification property; it stays null until the first
        /// lookup succeeds.
        /// </summary>
        private MeridianSpecification _meridianSpecification { get; set; }

        /// <summary>
        /// Caches metadata definitions, which GetMetaDataDefinitionsCore requests by data store and
        /// server.
        /// </summary>
        private readonly MetaDataCache _metaDataCache;
        /// <summary>
        /// Static, so the value read by the most recently constructed instance applies to every
        /// instance. SetExtendedFolderPath uses it to decide whether a missing parent folder is
        /// logged or thrown.
        /// </summary>
        private static bool _enableNullParentFolders;
        /// <summary>
        /// Vault registry settings loaded in JobInitializeCore. When this is null, no document
        /// number, object tag number or project number property is read.
        /// </summary>
        private VaultRegSettingsData _VaultRegSettingsData;
        /// <summary>
        /// Tag-document settings created in JobInitializeCore. DetermineBusinessObjectCategory,
        /// IsTagDocRelation, ReadEntityType and the rendition query all read them, so they must be
        /// loaded before any item is read.
        /// </summary>
        private BCAimsModuleSettings _aimsSettings;
        /// <summary>
        /// IDs of project folders already added as dependencies. The list is replaced with an empty
        /// one at job start and at job end.
        /// </summary>
        private List<string> _projectFolders = new List<string>();

        public SourceAdapter()
            : base(DmsMeridianResources.ModuleName)
        {
            _metaDataCache = new MetaDataCache();
            
            // Registers default publisher settings when none exist, so the lookup below finds a
            // configuration on first use.
            if(!AppConfigManager.HasConfiguration<FenveTor.Publisher.GeneralPublisherSettings>())
            {
                AppConfigManager.SetConfiguration<FenveTor.Publisher.GeneralPublisherSettings>(new FenveTor.Publisher.GeneralPublisherSettings());
            }
            FenveTor.Publisher.GeneralPublisherSettings genPubSettings = AppConfigManager.GetConfiguration<FenveTor.Publisher.GeneralPublisherSettings>();
            if (genPubSettings != null)
            {
                _enableNullParentFolders = genPubSettings.EnableNullParentFolders;
            }
        }

        private MeridianSpecification MeridianSpecification
        {
            get
            {
                // Resolved only once. After the first successful lookup, later calls return the
                // cached value without contacting the configuration service.
                if (_meridianSpecification == null)
                {
                    MeridianSpecification sourceSpec = (MeridianSpecification)SourceDms;
                    if (sourceSpec != null)
                    {
                        IMeridianConfiguration configuration = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianConfiguration>();
                        // Picks the vault on the configured server whose data store matches the
                        // source specification, ignoring case; the result is null when no vault
                        // matches.
                        MeridianSpecification retrievedSpec = configuration.GetVaultCollection(sourceSpec.Server)
                            .FirstOrDefault(
                                p => p.DataStore.Equals(sourceSpec.DataStore, StringComparison.OrdinalIgnoreCase));

                        // Retrieve custom source path - streams root where to source attachments, renditions from
                        var srcPathSpec = configuration.LoadRegisteredSystem(sourceSpec.Name, DmsCategory.SourceDms) as MeridianSpecification;
                        // Only non-empty values from the registered source system override the
                        // vault's stream root, web access root and web access location ID; empty
                        // values leave the vault's own values in place.
                        if (srcPathSpec != null)
                        {
                            if (!string.IsNullOrEmpty(srcPathSpec.StreamRoot))
                            {
                                retrievedSpec.StreamRoot = srcPathSpec.StreamRoot;
                            }
                            if (!string.IsNullOrEmpty(srcPathSpec.WebAccessRoot))
                            {
                                retrievedSpec.WebAccessRoot = srcPathSpec.WebAccessRoot;
                            }
                            if (!string.IsNullOrEmpty(srcPathSpec.WebAccessLocationID))
                            {
                                retrievedSpec.WebAccessLocationID = srcPathSpec.WebAccessLocationID;
                            }
                        }

                        _meridianSpecification = retrievedSpec;
                    }
                }

                // The value is still null here when SourceDms is null or no vault matched. In that
                // case the exception is raised on every access until a lookup succeeds.
                if (_meridianSpecification == null)
                {
                    throw new InvalidOperationException(String.Format(DmsMeridianResources.InvalidOperation_Module_NotInitialized, GetType().FullName));
                }

                return _meridianSpecification;
            }
        }

        #region IPublishAdapter Members

        protected override System.Collections.Generic.IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore()
        {
            // An invalid adapter returns an empty list instead of throwing, so callers can
            // enumerate definitions before the settings are complete.
            if (!Valid)
            {
                return new List<DmsMetaDataDefinition>();
            }
            return _metaDataCache.Get(MeridianSpecification.DataStore, MeridianSpecification.Server);
        }

        /// <summary>
        /// When relations are resolved, the existing-rendition setting is temporarily swapped for
        /// linked documents and then put back, even when an exception occurs inside the ForEach.
        /// </summary>
        protected override void ReadEntityCore(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties)
        {
            using (BCRepository repository = CreateMeridianTransaction())
            {
                // The main item and all of its related items are read through this one repository
                // transaction, which is disposed only after every read has finished.
                GALDALIA.Tracer.TraceAction("DoReadEntity", () => DoReadEntity(repository, workItem, documentProperties));

                if (workItem.WorkItemOptions.ResolveRelations)
                {
                    // Captured before the swap so the finally block can restore exactly this
                    // value.
                    bool orgSetting = CommonJobSettings.PublishExistingRendition;
                    if (JobConfiguration.PublishingCapability.EnableUseRenditionForLinkedDocuments)
                    {
                        CommonJobSettings.PublishExistingRendition = JobConfiguration.Publishing.EntityGroup.UseRenditionForLinks;
                    }
                    try
                    {
                        workItem.RelatedItems.ForEach(subItem => DoReadEntity(repository, subItem, documentProperties));
                    }
                    finally
                    {
                        if (JobConfiguration.PublishingCapability.EnableUseRenditionForLinkedDocuments)
                        {
                            CommonJobSettings.PublishExistingRendition = orgSetting;
                        }
                    }
                }
            }
        }

        #region Utilities

        private void DoReadEntity(BCRepository repository, PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties)
        {
            // Wraps the work item's log so helper methods can write to it without holding the work
            // item themselves.
            Action<string> log = message => workItem.WriteLog(this, message);

            // Set before the object is read because ReadContent and ReadContentForExplorerTarget
            // both branch on ExcludeNative.
            if (PublishingConfiguration.Behavior == PublishBehavior.Publishing)
            {
                // Exclude all content from source except the rendition stream, media stream and downloadable content if only the rendition stream is to be published.
                workItem.WorkItemOptions.ExcludeNative = PublishingConfiguration.IncrementalPublishingSettings.RenditionStreamOnly;
            }
            BCFSObject fsobject = repository.GetFSObject(workItem.Source.ID);
            // An object with no update time gets SqlDateTime.MaxValue, the largest value a SQL
            // datetime column can hold.
            workItem.ExtendedData.FTUpdated = Supports.BCMeridianIncrementalSync.GetFTUpdated(fsobject) ?? SqlDateTime.MaxValue.Value;
            // The category has to be known before ReadDocument runs, because ReadDocument,
            // ReadEntityType and IsTagDocRelation all branch on it.
            workItem.ExtendedData.Category = DetermineBusinessObjectCategory(fsobject);

            // For target-repository jobs, a document is split into revision sub-items, and each
            // call reads only the next sub-item.
            if (PublishingConfiguration.TargetDmsCategory == DmsCategory.TargetDms)
            {
                BCFSObject nextItem = null;

                if (fsobject is BCDocument)
                {
                    // PrepareSubWorkItems fills Dependencies only when the list is empty, and
                    // GetNextSubWorkItem removes the first entry. Successive calls for the same
                    // work item therefore walk through the prepared revisions one at a time. Once
                    // the list is drained, the item is marked as needing no processing.
                    GALDALIA.Tracer.TraceAction("PrepareSubWorkItems", () => PrepareSubWorkItems(log, workItem, fsobject as BCDocument));
                    nextItem = GALDALIA.Tracer.TraceFunction("GetNextSubWorkItem", () => GetNextSubWorkItem(workItem, fsobject as BCDocument));
                    if (nextItem == null)
                    {
                        workItem.WorkItemOptions.NoProcessingRequired = true;
                        return;
                    }
                }
                else
                {
                    nextItem = fsobject;
                }

                if (nextItem is BCDocument)
                {
                    // fsobject is the whole document and nextItem is the revision to publish.
                    // ReadDocument compares the two so ReadExtendedMetaData can tell whether this
                    // is the current revision.
                    GALDALIA.Tracer.TraceAction("ReadDocument", () => ReadDocument(repository, workItem, documentProperties, log, fsobject as BCDocument, nextItem as BCDocument));
                }
                else if (nextItem is BCFolder)
                {
                    // Folders and projects are never split into sub-items; they are read directly.
                    GALDALIA.Tracer.TraceAction("ReadFolder", () => ReadFolder(repository, workItem, log, nextItem));
                }
                else
                {
                    workItem.WorkItemOptions.NoProcessingRequired = true;
                }
            }
            else
            {
                // For other targets with the RenderDrawingLayout option set, each call renders one
                // drawing layout of the requested revision. The option text holds the layout names
                // separated by semicolons.
                if (fsobject is BCDocument && PublishOptionsHelper.HasPublishOption(workItem.PublishOptions, PublishOption.RenderDrawingLayout))
                {
                    BCDocument document = fsobject as BCDocument;
                    BCDocument revision = Utils.GetDocumentVersion(document, workItem.Source.RevisionID);
                    string vaultPath = revision.Path;

                    // Layout names are parsed only on the first call, while no dependency exists.
                    // The self-dependency added at the end prevents later calls from parsing them
                    // again.
                    if (!workItem.Dependencies.Any())
                    {
                        string layoutNamesString = PublishOptionsHelper.GetPublishOptionString(workItem.PublishOptions, PublishOption.RenderDrawingLayout);
                        List<string> layoutNames = null;

                        if (!string.IsNullOrEmpty(layoutNamesString))
                        {
                            // Example: "Model;;Layout1;" splits to [Model, Layout1], because empty
                            // entries are removed.
                            layoutNames = layoutNamesString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        }
                        // An option that is present but empty, or holds only separators, stops the
                        // item with an exception.
                        if (layoutNames == null || layoutNames.Count() == 0)
                        {
                            throw new InvalidDataException(String.Format("No layouts defined for publishing."));
                        }

                        // The list lives in the work item's run-time data, so clearing and
                        // refilling it here carries the state across later calls.
                        DrawingLayoutNames(workItem).Clear();
                        DrawingLayoutNames(workItem).AddRange(layoutNames);
                        workItem.AddDependency(workItem.Source.ID, workItem.Source.RevisionID, PublishPath.ToRelativePath(vaultPath), workItem.ExtendedData.Category);
                    }
                    if (workItem.Dependencies.Count > 0)
                    {
                        // Each call takes one layout from the front of the list. With names [A,
                        // B], the first call reads A and leaves [B]; the second call reads B and
                        // leaves an empty list.
                        if (DrawingLayoutNames(workItem).Count > 0)
                        {
                            string layoutName = DrawingLayoutNames(workItem)[0];
                            DrawingLayoutNames(workItem).RemoveAt(0);
                            if (!string.IsNullOrEmpty(layoutName))
                            {
                                workItem.SetCurrentDrawingLayoutName(layoutName);
                                // Cleared before each layout, so the target ID from the previous
                                // layout is not carried into this one.
                                workItem.Target.ID = string.Empty;

                                ReadDocument(repository, workItem, documentProperties, log, document, revision);
                            }
                        }
                        // Once the last layout has been taken, the self-dependency is removed, and
                        // further calls no longer render layouts for this work item.
                        if (DrawingLayoutNames(workItem).Count == 0)
                        {
                            workItem.Dependencies.RemoveAt(0);
                        }
                    }
                }
                else if (fsobject is BCDocument)
                {
                    BCDocument document = fsobject as BCDocument;
                    BCDocument revision = Utils.GetDocumentVersion(document, workItem.Source.RevisionID);
                    ReadDocument(repository, workItem, documentProperties, log, document, revision);
                }
            }

            // After reading, modularity jobs with script events enabled ask the vault script for
            // an overlay stamp. A null, empty or whitespace answer leaves the run-time data
            // untouched.
            if (fsobject is BCDocument && PublishingConfiguration.Behavior == PublishBehavior.Modularity && PublishingConfiguration.MerdianAdaptorSettings.EnableScriptEvents)
            {
                object[] parameters = new object[] { };
                string overlayStamp = Convert.ToString(Utils.RaiseVbEvent(repository, workItem.Source.ID, "PublisherSourceEvent_GetOverlayStamp", parameters, log));
                if (!string.IsNullOrWhiteSpace(overlayStamp))
                {
                    workItem.SetRunTimeData("CPF_OverlayStamp", overlayStamp);
                }
            }
        }

        private void ReadFolder(BCRepository repository, PublishWorkItem workItem, Action<string> log, BCFSObject fsobject)
        {
            // A folder uses its display name as the source path. For a project,
            // ReadProjectFolderPropertyValues sets the path again.
            workItem.Source.VaultPath = fsobject.DisplayName;

            // A project is handled as a project only when EnableProjectSupport holds; otherwise it
            // falls through to the folder branch.
            if (EnableProjectSupport && fsobject is BCProject)
            {
                BCProject project = fsobject as BCProject;
                List<DmsMetaDataDefinition> mappedProperties = JobConfiguration.GetMappedSourceProperties(MetadataCategory.Project, GetMetaDataDefinitionsCore());
                ReadProjectFolderPropertyValues(workItem, mappedProperties, repository, project, log);
                // The walk starts from the project's parent, so the project itself is not part of
                // its own folder path.
                SetExtendedFolderPath(workItem, fsobject.ParentFolder);
                workItem.ExtendedData.Category = DmsObjects.BusinessObjectCategory.Project;
                // The project ID is cleared here because the project is not recorded as belonging
                // to an enclosing project.
                workItem.ExtendedData.WorkItemProjectID = string.Empty;
            }
            else
            {
                workItem.ExtendedData.Category = DmsObjects.BusinessObjectCategory.Folder;
                // Returns the ID of the nearest enclosing project, or an empty string when the
                // walk reaches the vault root first.
                string projectID = SetExtendedFolderPath(workItem, fsobject as BCFolder);
                workItem.ExtendedData.WorkItemProjectID = projectID;
            }
        }

        private void ReadDocument(BCRepository repository, PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties, Action<string> log, BCDocument document, BCDocument revision)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // Determine current revision                    
            string revFileName = revision.DisplayName;
            // The file name comes from the revision rather than the document, so an older revision
            // keeps its own name.
            workItem.Source.ChangeFileName(revFileName);
            log(String.Format(DmsMeridianResources.Log_ReadDocument, revision.ID, revision.Versionable.VersionID, revision.Path));

            string revId = revision.Versionable.VersionID;

            IEnumerable<DmsMetaDataDefinition> mappedProperties = documentProperties;
            // Tag documents use the properties mapped for the tag-document category; all other
            // documents keep the properties the caller passed in.
            if (workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.TagDocument)
            {
                mappedProperties = GALDALIA.Tracer.TraceFunction("GetMappedSourceProperties", () =>
                JobConfiguration.GetMappedSourceProperties(MetadataCategory.TagDocument, GetMetaDataDefinitionsCore()));
            }

            workItem.Source.RevisionID = revId;
            // Must be set before GetTargetVaultPath, which builds the target path from
            // Source.VaultPath.
            workItem.Source.VaultPath = PublishPath.ToRelativePath(revision.Path);
            workItem.Target.VaultPath = GetTargetVaultPath(workItem, revision, repository, log);
            GALDALIA.Tracer.TraceAction("ReadValues", () => ReadPropertyValues_WithDrawingLayoutSupport(workItem, mappedProperties, log, repository, revision));
            // Only plain documents read content. Other categories get no render step, and names
            // with an .obj-style extension use the bare name as both the source and target path.
            if (workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.Document)
            {
                try
                {
                    ReadContent(workItem, revision, log);
                }
                catch (Exception ex)
                {
                    // With IgnoreMissingContent set, a failed content read is logged as a warning
                    // and the item continues without content; otherwise the original exception
                    // propagates unchanged.
                    if (AppConfigManager.GetConfiguration<MeridianDmsSettings>().IgnoreMissingContent)
                    {
                        string message = string.Format(DmsMeridianResources.Log_SaveContentFailed, revision.Path, ex.Message);
                        log(message);
                        LogFacade.WriteWarning(message);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            else
            {
                workItem.WorkItemOptions.NoRenderOption = true;
                string fileName = revision.DisplayName;
                // The extension is lowercased and tested with StartsWith, so ".OBJ" and any longer
                // extension beginning with ".obj" also match. Example: "Pump-101.obj" becomes
                // "Pump-101".
                if (Path.GetExtension(fileName).ToLower().StartsWith(".obj"))
                {
                    fileName = Path.GetFileNameWithoutExtension(fileName);
                    workItem.Source.VaultPath = fileName;
                    workItem.Target.VaultPath = fileName;
                }
            }

            // ReadExtendedMetaData also rebuilds the folder path through SetExtendedFolderPath for
            // target-repository jobs.
            GALDALIA.Tracer.TraceAction("ReadExtendedMetaData", () => ReadExtendedMetaData(log, workItem, revision, repository, document));
            GALDALIA.Tracer.TraceAction("ReadReferences", () => ReadReferences(workItem, revision, repository, log));
        }

        /// <summary>
        /// Project handling is on only for standard incremental sync and for Meridian2Explorer
        /// jobs. Every other behavior or sync type treats projects as ordinary folders.
        /// </summary>
        private bool EnableProjectSupport
        {
            get
            {
                if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync && PublishingConfiguration.IncrementalPublishingSettings.SyncType == SyncType.Standard)
                {
                    return true;
                }
                else if (PublishingConfiguration.Behavior == PublishBehavior.Meridian2Explorer)
                {
                    return true;
                }
                return false;
            }
        }
        private string GetTargetVaultPath(PublishWorkItem workItem, BCDocument document, BCRepository repository, Action<string> log)
        {
            string rootFolderPath = string.Empty;
            // With project support on, a document inside a project records the project ID on the
            // work item, and the project folder's relative path is passed as the second argument.
            // Without a project, that argument stays empty.
            if (EnableProjectSupport)
            {
                string projectID = Utils.GetProjectFolderID(document, repository, log);
                if (!string.IsNullOrEmpty(projectID))
                {
                    workItem.ExtendedData.WorkItemProjectID = projectID;
                    rootFolderPath = PublishPath.ToRelativePath(repository.GetFSObject(projectID).Path);
                }
            }
            return PublishPath.ToRelativePath(workItem.Source.VaultPath, rootFolderPath);
        }
        #endregion

        protected override object[] ReadMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, string currentLayoutName = null)
        {
            if (string.IsNullOrEmpty(entityId))
            {
                throw new ArgumentNullException("entityId");
            }
            if (metadataDefNames == null)
            {
                throw new ArgumentNullException("metadataDefNames");
            }

            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCFSObject fsobject = repos.GetFSObject(entityId);
                // Only definitions whose names appear in the request are read, with names compared
                // without case.
                IEnumerable<DmsMetaDataDefinition> metaDataDefs = GetMetaDataDefinitions().Where(md => metadataDefNames.Contains(md.Name, StringComparer.OrdinalIgnoreCase));
                List<DmsMetaData> md = ReadMetaData_WithDrawingLayoutSupport(repos, fsobject, metaDataDefs, currentLayoutName);

                List<object> values = new List<object>();
                // Values are returned in the caller's name order, not in read order, with null for
                // any name that has no definition or no value. Example: names [Title, Missing]
                // give [titleValue, null].
                foreach (string metadataName in metadataDefNames)
                {
                    DmsMetaData metaData = md.FirstOrDefault(m => string.Equals(m.Name, metadataName, StringComparison.OrdinalIgnoreCase));
                    values.Add(metaData != null ? metaData.Value : null);
                }

                return values.ToArray();
            }
        }

        protected override void WriteMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues)
        {
            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCFSObject fsobject = repos.GetFSObject(entityId);
                // Saves all values in one call and then commits; the names and values sequences
                // are paired by position.
                repos.SavePropertyValues(fsobject, metadataDefNames, metadataValues);
                repos.Commit();
            }
        }

        protected override IPublishJobItemProvider GetItemProviderCore(string jobOptions, CpfTask.ExecutionContext context)
        {
            var syncType = JobConfiguration.Publishing.Behavior;

            switch (syncType)
            {
                case PublishBehavior.IncrementalSync:
                    var existingMeridianSettings = AppConfigManager.GetConfigurationOrDefault<MeridianDmsSettings>();

                    // With batch synchronization enabled, incremental sync uses the explorer-sync
                    // provider; otherwise it uses the standard incremental provider.
                    if (existingMeridianSettings.ExplorerSync.EnableBatchSynchronization)
                    {
                        return new FenveTor.EnterpriseService.Dms.Meridian.Publishing.Explorer.ExplorerSyncPublishItemProvider(this, context, existingMeridianSettings);
                    }
                    else
                    {
                        return new IncrementalPublishItemProvider(this, context);
                    }
                case PublishBehavior.Meridian2Explorer:
                    // The "_UseQueue_" option, compared without case, returns no provider; any
                    // other option text uses the incremental provider. jobOptions must not be null
                    // on this path.
                    if (jobOptions.Equals("_UseQueue_", StringComparison.OrdinalIgnoreCase))
                    {
                        return null;
                    }
                    return new IncrementalPublishItemProvider(this, context);

                default:
                    // Other publishing behaviors have no item provider.
                    return null;
            }
        }

        protected override bool JobInitializeCore()
        {
            if (PublishingConfiguration.IncrementalPublishingSettings.SyncType == SyncType.DataLibrary)
            {
                IncrementalPublishingSettings.SetDataLibraryMode(PublishingConfiguration);
            }

            // Incremental sync needs the synchronization property set to exist before
            // SetItemSucceeded and SetItemFailed save item properties.
            if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync)
            {
                using (BCRepository repository = CreateMeridianTransaction())
                {
                    PropertySetHelper.CreateSynchronizationPropertySet(repository);
                    repository.Commit();
                }
            }

            // Must run before CheckForUpdateRenditions below, whose query reads the tag document
            // type from these settings, and before any item is read.
            InitializeAimSettings();
            _projectFolders = new List<string>();

            //Load Rendering App Config.
            if (!AppConfigManager.HasConfiguration<MeridianDmsSettings>())
            {
                AppConfigManager.SetConfiguration<MeridianDmsSettings>(new MeridianDmsSettings());
            }

            //Load Vault Registry Data
            _VaultRegSettingsData = FenveTor.EnterpriseService.ServerUtility.Persistance.PersistanceHelper.GetDao<FenveTor.EnterpriseService.Data.Settings.DbSettingsDao>().LoadDmsConfigurationData<FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings.VaultRegSettingsData>(RepositoryDefinition.Name, FenveTor.EnterpriseService.Contracts.DataContracts.DmsCategory.SourceDms, null);


            // Acts only for modularity jobs with automatic rendering enabled. Any error inside it
            // is rethrown and fails initialization.
            CheckForUpdateRenditions(RepositoryDefinition as FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSpecification);

            // Cleanup the local web store
            if (FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsHosted)
            {
                // This is a blocking call because the server could immediately try to read
                // a document which is downloaded to the local web store.
                try
                {
                    string lwsPath = string.Empty;
                    using (var repository = this.CreateMeridianTransaction())
                    {
                        var root = new BCFolderUI(repository.Root);
                        // When StreamsLocation is set to "Database" Meridian will copy all documents to LWS when they are PUBLISHED.
                        // During this process we want to remove all LWS files that were just copied.
                        var lws = root.Location(CacheSyncKind.LocalWebStore);
                        // Cleanup runs on the parent of the local web store folder. When the store
                        // folder does not exist, the path stays empty and CleanupLws returns at
                        // once.
                        if (Directory.Exists(lws))
                        {
                            lwsPath = Directory.GetParent(lws).FullName;
                        }
                    }
                    CleanupLws(lwsPath);
                }
                catch
                {
                    // There is no harm if cleaning up fails for whatever reason.. 
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes files not accessed for at least an hour, then removes folders that end up empty.
        /// A missing path does nothing.
        /// </summary>
        private static void CleanupLws(string lwsPath)
        {
            // Clean all files that were not accessed during the last hour
            if (!Directory.Exists(lwsPath)) return;

            // Example: a run at 10:00 UTC deletes a file last accessed at 08:59 and keeps one last
            // accessed at 09:30.
            var oldestTime = DateTime.UtcNow.AddHours(-1);

            var lwsDir = new DirectoryInfo(lwsPath);
            foreach (var file in lwsDir.GetFiles("*.*", SearchOption.AllDirectories))
            {
                if (file.LastAccessTimeUtc <= oldestTime)
                {
                    // Clears read-only and other attributes so File.Delete is not refused because
                    // of them.
                    file.Attributes = FileAttributes.Normal;
                    try
                    {
                        File.Delete(file.FullName);
                    }
                    catch
                    {
                        // Not able to delete the file - no problem, we try to clean it up again later on
                    }
                }
            }

            // Remove all empty folders
            DeleteEmptyFolders(lwsPath);
        }

        /// <summary>
        /// Works depth-first: a folder is deleted only after every one of its subfolders was
        /// deleted. Returns true when the folder no longer exists, including when it never existed.
        /// The starting folder itself is removed as well when it ends up empty.
        /// </summary>
        private static bool DeleteEmptyFolders(string parentFolder)
        {
            if (!Directory.Exists(parentFolder)) return true;

            var noSubFolders = true;
            try
            {
                foreach (var folder in Directory.EnumerateDirectories(parentFolder))
                {
                    if (!DeleteEmptyFolders(folder))
                    {
                        noSubFolders = false;
                    }
                }

                // Directory.Delete without recursion fails when files remain, such as files
                // accessed too recently to be deleted. The catch turns that into false, so every
                // parent folder is kept too.
                if (noSubFolders)
                {
                    Directory.Delete(parentFolder);
                }
            }
            catch
            {
                // The folder is currently in use. It will be deleted the next time when Publish is run.
                noSubFolders = false;
            }
            return noSubFolders;
        }

        protected override void JobCompleteCore()
        {
            // Clears per-job state and releases the shared repository instance for this data store
            // and server.
            _projectFolders = new List<string>();
            BCMeridian.DisposeRepositoryInstance(MeridianSpecification.DataStore, MeridianSpecification.Server);
        }

        protected override void DisposeCore()
        {
            BCMeridian.DisposeRepositoryInstance(MeridianSpecification.DataStore, MeridianSpecification.Server);
        }

        protected override void JobItemWritingCore(PublishWorkItem workItem)
        {
            // Skips all script work when publisher events are off for this configuration or item.
            if (!Utils.IsPublisherEventEnabled(PublishingConfiguration, workItem))
            {
                return;
            }

            Action<string> log = message => workItem.WriteLog(this, message);

            // The script receives the target DMS category and name, the current target ID, the
            // target folder, the target name (null when empty) and the publish options text, in
            // that order.
            string targetFolder = !string.IsNullOrEmpty(workItem.Target.VaultPath) ? Path.GetDirectoryName(workItem.Target.VaultPath) : null;
            string targetName = !string.IsNullOrEmpty(workItem.Target.Name) ? workItem.Target.Name : null;
            String publishOptions = Utils.GetPublishOptionsForVbEvents(JobConfiguration, workItem);

            object[] parameters = new Object[] { TargetDms.Category.ToString(), TargetDms.Name, workItem.Target.ID, targetFolder, targetName, publishOptions };

            using (BCRepository repository = CreateMeridianTransaction())
            {
                object result = Utils.RaiseVbEvent(repository, workItem.Source.ID, "PublisherSourceEvent_BeforePublish", parameters, log);
                // Committed before the result is inspected, so changes the script made in the
                // source persist whatever it returned.
                repository.Commit();

                bool isModConvert = false;
                // When a modularity job writes back into the source DMS, the ID returned by the
                // script is ignored.
                if (PublishingConfiguration.Behavior == PublishBehavior.Modularity && TargetDms.Category == DmsCategory.SourceDms)
                {
                    isModConvert = true;
                }
                
                var arrayResult = result as Array;
                if (arrayResult != null && arrayResult.Length > 0 && !isModConvert)
                {
                    try
                    {
                        // The first element is read at the array's lower bound because arrays from
                        // the script need not start at zero. Example:
                        // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" becomes
                        // "{3f2504e0-4f89-11d3-9a0c-0305e82c3301}" through format B; any other
                        // non-empty text is used as is.
                        string dbid = Convert.ToString(arrayResult.GetValue(arrayResult.GetLowerBound(0)));
                        if (!String.IsNullOrEmpty(dbid))
                        {
                            log(String.Format(DmsMeridianResources.Log_VbEventDestinationId, dbid));
                            Guid id;
                            if (Guid.TryParse(dbid, out id))
                            {
                                workItem.Target.ID = id.ToString("B");
                            }
                            else
                            {
                                workItem.Target.ID = dbid;
                            }
                        }
                    }
                    catch (Exception vbException)
                    {
                        log(String.Format(DmsMeridianResources.Log_InvalidVbEventDestinationId, vbException.Message));
                    }
                }
            }
        }

        protected override void JobItemWrittenCore(PublishWorkItem workItem)
        {
            if (!Utils.IsPublisherEventEnabled(PublishingConfiguration, workItem))
            {
                return;
            }

            Action<string> log = message => workItem.WriteLog(this, message);

            String publishOptions = Utils.GetPublishOptionsForVbEvents(JobConfiguration, workItem);
            // AfterPublish receives the target ID as it stands after writing, including any ID
            // assigned by BeforePublish.
            object[] parameters = new object[] { TargetDms.Category.ToString(), TargetDms.Name, workItem.Target.ID, publishOptions };

            using (BCRepository repository = CreateMeridianTransaction())
            {
                Utils.RaiseVbEvent(repository, workItem.Source.ID, "PublisherSourceEvent_AfterPublish", parameters, log);
                repository.Commit();
            }
        }

        protected override void JobItemInitializeCore(PublishWorkItem workItem)
        {
            Action<string> log = message => workItem.WriteLog(this, message);

            // Incremental sync items skip the lookup below and the server-version log.
            if (PublishingConfiguration.Behavior != PublishBehavior.IncrementalSync)
            {
                using (BCRepository repository = CreateMeridianTransaction())
                {
                    log(Utils.GetServerVersion(this, repository));

                    // The source is located in up to three steps: by ID, then by vault path, then
                    // by global ID. Whichever step succeeds rewrites Source.ID, so later steps use
                    // the vault's own ID.
                    if (!repository.FSObjectExists(workItem.Source.ID))
                    {
                        log(String.Format(DmsMeridianResources.Log_DocumentIdNotFound, workItem.Source.ID));
                        if (repository.FSObjectExists(workItem.Source.VaultPath))
                        {
                            using (BCFSObject fsobject = repository.GetFSObject(workItem.Source.VaultPath))
                            {
                                log(String.Format(DmsMeridianResources.Log_FoundByPath, fsobject.ID, workItem.Source.VaultPath));
                                workItem.Source.ID = fsobject.ID;
                            }
                        }
                        else
                        {
                            log(String.Format(DmsMeridianResources.Log_DocumentPathNotFound, workItem.Source.VaultPath));
                            log(String.Format(DmsMeridianResources.Log_IdentifyByGlobalId, workItem.Source.ID));
                            // The stored ID is tried as a global ID. A hit also sets both the
                            // source and target vault paths to the found object's relative path.
                            string documentId = Utils.GetDocumentIdWithGlobalId(repository, workItem.Source.ID);
                            if (!String.IsNullOrEmpty(documentId))
                            {
                                using (BCFSObject fsobject = repository.GetFSObject(documentId))
                                {
                                    string vaultPath = PublishPath.ToRelativePath(fsobject.Path);
                                    log(String.Format(DmsMeridianResources.Log_FoundByGlobalId, workItem.Source.ID, fsobject.ID, vaultPath));
                                    workItem.Source.ID = fsobject.ID;
                                    workItem.Source.VaultPath = vaultPath;
                                    workItem.Target.VaultPath = vaultPath;
                                }
                            }
                            else
                            {
                                log(DmsMeridianResources.Log_GlobalIdNotFound);
                            }
                        }
                    }

                    // In modularity jobs, a document that Utils.IsDocumentLocked reports as locked
                    // is marked as needing no processing.
                    if (PublishingConfiguration.Behavior == PublishBehavior.Modularity)
                    {
                        if (repository.FSObjectExists(workItem.Source.ID))
                        {
                            BCDocument document = (BCDocument)repository.GetFSObject(workItem.Source.ID);
                            workItem.WorkItemOptions.NoProcessingRequired = Utils.IsDocumentLocked(document, log);
                        }
                    }
                }
            }

            // Create audit trail before publishing each item, unless auditing is disabled
            var disableAuditing = PublishOptionsHelper.GetPublishOption(workItem.PublishOptions, PublishOption.DisableAuditing);
            // This start record pairs with the finish record that JobItemCompleteCore writes under
            // the same DisableAuditing option.
            if (!disableAuditing)
            {
                AuditTrailer at = new AuditTrailer(this);
                at.AddRecord(workItem.Source.ID, workItem.Source.RevisionID, AuditTrailer.ActionKind.Start, null, null, log);
            }
        }

        protected override void JobItemCompleteCore(PublishWorkItem workItem)
        {
            Action<string> log = message => workItem.WriteLog(this, message);

            AuditTrailer at = new AuditTrailer(this);
            bool isModularity = this.PublishingConfiguration.Behavior == PublishBehavior.Modularity;
            // The prior-revision watermark text is passed only for successful modularity items
            // with WatermarkPriorRevision set; otherwise the value is null.
            string watermarkPriorRevision = workItem.Status == CpfTask.Modularity.WorkItemStatus.Succeeded && isModularity
                && PublishingConfiguration.MerdianAdaptorSettings.WatermarkPriorRevision ? DmsMeridianResources.WatermarkPriorRevision : null;
            var disableAuditing = PublishOptionsHelper.GetPublishOption(workItem.PublishOptions, PublishOption.DisableAuditing);
            if (!disableAuditing)
            {
                at.AddRecord(workItem.Source.ID, workItem.Source.RevisionID, AuditTrailer.ActionKind.Finish, workItem.Status == CpfTask.Modularity.WorkItemStatus.Succeeded, watermarkPriorRevision, log);
            }
            // Runs whether or not auditing is disabled. UpdateForMasterManagement returns early
            // itself unless its own conditions hold.
            this.UpdateForMasterManagement(workItem, log);

            // Removal of the source needs all four conditions: the capability, the adaptor
            // setting, a successful item and a non-modularity job.
            if (JobConfiguration.PublishingCapability.EnableRemoveMeridianSource
                && PublishingConfiguration.MerdianAdaptorSettings.RemovePublishedDocument
                && workItem.Status == CpfTask.Modularity.WorkItemStatus.Succeeded
                && !isModularity)
            {
                log(DmsMeridianResources.Log_RemovePublishedDocument);

                try
                {
                    using (BCRepository repository = CreateMeridianTransaction())
                    {
                        BCFSObject fsobject = repository.GetFSObject(workItem.Source.ID);
                        // The document is deleted through its parent folder by ID. A Meridian
                        // failure is only logged, so the item keeps its successful status.
                        fsobject.ParentFolder.DeleteFSObjectWithID(fsobject.ID);
                        repository.Commit();
                    }
                }
                catch (MeridianException ex)
                {
                    log(String.Format(DmsMeridianResources.Log_RemovePublishedDocumentFailed, ex.Message));
                }
            }
        }

        protected override void JobItemDetermineDestinationCore(PublishWorkItem workItem)
        {
            // Runs only when destinations come from a navigation path and a navigation view name
            // is configured.
            if (PublishingConfiguration.DocumentLocation != DocumentLocationKind.UseNavigationPath
                || String.IsNullOrEmpty(PublishingConfiguration.MerdianAdaptorSettings.DocumentPathNavigationViewName))
            {
                return;
            }

            Action<string> log = message => workItem.WriteLog(this, message);

            List<string> path = new List<string>();
            string folderPath;
            using (BCRepository repository = CreateMeridianTransaction())
            {
                BCNavigationView navView = repository.Environment.NavigationViews[PublishingConfiguration.MerdianAdaptorSettings.DocumentPathNavigationViewName];
                // Each array element is one level of the document's navigation path, and an empty
                // level becomes "_". Example: levels [Area1, "", Unit3] give Area1\_\Unit3 before
                // GetSafePath.
                foreach (object obj in (Array)((BCDocument)repository.GetFSObject(workItem.Source.ID)).GetNavigationPath(navView))
                {
                    string docPath = Convert.ToString(obj);
                    if (String.IsNullOrEmpty(docPath))
                    {
                        path.Add("_");
                    }
                    else
                    {
                        path.Add(docPath);
                    }
                }
                folderPath = PublishPath.GetSafePath(String.Join("\\", path.ToArray()));
                log(String.Format(DmsMeridianResources.Log_ReadDocumentPathFromNavigationView, navView.DisplayName, folderPath));
            }
            // A configured root folder is placed in front. With an empty navigation path, the root
            // alone becomes the folder.
            if (!String.IsNullOrEmpty(PublishingConfiguration.RootFolderPath))
            {
                folderPath = !String.IsNullOrEmpty(folderPath) ? Path.Combine(PublishingConfiguration.RootFolderPath, folderPath) : PublishingConfiguration.RootFolderPath;
            }

            // Example: root Plant, folder Area1\Unit3 and target name p.dwg give
            // Plant\Area1\Unit3\p.dwg, which is then passed to ToRelativePath.
            string documentFilePath = !String.IsNullOrEmpty(folderPath) ? Path.Combine(folderPath, workItem.Target.Name) : workItem.Target.Name;
            workItem.Target.VaultPath = PublishPath.ToRelativePath(documentFilePath);
        }

        #endregion

        public BCRepository CreateMeridianTransaction(bool detectChangedDocuments = false)
        {
            // Every vault access in this class goes through here, so an invalid configuration
            // surfaces as an InvalidOperationException that carries the validation message.
            if (!Valid)
            {
                throw new InvalidOperationException(ValidationMessage);
            }

            // detectChangedDocuments is passed through unchanged; every caller in this class uses
            // the default false.
            return BCMeridian.CreateTransaction(
                MeridianSpecification.DataStore,
                MeridianSpecification.Server,
                detectChangedDocuments);
        }

        /// <summary>
        /// Gets the Forge ID of a document
        /// </summary>
        /// <param name="docID">document ID to look in Meridian</param>
        /// <returns>the Forge ID</returns>
        public string GetForgeID(string docID)
        {
            string retVal = string.Empty;
            using (BCRepository repos = CreateMeridianTransaction())
            {
                retVal = (repos.GetFSObject(docID) as BCDocument).ForgeID;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the Forge ID and the rendition format of a document
        /// </summary>
        /// <param name="docID">document ID to look in Meridian</param>
        /// <param name="forgeID">the Forge ID</param>
        /// <param name="RendFormat">the rendition format</param>
        public void SetForgeID(string docID, string forgeID, string RendFormat)
        {
            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCDocument doc = repos.GetFSObject(docID) as BCDocument;
                // A null argument leaves that value unchanged, and the transaction is committed
                // even when both arguments are null.
                if (forgeID != null)
                    doc.ForgeID = forgeID;

                if (RendFormat != null)
                    repos.SavePropertyValue(doc, "BCRenditionPropertySet._FORMAT", RendFormat);

                repos.Commit();
            }
        }

        /// <summary>
        /// Returns an OLE Automation date, a double counting days, taking the later of the created
        /// and modified times. Example: created 45000.5 and modified 45000.25 return 45000.5.
        /// </summary>
        public Double GetDocumentModified(string docID)
        {
            Double retVal = 0.0;
            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCDocument doc = (repos.GetFSObject(docID) as BCDocument);
                DateTime created = doc.Created;
                DateTime modified = doc.Modified;
                double createdDone = created.ToOADate();
                retVal = modified.ToOADate();
                if (retVal < createdDone)
                {
                    retVal = createdDone;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets a document property value
        /// </summary>
        /// <param name="docID">document ID to look in Meridian</param>
        /// <param name="propName">property to load</param>
        /// <returns>the property value or null</returns>
        public object GetProperty(string docID, string propName)
        {
            object retVal = null;
            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCFSObject bcObject;
                bcObject = repos.GetFSObject(docID);
                retVal = repos.LoadPropertyValue(bcObject, propName);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the lock ID of a document
        /// </summary>
        /// <param name="docID">document ID to look in Meridian</param>
        /// <param name="szLockID">Lock ID</param>
        public void SetLockID(string docID, string szLockID)
        {
            using (BCRepository repos = CreateMeridianTransaction())
            {
                BCDocument doc = repos.GetFSObject(docID) as BCDocument;
                doc.LockID = szLockID;
                repos.Commit();
            }
        }

        public void AddCommentToLog(string docID, string szComment)
        {
            // A null or empty comment returns without opening a transaction.
            if (!String.IsNullOrEmpty(szComment))
            {
                using (BCRepository repos = CreateMeridianTransaction())
                {
                    BCDocument doc = repos.GetFSObject(docID) as BCDocument;
                    doc.Workflow.AddToLogWithTimeStamp(szComment);
                    repos.Commit();
                }
            }
        }
        /// <summary>
        /// Reads with no layout name, so drawing layout properties are left out of the result.
        /// </summary>
        internal List<DmsMetaData> ReadMetaData(BCRepository repository, BCRepositoryObject repositoryObject, IEnumerable<DmsMetaDataDefinition> metadataDefs)
        {
            return ReadMetaData_WithDrawingLayoutSupport(repository, repositoryObject, metadataDefs, null);
        }

        /// <summary>
        /// Result order puts every non-layout property first, in the given order, followed by any
        /// layout properties. ReadMetaDataCore therefore looks values up by name instead of by
        /// position.
        /// </summary>
        internal List<DmsMetaData> ReadMetaData_WithDrawingLayoutSupport(BCRepository repository, BCRepositoryObject repositoryObject, IEnumerable<DmsMetaDataDefinition> metadataDefs, string currentLayoutName)
        {
            List<DmsMetaData> metadata = new List<DmsMetaData>();
            if (metadataDefs != null)
            {
                // Handle metadata that are not drawing layout properties
                List<DmsMetaDataDefinition> nonLayoutProperties = metadataDefs.Where(md => !Utils.IsDrawingLayoutProperty(md)).ToList();
                if (nonLayoutProperties.Count > 0)
                {
                    IEnumerable<string> propertyNames = nonLayoutProperties.Select(md => md.Name);
                    // All non-layout properties are loaded in one batch. The returned array lines
                    // up by position with nonLayoutProperties, which is why index advances in step
                    // with the loop.
                    object[] values = GALDALIA.Tracer.TraceFunction("LoadPropertyValues", () => (object[])repository.LoadPropertyValues(repositoryObject, propertyNames, PropertyDefFlags.Dynamic));
                    int index = 0;
                    foreach (DmsMetaDataDefinition metadataDef in nonLayoutProperties)
                    {
                        object value = values[index];
                        // Binary values that arrive as byte arrays are decoded as UTF-16 text.
                        // Example: bytes 41 00 42 00 become "AB".
                        if (metadataDef.DataType == DataType.Binary && value != null && typeof(byte[]) == value.GetType())
                        {
                            value = Encoding.Unicode.GetString((byte[])value);
                        }
                        metadata.Add(new DmsMetaData(metadataDef, value));
                        index++;
                    }
                }

                // Handle drawing layout properties
                List<DmsMetaDataDefinition> layoutProperties = metadataDefs.Where(md => Utils.IsDrawingLayoutProperty(md)).ToList();
                // Layout properties are read only when a layout name is given; without one, they
                // are omitted from the result.
                if (layoutProperties.Count > 0 && !string.IsNullOrEmpty(currentLayoutName))
                {
                    List<DmsMetaData> metadata2 = GALDALIA.Tracer.TraceFunction("GetDrawingLayoutPropertyValues", () => Utils.GetDrawingLayoutPropertyValues(repository, repositoryObject as BCDocument, currentLayoutName, layoutProperties));
                    metadata.AddRange(metadata2);
                }
            }
            return metadata;
        }

        private void UpdateForMasterManagement(PublishWorkItem workItem, Action<string> log)
        {
            // Ownership is released only for successful items of Meridian2Explorer jobs that write
            // to the target DMS.
            if (workItem.Status != FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity.WorkItemStatus.Succeeded)
            {
                return;
            }
            if (PublishingConfiguration.TargetDmsCategory != DmsCategory.TargetDms)
            {
                return;
            }
            if (PublishingConfiguration.Behavior != PublishBehavior.Meridian2Explorer)
            {
                return;
            }
            // Ownership is released when the item records an owner and that owner names a
            // different data store, compared without case. Meridian failures are logged, not
            // raised.
            if (workItem.WorkItemOptions.MocOwnership != null && !workItem.WorkItemOptions.MocOwnership.Equals(MeridianSpecification.DataStore, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    using (BCRepository repository = CreateMeridianTransaction())
                    {

                        BCDocument document = repository.GetFSObject(workItem.Source.ID) as BCDocument;
                        Utils.ReleaseOwnership(document);
                        repository.Commit();
                    }
                }
                catch (MeridianException ex)
                {
                    log(String.Format(DmsMeridianResources.Log_ReleaseOwnershipFailed, ex.Message));
                }
            }
        }

        private void ReadExtendedMetaData(Action<string> log, PublishWorkItem workItem, BCDocument revision, BCRepository repository, BCDocument document)
        {
            // A revision is current when its version ID equals the document's, ignoring case. The
            // under-revision flag is reported for the revision only when it is current.
            bool isCurrentRevision = document.Versionable.VersionID.Equals(revision.Versionable.VersionID, StringComparison.OrdinalIgnoreCase);
            bool isDocumentUnderRevision = document.Versionable.IsUnderRevisionByAnyone;

            workItem.ExtendedData.DisplayName = revision.DisplayName;
            workItem.ExtendedData.GlobalRevisionID = revision.Versionable.VersionID;
            ReadEntityType(workItem, revision);
            workItem.ExtendedData.GlobalID = revision.GlobalID;
            workItem.ExtendedData.AMObjectID = revision.ID;
            workItem.ExtendedData.IsCurrentRevision = isCurrentRevision;
            workItem.ExtendedData.IsUnderRevisionByAnyone = isCurrentRevision && revision.Versionable.IsUnderRevisionByAnyone;
            workItem.ExtendedData.RevisionNumber = revision.Versionable.VersionNr;
            // Dates earlier than SqlDateTime.MinValue are raised to it, so they fit a SQL datetime
            // column.
            workItem.ExtendedData.EffectivityStart = Max(revision.Versionable.EffectivityStart, SqlDateTime.MinValue.Value);
            workItem.ExtendedData.CreatedByUserName = ValidUserName(revision.CreatedBy);
            workItem.ExtendedData.Modified = Max(revision.Modified, SqlDateTime.MinValue.Value);
            workItem.ExtendedData.ModifiedByUserName = ValidUserName(revision.ModifiedBy);

            // RenditionXODResolution
            try
            {
                // The XOD resolution property is required. A read failure is wrapped and rethrown,
                // and a DBNull value becomes null.
                List<string> metadataNames = new List<string>() { "BCRenditionPropertySet._XOD_RESOLUTION" };
                var propValues = revision.Repository.LoadPropertyValues(revision, metadataNames, PropertyDefFlags.Dynamic);
                workItem.ExtendedData.RenditionXODResolution = (propValues[0] is System.DBNull) ? null : propValues[0].ToString();
            }
            catch (System.Exception ex)
            {
                throw new InvalidOperationException(String.Format("Failed to read value for required property '{0}'", "BCRenditionPropertySet._XOD_RESOLUTION"), ex);
            }

            // Everything below runs only for target-repository jobs.
            if (PublishingConfiguration.TargetDmsCategory == DmsCategory.TargetDms)
            {
                try
                {
                    // Reset first, so a failed master lookup leaves an empty master ID instead of
                    // a value from an earlier read of the same work item.
                    workItem.ExtendedData.MasterID = string.Empty;
                    BCDocument masterDoc = Utils.GetMasterDocument(revision);
                    if (masterDoc != null)
                    {
                        workItem.ExtendedData.MasterID = masterDoc.GlobalID;
                    }
                    workItem.ExtendedData.IsProjectCopyActive = Utils.IsProjectCopyActive(revision);
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                    LogFacade.WriteWarning("(MRE1672) Failed to read master document ID.");
                    workItem.ExtendedData.MasterID = string.Empty;
                    workItem.ExtendedData.IsProjectCopyActive = false;
                }

                // Defaults to Released; only a current revision with a workflow overwrites it
                // below.
                workItem.ExtendedData.MeridianDocumentWorkflowStatus = DmsObjects.DocumentWorkflowState.Released;
                BCFolder parent = revision.ParentFolder;
                SetExtendedFolderPath(workItem, parent);
                workItem.ExtendedData.HasRevisionUnderChange = isDocumentUnderRevision;
                if (isCurrentRevision)
                {
                    BCDocumentWorkflow wf = revision.Workflow;
                    if (wf != null)
                    {
                        workItem.ExtendedData.MeridianDocumentWorkflowStatus = DocumentWorkflow.ToDocumentWorkflowState(wf.Status);
                        workItem.ExtendedData.MeridianDocumentWorkflowStatusText = wf.StatusText;
                        workItem.ExtendedData.MeridianDocumentWorkflowStatusPersons = wf.TodoPersons;
                        workItem.ExtendedData.MeridianDocumentWorkflowStatusAction = wf.TodoAction;
                        DocumentWorkflowFlags wfStatus = wf.Status;
                        // Example: an automatic workflow with definition Review in state Approved
                        // gives "CWF:Review.Approved". A Nil status gives null, and any other
                        // status gives "SDWF:" followed by the flags text.
                        workItem.ExtendedData.MeridianDocumentWorkflowState = (wfStatus.HasFlag(DocumentWorkflowFlags.InAutomaticWorkflow))
                                                                ? "CWF:" + wf.WorkflowDef.Name + "." + wf.WorkflowState.Name
                                                                : wfStatus == DocumentWorkflowFlags.Nil ? null : "SDWF:" + wfStatus.ToString();
                        workItem.ExtendedData.MeridianWorkflowLog = Utils.GetWorkflowLog(this, workItem, revision, wf);

                        if (EnableProjectSupport)
                        {
                            string lID = revision.LockID;
                            // A lock ID starting with $PRJ names the project copy document that
                            // holds the lock. Substring(5) drops those four characters plus the
                            // one after them, so "$PRJ_ABC" yields "ABC".
                            if (!string.IsNullOrEmpty(lID) && lID.StartsWith("$PRJ"))
                            {
                                string projID = lID.Substring(5);
                                try
                                {
                                    string projFolderID = Utils.GetProjectFolderID(revision.Repository.GetFSObject(projID) as BCDocument, repository, log);
                                    if (!string.IsNullOrEmpty(projFolderID))
                                    {
                                        workItem.ExtendedData.MeridianDocumentWorkflowStatusInProject = projFolderID;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure to resolve the project is written to the item log
                                    // and does not stop the read.
                                    workItem.WriteLog(this, string.Format(DmsMeridianResources.LOG_NOLOCKEDPC + "'{1}'. {0}", ex.Message, revision.DisplayName));
                                }
                            }
                        }
                    }
                }

                // Retention and rendition attribute fields
                try
                {
                    // The values are read back by position below, so this list order must match
                    // the indexes used when the values are assigned.
                    List<string> metadataNames = new List<string>() { "AMRetentionControlPropertySet._EXPIRATIONDATE"
                                                                    ,"AMRetentionControlPropertySet._REMOVELOCALCOPY"
                                                                    ,"AMRetentionControlPropertySet._RESTRICTEDACCESSDATE"
                                                                    ,"AMRetentionControlPropertySet._RETENTIONMODIFIED"
                                                                    ,"AMRetentionControlPropertySet._RETENTIONMODIFIEDBY"
                                                                    ,"BCRenditionPropertySet._PAGELAYOUT"
                                                                    ,"BCRenditionPropertySet._PAGESIZE"
                                                                    ,"BCRenditionPropertySet._PAGEORIENTATION"
                                                                    ,"BCRenditionPropertySet._RENDERCOLOR"
                                                                    ,"BCRenditionPropertySet._PENSETTINGSFILE"
                                                                    ,"AMDocumentPropertySet._RENDITION_UPDATED"
                                                                    };

                    // -1 means no property is configured. Configured names are appended after the
                    // eleven fixed names, so a found index is 11 or more.
                    int docNoIdx = -1;
                    int objTagNoIdx = -1;
                    if (_VaultRegSettingsData != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_VaultRegSettingsData.DocumentNumberProperty))
                        {
                            // The name is trimmed both for the add and for IndexOf, so both calls
                            // see the same string.
                            metadataNames.Add(_VaultRegSettingsData.DocumentNumberProperty.Trim());
                            docNoIdx = metadataNames.IndexOf(_VaultRegSettingsData.DocumentNumberProperty.Trim());
                        }
                        if (!string.IsNullOrWhiteSpace(_VaultRegSettingsData.ObjectTagNumberProperty))
                        {
                            metadataNames.Add(_VaultRegSettingsData.ObjectTagNumberProperty.Trim());
                            objTagNoIdx = metadataNames.IndexOf(_VaultRegSettingsData.ObjectTagNumberProperty.Trim());
                        }
                    }

                    var propValues = revision.Repository.LoadPropertyValues(revision, metadataNames, PropertyDefFlags.Dynamic);

                    if (docNoIdx > 0)
                    {
                        workItem.ExtendedData.DocumentNumber = (propValues[docNoIdx] is System.DBNull) ? null : propValues[docNoIdx].ToString();
                    }
                    if (objTagNoIdx > 0)
                    {
                        workItem.ExtendedData.ObjectTagNumber = (propValues[objTagNoIdx] is System.DBNull) ? null : propValues[objTagNoIdx].ToString();
                    }

                    workItem.ExtendedData.RetentionRemoveLocalCopy = null;
                    bool outRemove;
                    // Only text that bool.TryParse accepts sets the flag; DBNull or any other text
                    // leaves it null.
                    if (!(propValues[1] is System.DBNull) && bool.TryParse(propValues[1].ToString(), out outRemove))
                    {
                        workItem.ExtendedData.RetentionRemoveLocalCopy = outRemove;
                    }

                    workItem.ExtendedData.RetentionRestrictedAccessDate = ParseDateTimeValue(propValues[2]);

                    workItem.ExtendedData.RetentionModified = ParseDateTimeValue(propValues[3]);
                                
                    workItem.ExtendedData.RetentionModifiedBy = (propValues[4] is System.DBNull) ? null : propValues[4].ToString();
                    
                    workItem.ExtendedData.RenditionPageLayout = (propValues[5] is System.DBNull) ? null : propValues[5].ToString();

                    workItem.ExtendedData.RenditionPageSize = (propValues[6] is System.DBNull) ? null : propValues[6].ToString();

                    workItem.ExtendedData.RenditionPageOrientation = (propValues[7] is System.DBNull) ? null : propValues[7].ToString();

                    workItem.ExtendedData.RenditionRenderColor = (propValues[8] is System.DBNull) ? null : propValues[8].ToString();

                    workItem.ExtendedData.RenditionPenSettingsFile = (propValues[9] is System.DBNull) ? null : propValues[9].ToString();

                    workItem.ExtendedData.RenditionUpdated = ParseDateTimeValue(propValues[10]);
                }
                catch (System.Exception ex)
                {
                    throw new InvalidOperationException(String.Format("Failed to read value for required property '{0}'", _aimsSettings.TagIndicationPropertyName), ex);
                }
            }
        }

        /// <summary>
        /// DBNull, or text that DateTime.TryParse rejects under the current culture, gives null.
        /// </summary>
        private DateTime? ParseDateTimeValue(object input)
        {
            DateTime dtValue;
            if (!(input is System.DBNull) && DateTime.TryParse(input.ToString(), out dtValue))
            {
                return dtValue;
            }
            return null;
        }

        /// <summary>
        /// Walks up from the folder, recording each folder until it meets the vault root or, with
        /// project support on, a project; neither of those is recorded. The list is then reversed
        /// to run top-down. Example: a document in Root\A\B\C yields [A, B, C]; if B is a project,
        /// it yields [C] and returns B's ID.
        /// </summary>
        private string SetExtendedFolderPath(PublishWorkItem workItem, BCFolder folder)
        {
            string projectID = string.Empty;
            // Cleared first, so a repeated read of the same work item does not append to an older
            // path.
            workItem.ExtendedData.FolderPath.Clear();

            if (folder == null)
            {
                string name = string.IsNullOrEmpty(workItem.ExtendedData.DisplayName) ? workItem.Source.Name : workItem.ExtendedData.DisplayName;
                string errorMessage = "There is no parent folder for " + name + ", ID=" + workItem.ExtendedData.AMObjectID;
                if (_enableNullParentFolders)
                {
                    LogFacade.WriteError(errorMessage);
                    return projectID;
                }
                else
                {
                    throw new ArgumentException(errorMessage, "folder");
                }
            }

            var rootID = folder.Repository.Root.ID;
            BCFolder tmp = folder;
            while (tmp != null)
            {
                if (EnableProjectSupport && tmp is BCProject)
                {
                    projectID = (tmp as BCProject).ID;
                    tmp = null;
                }
                else if (tmp.ID.Equals(rootID, StringComparison.OrdinalIgnoreCase))
                {
                    tmp = null;
                }
                else
                {
                    workItem.ExtendedData.FolderPath.Add(new FolderWithID { FolderName = tmp.DisplayName, FolderID = tmp.ID });
                    tmp = tmp.ParentFolder;
                }
            }
            workItem.ExtendedData.FolderPath.Reverse();
            return projectID;
        }

        /// <summary>
        /// Returns the later of the two dates; used to raise values to SqlDateTime.MinValue.
        /// </summary>
        private static DateTime Max(DateTime a, DateTime b)
        {
            return a > b ? a : b;
        }

        private void ReadProjectFolderPropertyValues(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> mappedProperties, BCRepository repository, BCProject project, Action<string> log)
        {
            workItem.ExtendedData.ItemTypeName = project.ProjectDefinition.Name;
            workItem.ExtendedData.ItemTypeDisplayName = project.ProjectDefinition.DisplayName;
            workItem.Source.VaultPath = project.DisplayName;
            workItem.ExtendedData.Category = DmsObjects.BusinessObjectCategory.Project;

            // Project metadata is appended to Source.MetaData after any values already there.
            List<DmsMetaData> metadata = ReadMetaData(repository, project, mappedProperties);
            workItem.Source.MetaData.AddRange(metadata);

            workItem.ExtendedData.DisplayName = project.DisplayName;
            // The project's creation time serves as its effectivity start.
            workItem.ExtendedData.EffectivityStart = project.Created;
            workItem.ExtendedData.CreatedByUserName = ValidUserName(project.CreatedBy);
            workItem.ExtendedData.ProjectID = project.GlobalID;
            workItem.ExtendedData.AMObjectID = project.ID;

            string parentFolderID = Utils.GetProjectFolderID(project, repository, log);
            workItem.ExtendedData.WorkItemProjectParentID = parentFolderID;

            workItem.ExtendedData.MeridianDocumentWorkflowStatusText = String.Empty; // Clear status text just to be sure
            workItem.ExtendedData.MeridianDocumentWorkflowStatusAction = String.Empty; // Clear status action just to be sure
            workItem.ExtendedData.MeridianDocumentWorkflowManagers = null; // Clear managers just to be sure
            // Workflow details are optional. Any failure keeps the values cleared just above, and
            // MeridianWorkflowLog is left as it was.
            try
            {
                workItem.ExtendedData.MeridianDocumentWorkflowStatusText = project.Workflow.StatusText;
                workItem.ExtendedData.MeridianDocumentWorkflowStatusAction = project.Workflow.TodoAction;
                workItem.ExtendedData.MeridianDocumentWorkflowManagers = project.Workflow.Managers;

                workItem.ExtendedData.MeridianWorkflowLog = Utils.GetWorkflowLog(this, workItem, project);
            }
            catch
            {
                // No status action
            }

            workItem.ExtendedData.ProjectNumber = String.Empty;
            // The project number is read only when a registry property is configured. A null value
            // gives an empty string, and a failed read raises an exception that names the
            // property.
            if (_VaultRegSettingsData != null && !string.IsNullOrWhiteSpace(_VaultRegSettingsData.ProjectNumberProperty))
            {
                try
                {
                    object pnValue = project.Repository.LoadPropertyValue(project, _VaultRegSettingsData.ProjectNumberProperty);
                    workItem.ExtendedData.ProjectNumber = pnValue == null ? String.Empty : pnValue.ToString().Trim();
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception(string.Format("Failed to read project number property ({0}). {1}", _VaultRegSettingsData.ProjectNumberProperty, ex.Message));
                }
            }
        }

        private void ReadReferences(PublishWorkItem workItem, BCDocument revision, BCRepository repository, Action<string> log)
        {
            // Only check for references etc if we're not doing modularity.
            if (PublishingConfiguration.TargetDmsCategory == DmsCategory.TargetDms)
            {
                // Stays true throughout, so tag-document relations are always checked.
                bool readRelations = true;

                // Incoming references point from other documents to this revision; outgoing
                // references point from this revision to other documents.
                BCReadOnlyCollection<BCDocRef> incoming = GALDALIA.Tracer.TraceFunction("Incomming", () => revision.GetDocReferences(DocRefTypeFlags.All, false, true));
                BCReadOnlyCollection<BCDocRef> outgoing = GALDALIA.Tracer.TraceFunction("Outgoing", () => revision.GetDocReferences(DocRefTypeFlags.All, false, false));

                foreach (BCDocRef incRef in incoming)
                {
                    BCDocument docRef = null;
                    // A reference whose source document cannot be resolved is skipped, and so is
                    // one whose document has no global ID.
                    try
                    {
                        docRef = incRef.Source;
                    }
                    catch (System.Exception)
                    {
                        docRef = null;
                    }

                    if (docRef == null)
                    {
                        continue;
                    }

                    DmsEntityRelation itemRelation = null;

                    string globalID = docRef.GlobalID;
                    if (string.IsNullOrEmpty(globalID))
                    {
                         continue;
                    }

                    if (readRelations && IsTagDocRelation(workItem, docRef))
                    {
                        itemRelation = new DmsObjects.DmsTagDocRelation { RelatedGlobalID = globalID };
                    }
                    else
                    {
                        // A master/project-copy link becomes a project copy relation, where
                        // IsReleased is true when the project copy is no longer active. The
                        // project area ID is filled in only when project support is on.
                        if (incRef.DocRefType.TypeOfRefType == DocRefTypeFlags.DRT_MASTERPROJECTCOPY)
                        {
                            try
                            {
                                BCDocument incDoc = incRef.Source;
                                string projAreaID = EnableProjectSupport ? Utils.GetProjectFolderID(incDoc, repository, log) : string.Empty;

                                itemRelation = new DmsEntityProjectCopyRelation {
                                    RelatedGlobalID = globalID,
                                    ProjectAreaID = projAreaID,
                                   IsReleased = !Utils.IsProjectCopyActive(incDoc)
                                };
                            }
                            catch (System.Exception ex)
                            {
                                LogFacade.WriteError(ex);
                                LogFacade.WriteWarning("(MRE1672) Failed to read project copy reference.");
                                itemRelation = null;
                            }
                        }
                        else
                        {
                            itemRelation = new DmsEntityReference
                            {
                                RelatedGlobalID = globalID,
                                RelatedDocumentNumber = string.Empty,
                                Direction = DmsEntityReferenceDirection.Incoming,
                                TypeName = incRef.DocRefType.Name,
                                TypeDisplayName = incRef.DocRefType.DisplayName,
                                Name = incRef.Name
                            };
                        }
                    }

                    if (itemRelation != null)
                    {
                        // A new relation of any kind is rejected when a project copy relation with
                        // the same global ID already exists, compared without case. The rejection
                        // is logged as a duplicate.
                        if (workItem.ExtendedData.Relations.FirstOrDefault(r => (r is DmsEntityProjectCopyRelation) && r.RelatedGlobalID.Equals(itemRelation.RelatedGlobalID, StringComparison.OrdinalIgnoreCase)) == null)
                        {
                            workItem.ExtendedData.Relations.Add(itemRelation);
                        }
                        else
                        {
                            LogFacade.WriteWarning(String.Format("(MRE1672) Duplicate project copy reference found for '{0}' ", revision.Path));
                        }
                    }
                }

                foreach (BCDocRef outRef in outgoing)
                {
                    BCDocument docRef = null;
                    try
                    {
                        docRef = outRef.Destination;
                    }
                    catch (System.Exception)
                    {
                        docRef = null;
                    }

                    if (docRef == null)
                    {
                        continue;
                    }

                    DmsEntityRelation itemRelation = null;

                    string globalID = docRef.GlobalID;
                    if (string.IsNullOrEmpty(globalID))
                    {
                        continue;
                    }

                    if (readRelations && IsTagDocRelation(workItem, docRef))
                    {
                        itemRelation = new DmsObjects.DmsTagDocRelation { RelatedGlobalID = globalID };
                    }
                    else if (outRef.DocRefType.TypeOfRefType != DocRefTypeFlags.DRT_MASTERPROJECTCOPY)
                    {
                        itemRelation = new DmsEntityReference
                        {
                            RelatedGlobalID = globalID,
                            Direction = DmsEntityReferenceDirection.Outgoing,
                            TypeName = outRef.DocRefType.Name,
                            Name = outRef.Name
                        };
                    }

                    // Outgoing master/project-copy links reach this point with itemRelation still
                    // null and produce no relation. Outgoing relations are added without a
                    // duplicate check.
                    if (itemRelation != null)
                    {
                        workItem.ExtendedData.Relations.Add(itemRelation);
                    }
                }
            }
        }

        private void ReadPropertyValues_WithDrawingLayoutSupport(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> mappedProperties, Action<string> log, BCRepository repository, BCDocument revision)
        {
            // Nothing is read or logged when no properties are mapped.
            if (mappedProperties != null && mappedProperties.Any())
            {
                log(DmsMeridianResources.Log_ReadDocumentProperties);                             
                // The current drawing layout name, set in DoReadEntity when layouts are rendered,
                // selects which layout's values the layout properties return.
                var data = ReadMetaData_WithDrawingLayoutSupport(repository, revision, mappedProperties, workItem.GetCurrentDrawingLayoutName());

                workItem.Source.MetaData.AddRange(data);
            }
        }

        private void ReadContent(PublishWorkItem workItem, BCDocument revision, Action<string> log)
        {
            string workingDirectory = Path.Combine(JobConfiguration.TemporaryPath, "MeridianSource");
            // Any status other than Pending gets an emptied working directory. A pending item only
            // creates the directory when it is missing, so existing files survive.
            if (workItem.Status != CpfTask.Modularity.WorkItemStatus.Pending)
            {
                DirectoryEx.CreateEmptyDirectory(workingDirectory);
            }
            else if (!Directory.Exists(workingDirectory))
            {
                Directory.CreateDirectory(workingDirectory);
                // Blocks the current thread for up to 10 milliseconds after creating the
                // directory.
                Thread.CurrentThread.Join(10);
            }

            string pathNativeContent = null;
            string pathRenditionContent = null;
            // Local content is fetched here when the target is not the target DMS or when
            // rendering configurations exist. Otherwise only ReadContentForExplorerTarget reads
            // content.
            bool readOnlyMetaData = PublishingConfiguration.TargetDmsCategory != DmsCategory.TargetDms || PublishingConfiguration.RenderingConfigurationNames.Count() > 0;
            workItem.Source.ContentFilePath = string.Empty;
            workItem.Target.ContentFilePath = string.Empty;
            bool readMetadataOnly = true;
            if (readOnlyMetaData)
            {
                GALDALIA.Tracer.Trace("RequireLocalContentFiles");
                GALDALIA.Tracer.Trace("Before BCDocumentUI");
                using (BCDocumentUI documentUI = new BCDocumentUI(revision))
                {
                    GALDALIA.Tracer.Trace("After BCDocumentUI");

                    log(DmsMeridianResources.Log_SaveDocumentContent);

                    // An existing rendition found on disk becomes the source rendition. It clears
                    // readMetadataOnly, so the redlines and drawing parts for rendering below are
                    // skipped.
                    if (PublishingConfiguration.CommonJobSettings.PublishExistingRendition || ItemProviderBase.RenderOptionExists(workItem, "_ExistingRendition_"))
                    {
                        pathRenditionContent = MeridianContentHelper.GetRenditionFilePath(workingDirectory, documentUI, revision, log, false, PublishingConfiguration.CommonJobSettings.PublishOutdatedRenditions);
                        if (!String.IsNullOrEmpty(pathRenditionContent) && File.Exists(pathRenditionContent))
                        {
                            workItem.Content.SourceRendition.FullPath = pathRenditionContent;
                            workItem.Content.SourceRendition.FileName = Path.GetFileName(pathRenditionContent);
                            readMetadataOnly = false;
                        }
                    }

                    // Native content is fetched when no rendition was found or when native content
                    // is not excluded.
                    if(readMetadataOnly || !workItem.WorkItemOptions.ExcludeNative)
                    {
                        pathNativeContent = documentUI.Location(CacheSyncKind.Content);
                        workItem.Source.ContentFilePath = pathNativeContent;
                        log(String.Format(DmsMeridianResources.Log_SavedContentPath, workItem.Source.ContentFilePath));
                    }
                    
                    if (readMetadataOnly)
                    {
                        if(CommonJobSettings.IncludeRedlinesInRendition)
                        {
                            // Add native redline files to native drawing file for autovue rendering
                            List<string> redlineFilePaths = MeridianContentHelper.GetRedlineFilePathsForRendering(documentUI, workingDirectory, log);
                            if (redlineFilePaths.Count > 0)
                            {
                                workItem.Content.NativeRedlineFilePathsForAutoVueRenderEngine.AddRange(redlineFilePaths);
                            }
                        }
                        ReadDrawingPartsForRendering(workItem, revision, log);

                    }
                    if (CommonJobSettings.PublishRedlineData)
                    {
                        // Source redline files are gathered only when a publishing job writes back
                        // into the source DMS.
                        if (PublishingConfiguration.TargetDmsCategory == DmsCategory.SourceDms && PublishingConfiguration.Behavior == PublishBehavior.Publishing)
                        {
                            string folderRedlinePath = MeridianContentHelper.GetRedlineFilePathForPublishing(null, documentUI, workingDirectory, readMetadataOnly == false, null, log);
                            if (!string.IsNullOrWhiteSpace(folderRedlinePath))
                            {
                                workItem.Content.NativeContent.RedlineFilePath = folderRedlinePath;
                            }
                            if (workItem.WorkItemOptions.ExcludeNative == false)
                            {
                                string renditionFileRedlinePath = MeridianContentHelper.GetRedlineFilePathForPublishing(workItem, documentUI, workingDirectory, false, CommonJobSettings, log);
                                if (!string.IsNullOrWhiteSpace(renditionFileRedlinePath))
                                {
                                    workItem.Content.SourceRendition.RedlineFilePath = renditionFileRedlinePath;
                                }
                            }
                        }
                    }
                }
            }

            // Receives the native and rendition paths found here, so it can reuse them instead of
            // fetching them again.
            GALDALIA.Tracer.TraceAction("ReadContentForExplorerTarget", () => ReadContentForExplorerTarget(workItem, revision, workingDirectory, pathNativeContent, pathRenditionContent, log));
        }

        private void ReadContentForExplorerTarget(PublishWorkItem workItem, BCDocument revision, string workingDirectory, string pathNativeContent, string pathExistingRendition, Action<string> log)
        {
            if (PublishingConfiguration.TargetDmsCategory != DmsCategory.TargetDms)
            {
                return;
            }
            // Stays false and is passed to GetContentStream unchanged.
            bool streamPathAvailable = false;
            string streamRoot = MeridianSpecification.StreamRoot;

            if (workItem.WorkItemOptions.ExcludeNative == false)
            {
                // The vault's size is 32 bits, read as uint. It wraps for documents of 4 GB or
                // more, so the content stream's own size is checked against the limit too.
                workItem.Content.NativeContent.FileSize = (uint)revision.Size;

                // 2147483648 bytes is 2^31, which is 2 GiB.
                const long maxSize = 2147483648L;

                if (workItem.Content.NativeContent.FileSize >= maxSize)
                {
                    throw new InvalidOperationException("You cannot synchronize document longer then 2GB into Explorer repository");
                }

                // A zero-byte document gets an empty file with a random GUID name in the working
                // directory, while FileName keeps the document's display name.
                if (workItem.Content.NativeContent.FileSize == 0)
                {
                    string path = Path.Combine(workingDirectory, Guid.NewGuid().ToString());
                    File.WriteAllBytes(path, new byte[] { });
                    workItem.Content.NativeContent.FullPath = path;
                    workItem.Content.NativeContent.FileName = revision.DisplayName;
                }
                else if (workItem.Content.NativeContent.FileSize > 0)
                {
                    FenveTor.Publisher.Metadata.DmsContentInfo cInfo = MeridianContentHelper.GetContentStream(revision, streamRoot, false, true, streamPathAvailable);
                    if (cInfo != null && cInfo.FileSize >= maxSize)
                    {
                        throw new InvalidOperationException("You cannot synchronize document longer then 2GB into Explorer repository");
                    }
                    using (BCDocumentUI documentUI = new BCDocumentUI(revision))
                    {
                        // Without content references, the native file is fetched locally, reusing
                        // the path from ReadContent when there is one. With content references,
                        // only the stream's relative path and size are recorded.
                        if (!workItem.WorkItemOptions.UseContentReference)
                        {
                            pathNativeContent = string.IsNullOrEmpty(pathNativeContent) ? documentUI.Location(CacheSyncKind.Content) : pathNativeContent;
                            workItem.Content.NativeContent.FullPath = pathNativeContent;
                            workItem.Content.NativeContent.FileName = Path.GetFileName(pathNativeContent);
                        }
                        else if (cInfo != null)
                        {
                            // content can be obtained using StreamPath
                            workItem.Content.NativeContent.FileName = revision.DisplayName;
                            workItem.Content.NativeContent.RelativeStreamPath = cInfo.RelativeStreamPath;
                            workItem.Content.NativeContent.FileSize = cInfo.FileSize;
                        }
                        if (this.CommonJobSettings.PublishRedlineData)
                        {
                            workItem.Content.NativeContent.RedlineFilePath = MeridianContentHelper.GetRedlineFilePathForPublishing(workItem, documentUI, workingDirectory, false, CommonJobSettings, log);
                        }
                        if (this.CommonJobSettings.PublishHotspots)
                        {
                            workItem.Content.NativeContent.HotspotFilePath = MeridianContentHelper.GetHotspotFilePath(workItem, documentUI, workingDirectory, false, CommonJobSettings, log);
                        }
                        if (this.CommonJobSettings.PublishThumbnail)
                        {
                            workItem.Content.NativeContent.ThumbnailFilePath = MeridianContentHelper.GetThumbnailFilePath(workItem, documentUI, workingDirectory, false, CommonJobSettings, log);
                        }
                    }
                    // The FTI text comes from the stream information, or is empty when there is
                    // none.
                    workItem.Content.NativeContent.FtiText = cInfo != null ? cInfo.FtiText : string.Empty;
                }

                // Cleared first, so hybrid parts are not added twice on a repeated read.
                workItem.Content.HybridParts.Clear();
                BCReadOnlyCollection<BCHybridPartDocument> partsToRender = Utils.GetHybridParts(revision);
                if (partsToRender != null)
                {
                    GALDALIA.Tracer.Trace("HybridParts: {0}", partsToRender.Count);
                    string folderPath = string.Empty;
                    // For local content, the parts go into the folder that holds the native file;
                    // with content references, folderPath stays empty.
                    if (partsToRender.Count > 0 && !workItem.WorkItemOptions.UseContentReference)
                    {
                        if (string.IsNullOrEmpty(pathNativeContent))
                        {
                            using (BCDocumentUI documentUI = new BCDocumentUI(revision))
                            {
                                pathNativeContent = documentUI.Location(CacheSyncKind.Content);
                            }
                        }
                        // Native document update
                        if (File.Exists(pathNativeContent))
                        {
                            folderPath = new FileInfo(pathNativeContent).Directory.FullName;
                        }
                    }
                    // Parts are listed only when content references are used or the native file
                    // exists locally.
                    if (workItem.WorkItemOptions.UseContentReference || File.Exists(pathNativeContent))
                    {
                        foreach (BCHybridPartDocument hybridPart in partsToRender)
                        {
                            FenveTor.Publisher.Metadata.DmsContentInfo hybridPartInfo = MeridianContentHelper.GetHybridPartInfo(workItem, hybridPart, streamRoot, folderPath, revision, log);
                            workItem.Content.HybridParts.Add(hybridPartInfo);
                        }
                    }
                }
            }

            if (PublishingConfiguration.CommonJobSettings.PublishExistingRendition || ItemProviderBase.RenderOptionExists(workItem, "_ExistingRendition_"))
            {
                GALDALIA.Tracer.Trace("PublishExistingRendition");

                using (BCDocumentUI documentUI = new BCDocumentUI(revision))
                {
                    RenditionStatusKind renditionStatus = documentUI.RenditionStatus;
                    // An up-to-date rendition is always used; an outdated one is used only when
                    // PublishOutdatedRenditions is set.
                    if (renditionStatus == RenditionStatusKind.UpToDate ||
                        (PublishingConfiguration.CommonJobSettings.PublishOutdatedRenditions && renditionStatus == RenditionStatusKind.Outdated))
                    {
                        if (!workItem.WorkItemOptions.UseContentReference)
                        {
                            pathExistingRendition = pathExistingRendition ?? MeridianContentHelper.GetRenditionFilePath(workingDirectory, documentUI, revision, log, false, PublishingConfiguration.CommonJobSettings.PublishOutdatedRenditions);
                            FileInfo info = new FileInfo(pathExistingRendition);
                            // A zero-length rendition file is ignored, leaving the source
                            // rendition unset.
                            if (info.Length > 0)
                            {
                                workItem.Content.SourceRendition.FullPath = pathExistingRendition;
                                workItem.Content.SourceRendition.FileName = Path.GetFileName(pathExistingRendition);
                                workItem.Content.SourceRendition.FileSize = info.Length;
                            }
                        }
                        else
                        {
                            // We can use rendition stream path
                            pathExistingRendition = pathExistingRendition ?? MeridianContentHelper.GetRenditionFilePath(workingDirectory, documentUI, revision, log, true, PublishingConfiguration.CommonJobSettings.PublishOutdatedRenditions);
                            FenveTor.Publisher.Metadata.DmsContentInfo cInfo = MeridianContentHelper.GetContentStream(revision, streamRoot, true, false, false);
                            workItem.Content.SourceRendition.RelativeStreamPath = cInfo.RelativeStreamPath;
                            workItem.Content.SourceRendition.FileName = Path.GetFileName(pathExistingRendition);
                            workItem.Content.SourceRendition.FileSize = cInfo.FileSize;
                        }
                        if (CommonJobSettings.PublishRedlineData)
                        {
                            workItem.Content.SourceRendition.RedlineFilePath = MeridianContentHelper.GetRedlineFilePathForPublishing(workItem, documentUI, workingDirectory, true, CommonJobSettings, log);
                        }
                        if (CommonJobSettings.PublishThumbnail)
                        {
                            // A rendition thumbnail is created only when the native content did
                            // not get one.
                            if (string.IsNullOrEmpty(workItem.Content.NativeContent.ThumbnailFilePath))
                            {
                                workItem.Content.SourceRendition.ThumbnailFilePath = MeridianContentHelper.GetThumbnailFilePath(workItem, documentUI, workingDirectory, false, CommonJobSettings, log);
                            }
                        }
                    }
                    else
                    {
                        const string boKey = "RenditionDocumentID"; // This runtime data stores a rendition BO if rendered from background rendering
                        // Set by UpdateWorkItemOptions when the DocSync_Options script event
                        // returned a GUID.
                        string renditionBOId = workItem.GetRunTimeData(boKey, (string.Empty)).ToString();

                        if (!string.IsNullOrEmpty(renditionBOId))
                        {
                            string docFilePath = MeridianContentHelper.GetDocumentFilePathByID(workingDirectory, revision.Repository, renditionBOId, log);
                            if (File.Exists(docFilePath))
                            {
                                workItem.Content.SourceRendition.FullPath = docFilePath;
                                workItem.Content.SourceRendition.FileName = Path.GetFileName(docFilePath);
                            }
                        }
                        else
                        {
                            log(String.Format(DmsMeridianResources.Log_DocumentRenditionState, documentUI.RenditionStatus));
                        }
                    }
                }
            }
        }

        private void ReadDrawingPartsForRendering(PublishWorkItem workItem, BCDocument revision, Action<string> log)
        {
            if (!workItem.WorkItemOptions.NoRenderOption)
            {
                log(DmsMeridianResources.Log_SaveReferencesContent);

                using (BCEdmItemsUI oPairs = new BCEdmItemsUI(revision))
                {
                    // The item listing is recursive. ThroughSWP is added when the repository has
                    // RequireChangeThroughSubWP set.
                    const ItemOptionFlags options = ItemOptionFlags.GetItems | ItemOptionFlags.Recursive;
                    BCRepository repository = revision.Repository;
                    ItemOptionFlags newOptions = options;
                    if (repository.RequireChangeThroughSubWP)
                    {
                        newOptions |= ItemOptionFlags.ThroughSWP;
                    }
                    oPairs.SetOptions(newOptions);
                    oPairs.InvokeCommand(null, ItemCommand.GetItems);
                    Array items = oPairs.LastResult;
                    // LastResult is a two-dimensional array. Row 2 of the first dimension holds
                    // file paths, and the loop runs across the second dimension's bounds, keeping
                    // only paths that exist on disk.
                    for (int item = items.GetLowerBound(1); item <= items.GetUpperBound(1); item++)
                    {
                        string filePath = Convert.ToString(items.GetValue(2, item));
                        if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                        {
                            workItem.Source.ReferenceContentFilePaths.Add(filePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first dependency and removes it from the list. A numeric RevisionID is a
        /// version index, a GUID is a version ID, and an empty one keeps the object as retrieved.
        /// </summary>
        private BCFSObject GetNextSubWorkItem(PublishWorkItem workItem, BCDocument document)
        {
            BCFSObject item = null;

            if (workItem.Dependencies.Count > 0)
            {
                DmsEntity relatedWorkItem = workItem.Dependencies[0];
                if (relatedWorkItem != null)
                {
                    item = document.Repository.GetFSObject(relatedWorkItem.ID);
                }
                if (item == null)
                {
                    throw new InvalidOperationException("Object not found: " + relatedWorkItem.ID);
                }

                if (item is BCDocument && !String.IsNullOrEmpty(relatedWorkItem.RevisionID))
                {
                    BCDocument revItem = null;
                    int revId = -1;

                    // Example: "2" reads version index 2, and a GUID string is looked up by that
                    // string in the document's versions. Any other text leaves revItem null and
                    // raises an exception.
                    if (Int32.TryParse(relatedWorkItem.RevisionID, out revId))
                    {
                        revItem = Utils.GetVersionItem(item as BCDocument, revId);
                    }
                    else
                    {
                        Guid revGuid;
                        if (Guid.TryParse(relatedWorkItem.RevisionID, out revGuid))
                        {
                            revItem = document.Versionable.Versions[relatedWorkItem.RevisionID];
                        }
                    }

                    if (revItem == null)
                    {
                        throw new InvalidOperationException("Revision not found: " + revId);
                    }
                    item = revItem;
                }

                workItem.Dependencies.RemoveAt(0);
            }
            else
            {
                return null;
            }
            return item;
        }

        private void PrepareSubWorkItems(Action<string> log, PublishWorkItem workItem, BCDocument document)
        {
            // Runs only while no dependencies are pending, so the sub-items are prepared once and
            // then drained call by call.
            if (workItem.Dependencies.Any())
            {
                return;
            }
            // An empty MasterCopyID marks the document itself as the master.
            workItem.WorkItemOptions.MocIsMaster = string.IsNullOrEmpty(document.MasterCopyID);
            
            if (!workItem.Dependencies.Any())
            {
                // May set NoProcessingRequired, for example when the revision option is None,
                // which stops here before the ownership check and the thumbnail refresh.
                UpdateWorkItemOptions(log, workItem, document);
                if (workItem.WorkItemOptions.NoProcessingRequired)
                {
                    return;
                }

                if (PublishingConfiguration.Behavior == PublishBehavior.Meridian2Explorer)
                {
                    // In Meridian2Explorer jobs, a document without ownership is skipped.
                    if (!Utils.HasOwnership(document))
                    {
                        workItem.WorkItemOptions.NoProcessingRequired = true;
                        return;
                    }
                }

                UpdateThumbnailOnSourceDocument(log, workItem, document);
                // There are three cases. An explicit revision ID adds only that revision. Without
                // multiple revisions, the document is added with an empty revision ID. Otherwise,
                // one dependency is added per index that GetRevisionIndexesForProcessing returns.
                if (!String.IsNullOrEmpty(workItem.Source.RevisionID))
                {
                    workItem.AddDependency(document.ID, workItem.Source.RevisionID, PublishPath.ToRelativePath(document.Path), workItem.ExtendedData.Category);
                }
                else if (!workItem.WorkItemOptions.PublishMultipleRevisions)
                {
                    workItem.AddDependency(document.ID, String.Empty, PublishPath.ToRelativePath(document.Path), workItem.ExtendedData.Category);
                }
                else
                {
                    bool publishOutdated = workItem.WorkItemOptions.PublishOutDatedRevisions;
                    bool publishUnderChange = workItem.WorkItemOptions.PublishUnderChangeRevision;
                    // Meridian2Explorer always includes outdated and under-change revisions,
                    // whatever the work item options say.
                    if (PublishingConfiguration.Behavior == PublishBehavior.Meridian2Explorer)
                    {
                        publishOutdated = true;
                        publishUnderChange = true;
                    }

                    List<int> indexes = GetRevisionIndexesForProcessing(workItem, document, publishOutdated, publishUnderChange);
                    if (indexes.Count > 0)
                    {
                        string path = PublishPath.ToRelativePath(document.Path);
                        foreach (int index in indexes)
                        {
                            workItem.AddDependency(document.ID, index.ToString(), path, workItem.ExtendedData.Category);
                        }
                    }
                    else
                    {
                        workItem.Log.Write("No revisions available for publishing");
                    }

                    GALDALIA.Tracer.Trace("Processing {0} revisions.", indexes.Count());
                }
            }
        }

        private void UpdateThumbnailOnSourceDocument(Action<string> log, PublishWorkItem workItem, BCDocument document)
        {
            if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync || PublishingConfiguration.Behavior == PublishBehavior.Meridian2Explorer)
            {
                if (PublishingConfiguration.MerdianAdaptorSettings.CreateThumbnail)
                {
                    // The thumbnail is refreshed only when it is older than the last modification.
                    // The refresh runs in a separate transaction that is committed on its own.
                    if (document.ThumbnailUpdated < document.Modified)
                    {
                        using (BCRepository repository = CreateMeridianTransaction())
                        {
                            BCDocument updatedDoc = (BCDocument)repository.GetFSObject(document.ID);
                            DocumentContent.RefreshThumbnail(updatedDoc,
                                             PublishingConfiguration.CommonJobSettings.SecondsTimeout,
                                             JobConfiguration.TemporaryPath, log);
                            repository.Commit();
                        }
                    }
                }
            }
        }
        private List<string> ResolveParentProjects(Action<string> log, List<string> projectIDs, BCRepository repository)
        {            
            projectIDs = projectIDs.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.ToUpper()).Distinct().ToList();

            var folderProjs = new Dictionary<string, string>();
            foreach (string projectId in projectIDs)
            {
                if (!string.IsNullOrEmpty(projectId))
                {
                    if (!folderProjs.ContainsKey(projectId))
                    {
                        // Add the parent Project
                        var parentProjectId = GetParentProjectID(repository, projectId, log);
                        folderProjs.Add(projectId, parentProjectId.ToUpper());
                    }
                }
            }

            bool complete = false;
            do
            {
                complete = true;
                foreach (string projectId in folderProjs.Values.ToList())
                {
                    if (!string.IsNullOrEmpty(projectId) && !folderProjs.ContainsKey(projectId))
                    {
                        complete = false;
                        var parentProjectId = GetParentProjectID(repository, projectId, log);
                        folderProjs.Add(projectId, parentProjectId.ToUpper());
                    }
                }
            }
            while (!complete);

            // Order the projects from the top level projects down to their children
            var result = new List<string>();

            foreach (var topLevelProject in folderProjs.Where(p => string.IsNullOrEmpty(p.Value)).Select(p => p.Key).ToList())
            {
                result.Add(topLevelProject);
                AddChildren(topLevelProject, result, folderProjs);
            }
            return result;
        }

        private static string GetParentProjectID(BCRepository repository, string folderID, Action<string> log)
        {
            if (!string.IsNullOrEmpty(folderID))
            {
                string parentFolderID = Utils.GetProjectFolderID(repository.GetFSObject(folderID) as BCFolder, repository, log);
                if (!string.IsNullOrEmpty(parentFolderID))
                {
                    return parentFolderID;
                }
            }
            return string.Empty;
        }

        private void AddChildren(string parent, List<string> output, Dictionary<string, string> nodes)
        {
            foreach (string child in nodes.Where(p => p.Value.Equals(parent)).Select(p => p.Key).ToList())
            {
                if (!output.Contains(child))
                {
                    output.Add(child);
                    AddChildren(child, output, nodes);
                }
                else
                {
                    throw new System.IO.InvalidDataException("Circular Project Hierarchy");
                }
            }
        }

        private void AddProjectDependency(PublishWorkItem workItem, string projectID)
        {
            if (!_projectFolders.Contains(projectID) && !string.IsNullOrEmpty(projectID))
            {
                _projectFolders.Add(projectID);
                workItem.AddDependency(projectID, string.Empty, string.Empty, DmsObjects.BusinessObjectCategory.Project);
            }
        }

        /// <summary>
        /// Version indexes run from the oldest at 0. When someone has the document under revision,
        /// the draft is the last index and the current version comes just before it. Example: 5
        /// versions under revision give current index 3 and history 0..2; with history and draft,
        /// the result is [0,1,2,3,4]; if the target reports index 2 as the first updatable
        /// revision, the result is [2,3,4].
        /// </summary>
        private List<int> GetRevisionIndexesForProcessing(PublishWorkItem workItem, BCDocument document, bool includeHistory, bool includeDraft)
        {
            List<int> indexes = new List<int>();
            BCVersionable versionable = document.Versionable;
            int versionCount = versionable.VersionCount;
            int draftCount = versionable.IsUnderRevisionByAnyone ? 1 : 0;
            int currentIndex = versionCount - 1 - draftCount;
            int lastHistoryIndex = currentIndex - 1;

            if (includeHistory)
            {
                int firstIndex = -1;
                IPublishRepositoryInformation destinationAdapter = JobConfiguration.TargetAdaptor as IPublishRepositoryInformation;
                // The target adapter can limit history to revisions from a given global revision
                // ID onward. Without one, firstIndex stays -1 and every history index passes.
                string firstRevisionID = destinationAdapter != null ? destinationAdapter.GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(workItem.ExtendedData.Category, document.GlobalID) : string.Empty;
                if (!string.IsNullOrEmpty(firstRevisionID))
                {
                    firstIndex = Utils.GetVersionIndexByVersionID(document, firstRevisionID);
                }
                for (int index = 0; index <= lastHistoryIndex; index++)
                {
                    if (index >= firstIndex)
                    {
                        indexes.Add(index);
                    }
                }
            }

            // A document whose only version is a draft has a current index below zero and adds no
            // current index.
            if (currentIndex >= 0)
            {
                indexes.Add(currentIndex);
            }

            if (includeDraft && draftCount > 0)
            {
                indexes.Add(versionCount - 1);
            }
            return indexes;
        }

        private void InitializeAimSettings()
        {
            using (BCRepository repository = CreateMeridianTransaction())
            {
                // The settings are read through a transaction that is disposed right after.
                _aimsSettings = new BCAimsModuleSettings(repository);
            }
        }

        /// <summary>
        /// A document is a Document, or a TagDocument when its type is a tag type in a
        /// target-repository job. Projects (with project support on) and folders are recognized
        /// only in target-repository jobs. Anything else throws.
        /// </summary>
        private DmsObjects.BusinessObjectCategory DetermineBusinessObjectCategory(BCFSObject fsobject)
        {
            if (fsobject is BCDocument)
            {
                if (PublishingConfiguration.TargetDmsCategory == DmsCategory.TargetDms)
                {
                    BCDocument document = fsobject as BCDocument;
                    if (_aimsSettings.IsTagDocumentType(document.DocumentType.ID))
                    {
                        return DmsObjects.BusinessObjectCategory.TagDocument;
                    }
                }
                return DmsObjects.BusinessObjectCategory.Document;
            }

            if (PublishingConfiguration.TargetDmsCategory == DmsCategory.TargetDms)
            {
                if (EnableProjectSupport && fsobject is BCProject)
                {
                    return DmsObjects.BusinessObjectCategory.Project;
                }
                if (fsobject is BCFolder)
                {
                    return DmsObjects.BusinessObjectCategory.Folder;
                }
            }
            throw new InvalidOperationException("Unexcepted object type. " + fsobject.Name);
        }

        /// <summary>
        /// True when one side is a tag document and the other is not: a tag document referenced
        /// from a Document item, or a non-tag document referenced from a TagDocument item.
        /// </summary>
        private bool IsTagDocRelation(PublishWorkItem workItem, BCDocument referencedDocument)
        {
            if (_aimsSettings.IsTagDocumentType(referencedDocument.DocumentType.ID))
            {
                return workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.Document;
            }
            return workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.TagDocument;
        }

        private void ReadEntityType(PublishWorkItem workItem, BCDocument document)
        {
            // For tag documents, the type comes from the tag indication property, which must hold
            // non-blank text. A missing value or a read error throws.
            if (workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.TagDocument)
            {
                string tagType = string.Empty;
                try
                {
                    List<string> metadataNames = new List<string>() { _aimsSettings.TagIndicationPropertyName };
                    object[] propValues = document.Repository.LoadPropertyValues(document, metadataNames, PropertyDefFlags.Dynamic);
                    tagType = (propValues[0] is System.DBNull) ? null : propValues[0].ToString();
                }
                catch (System.Exception ex)
                {
                    throw new InvalidOperationException(String.Format("Failed to read value for required property '{0}'", _aimsSettings.TagIndicationPropertyName), ex);
                }

                if (string.IsNullOrWhiteSpace(tagType))
                {
                    throw new InvalidOperationException(String.Format("TagObject has no value for required property '{0}'", _aimsSettings.TagIndicationPropertyName));
                }

                workItem.ExtendedData.ItemTypeName = tagType;
                workItem.ExtendedData.ItemTypeDisplayName = tagType;
                return;
            }

            // Other documents use the vault document type's name and display name.
            workItem.ExtendedData.ItemTypeName = document.DocumentTypeName;
            workItem.ExtendedData.ItemTypeDisplayName = document.DocumentTypeDisplayName;
        }

        #region IEntityRelatationProvider Members

        public Collection<DmsEntity> GetEntityRelations(PublishWorkItem workItem)
        {
            // LinkedDocumentsProvider decides which linked entities are returned, using this
            // adapter for its reads.
            LinkedDocumentsProvider decider = new LinkedDocumentsProvider(this);

            return decider.GetLinkedEntities(workItem);
        }
        #endregion

        #region Implementation of IPublishSourceItemProvider

        List<PublishSourceItemProviderItem> IPublishSourceItemProvider.GetModifiedItems(ItemProviderBase provider, DateTime? baseline)
        {
            List<PublishSourceItemProviderItem> items = new List<PublishSourceItemProviderItem>();

            try
            {
				using (BCRepository repository = CreateMeridianTransaction())
				{
					try
					{
						// Create delegates to return tick values (if baseline) - DateTime wont pack correctly when sunk to the DB.
						IPublishRepositoryInformation destinationAdapter = JobConfiguration.TargetAdaptor as IPublishRepositoryInformation;
						// Both delegates return ticks. They return 0 when the job is not
						// incremental sync, the target has no repository information, or no time
						// is stored.
						Func<string, long> getDocTagUpdateTime = id =>
						{
							long value = 0L;
							if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync && destinationAdapter != null)
							{
								var dateTime = destinationAdapter.GetDocTagUpdateTime(id);
								if (dateTime != null) value = dateTime.Value.Ticks;
							}
							return value;
						};
						Func<string, long> getProjUpdateTime = id =>
						{
							long value = 0L;
							if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync && destinationAdapter != null)
							{
								var dateTime = destinationAdapter.GetProjectUpdateTime(id);
								if (dateTime != null) value = dateTime.Value.Ticks;
							}
							return value;
						};
                        string docId = null;
                        // A publishing-task payload supplies a single document ID; for any other
                        // payload, docId stays null.
                        if (JobConfiguration.Context.InputPayload is PublishingTaskInput)
                        {
                            docId = ((PublishingTaskInput)JobConfiguration.Context.InputPayload).DocumentID;
                        }
						items = Supports.BCMeridianIncrementalSync.GetModifiedItemsFromMeridian(repository, PublishingConfiguration.IncrementalPublishingSettings.DocumentCollectionName, baseline, EnableProjectSupport, getDocTagUpdateTime, getProjUpdateTime, docId);
                    }
					catch (System.Exception ex)
					{
						LogFacade.WriteError(ex);
						throw;
					}
				}

				// Deleted items are collected only for incremental sync, which requires a target
				// adapter with repository information; a missing adapter throws.
				if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync)
				{
					IPublishRepositoryInformation destinationAdapter = JobConfiguration.TargetAdaptor as IPublishRepositoryInformation;
					if (destinationAdapter == null)
					{
						throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_TargetAdaptor);
					}

					List<string> deletedItems = new List<string>();
					// Failures while collecting deleted items are logged and leave the list empty,
					// so the modified items are still returned.
					try
					{
						using (BCRepository repository = CreateMeridianTransaction())
						{
							try
							{
								deletedItems = Supports.BCMeridianIncrementalSync.GetDeletedItemsFromMeridian(repository, baseline);
							}
							catch (Exception ex)
							{
								LogFacade.WriteError(ex);
							}
						}
					}
					catch (Exception ex)
					{
						string message = string.Format(DmsMeridianResources.Log_FailedToRetrieveDeletedItems, ex.Message);
						Log(message);
					}
					if (deletedItems.Count > 0)
					{
						// Deleted IDs are marked in the target under this vault's data store name.
						destinationAdapter.MarkItemsAsDeleted(deletedItems, MeridianSpecification.DataStore);
					}
				}
            }
            catch (Exception)
            {
                throw;
            }

            return items;
        }
        DateTime IPublishSourceItemProvider.GetServerTime()
        {
            DateTime time;
            using (BCRepository repository = CreateMeridianTransaction())
            {
                time = repository.ServerTime;
                // The server time is converted to UTC before it is returned.
                time = time.ToUniversalTime(); 
            }
            return time;
        }

        void IPublishSourceItemProvider.InitializeItemOptions(PublishWorkItem workItem)
        {
        }

        void IPublishSourceItemProvider.OnCompleted(ItemProviderBase provider, int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
        }

        void IPublishSourceItemProvider.UpdateSourceItemAfterPublising(QueueItem item, DateTime synchronizedAt)
        {
            // Success records the synchronization, while Failed and Error record the failure. Any
            // other status throws NotImplementedException.
            switch (item.Status)
            {
                case QueueItemStatus.Success:
                    SetItemSucceeded(item, synchronizedAt);
                    break;
                case QueueItemStatus.Failed:
                case QueueItemStatus.Error:
                    SetItemFailed(item);
                    break;
                default:
                    throw new NotImplementedException(item.Status.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Trims the name and falls back to "Unknown" for null, empty or whitespace input. Example:
        /// " user1 " gives "user1", and "   " gives "Unknown".
        /// </summary>
        private static string ValidUserName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                name = name.Trim();
            }
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return "Unknown";
        }

        protected override bool ValidateAdaptorSettingsCore(out string errorMessage)
        {
            errorMessage = String.Empty;
            if (!base.ValidateAdaptorSettingsCore(out errorMessage))
            {
                return false;
            }
            // Both the data store and the server must be set. Reading MeridianSpecification here
            // throws when the vault cannot be resolved.
            if (String.IsNullOrEmpty(MeridianSpecification.DataStore) || String.IsNullOrEmpty(MeridianSpecification.Server))
            {
                errorMessage = DmsMeridianResources.SourceSettings_VaultNotSpecified;
                return false;
            }
            return true;
        }

        private void SetItemSucceeded(QueueItem item, DateTime synchronizedAt)
        {
            Action<string> log = message => Log(message);
            if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync)
            {
                // Options stored by UpdateWorkItemOptions are read back from the queue item, with
                // defaults when they are missing. RevisionPublishOption None means nothing is
                // recorded.
                RevisionPublishOption revisionOption = (RevisionPublishOption)PublishWorkItem.GetRunTimeData(item, "RevisionPublishOption", RevisionPublishOption.ChangesMissingDraft);
                ContentPublishOption contentOption = (ContentPublishOption)PublishWorkItem.GetRunTimeData(item, "ContentPublishOption", ContentPublishOption.LinksOnly);
                DeletedItemPublishOption deleteOption = (DeletedItemPublishOption)PublishWorkItem.GetRunTimeData(item, "DeletedItemPublishOption", DeletedItemPublishOption.MarkAsDeleted);
                bool updateDexItem = (bool)PublishWorkItem.GetRunTimeData(item, "UpdateDexProperties", false);

                if (revisionOption == RevisionPublishOption.None)
                {
                    return;
                }

                try
                {
                    using (BCRepository repository = CreateMeridianTransaction())
                    {
                        // One UTC server time is used for every property written for this item.
                        DateTime synchTime = repository.ServerTime.ToUniversalTime();

                        if (updateDexItem)
                        {
                            // The document is reopened in its current work-area context, and its
                            // changes are saved and committed through that document's own
                            // repository.
                            using (BCDocument dexItem = BCMeridianIncrementalSync.GetDocumentInItsCurrentWaContext(repository, item.ItemId))
                            {
                                if (dexItem != null)
                                {
                                    BCRepository repo = dexItem.Repository;


                                    if (PublishingConfiguration.IncrementalPublishingSettings.UseSynchronizationProperties)
                                    {
                                        // With synchronization properties, the modified and failed
                                        // flags are cleared, the sync time is stamped and the
                                        // three options are stored as integers. Without them, only
                                        // the sync time is stored.
                                        List<string> names = new List<string>() { LongPropertyNames.Modified, LongPropertyNames.Failed, LongPropertyNames.LastSynchronized, LongPropertyNames.RevisionOption, LongPropertyNames.DeleteOption, LongPropertyNames.ContentOption };
                                        List<object> values = new List<object>() { false, false, synchTime, (int)revisionOption, (int)deleteOption, (int)contentOption };
                                        repo.SavePropertyValues(dexItem, names, values);
                                    }
                                    else
                                    {
                                        repo.SavePropertyValue(dexItem, LongPropertyNames.LastSynchronized, synchTime);
                                    }

                                    if (PublishingConfiguration.MerdianAdaptorSettings.EnableScriptEvents)
                                    {
                                        object[] parameters = null;
                                        Utils.RaiseVbEvent(repo, item.ItemId, "DocSync_Succeeded", parameters, log);
                                    }
                                    repo.Commit();
                                }
                            }
                        }
                        else
                        {
                            // When the source is not to be updated, only the last-synchronized
                            // time is written, through the main transaction.
                            BCFSObject dexItem = repository.GetFSObject(item.ItemId);
                            repository.SavePropertyValue(dexItem, LongPropertyNames.LastSynchronized, synchTime);
                            repository.Commit();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    log(ex.Message);
                }
            }
        }

        private void SetItemFailed(QueueItem item)
        {
            if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync)
            {
                // Nothing is written when the run-time data says not to update the source, or when
                // neither synchronization properties nor script events are enabled.
                bool updateDexItem = (bool)PublishWorkItem.GetRunTimeData(item, "UpdateDexProperties", false);
                if (updateDexItem == false)
                {
                    return;
                }

                bool useSyncProps = PublishingConfiguration.IncrementalPublishingSettings.UseSynchronizationProperties;
                bool useScript = PublishingConfiguration.MerdianAdaptorSettings.EnableScriptEvents;

                if (useSyncProps == false && useScript == false)
                {
                    return;
                }

                Action<string> log = message => Log(message);
                using (BCRepository repository = CreateMeridianTransaction())
                {
                    using (BCDocument dexItem = BCMeridianIncrementalSync.GetDocumentInItsCurrentWaContext(repository, item.ItemId))
                    {
                        if (dexItem != null)
                        {
                            BCRepository repo = dexItem.Repository;
                            if (useSyncProps)
                            {
                                // A failure sets both the modified and the failed flags to true.
                                List<string> names = new List<string>() { LongPropertyNames.Modified, LongPropertyNames.Failed };
                                List<object> values = new List<object>() { true, true };
                                repo.SavePropertyValues(dexItem, names, values);
                            }

                            if (useScript)
                            {
                                object[] parameters = null;
                                Utils.RaiseVbEvent(repo, item.ItemId, "DocSync_Failed", parameters, log);
                            }
                            repo.Commit();
                        }
                    }
                }
            }
        }

        private void Log(string message)
        {
        }

        private void UpdateWorkItemOptions(Action<string> log, PublishWorkItem workItem, BCDocument bcDoc)
        {
            // Options are computed only for target-repository jobs; other jobs leave the work item
            // options untouched.
            if (this.PublishingConfiguration.TargetDmsCategory != DmsCategory.TargetDms)
            {
                return;
            }

            // Defaults before any settings apply: current revision only, links only, and archive
            // on delete.
            RevisionPublishOption revisionOption = RevisionPublishOption.CurrentOnly;
            ContentPublishOption contentOption = ContentPublishOption.LinksOnly;
            DeletedItemPublishOption deleteOption = DeletedItemPublishOption.ArchiveData;
            string renditionDocumentId = string.Empty;

            IncrementalPublishingSettings cs = PublishingConfiguration.IncrementalPublishingSettings;
            if (cs != null)
            {
                // The flag is set on the shared settings object itself. Whenever settings exist,
                // the stream-reference branch below is therefore taken, and RenditionStreamOnly
                // then switches to the rendition reference.
                cs.UseMeridianStreams = true;

                // Example: IncludeHistory false with IncludeDraftRevision true gives CurrentDraft;
                // with both true, the result is ChangesIncludingDraft.
                revisionOption = (cs.IncludeDraftRevision) ? RevisionPublishOption.ChangesIncludingDraft : RevisionPublishOption.ChangesMissingDraft;
                if (!cs.IncludeHistory)
                {
                    revisionOption = (cs.IncludeDraftRevision) ? RevisionPublishOption.CurrentDraft : RevisionPublishOption.CurrentOnly;
                }

                contentOption = ContentPublishOption.LinksOnly;
                if (cs.UseMeridianStreams)
                {
                    contentOption = ContentPublishOption.StreamReferenceOnly;
                }

                if (cs.RenditionStreamOnly)
                {
                    contentOption = cs.UseMeridianStreams ? ContentPublishOption.RenditionReferenceOnly : ContentPublishOption.None;
                }
            }

            // Meridian2Explorer facade
            if (PublishingConfiguration.Behavior == PublishBehavior.Meridian2Explorer)
            {
                // Meridian2Explorer overrides all three options regardless of the settings.
                revisionOption = RevisionPublishOption.ChangesIncludingDraft;
                contentOption = ContentPublishOption.LinksOnly;
                deleteOption = DeletedItemPublishOption.ArchiveData;
            }
            else if (PublishingConfiguration.Behavior == PublishBehavior.IncrementalSync)
            {
                // If this item is either a document or a Tag Document, check for options to update / use defaults
                if (workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.Document || workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.TagDocument)
                {
                    deleteOption = DeletedItemPublishOption.MarkAsDeleted;

                    BCDocument document = bcDoc;
                    BCRepository repository = document.Repository;
                    // Turns off change detection on the document's repository before the script
                    // event and property reads below.
                    repository.DetectChangedDocuments = false;

                    if (PublishingConfiguration.MerdianAdaptorSettings.EnableScriptEvents)
                    {
                        object[] parameters = null;
                        // The script's return value, when present, is kept as a candidate
                        // rendition document ID and is stored only if it parses as a GUID.
                        object gi = Utils.RaiseVbEvent(repository, workItem.Source.ID, "DocSync_Options", parameters, log);
                        if (gi != null)
                        {
                            renditionDocumentId = gi.ToString();
                        }
                    }

                    if (PublishingConfiguration.IncrementalPublishingSettings.UseSynchronizationProperties)
                    {
                        List<string> metadataNames = new List<string>();
                        metadataNames.Add(LongPropertyNames.RevisionOption);
                        metadataNames.Add(LongPropertyNames.ContentOption);
                        metadataNames.Add(LongPropertyNames.DeleteOption);

                        // Values stored on the document replace the options computed so far, with
                        // the current values passed to ParseEnumValue as fallbacks.
                        object[] values = repository.LoadPropertyValues(document, metadataNames, PropertyDefFlags.PrivatePropFlags);
                        revisionOption = PublishOptionsHelper.ParseEnumValue<RevisionPublishOption>(values[0], revisionOption);
                        contentOption = PublishOptionsHelper.ParseEnumValue<ContentPublishOption>(values[1], contentOption);
                        deleteOption = PublishOptionsHelper.ParseEnumValue<DeletedItemPublishOption>(values[2], deleteOption);
                    }
                }
            }
            workItem.SetRunTimeData("RevisionPublishOption", revisionOption);
            workItem.SetRunTimeData("ContentPublishOption", contentOption);
            workItem.SetRunTimeData("DeletedItemPublishOption", deleteOption);
            // Only documents and tag documents have their source updated after publishing;
            // SetItemSucceeded and SetItemFailed read this flag.
            workItem.SetRunTimeData("UpdateDexProperties", workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.Document || workItem.ExtendedData.Category == DmsObjects.BusinessObjectCategory.TagDocument);

            if (!String.IsNullOrEmpty(renditionDocumentId))
            {
                Guid id;
                if (Guid.TryParse(renditionDocumentId, out id))
                {
                    workItem.SetRunTimeData("RenditionDocumentID", renditionDocumentId);
                }
            }

            if (revisionOption == RevisionPublishOption.None)
            {
                workItem.WorkItemOptions.NoProcessingRequired = true;
            }
            else
            {
                // Example: ChangesMissingDraft includes outdated revisions but not the draft,
                // while CurrentDraft includes the draft but no history.
                bool includeOutdated = revisionOption == RevisionPublishOption.ChangesMissingDraft || revisionOption == RevisionPublishOption.ChangesIncludingDraft;
                bool includeChangeUnderRevision = revisionOption == RevisionPublishOption.ChangesIncludingDraft || revisionOption == RevisionPublishOption.CurrentDraft;

                workItem.WorkItemOptions.PublishMultipleRevisions = true;
                workItem.WorkItemOptions.PublishOutDatedRevisions = includeOutdated;
                workItem.WorkItemOptions.PublishUnderChangeRevision = includeChangeUnderRevision;
            }

            // StreamReferenceOnly uses stream references and keeps native content;
            // RenditionReferenceOnly uses references and excludes native content; None excludes
            // native content without references; LinksOnly sets neither flag.
            bool useContentReference = contentOption == ContentPublishOption.StreamReferenceOnly || contentOption == ContentPublishOption.RenditionReferenceOnly;
            bool excludeNative = contentOption == ContentPublishOption.None || contentOption == ContentPublishOption.RenditionReferenceOnly;

            workItem.WorkItemOptions.UseContentReference = useContentReference;
            workItem.WorkItemOptions.ExcludeNative = excludeNative;
            workItem.WorkItemOptions.DeleteOption = deleteOption;
        }

        #region Drawing Layout Support

        /// <summary>
        /// Returns the list stored in run-time data, creating and storing it on first use, so
        /// callers can change it in place across calls.
        /// </summary>
        private List<string> DrawingLayoutNames(PublishWorkItem workItem)
        {
            List<string> currentRenderLayouts = workItem.GetRunTimeData("RenderLayouts", null) as List<string>;
            if (currentRenderLayouts == null)
            {
                currentRenderLayouts = new List<string>();
                workItem.SetRunTimeData("RenderLayouts", currentRenderLayouts);
            }
            return currentRenderLayouts;
        }

        #endregion

        private void CheckForUpdateRenditions(MeridianSpecification spec)
        {
            // Only modularity jobs queue documents for rendering.
            if (PublishingConfiguration.Behavior != PublishBehavior.Modularity)
            {
                return;
            }

            try
            {
                MeridianDmsSettings source = AppConfigManager.GetConfiguration<MeridianDmsSettings>();
                source.Rendering = source?.Rendering ?? new Rendering();
                if (!source.Rendering.AutoRender)
                {
                    return;
                }

                // Captured before the query runs, so the next stored watermark lies five minutes
                // before this run started.
                var lastProcessed = DateTime.UtcNow.AddMinutes(-5);
                // A non-positive MaximumPerJob means no cap other than int.MaxValue.
                long maxDocuments = ((source.Rendering.MaximumPerJob > 0L) ? source.Rendering.MaximumPerJob : int.MaxValue);
                List<QueueDocument> documentsToQueue = new List<QueueDocument>();
                Func<BCRepository, BCSearchQuery> buildQuery = delegate (BCRepository repos)
                {
                    BCSearchQuery query = repos.NewSearchQuery();
                    // When a tag document type is configured, every other document type is added
                    // as a filter, so tag documents are left out.
                    if (!string.IsNullOrWhiteSpace(_aimsSettings.TagDocumentType))
                    {
                        repos.Environment.DocumentTypes.Where((BCDocumentType d) => !d.Name.Equals(_aimsSettings.TagDocumentType, StringComparison.OrdinalIgnoreCase)).ToList().ForEach(delegate (BCDocumentType d)
                        {
                            query.DocumentTypeFilters.Add(d);
                        });
                    }
                    BCPropertyDef propertyDefWithName = repos.Environment.PropertySets["AMDocumentPropertySet"].GetPropertyDefWithName("_RENDITION_UPDATED");
                    // Zero means no stored watermark, so documents are not filtered by change
                    // time. Otherwise, only documents changed since that tick are considered; with
                    // MissingRenditionsOnly, the query also requires an empty rendition-updated
                    // property, combined with AND.
                    if (source.Rendering.IgnoreModificationBeforeTick > 0)
                    {
                        DateTime onlyIncludeDocumentsChangedSince = new DateTime(source.Rendering.IgnoreModificationBeforeTick);
                        query.OnlyIncludeDocumentsChangedSince = onlyIncludeDocumentsChangedSince;
                        if (source.Rendering.MissingRenditionsOnly)
                        {
                            query.LogicalOR = false;
                            BCPropertyFilter filter = query.NewPropertyFilter();
                            filter.Property = propertyDefWithName;
                            filter.Operator = OperatorKind.Empty;
                            query.PropertyFilters.Add(filter);
                        }
                    }
                    return query;
                };
                using (BCRepository rep = BCMeridian.CreateTransaction(spec?.DataStore, spec?.Server, false))
                {
                    List<string> columns = new List<string>() { "AMFSObjectPropertySet._MODIFIED", "AMDocumentPropertySet._RENDITION_UPDATED", "AMFSObjectPropertySet._SIZE" };
                    BCReadOnlyCollection<BCDocument> rows = rep.ExecuteSimpleQuery(buildQuery(rep), columns, -1, null);
                    // Stops at the end of the rows or once the queue reaches the cap.
                    for (int i = rows.RowCount, j = 0; j < i && documentsToQueue.Count() < maxDocuments; j++)
                    {
                        try
                        {
                            var docId = rows.GetRowAMID(j);
                            using (BCDocument document = (BCDocument)rep.GetFSObject(docId))
                            {
                                Func<object, DateTime?> asDate = delegate (object v)
                                {
                                    // Any value that is not a DateTime becomes DateTime.MinValue.
                                    // A missing rendition date therefore compares as older than
                                    // any real modification date.
                                    return (v is DateTime) ? ((DateTime?)v) : new DateTime?(DateTime.MinValue);
                                };
                                DateTime? modified = asDate(rows.GetRowColumn(j, 0));
                                DateTime? renditionUpdated = asDate(rows.GetRowColumn(j, 1));
                                bool needsRendering = false;
                                bool renditionMissing = false;
                                // Lifted DateTime? comparison. Both values are non-null here
                                // because asDate never returns null.
                                if (modified > renditionUpdated)
                                {
                                    needsRendering = true;
                                }
                                else if (!xodStreamExists(document))
                                {
                                    // Reached when the rendition date is not older than the
                                    // modification but the document has no XOD stream.
                                    needsRendering = true;
                                    renditionMissing = true;
                                }
                                if (needsRendering)
                                {
                                    QueueDocument item = new QueueDocument
                                    {
                                        Id = docId,
                                        Path = (document.Path ?? string.Empty).TrimStart("\\ /".ToCharArray())
                                    };
                                    // Documents lacking an XOD stream are queued with the
                                    // "_ExistingRendition_;" render option; outdated ones are
                                    // queued without options.
                                    if (renditionMissing)
                                    {
                                        item.RenderOptions = "_ExistingRendition_;";
                                    }
                                    documentsToQueue.Add(item);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing row is logged as a warning and the loop continues with the
                            // next row.
                            LogFacade.WriteWarning(ex);
                        }
                    }
                }
                if (documentsToQueue.Count > 0)
                {
                    Collection<QueueItem> collection = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<IPublishingQueueService>().EnqueueItems(PublishingConfiguration.Name, spec, spec, documentsToQueue, System.Environment.UserName, true);
                    LogFacade.WriteInformation($"Added {collection.Count} documents to the rendering queue.");
                    // When the cap was reached, the watermark is not advanced, so the next job
                    // starts from the same point.
                    if (documentsToQueue.Count >= maxDocuments)
                    {
                        return;
                    }
                }
                // Stored as ticks, which the query above turns back into a DateTime on the next
                // run.
                source.Rendering.IgnoreModificationBeforeTick = lastProcessed.Ticks;
                AppConfigManager.SetConfiguration<MeridianDmsSettings>(source);
            }
            catch (Exception ex)
            {
                LogFacade.WriteError("Failed to check for outdated renditions. " + ex.Message);
                // Logged and rethrown, so JobInitializeCore fails as well.
                throw;
            }
            // Local function that asks the document for its XOD stream information and returns
            // only the exists flag.
            bool xodStreamExists(BCDocument doc)
            {
                doc.GetStreamInfo(out var exists, BCDocument.StreamKind.XOD, true);
                return exists;
            }
        }
    }
}
