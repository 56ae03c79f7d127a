/*
 * Publishes work items into an Explorer repository by calling ExplorerServerHelper.PublishService,
 * with the repository name taken from TargetDms. JobInitializeCore runs first: it checks the job
 * against the repository and, for full/authoritative or master-import jobs, copies property
 * definitions, item types and reference types from the Meridian source into the target before
 * registering the import source. WriteEntityCore then handles each work item. In BackFill mode it
 * only refreshes a document rendition; otherwise it branches on the item category and, for
 * documents and object tags, calls WriteRevision to import the revision, native content, rendition
 * and hybrid parts. JobItemCompleteCore stores an update time for each successful item, and
 * JobCompleteCore purges deleted items and finalizes the import. PublishingConfiguration.Behavior
 * is the shared switch that selects most branches in every stage.
 */
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Publisher;
using FenveTor.Publisher.Metadata;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Security.Principal;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using WorkItemStatus = FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity.WorkItemStatus;

namespace FenveTor.EnterpriseService.Dms.Explorer.Publishing
{
    /// <summary>
    /// Tagged with DmsCategory.DmsExplorer through PublishingModuleAttribute; it derives from
    /// PublishTargetAdapterBase and overrides its Core hooks for metadata discovery, entity writing
    /// and job life-cycle steps.
    /// </summary>
    [PublishingModuleAttribute(DmsCategory.DmsExplorer)]
	public sealed class TargetAdapter : PublishTargetAdapterBase, IPublishRepositoryInformation
	{
        /// <summary>
        /// Passes the resource ModuleName to the base adapter as this module's name.
        /// </summary>
        public TargetAdapter()
            : base(FenveTor.EnterpriseService.Dms.Explorer.Properties.DmsExplorerResources.ModuleName)
		{
		}

        /// <summary>
        /// Every PublishService call in this class is scoped by this name. It is re-read from
        /// TargetDms on each access, so TargetDms must be an ExplorerSpecification; otherwise the
        /// cast yields null and reading Name throws.
        /// </summary>
        private string RepositoryName
        {
            get
            {
                return (TargetDms as ExplorerSpecification).Name;
            }
        }

        /// <summary>
        /// Same cast as RepositoryName, but it returns the specification itself, or null when
        /// TargetDms is of another type.
        /// </summary>
        private ExplorerSpecification Repository
        {
            get
            {
                return TargetDms as ExplorerSpecification;
            }
        }

        /// <summary>
        /// True only for a FullOrAuthoritative job whose SyncType is Vault, or for any
        /// ExplorerMasterImport job. WriteRevision reads it to decide whether project-copy
        /// relations keep their ProjectAreaID.
        /// </summary>
        private bool EnableProjectSupport
        {
            get
            {
                if (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative
                        && PublishingConfiguration.IncrementalPublishingSettings.SyncType == FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer.SyncType.Vault)
                {
                    return true;
                }

                if (PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Passes the call straight to the publish service, scoped to the target repository.
        /// </summary>
        public string GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(BusinessObjectCategory category, string globalID)
        {
            return ExplorerServerHelper.PublishService.GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(
                RepositoryName, category, globalID);
        }

        /// <summary>
        /// The same ID list is sent once for each of three categories, in the order Document,
        /// ObjectTag, Project. An ID is therefore marked in whichever of these categories holds it,
        /// and each category costs one service call.
        /// </summary>
        public void MarkItemsAsDeleted(List<string> globalIDs, string sourceName)
        {
            ExplorerServerHelper.PublishService.MarkItemsAsDeletedFromSource(RepositoryName, BusinessObjectCategory.Document, globalIDs, sourceName);
            ExplorerServerHelper.PublishService.MarkItemsAsDeletedFromSource(RepositoryName, BusinessObjectCategory.ObjectTag, globalIDs, sourceName);
            ExplorerServerHelper.PublishService.MarkItemsAsDeletedFromSource(RepositoryName, BusinessObjectCategory.Project, globalIDs, sourceName);
        }

        /// <summary>
        /// Despite the plural parameter name, a single string is passed through unchanged. The
        /// result is null when the service returns no time.
        /// </summary>
        public DateTime? GetDocTagUpdateTime(string globalIDs)
        {
            return ExplorerServerHelper.PublishService.GetDocTagUpdateTime(RepositoryName, globalIDs);
        }

        /// <summary>
        /// Same pass-through as GetDocTagUpdateTime, but for the Project category's update time.
        /// </summary>
        public DateTime? GetProjectUpdateTime(string globalIDs)
        {
            return ExplorerServerHelper.PublishService.GetProjectUpdateTime(RepositoryName, globalIDs);
        }

        /// <summary>
        /// The DataStore of a Meridian source serves as the import source name for every import
        /// call. It matches the name that InitializeMeridianSynchronization registers and that
        /// JobInitializeCore compares against.
        /// </summary>
        private string GetImportSourceName()
        {
            MeridianSpecification sourceDms = SourceDms as MeridianSpecification;
            // Any source that is not a MeridianSpecification produces an empty name.
            if (sourceDms != null)
            {
                return sourceDms.DataStore;
            }
            return string.Empty;
        }

        /// <summary>
        /// Clamps a value into the range that SqlDateTime can hold. For example, default(DateTime)
        /// falls below SqlDateTime.MinValue.Value and is replaced by it, while values inside the
        /// range come back unchanged.
        /// </summary>
        private static DateTime ValidDateTime(DateTime dateTime)
        {
            if (dateTime <= SqlDateTime.MinValue.Value)
            {
                return SqlDateTime.MinValue.Value;
            }
            else if (dateTime >= SqlDateTime.MaxValue.Value)
            {
                return SqlDateTime.MaxValue.Value;
            }
            return dateTime;
        }


        /// <summary>
        /// Turns a stored user name into a registered EnterpriseUser. A null, empty or
        /// whitespace-only name falls back to the account of the current Windows identity, so a
        /// registration request is always made with some name.
        /// </summary>
        private static EnterpriseUser ValidUserNameEx(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            // The user management service is resolved before the name check, so both paths make
            // the same EnsureUserRegistrationFromName call.
            var userMgrService = WcfServiceCatalog.Wcf.Catalog.GetService<IUserManagementService>();
            if (string.IsNullOrWhiteSpace(name))
            {
                name = WindowsIdentity.GetCurrent().Name;
            }
            return userMgrService.EnsureUserRegistrationFromName(name);
        }

        /// <summary>
        /// Lists the target repository's Document property definitions as publisher metadata
        /// definitions. Only the Document category is read here, with the flag argument false,
        /// unlike the true flag used during job initialization.
        /// </summary>
        protected override IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore()
        {
            List<DmsMetaDataDefinition> metaDataDefinitions = new List<DmsMetaDataDefinition>();

            var repositoryName = RepositoryName;
            var propertyDefinitions = ExplorerServerHelper.PublishService.GetPropertyDefinitions(repositoryName, BusinessObjectCategory.Document, false);

            foreach (PropertyDefinition item in propertyDefinitions)
            {
                // Property-set name and display name come from the definition's PropertySet. A
                // definition is read-only exactly when its PropertyType is System.
                metaDataDefinitions.Add(new DmsMetaDataDefinition(
                    item.Name,
                    item.DisplayName,
                    item.PropertySet.Name,
                    item.PropertySet.DisplayName)
                {                    
                    DataType = item.DataType,
                    PropertyType = item.PropertyType,
                    Length = item.Length,
                    ReadOnly = item.PropertyType == PropertyType.System
                });
            }

            return metaDataDefinitions;
        }

        /// <summary>
        /// Copies an entity's metadata into name/value Property objects in the order given, keeping
        /// duplicates. A null entity or null MetaData produces an empty collection rather than an
        /// exception.
        /// </summary>
        private static Collection<Property> GetPropertiesCollection(DmsEntity sourceDoc)
        {
            Collection<Property> props = new Collection<Property>();
            if (sourceDoc != null && sourceDoc.MetaData != null)
            {
                foreach (var data in sourceDoc.MetaData)
                {
                    props.Add(new Property() { Name = data.Name, Value = data.Value });
                }
            }

            return props;
        }

        /// <summary>
        /// Writes one work item to the target. In BackFill mode only a document's rendition is
        /// refreshed; otherwise the item's category selects an import path, and any unknown
        /// category raises NotSupportedException.
        /// </summary>
        protected override void WriteEntityCore(Publisher.PublishWorkItem workItem)
        {
            // BackFill accepts documents only. Any other category stops the item with its category
            // name as the message.
            if (PublishingConfiguration.Behavior == PublishBehavior.BackFill)
            {
                if (workItem.ExtendedData.Category != BusinessObjectCategory.Document)
                {
                    throw new NotSupportedException(workItem.ExtendedData.Category.ToString());
                }

                // The rendition source is chosen by file existence. Render-engine output wins,
                // with the file's own UTC last-write time as its timestamp. Otherwise the source
                // rendition is used with the RenditionUpdated value. If neither file exists, rend
                // stays null and nothing is imported.
                DmsContentInfo rend = null;
                DateTime? lwt = new DateTime?();

                if (File.Exists(workItem.Content.RenderEngineOutput.FullPath))
                {
                    rend = workItem.Content.RenderEngineOutput;
                    if (rend != null)
                    {
                        lwt = new FileInfo(rend.FullPath).LastWriteTimeUtc;
                    }
                }
                else if (File.Exists(workItem.Content.SourceRendition.FullPath))
                {
                    rend = workItem.Content.SourceRendition;
                    if (rend != null)
                    {
                        lwt = workItem.ExtendedData.RenditionUpdated;
                    }
                }

                if (rend != null)
                {
                    // Full-text is always taken from the source rendition, even when the
                    // render-engine output was picked. An empty string is sent as null.
                    char[] text = string.IsNullOrEmpty(workItem.Content.SourceRendition.FtiText) ? null : workItem.Content.SourceRendition.FtiText.ToCharArray();


                    // If the chosen rendition has no thumbnail of its own, the native content's
                    // thumbnail is sent instead.
                    var thumbnailFile = rend.ThumbnailFilePath;
                    if (string.IsNullOrEmpty(thumbnailFile))
                    {
                        thumbnailFile = workItem.Content.NativeContent.ThumbnailFilePath;
                    }
                    var pdfTronXodFile = workItem.Content.PDFTronXOD.FullPath;
                    // BackFill addresses the revision by the source's ID and RevisionID rather
                    // than by IDs returned from an import, and always sends the file as a Local
                    // location.
                    ExplorerServerHelper.PublishService.ImportDocumentRevisionRendition(RepositoryName,
                        workItem.Source.ID,
                        workItem.Source.RevisionID,
                        ContentLocationType.Local,
                        rend.FullPath,
                        rend.FileName,
                        rend.RedlineFilePath,
                        lwt,
                        thumbnailFile,
                        rend.HotspotFilePath,
                        text,
                        pdfTronXodFile);
                }
            }
            else
            {
                DmsEntity targetDms = workItem.Target;
                string importSourceName = GetImportSourceName();
                string repositoryName = RepositoryName;
                // Items may be auto-deleted only in FullOrAuthoritative jobs whose delete option
                // is DeleteOnTarget; every other behavior passes false.
                bool autoDelete = false;
                if (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative)
                {
                    autoDelete = (workItem.WorkItemOptions.DeleteOption == DeletedItemPublishOption.DeleteOnTarget);
                }
                // These workflow and retention values are gathered once and shared by the
                // document, object-tag and project branches. Null person and manager lists become
                // empty lists, so the import calls never receive null for them.
                string stateText = workItem.ExtendedData.MeridianDocumentWorkflowStatusText;
                List<string> toDoPersons = new List<string>();
                if (workItem.ExtendedData.MeridianDocumentWorkflowStatusPersons != null)
                {
                    toDoPersons.AddRange(workItem.ExtendedData.MeridianDocumentWorkflowStatusPersons);
                }

                List<string> managers = new List<string>();
                if (workItem.ExtendedData.MeridianDocumentWorkflowManagers != null)
                {
                    managers.AddRange(workItem.ExtendedData.MeridianDocumentWorkflowManagers);
                }

                string toDoAction = workItem.ExtendedData.MeridianDocumentWorkflowStatusAction;
                string workflowState = workItem.ExtendedData.MeridianDocumentWorkflowState;
                string lockedInProjectID = workItem.ExtendedData.MeridianDocumentWorkflowStatusInProject;
                string workflowLog = workItem.ExtendedData.MeridianWorkflowLog;
                bool hasRevisionUnderChange = workItem.ExtendedData.HasRevisionUnderChange;

                DateTime? retExpirationDate = workItem.ExtendedData.RetentionExpirationDate;
                bool? retRemoveLocalCopy = workItem.ExtendedData.RetentionRemoveLocalCopy;
                DateTime? retRestrictedAccess = workItem.ExtendedData.RetentionRestrictedAccessDate;
                DateTime? retModified = workItem.ExtendedData.RetentionModified;
                string retModifiedBy = workItem.ExtendedData.RetentionModifiedBy;

                if (workItem.ExtendedData.Category == BusinessObjectCategory.Document)
                {
                    // The document path runs in a fixed order. The global ID is reconciled first,
                    // then the target folder is created or found, and then the item is imported.
                    // The item ID returned by the import is what WriteRevision attaches the
                    // revision to.
                    var globalID = GALDALIA.Tracer.TraceFunction("UpdateGlobalID", () => UpdateGlobalID(workItem, repositoryName));

                    var projectGlobalID = workItem.ExtendedData.WorkItemProjectID;
                    var folder = GALDALIA.Tracer.TraceFunction("CreateFolder", () => CreateFolder(repositoryName, workItem));
                    // The document number falls back to the target name without its extension when
                    // the number is blank. For example, a target named "P-100.dwg" with no
                    // DocumentNumber is imported as "P-100".
                    var itemID = GALDALIA.Tracer.TraceFunction("ImportDocument", () =>
                    ExplorerServerHelper.PublishService.ImportDocument(repositoryName,
                        importSourceName,
                        globalID,
                        folder,
                        autoDelete,
                        stateText,
                        toDoPersons,
                        toDoAction,
                        workflowState,
                        lockedInProjectID,
                        workflowLog,
                        retExpirationDate,
                        retRemoveLocalCopy,
                        retRestrictedAccess,
                        retModified,
                        retModifiedBy,
                        workItem.ExtendedData.RenditionPageLayout,
                        workItem.ExtendedData.RenditionPageSize,
                        workItem.ExtendedData.RenditionPageOrientation,
                        workItem.ExtendedData.RenditionRenderColor,
                        workItem.ExtendedData.RenditionPenSettingsFile,
                        workItem.ExtendedData.HasRevisionUnderChange,
                        (string.IsNullOrWhiteSpace(workItem.ExtendedData.DocumentNumber)) ?
                            Path.GetFileNameWithoutExtension(workItem.Target.Name) : workItem.ExtendedData.DocumentNumber));

                    // Content references are rejected for ExplorerMasterImport jobs; the item
                    // fails with a resource message.
                    if (workItem.WorkItemOptions.UseContentReference && PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
                    {
                        throw new Exception(DmsExplorerResources.ERR_USECONTREF_NOTSUPPORTED);
                    }

                    // Since this work item is a Document, WriteRevision takes its document branch
                    // and imports the revision together with its content, rendition and hybrid
                    // parts.
                    GALDALIA.Tracer.TraceAction("WriteRevision", () => WriteRevision(repositoryName, workItem, itemID, importSourceName));

                    // When the publish options ask for it, ownership of the document is released
                    // for this import source after the top revision is written.
                    if (PublishOptionsHelper.GetPublishOption(workItem.PublishOptions, PublishOption.ReleaseOwnershipOnTopRevision))
                    {
                        ExplorerServerHelper.PublishService.ReleaseOwnershipForDocument(repositoryName, globalID, importSourceName);
                    }

                    // The document's current owner is read back from the target and stored on the
                    // work item options, after every other step for the document.
                    workItem.WorkItemOptions.MocOwnership = GALDALIA.Tracer.TraceFunction("GetOwnerForDocument", () => ExplorerServerHelper.PublishService.GetOwnerForDocument(repositoryName, globalID));
                }
                else
                    if (workItem.ExtendedData.Category == BusinessObjectCategory.ObjectTag)
                    {
                        // The object-tag path reconciles the global ID like documents do, but here
                        // the call is not wrapped in a trace.
                        var globalID = UpdateGlobalID(workItem, repositoryName);

                        var projectGlobalID = workItem.ExtendedData.WorkItemProjectID;
                        var folderPath = workItem.ExtendedData.FolderPath;
                        // Tags go into an existing area resolved from the folder path and project
                        // ID rather than a created folder. A missing area fails the item, with the
                        // project ID appended to the message.
                        var targetArea = ExplorerServerHelper.PublishService.GetAreaFromPath(repositoryName, folderPath, projectGlobalID);

                        if (targetArea == null)
                        {
                            throw new Exception(DmsExplorerResources.ERR_AREANOTFOUND + ": " + projectGlobalID);
                        }

                        // The tag number falls back to the target name without its extension when
                        // ObjectTagNumber is blank, just as the document number does.
                        var itemID = GALDALIA.Tracer.TraceFunction("ImportObjectTag", () =>
                        ExplorerServerHelper.PublishService.ImportObjectTag(repositoryName,
                            importSourceName,
                            globalID,
                            targetArea,
                            autoDelete,
                            stateText,
                            toDoPersons,
                            toDoAction,
                            lockedInProjectID,
                            workflowLog,
                            retExpirationDate,
                            retRemoveLocalCopy,
                            retRestrictedAccess,
                            retModified,
                            retModifiedBy,
                            hasRevisionUnderChange,
                            (string.IsNullOrWhiteSpace(workItem.ExtendedData.ObjectTagNumber)) ?
                                Path.GetFileNameWithoutExtension(workItem.Target.Name) : workItem.ExtendedData.ObjectTagNumber));

                        // WriteRevision sees the ObjectTag category and therefore takes its else
                        // branch, which imports a tag revision without content files.
                        GALDALIA.Tracer.TraceAction("WriteTagRevision", () => WriteRevision(repositoryName, workItem, itemID, importSourceName));
                    }
                    else
                        if (workItem.ExtendedData.Category == BusinessObjectCategory.Project)
                        {
                            // Projects are imported in a single call with no separate revision.
                            // Their properties come directly from the target's metadata, and their
                            // parent is given by WorkItemProjectParentID.
                            var parentProjectGlobalID = workItem.ExtendedData.WorkItemProjectParentID;
                            var props = new Collection<Property>();
                            foreach (DmsMetaData mData in targetDms.MetaData)
                                props.Add(new Property() { Name = mData.Name, Value = mData.Value });
                            DateTime creationDate = workItem.ExtendedData.EffectivityStart;
                            string typeName = workItem.ExtendedData.ItemTypeName;
                            string typeDisplayName = workItem.ExtendedData.ItemTypeDisplayName;
                            // The creator name is resolved to an EnterpriseUser, falling back to
                            // the current Windows account when the name is blank.
                            EnterpriseUser creationUser = ValidUserNameEx(workItem.ExtendedData.CreatedByUserName);
                            var projectName = workItem.ExtendedData.DisplayName;
                            var folderPath = workItem.ExtendedData.FolderPath;

                            // The project is keyed by its AMObjectID; UpdateGlobalID is not called
                            // on this path.
                            GALDALIA.Tracer.TraceAction("ImportProject", () =>
                            ExplorerServerHelper.PublishService.ImportProject(repositoryName,
                                importSourceName,
                                folderPath,
                                workItem.ExtendedData.AMObjectID,
                                projectName,
                                typeName,
                                parentProjectGlobalID,
                                creationDate,
                                creationUser,
                                managers,
                                toDoAction,
                                stateText,
                                workflowLog,
                                workItem.ExtendedData.ProjectNumber,
                                props,
                                autoDelete));
                        }
                        else
                            if (workItem.ExtendedData.Category == BusinessObjectCategory.AdministrativeFolder)
                            {
                                // Administrative folders are only created or located; the returned
                                // Folder is not used further.
                                GALDALIA.Tracer.TraceFunction("CreateFolder", () => CreateFolder(repositoryName, workItem));
                            }
                            else
                                throw new NotSupportedException(workItem.ExtendedData.Category.ToString());
            }
        }

        /// <summary>
        /// Returns the work item's GlobalID unchanged. Along the way it may ask the target to
        /// re-key an item from its AMObjectID to that GlobalID. The comparison ignores case, so
        /// "abc" and "ABC" trigger no update. Other behaviors make no service call.
        /// </summary>
        private string UpdateGlobalID(PublishWorkItem workItem, string repositoryName)
        {
            string globalID = workItem.ExtendedData.GlobalID;

            // In master import the update is attempted for any GlobalID that differs from the
            // AMObjectID.
            if (PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
            {
                string amObjectid = workItem.ExtendedData.AMObjectID;
                if (!amObjectid.Equals(globalID, StringComparison.OrdinalIgnoreCase))
                {
                    ExplorerServerHelper.PublishService.UpdateGlobalID(repositoryName, workItem.ExtendedData.Category, amObjectid, globalID);
                }
            }
            else if (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative)
            {
                string amObjectid = workItem.ExtendedData.AMObjectID;
                if (!string.IsNullOrEmpty(globalID) && !amObjectid.Equals(globalID, StringComparison.OrdinalIgnoreCase))
                {
                    ExplorerServerHelper.PublishService.UpdateGlobalID(repositoryName, workItem.ExtendedData.Category, amObjectid, globalID);
                }
            }

            return globalID;
        }

        /// <summary>
        /// Tells the revision import whether earlier revisions should be removed. Master import
        /// never removes them. Other behaviors remove them only when nobody has the item under
        /// revision and the job is not publishing outdated revisions.
        /// </summary>
        private bool RemovePreviousRevisions(PublishWorkItem workItem)
        {
            if (PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
            {
                return false;
            }

            return
                    !workItem.ExtendedData.IsUnderRevisionByAnyone
                &&  !workItem.WorkItemOptions.PublishOutDatedRevisions;
        }

        /// <summary>
        /// Builds the folder path for the item and asks the target to create it under the work
        /// item's project. A Meridian source supplies its folder list as it stands. Any other
        /// source splits the directory part of the target's VaultPath on backslashes.
        /// </summary>
        private Folder CreateFolder(string repositoryName, PublishWorkItem workItem)
        {
            var projectGlobalID = workItem.ExtendedData.WorkItemProjectID;
            var targetDms = workItem.Target;
            List<FolderWithID> folderPath = null;
            if (PublishingConfiguration.SourceDmsCategory == DmsCategory.Meridian)
            {
                folderPath = workItem.ExtendedData.FolderPath;
            }
            else
            {
                folderPath = new List<FolderWithID>();
                // For example, a VaultPath of "\A\B\doc.pdf" has the directory "\A\B", which
                // yields the folders A and B with empty segments dropped. A path with no directory
                // part yields an empty list.
                var dirPath = Path.GetDirectoryName(targetDms.VaultPath);
                if (!string.IsNullOrEmpty(dirPath))
                {
                    string[] segments = dirPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var s in segments)
                    {
                        folderPath.Add(new FolderWithID() { FolderName = s });
                    }
                }
            }

            return GALDALIA.Tracer.TraceFunction("CreateFolder", () => ExplorerServerHelper.PublishService.CreateFolder(repositoryName, GetImportSourceName(), projectGlobalID, folderPath));
        }

        /// <summary>
        /// Imports one revision of an item already created under iceID. For documents it then
        /// imports the native content, or removes it when native content is excluded, followed by
        /// the rendition and the hybrid parts. Tags get only the revision record.
        /// </summary>
        private void WriteRevision(string repositoryName, PublishWorkItem workItem, string iceID, string importSourceName)
        {
            string revisionGlobalID = workItem.ExtendedData.GlobalRevisionID;

            // In master import where this system is master, the target may already hold this
            // revision under another global revision ID. In that case the existing ID is kept so
            // that the import does not add a duplicate revision.
            if (PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport && workItem.WorkItemOptions.MocIsMaster)
            {
                var fields = new List<string> { SystemProperty.GlobalRevisionID.ToString(), SystemProperty.LastChanged.ToString(), SystemProperty.EditionNumber.ToString() };
                var alreadyInserted = ExplorerServerHelper.PublishService.GetDocumentForExportByItemID(repositoryName, iceID, fields);
                if (alreadyInserted != null)
                {
                    var alreadyInsertedGRID = alreadyInserted.GetPropertyValueString(SystemProperty.GlobalRevisionID);
                    // Matching is attempted only when the stored ID is missing or differs from the
                    // incoming one.
                    if (alreadyInsertedGRID == null || !alreadyInsertedGRID.Equals(revisionGlobalID))
                    {
                        var modifiedWhenExported = workItem.ExtendedData.Modified;
                        // Appending string.Empty turns a null revision number into "", so the
                        // case-insensitive Equals below is safe to call.
                        var currentRevisionString = workItem.ExtendedData.RevisionNumber + string.Empty;
                        var alreadyInsertedModified = alreadyInserted.GetPropertyValueDateTime(SystemProperty.LastChanged);
                        var alreadyInsertedRevisionString = alreadyInserted.GetPropertyValueString(SystemProperty.EditionNumber) + string.Empty;
                        // The timestamps count as equal within one second, which is 10,000,000
                        // ticks. For example, times 0.4 s apart differ by 4,000,000 ticks and
                        // match, while 1.2 s apart (12,000,000 ticks) do not.
                        var msDiff = Math.Abs(modifiedWhenExported.Subtract(alreadyInsertedModified).Ticks);
                        var msOneSecondTicks = new TimeSpan(0, 0, 1).Ticks; //one second of tolerance
                        if (currentRevisionString.Equals(alreadyInsertedRevisionString, StringComparison.OrdinalIgnoreCase)
                            && (msDiff < msOneSecondTicks))
                        {
                            revisionGlobalID = alreadyInsertedGRID;
                        }
                    }
                }
            }

            Collection<Property> props = GetPropertiesCollection(workItem.Target);

            string itemTypeName = workItem.ExtendedData.ItemTypeName;
            string itemTypeDisplayName = workItem.ExtendedData.ItemTypeDisplayName;
            DocumentWorkflowState state = workItem.ExtendedData.MeridianDocumentWorkflowStatus;
            // Both dates are clamped into the SqlDateTime range, and the users are resolved with
            // the same current-account fallback used for projects.
            DateTime creationDate = ValidDateTime(workItem.ExtendedData.EffectivityStart);
            DateTime modifiedDate = ValidDateTime(workItem.ExtendedData.Modified);
            string revision = workItem.ExtendedData.RevisionNumber;
            EnterpriseUser creationUser = ValidUserNameEx(workItem.ExtendedData.CreatedByUserName);
            EnterpriseUser modifiedUser = ValidUserNameEx(workItem.ExtendedData.ModifiedByUserName);

            // Project-copy information for the item is written before the revision itself is
            // imported.
            Utils.WriteProjectCopyInformation(repositoryName, iceID, workItem, ExplorerServerHelper.PublishService);

            List<ExternalReference> refs = new List<ExternalReference>();
            List<string> objTags = new List<string>();

            // Entity references become ExternalReference entries, with the Destination direction
            // kept and every other direction mapped to Source. Tag-document relations contribute
            // only the related global ID. Other relation kinds are skipped here, and project
            // copies are handled after the revision import.
            foreach (var rel in workItem.ExtendedData.Relations)
            {
                if (rel is DmsEntityReference)
                {
                    var r = rel as DmsEntityReference;
                    if (r != null)
                    {
                        refs.Add(new ExternalReference { Name = r.Name, GlobalID = r.RelatedGlobalID, ReferenceTypeName = r.TypeName, Direction = r.Direction == DmsEntityReferenceDirection.Destination ? ReferenceDirection.Destination : ReferenceDirection.Source });
                    }
                }
                else if (rel is DmsTagDocRelation)
                {
                    objTags.Add(rel.RelatedGlobalID);
                }
            }

            var distinctTags = refs.Select(p => p.ReferenceTypeName).Distinct().ToList();

            if (workItem.ExtendedData.Category == BusinessObjectCategory.Document)
            {
                // Full/authoritative and master-import jobs may rename the stored file name. The
                // two alternatives below together reduce to "UseRenditionFileExt is off", whatever
                // ExcludeNative is set to.
                string docFileName = workItem.Target.Name;
                if (
                        (PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
                     || (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative)
                   )
                {
                    if (
                            (!workItem.WorkItemOptions.ExcludeNative && !PublishingConfiguration.IncrementalPublishingSettings.UseRenditionFileExt)
                         || (workItem.WorkItemOptions.ExcludeNative && !PublishingConfiguration.IncrementalPublishingSettings.UseRenditionFileExt)
                       )
                    {
                        // The target name keeps its stem but takes the source file's extension.
                        // For example, target "A.pdf" with source "A.dwg" becomes "A.dwg".
                        docFileName = Path.ChangeExtension(docFileName, Path.GetExtension(workItem.Source.Name));
                    }
                }

                var removePreviousRevision = RemovePreviousRevisions(workItem);
                // The returned revision ID is the key for every content, rendition, hybrid-part
                // and project-copy call that follows.
                var importedRevisionID = ExplorerServerHelper.PublishService.ImportDocumentRevision(repositoryName,
                    iceID,
                    revisionGlobalID,
                    itemTypeName,
                    creationDate,
                    creationUser,
                    modifiedDate,
                    modifiedUser,
                    state,
                    docFileName,
                    revision,
                    props,
                    refs,
                    objTags,
                    removePreviousRevision);

                // Each project-copy relation starts one project copy from the imported revision.
                // The flag passed is the negation of IsReleased. Without project support the area
                // ID is sent as an empty string.
                foreach (var relation in workItem.ExtendedData.Relations.OfType<DmsEntityProjectCopyRelation>().Where(p => p is DmsEntityProjectCopyRelation).Select(p => p as DmsEntityProjectCopyRelation).ToList())
                {
                    var projectAreaID = this.EnableProjectSupport ? relation.ProjectAreaID : string.Empty;
                    ExplorerServerHelper.PublishService.ImportStartProjectCopy(repositoryName, workItem.ExtendedData.Category, importSourceName, projectAreaID, iceID, importedRevisionID, relation.RelatedGlobalID, !relation.IsReleased);
                }

                if (!workItem.WorkItemOptions.ExcludeNative)
                {
                    // Native content is sent as a Hybrid location with its relative stream path
                    // when one exists. Otherwise it is sent as a Local location with its full
                    // path.
                    ContentLocationType natContLocType = string.IsNullOrEmpty(workItem.Content.NativeContent.RelativeStreamPath) ? ContentLocationType.Local : ContentLocationType.Hybrid;
                    string natContFile = (natContLocType == ContentLocationType.Local) ? workItem.Content.NativeContent.FullPath : workItem.Content.NativeContent.RelativeStreamPath;
                    string natContFileExt = Path.GetExtension(workItem.Content.NativeContent.FileName);
                    string redlineFile = workItem.Content.NativeContent.RedlineFilePath;
                    string thumbnailFile = workItem.Content.NativeContent.ThumbnailFilePath;
                    string hotspotFile = workItem.Content.NativeContent.HotspotFilePath;
                    char[] text = string.IsNullOrEmpty(workItem.Content.NativeContent.FtiText) ? null : workItem.Content.NativeContent.FtiText.ToCharArray();
                    ExplorerServerHelper.PublishService.ImportDocumentRevisionContent(repositoryName, iceID, importedRevisionID, natContLocType, natContFile, natContFileExt, redlineFile, thumbnailFile, hotspotFile, text);
                }
                else
                {
                    // When native content is excluded, any native content already stored for this
                    // revision is deleted.
                    ExplorerServerHelper.PublishService.DeleteAllNativeContent(repositoryName, iceID, importedRevisionID);
                }

                //update Rendition and Thumbmail and HotSpots.
                DmsContentInfo rend = null;
                // Choosing the rendition follows the BackFill logic, with one addition: stream
                // locations. Render-engine output is always Local. A source rendition is Local
                // only when it has no relative stream path, and then its file must exist. With a
                // stream path it is Hybrid and needs no local file.
                ContentLocationType contLocType = ContentLocationType.Hybrid;
                DateTime? lwt = new DateTime?();

                if (File.Exists(workItem.Content.RenderEngineOutput.FullPath))
                {
                    rend = workItem.Content.RenderEngineOutput;
                    if (rend != null)
                    {
                        lwt = new FileInfo(rend.FullPath).LastWriteTimeUtc;
                    }

                    contLocType = ContentLocationType.Local;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(workItem.Content.SourceRendition.RelativeStreamPath))
                    {
                        contLocType = ContentLocationType.Local;
                    }

                    if (
                            (contLocType == ContentLocationType.Local && File.Exists(workItem.Content.SourceRendition.FullPath))
                         || (contLocType == ContentLocationType.Hybrid && (!string.IsNullOrWhiteSpace(workItem.Content.SourceRendition.RelativeStreamPath)))
                       )
                    {
                        rend = workItem.Content.SourceRendition;
                        if (rend != null)
                        {
                            lwt = workItem.ExtendedData.RenditionUpdated;
                        }
                    }
                }

                // A rendition is imported only when one was chosen; if no candidate qualified,
                // this step is skipped.
                if (rend != null)
                {
                    char[] text = string.IsNullOrEmpty(workItem.Content.SourceRendition.FtiText) ? null : workItem.Content.SourceRendition.FtiText.ToCharArray();
                    var thumbnailFile = rend.ThumbnailFilePath;
                    if (string.IsNullOrEmpty(thumbnailFile))
                    {
                        thumbnailFile = workItem.Content.NativeContent.ThumbnailFilePath;
                    }
                    var pdfTronXodFile = workItem.Content.PDFTronXOD.FullPath;
                    ExplorerServerHelper.PublishService.ImportDocumentRevisionRendition(repositoryName,
                        iceID,
                        importedRevisionID,
                        contLocType,
                        (contLocType == ContentLocationType.Local) ? rend.FullPath : rend.RelativeStreamPath,
                        rend.FileName,
                        rend.RedlineFilePath,
                        lwt,
                        thumbnailFile,
                        rend.HotspotFilePath,
                        text,
                        pdfTronXodFile);
                }

                //import hybrids 
                {
                    // Hybrid parts are sent as stream paths unless every part lacks one. In that
                    // case the full paths are sent as Local. All() is true on an empty list, so
                    // with no parts the service still receives two empty lists marked Local.
                    var hybridContLocType = ContentLocationType.Hybrid;
                    var hybridFullPath = workItem.Content.HybridParts.Select(p => p.RelativeStreamPath).ToList();

                    //if there are no relative stream locations make on-prem reference.
                    if (hybridFullPath.All(string.IsNullOrWhiteSpace))
                    {
                        hybridFullPath = workItem.Content.HybridParts.Select(p => p.FullPath).ToList();
                        hybridContLocType = ContentLocationType.Local;
                    }

                    var hybridFileNames = workItem.Content.HybridParts.Select(p => p.FileName).ToList();
                    ExplorerServerHelper.PublishService.ImportDocumentRevisionHybridParts(repositoryName, iceID, importedRevisionID, hybridContLocType, hybridFullPath, hybridFileNames);
                }
            }
            else
            {
                // Object tags get only a revision record; the target name is passed without any
                // extension change.
                var removePreviousRevision = RemovePreviousRevisions(workItem);
                ExplorerServerHelper.PublishService.ImportObjectTagRevision(repositoryName,
                    iceID,
                    revisionGlobalID,
                    itemTypeName,
                    creationDate,
                    creationUser,
                    modifiedDate,
                    modifiedUser,
                    state,
                    workItem.Target.Name,
                    revision,
                    props,
                    refs,
                    objTags,
                    removePreviousRevision);
            }
        }

		/// <summary>
		/// Runs once before any work item is written. A false result or an exception fails job
		/// initialization.
		/// </summary>
		protected override bool JobInitializeCore()
		{
            // A full/authoritative job may not target a repository listed as a master repository;
            // name comparison ignores case.
            if (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative)
            {
                var serverAdministrationService = ExplorerServerHelper.ServerAdministrationService;
                var masterRepos = serverAdministrationService.GetMasterRepositories();
                var exists = masterRepos.Exists(p => p.Name.Equals(Repository.Name, StringComparison.OrdinalIgnoreCase));
                if (exists)
                {
                    throw new Exception(
                            string.Format("'{1}' {0} '{2}'",
                            DmsExplorerResources.ERR_INVALIDJOBFORMASTERREPOS,
                            this.JobConfiguration.JobName,
                            this.Repository.Name));
                }

                // With the DataLibrary sync type, the repository's import sources must all carry
                // this job's Meridian DataStore name. The job is rejected if the list is null, the
                // source is not Meridian, or any registered source has a different name.
                if (PublishingConfiguration.IncrementalPublishingSettings.SyncType == FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer.SyncType.DataLibrary)
                {
                    var existingImportSources = ExplorerServerHelper.ExplorerService.GetImportSources(this.Repository.Name);
                    var thisSrc = this.JobConfiguration.SourceDms as MeridianSpecification;

                    if (existingImportSources == null
                        || thisSrc == null
                        || existingImportSources.Exists(s => !s.Name.Equals(thisSrc.DataStore, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new Exception(
                            string.Format("'{1}' {0}",
                                DmsExplorerResources.ERR_DATALIBRARY_ONESOURCE, 
                                this.Repository.Name));
                    }
                }
            }

            // Metadata synchronization runs before the cache reset, so the reset comes after any
            // new properties or types have been created.
            bool pendingIndexing = InitializeMeridianSynchronization();

            try
            {
                // The publisher cache reset goes to the primary service instance. A failure here
                // is only logged at debug level and does not stop the job.
                using (ServiceClientWrapper<IDaldeVikConfiguration> explorerSvc = WcfServiceCatalog.Wcf.Catalog.GetServiceClientInPrimaryES<IDaldeVikConfiguration>())
                {
                    explorerSvc.Client.ResetCache(ResetCacheRequestDirection.Publisher);
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.Debug);
            }

            //returning false will cause a failure in the Initialize job item procedure
            if (pendingIndexing)
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Copies the source's schema into the target for full/authoritative and master-import
		/// jobs; other behaviors return false at once. It returns true when any property or type
		/// was created, which JobInitializeCore treats as pending indexing. Any failure is logged
		/// and rethrown.
		/// </summary>
		private bool InitializeMeridianSynchronization()
		{
			if (!(this.PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative ||
				this.PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport))
				return false;

			bool bPendingIndexing = false;

			try
			{
                var meridianServ = WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianConfiguration>();
				var meridianSource = null as MeridianSpecification;
                var meridianSource2 = null as MeridianSpecification;
				{
					// The source is looked up on its server by DataStore, ignoring case. Its
					// StreamRoot is then replaced by the registered system's StreamRoot when that
					// is non-empty.
					var sourceSpec = this.SourceDms as MeridianSpecification;
					if (sourceSpec != null)
					{
						meridianSource = meridianServ.GetVaultCollection(sourceSpec.Server).FirstOrDefault(p => p.DataStore.Equals(sourceSpec.DataStore, StringComparison.OrdinalIgnoreCase));
                        meridianSource2 = meridianServ.LoadRegisteredSystem(sourceSpec.Name, DmsCategory.Meridian) as MeridianSpecification;
                        if (meridianSource != null && meridianSource2 != null && !string.IsNullOrEmpty(meridianSource2.StreamRoot))
                        {
                            meridianSource.StreamRoot = meridianSource2.StreamRoot;
                        }
					}
				}
				// This also throws when SourceDms is not a MeridianSpecification, since no lookup
				// is made in that case.
				if (meridianSource == null)
				{
					throw new Exception(DmsExplorerResources.ERR_SOURCENOTFOUND);
				}

				// Property definitions, item types and reference types are read from the source
				// for documents, object tags and areas.
				var dfList = meridianServ.GetDocumentPropertyDefinitions(meridianSource);
				var tdfList = meridianServ.GetObjectTagPropertyDefinitions(meridianSource);
				var adfList = meridianServ.GetAreaPropertyDefinitions(meridianSource);
				var dfdList = meridianServ.GetDocumentTypes(meridianSource);
				var tdfdList = meridianServ.GetObjectTagTypes(meridianSource);
				var adfdList = meridianServ.GetAreaTypes(meridianSource);
				var refList = meridianServ.GetDocumentReferenceTypes(meridianSource);
				var tRefList = meridianServ.GetObjectTagReferenceTypes(meridianSource);

				var repositoryName = RepositoryName;
				var mappings = JobConfiguration.MetaDataMappings.ToList();
				bool typeDisplayNameUpdate = false;
				bool namesUpdate = false;
				bool autoCreateProperties = false;
				// Type display names are always updated; the two other switches come from the
				// incremental settings.
				typeDisplayNameUpdate = true;
				namesUpdate = this.PublishingConfiguration.IncrementalPublishingSettings.UpdatePropertyDisplayNames;
				autoCreateProperties = this.PublishingConfiguration.IncrementalPublishingSettings.CreateMissingPropertiesInTarget;
				var docPropList = ExplorerServerHelper.PublishService.GetPropertyDefinitions(repositoryName, BusinessObjectCategory.Document, true);
				var tagPropList = ExplorerServerHelper.PublishService.GetPropertyDefinitions(repositoryName, BusinessObjectCategory.ObjectTag, true);
				var areaPropList = ExplorerServerHelper.PublishService.GetPropertyDefinitions(repositoryName, BusinessObjectCategory.Project, true);
				// Every source name below is run through these job mappings. An empty mapped name
				// means the item is not carried over to the target.
				MetaDataMapper mapper = new MetaDataMapper(mappings);

				List<string> keys = new List<string>();
				List<string> dispNames = new List<string>();

				// For each mapped document property, a missing target property is created only
				// when auto-creation is on and the source property is writable. An existing
				// property whose display name differs is queued for a rename when name updates are
				// on.
				foreach (DmsMetaDataDefinition dfd in dfList)
				{
					string mappedItem = mapper.ExecuteMapTypeName(dfd.Name, MetadataCategory.Property, true, true, true);
					if (!string.IsNullOrEmpty(mappedItem))
					{
						PropertyDefinition mappedPd = docPropList.FirstOrDefault(p => p.Name.Equals(mappedItem, StringComparison.OrdinalIgnoreCase));

						if (mappedPd == null)
						{
							if (autoCreateProperties && !dfd.ReadOnly)
							{
								// New properties are User properties outside the full-text index.
								// String properties get length 255 and all others get 0, and the
								// source's property set name and display name are kept.
								PropertyDefinition propDef = new PropertyDefinition
								{
									DataType = dfd.DataType,
									DisplayName = dfd.DisplayName,
									IncludeInFullTextIndex = false,
									Length = ((dfd.DataType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.String) ? 255 : 0),
									Name = mappedItem,
									PropertySet = new FenveTor.Explorer.Common.BusinessObjects.PropertySet
									{
										Name = dfd.PropertySetName,
										DisplayName = dfd.PropertySetDisplayName,
									},
									PropertyType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.User,
								};
								ExplorerServerHelper.PublishService.CreateCustomDocumentProperty(repositoryName, propDef);
								bPendingIndexing = true;
							}
						}
						else if (namesUpdate && dfd.DisplayName != mappedPd.DisplayName)
						{
							keys.Add(mappedPd.Name);
							dispNames.Add(dfd.DisplayName);
						}
					}
				}
				// Queued renames are sent in one call, as parallel lists of keys and display
				// names.
				if (dispNames.Count > 0 && keys.Count == dispNames.Count)
				{
					ExplorerServerHelper.PublishService.UpdatePropertyDefinitions(repositoryName, BusinessObjectCategory.Document, keys, dispNames);
				}

				{
					var keys2 = new List<string>();
					{
						var dispNames2 = new List<string>();

						foreach (DmsMetaDataDefinition tfd in tdfList)
						{
							// Object-tag properties follow the same create-or-rename rules as
							// document properties, using the tag mapping category.
							string mappedItem = mapper.ExecuteMapTypeName(tfd.Name, MetadataCategory.ObjectTagProperty, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								PropertyDefinition mappedPd = tagPropList.FirstOrDefault(p => p.Name.Equals(mappedItem, StringComparison.OrdinalIgnoreCase));
								if (mappedPd == null)
								{
									if (autoCreateProperties && !tfd.ReadOnly)
									{
										PropertyDefinition propDef = new PropertyDefinition
										{
											DataType = tfd.DataType,
											DisplayName = tfd.DisplayName,
											IncludeInFullTextIndex = false,
											Length = ((tfd.DataType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.String) ? 255 : 0),
											Name = mappedItem,
											PropertySet = new FenveTor.Explorer.Common.BusinessObjects.PropertySet
											{
												Name = tfd.PropertySetName,
												DisplayName = tfd.PropertySetDisplayName,
											},
											PropertyType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.User,
										};
										ExplorerServerHelper.PublishService.CreateCustomObjectTagProperty(repositoryName, propDef);
										bPendingIndexing = true;
									}
								}
								else if (namesUpdate && tfd.DisplayName != mappedPd.DisplayName)
								{
									keys2.Add(mappedPd.Name);
									dispNames2.Add(tfd.DisplayName);
								}
							}
						}
						if (dispNames2.Count > 0 && keys2.Count == dispNames2.Count)
						{
							ExplorerServerHelper.PublishService.UpdatePropertyDefinitions(repositoryName, BusinessObjectCategory.ObjectTag, keys2, dispNames2);
						}

						var keys3 = new List<string>();
						var dispNames3 = new List<string>();
						foreach (DmsMetaDataDefinition adf in adfList)
						{
							// Area properties are mapped as ProjectProperty and created as custom
							// project properties under the same rules.
							string mappedItem = mapper.ExecuteMapTypeName(adf.Name, MetadataCategory.ProjectProperty, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								PropertyDefinition mappedPd = areaPropList.FirstOrDefault(p => p.Name.Equals(mappedItem, StringComparison.OrdinalIgnoreCase));
								if (mappedPd == null)
								{
									if (autoCreateProperties && !adf.ReadOnly)
									{
										PropertyDefinition propDef = new PropertyDefinition
										{
											DataType = adf.DataType,
											DisplayName = adf.DisplayName,
											IncludeInFullTextIndex = false,
											Length = ((adf.DataType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.String) ? 255 : 0),
											Name = mappedItem,
											PropertySet = new FenveTor.Explorer.Common.BusinessObjects.PropertySet
											{
												Name = adf.PropertySetName,
												DisplayName = adf.PropertySetDisplayName,
											},
											PropertyType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.User,
										};
										ExplorerServerHelper.PublishService.CreateCustomProjectProperty(repositoryName, propDef);
										bPendingIndexing = true;
									}
								}
								else if (namesUpdate && adf.DisplayName != mappedPd.DisplayName)
								{
									keys3.Add(mappedPd.Name);
									dispNames3.Add(adf.DisplayName);
								}
								if (dispNames3.Count > 0 && keys3.Count == dispNames3.Count)
								{
									ExplorerServerHelper.PublishService.UpdatePropertyDefinitions(repositoryName, BusinessObjectCategory.Project, keys3, dispNames3);
								}
							}
						}

						//ADD REGULAR TYPES NOT ON MAPPING
						//--DMS-DOCTYPE
						foreach (DmsMetaDataDefinition dtd in dfdList)
						{
							// Document types are created in the target under their mapped name. A
							// true result from the create call marks indexing as pending, and the
							// display name is refreshed either way.
							string mappedItem = mapper.ExecuteMapTypeName(dtd.Name, MetadataCategory.DocumentType, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								if (ExplorerServerHelper.PublishService.CreateDocumentType(repositoryName, mappedItem, dtd.DisplayName))
									bPendingIndexing = true;

								if (typeDisplayNameUpdate)
								{
									ExplorerServerHelper.PublishService.UpdateTypeDisplayName(repositoryName, FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document, mappedItem, dtd.DisplayName);
								}
							}
						}

						//ADD REGULAR TYPES NOT ON MAPPING
						//--DMS-OTGROUP
						foreach (DmsMetaDataDefinition tdtd in tdfdList)
						{
							string mappedItem = mapper.ExecuteMapTypeName(tdtd.Name, MetadataCategory.ObjectTagType, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								if (ExplorerServerHelper.PublishService.CreateObjectTagType(repositoryName, mappedItem, tdtd.DisplayName))
									bPendingIndexing = true;

								if (typeDisplayNameUpdate)
								{
									ExplorerServerHelper.PublishService.UpdateTypeDisplayName(repositoryName, FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag, mappedItem, tdtd.DisplayName);
								}
							}
						}

						//ADD REGULAR TYPES NOT ON MAPPING
						//--DMS-FTYPE
						foreach (DmsMetaDataDefinition adfd in adfdList)
						{
							// Only area types whose FolderType is Project are carried over as
							// project types.
							if (adfd.FolderType == FolderType.Project)
							{
								string mappedItem = mapper.ExecuteMapTypeName(adfd.Name, MetadataCategory.ProjectType, true, true, true);
								if (!string.IsNullOrEmpty(mappedItem))
								{
									if (ExplorerServerHelper.PublishService.CreateProjectType(repositoryName, mappedItem, adfd.DisplayName))
										bPendingIndexing = true;

									if (typeDisplayNameUpdate)
									{
										ExplorerServerHelper.PublishService.UpdateTypeDisplayName(repositoryName, FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Project, mappedItem, adfd.DisplayName);
									}
								}
							}
						}

						//ADD REFERENCE TYPES NOT ON MAPPING
						//--DMS-I-REF TYPE
						foreach (DmsMetaDataDefinition refd in refList)
						{
							// Document reference types carry the IsPart flag, both when created
							// and when updated.
							string mappedItem = mapper.ExecuteMapTypeName(refd.Name, MetadataCategory.DocumentReferenceType, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								if (!string.IsNullOrEmpty(mappedItem))
								{
									if (ExplorerServerHelper.PublishService.CreateDocumentReferenceType(repositoryName, mappedItem, refd.DisplayName, refd.IsPart))
										bPendingIndexing = true;

									if (typeDisplayNameUpdate)
									{
										ExplorerServerHelper.PublishService.UpdateDocumentReferenceType(repositoryName, mappedItem, refd.DisplayName, refd.IsPart);
									}
								}
							}
						}
						// Object-tag reference types follow the same pattern, without the IsPart
						// flag.
						foreach (DmsMetaDataDefinition trefd in tRefList)
						{
							string mappedItem = mapper.ExecuteMapTypeName(trefd.Name, MetadataCategory.ObjectTagReferenceType, true, true, true);
							if (!string.IsNullOrEmpty(mappedItem))
							{
								if (ExplorerServerHelper.PublishService.CreateObjectTagReferenceType(repositoryName, mappedItem, trefd.DisplayName))
									bPendingIndexing = true;

								if (typeDisplayNameUpdate)
								{
									ExplorerServerHelper.PublishService.UpdateObjectTagReferenceType(repositoryName, mappedItem, trefd.DisplayName);
								}
							}
						}

						// The source is registered as an import source only after its schema has
						// been synchronized. Its DataStore is the same name GetImportSourceName
						// supplies during imports.
						ExplorerServerHelper.PublishService.RegisterImportSource(repositoryName, meridianSource.DataStore, meridianSource.Server, meridianSource.StreamRoot, meridianSource.WebAccessRoot, meridianSource.WebAccessLocationID, string.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				// The error is logged through the adapter and then rethrown, so initialization
				// fails.
				this.WriteLog(ex);
				throw;
			}

			return bPendingIndexing;
		}

		protected override void JobItemCompleteCore(PublishWorkItem workItem)
		{
			// Only successful items record the FTUpdated time against the source ID; failed items
			// keep their earlier time. The base completion step runs in every case.
			if (workItem.Status == WorkItemStatus.Success)
			{
				ExplorerServerHelper.PublishService.SetUpdateTime(RepositoryName, workItem.ExtendedData.Category, workItem.Source.ID, workItem.ExtendedData.FTUpdated);
			}

			base.JobItemCompleteCore(workItem);
		}

		protected override void JobCompleteCore()
		{
            // Items marked deleted are purged only in full/authoritative jobs that delete target
            // items along with the source.
            if (this.PublishingConfiguration.IncrementalPublishingSettings.DeleteTargetWithSource
                && this.PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative)
            {
                base.TaskProgress.ReportMessage(DmsExplorerResources.PRG_PURGINGDELETEDITEMS);
                ExplorerServerHelper.PublishService.PurgeDeletedItems(RepositoryName);
            }

			// Indexes may be rebuilt only for full/authoritative or master-import jobs; other
			// behaviors always pass false.
			bool rebuildIndexes = false;
            if (PublishingConfiguration.Behavior == PublishBehavior.FullOrAuthoritative || PublishingConfiguration.Behavior == PublishBehavior.ExplorerMasterImport)
			{
                rebuildIndexes = PublishingConfiguration.IncrementalPublishingSettings.RebuildIndexes;
			}

            base.TaskProgress.ReportMessage(DmsExplorerResources.PRG_FINALIZEJOB);
            // Finalization always runs, even when no purge took place, and statistics collection
            // follows the job configuration.
            ExplorerServerHelper.PublishService.ImportCompleted(RepositoryName, rebuildIndexes, PublishingConfiguration.CollectStatistics);
		}

        /// <summary>
        /// No per-item action is taken when a work item is read.
        /// </summary>
        protected override void JobItemReadingCore(PublishWorkItem workItem)
        {
        }
    }
}
