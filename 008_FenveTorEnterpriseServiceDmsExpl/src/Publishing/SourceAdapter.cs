/*
 * Reads documents out of an Explorer repository for a publishing job. It fills each
 * PublishWorkItem with the resolved revision, its vault path, mapped metadata, extended system
 * properties and relations, and downloads content files into a temporary ICESource folder. For
 * package jobs, GetItemProviderCore hands out a DataPackageItemProvider and GetModifiedItems lists
 * the package documents and caches the package's MeridianContext in _mc. ReadEntityCore then uses
 * that context to read the package options and lock each document, so those steps are skipped
 * unless GetModifiedItems has run first. Afterwards UpdateSourceItemAfterPublising records each
 * item's outcome on the package, and OnCompleted marks the package Released or EndedWithErrors
 * and, on full success, starts a finalize task.
 */
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Services;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.Packages;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;
using FenveTor.Publisher;
using FenveTor.Publisher.Metadata;
using FenveTor.Publisher.Modules;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Dms.Explorer.Publishing
{
    using FilePath = System.IO.Path;

    /// <summary>
    /// Registered as the publishing module for the MeridianExplorer DMS category. It serves both as
    /// the source adapter that reads entities and as the item provider that lists package documents
    /// and reports results back to the package.
    /// </summary>
    [PublishingModuleAttribute(DmsCategory.MeridianExplorer)]
    public sealed class SourceAdapter : PublishSourceAdapterBase, IPublishSourceItemProvider
    {
        /// <summary>
        /// System property names requested together with each document in ReadEntityCore, so that
        /// ReadExtendedMetaData can read its values from the returned Document instead of calling
        /// the service again.
        /// </summary>
        private static readonly List<string> _propsForExtendedMetaData = new List<string>
        {
            SystemProperty.GlobalID.ToString(),
            SystemProperty.DocumentNumber.ToString(),
            SystemProperty.GlobalRevisionID.ToString(),
            SystemProperty.ItemTypeName.ToString(),
            SystemProperty.FamilyItemTypeDisplayName.ToString(),
            SystemProperty.RevNr.ToString(),
            SystemProperty.FileVersion.ToString(),
            SystemProperty.Modified.ToString(),
            SystemProperty.ModifiedByUserName.ToString(),
            SystemProperty.MeridianDocumentWorkflowState.ToString(),
            SystemProperty.MeridianWorkflowLog.ToString(),
            SystemProperty.RenditionPageLayout.ToString(),
            SystemProperty.RenditionPageOrientation.ToString(),
            SystemProperty.RenditionPageSize.ToString(),
            SystemProperty.RenditionPenSettingsFile.ToString(),
            SystemProperty.RenditionRenderColor.ToString(),
            SystemProperty.RenditionPrintQuality.ToString(),
            SystemProperty.RetentionExpirationDate.ToString(),
            SystemProperty.RetentionRemoveLocalCopy.ToString(),
            SystemProperty.RetentionRestrictedAccessDate.ToString(),
            SystemProperty.RetentionModified.ToString(),
            SystemProperty.RetentionModifiedBy.ToString(),
            SystemProperty.RetentionLogUpdated.ToString()
        };

        /// <summary>
        /// Context of the package being published, assigned by GetPackageItems. While it is null,
        /// ReadEntityCore skips the package lookup, the issue-reason handling and document locking.
        /// </summary>
        private MeridianContext _mc;

        /// <summary>
        /// Passes the module name resource to the base adapter.
        /// </summary>
        public SourceAdapter()
            : base(DmsExplorerResources.ModuleName)
        {
        }

        /// <summary>
        /// Server time captured when GetModifiedItems starts listing items. It is passed to
        /// UpdatePackageItem for every published item, so all items of a run share one timestamp.
        /// It keeps the default DateTime value until GetModifiedItems has run.
        /// </summary>
        private DateTime JobStarted { get; set; }

        /// <summary>
        /// Name of the source repository, taken from the source specification. The as-cast yields
        /// null for any other specification type, so reading the name then throws
        /// NullReferenceException.
        /// </summary>
        private string RepositoryName
        {
            get
            {
                return (SourceDms as ExplorerSpecification).Name;
            }
        }

        /// <summary>
        /// Resolves one work item to a concrete document revision and fills it in a fixed order:
        /// package options and locking, then vault path, then mapped properties, content files,
        /// extended metadata and relations. Only documents are supported; folders and every other
        /// category throw NotSupportedException.
        /// </summary>
        protected override void ReadEntityCore(PublishWorkItem workItem, IEnumerable<DmsMetaDataDefinition> documentProperties)
        {
            GALDALIA.Tracer.Trace("ReadEntityCore (" + workItem.Source?.Name + ")");
            // Forwards messages to the work item's own log and is handed to each reading step
            // below.
            void log(string message)
            {
                workItem.WriteLog(this, message);
            }

            // rejectWorkItem switches the lookup to the latest released revision. includeOwnership
            // decides whether the lock taken for the package carries ownership.
            bool rejectWorkItem = false;
            bool includeOwnership = false;

            // Package entries are loaded only for package jobs. Otherwise this stays null and the
            // issue-reason lookup below is skipped.
            List<StaticCollectionEntry> items = null;
            var exportSetting = PublishingConfiguration.JobExportToProjectSettings;

            // Set only when the job runs from a data package. With any other provider both package
            // flags stay false and no lock is taken.
            DataPackageItemProvider itemProvider = JobConfiguration.ItemProvider as DataPackageItemProvider;
            if (itemProvider != null && _mc != null)
            {
                // A missing package leaves both flags false, but the package documents are still
                // read.
                var package = ExplorerServerHelper.CollectionsService.GetPackage(RepositoryName, itemProvider.PackageID);
                if (package != null)
                {
                    // Any option other than Read asks for ownership, and Aggregate also restricts
                    // publishing to released revisions. For example, Read gives false/false and
                    // Aggregate gives true/true.
                    includeOwnership = package.Options != CollectionOptions.Read;
                    rejectWorkItem = package.Options == CollectionOptions.Aggregate;
                }
                items = ExplorerServerHelper.CollectionsService.GetCollectionDocuments(RepositoryName, itemProvider.PackageID, null, null);
            }

            Document document = null;
            IEnumerable<DmsMetaDataDefinition> mappedProperties = documentProperties;
            string path = string.Empty;

            if (workItem.ExtendedData.Category == BusinessObjectCategory.Document)
            {
                if (!rejectWorkItem)
                {
                    // The incoming source ID is used as a global ID here. The document comes back
                    // with the extended property set loaded.
                    document = ExplorerServerHelper.PublishService.GetDocumentForExportByGlobalID(RepositoryName, workItem.Source.ID, _propsForExtendedMetaData);
                }
                else
                {
                    // Aggregate packages publish the latest released revision, so a document that
                    // was never released ends in the exception below.
                    document = ExplorerServerHelper.PublishService.GetLatestReleasedDocumentForExportByGlobalID(RepositoryName, workItem.Source.ID, _propsForExtendedMetaData);
                }

                if (document == null)
                {
                    // The message tells which of the two lookups found nothing.
                    throw new InvalidOperationException(rejectWorkItem ? "The document has no released revisions." : "The document with specified ID not found.");
                }
                
                // When exporting to IXMEFEN, the package entry for this exact revision supplies
                // the issue reason. Ownership survives only for "For Review" and "For Routing",
                // compared ordinally and case-sensitively, so any other reason such as "For
                // Information" drops it. A revision that has no package entry keeps the flag as it
                // was set from the options.
                if (items != null && exportSetting.ToIXMEFEN)
                {
                    var entry = items.Find(p => p.Item.RevisionID == document.RevisionID);
                    if (entry != null)
                    {
                        workItem.ExtendedData.ItemIssueReason = entry.Options.IssueReason;
                        if (includeOwnership && (!string.Equals(workItem.ExtendedData.ItemIssueReason, "For Review") && !string.Equals(workItem.ExtendedData.ItemIssueReason, "For Routing")))
                        {
                            includeOwnership = false;
                        }
                    }

                }
                if (itemProvider != null && _mc != null)
                {
                    // The lock is taken on behalf of the user who requested the job, as recorded
                    // in the job's input payload.
                    var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(itemProvider.JobConfiguration.Context.InputPayload.RequestedByUserID);

                    var packageExporter = new PackageExporter(
                        _mc,
                        user,
                        itemProvider.PackageID);
                    // Receives workItem.Source.ID as it was on entry, before it is overwritten
                    // with document.ID below. Ownership is requested when it survived the checks
                    // above, or whenever the export is not to IXMEFEN. For example, ToIXMEFEN
                    // false with a Read package still locks with ownership.
                    packageExporter.LockDocumentForPackage(
                        workItem.Source.ID,
                        itemProvider.PackageLockID,
                        itemProvider.PackageName,
                        exportSetting.CurrentProjectCopy,
                        exportSetting.LockMaster2Project,
                        exportSetting.LockProjectCopy,
                        includeOwnership || !exportSetting.ToIXMEFEN);
                }

                // Gets document's path.
                GALDALIA.Tracer.TraceAction("GetDocumentPathByItemID", () =>
                {
                    // Leading backslashes are stripped, so \Projects\A.dwg is stored as
                    // Projects\A.dwg.
                    path = ExplorerServerHelper.PublishService.GetDocumentPathByItemID(RepositoryName, document.ID).TrimStart('\\');
                });

            }
            else if (workItem.ExtendedData.Category == BusinessObjectCategory.Folder)
            {
                // Folders, like every other non-document category, are rejected with the category
                // name as the message.
                throw new NotSupportedException(workItem.ExtendedData.Category.ToString());
            }
            else
            {
                throw new NotSupportedException(workItem.ExtendedData.Category.ToString());
            }

            // From here on the work item identifies the resolved revision. Source.ID now holds
            // document.ID, and that is the value ReadReferences and ReadDrawingPartsForRendering
            // read from workItem.Source.ID. For aggregate packages this is the released revision,
            // which may differ from the latest one.
            workItem.Source.RevisionID = document.RevisionID;
            workItem.Source.ID = document.ID;
            workItem.Source.VaultPath = path;

            // The target keeps the same vault path as the source.
            workItem.Target.VaultPath = workItem.Source.VaultPath;

            // The four reading steps run in this order, each wrapped in a named tracer action.
            GALDALIA.Tracer.TraceAction("ReadPropertyValues", () =>
            {
                ReadPropertyValues(workItem, mappedProperties, log, RepositoryName, document);
            });

            GALDALIA.Tracer.TraceAction("ReadContent", () =>
            {
                ReadContent(RepositoryName, workItem, log, document);
            });

            GALDALIA.Tracer.TraceAction("ReadExtendedMetaData", () =>
            {
                ReadExtendedMetaData(log, workItem, RepositoryName, document);
            });

            GALDALIA.Tracer.TraceAction("ReadReferences", () =>
            {
                ReadReferences(RepositoryName, workItem, log, document);
            });
        }

        /// <summary>
        /// Adds the mapped property values to the source metadata. When there are no mapped
        /// definitions, nothing is requested from the service.
        /// </summary>
        private void ReadPropertyValues(
            PublishWorkItem workItem,
            IEnumerable<DmsMetaDataDefinition> mappedProperties,
            Action<string> log,
            string repositoryName,
            Document document
            )
        {
            if(mappedProperties != null && mappedProperties.Any())
            {
                var metadataValues = ReadMetaData(repositoryName, document, mappedProperties);
                workItem.Source.MetaData.AddRange(metadataValues);
            }
        }

        /// <summary>
        /// Fetches all requested values in a single ExportPropertyValues call and pairs them with
        /// the definitions by case-insensitive name. Definitions with no returned property are
        /// skipped rather than added with null, so the result can be shorter than the input. For
        /// example, definitions A, B and C with only a and C returned give two entries, in
        /// definition order.
        /// </summary>
        private List<DmsMetaData> ReadMetaData(string repositoryName, Document document,
            IEnumerable<DmsMetaDataDefinition> metadataDefs)
        {
            List<DmsMetaData> ret = new List<DmsMetaData>();

            if (metadataDefs != null && metadataDefs.Any())
            {
                var propertyNames = metadataDefs.Select(md => md.Name).ToList();
                var properties = ExplorerServerHelper.PublishService.ExportPropertyValues(
                    repositoryName, BusinessObjectCategory.Document, document.ID, document.RevisionID,
                    propertyNames);

                foreach (var metadataDef in metadataDefs)
                {
                    object value = null;
                    // If the service returns the same name twice, the first occurrence wins.
                    var property = properties.FirstOrDefault(prop => prop.Name.Equals(metadataDef.Name, StringComparison.OrdinalIgnoreCase));
                    if (property != null)
                    {
                        value = property.Value;
                        ret.Add(new DmsMetaData(metadataDef, value));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies system values from the already loaded document into ExtendedData. Only the MoC
        /// owner needs an extra service call.
        /// </summary>
        private void ReadExtendedMetaData(
        Action<string> log,
        PublishWorkItem workItem,
        string repositoryName,
        Document document
        )
        {
            workItem.ExtendedData.DocumentNumber = document.GetPropertyValueString(SystemProperty.DocumentNumber);
            workItem.ExtendedData.GlobalID = document.GetPropertyValueString(SystemProperty.GlobalID);
            workItem.ExtendedData.GlobalRevisionID = document.GetPropertyValueString(SystemProperty.GlobalRevisionID);
            workItem.ExtendedData.DisplayName = document.Name;
            workItem.ExtendedData.ItemTypeName = document.GetPropertyValueString(SystemProperty.ItemTypeName);
            workItem.ExtendedData.ItemTypeDisplayName = document.GetPropertyValueString(SystemProperty.FamilyItemTypeDisplayName);
            workItem.ExtendedData.RevisionNumber = document.GetPropertyValueString(SystemProperty.RevNr);

            workItem.ExtendedData.Modified = document.GetPropertyValueDateTime(SystemProperty.Modified);
            workItem.ExtendedData.ModifiedByUserName = document.GetPropertyValueString(SystemProperty.ModifiedByUserName);
            // The workflow state is copied only for the latest revision, so for older revisions
            // ExtendedData keeps whatever value it already had.
            if (document.IsLatestRevision)
            {
                workItem.ExtendedData.MeridianDocumentWorkflowState = document.GetPropertyValueString(SystemProperty.MeridianDocumentWorkflowState);
            }
            workItem.ExtendedData.MeridianWorkflowLog = document.GetPropertyValueString(SystemProperty.MeridianWorkflowLog);

            if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMoc)
            {
                // For UpdateMoc jobs the owner is looked up by global ID and stored in the item
                // options rather than in ExtendedData.
                string owner = ExplorerServerHelper.PublishService.GetOwnerForDocument(repositoryName, document.GetPropertyValueString(SystemProperty.GlobalID));
                workItem.WorkItemOptions.MocOwnership = owner;
            }

            workItem.ExtendedData.RenditionPageLayout = document.GetPropertyValueString(SystemProperty.RenditionPageLayout);
            workItem.ExtendedData.RenditionPageOrientation = document.GetPropertyValueString(SystemProperty.RenditionPageOrientation);
            workItem.ExtendedData.RenditionPageSize = document.GetPropertyValueString(SystemProperty.RenditionPageSize);
            workItem.ExtendedData.RenditionPenSettingsFile = document.GetPropertyValueString(SystemProperty.RenditionPenSettingsFile);
            workItem.ExtendedData.RenditionRenderColor = document.GetPropertyValueString(SystemProperty.RenditionRenderColor);
            workItem.ExtendedData.RenditionPrintQuality = document.GetPropertyValueInt32(SystemProperty.RenditionPrintQuality);
            workItem.ExtendedData.RetentionExpirationDate = document.GetNullablePropertyValueDateTime(SystemProperty.RetentionExpirationDate);
            workItem.ExtendedData.RetentionRemoveLocalCopy = document.GetPropertyValueBool(SystemProperty.RetentionRemoveLocalCopy);
            workItem.ExtendedData.RetentionRestrictedAccessDate = document.GetNullablePropertyValueDateTime(SystemProperty.RetentionRestrictedAccessDate);
            workItem.ExtendedData.RetentionModified = document.GetNullablePropertyValueDateTime(SystemProperty.RetentionModified);
            workItem.ExtendedData.RetentionModifiedBy = document.GetPropertyValueString(SystemProperty.RetentionModifiedBy);
            workItem.ExtendedData.RenditionUpdated = document.GetNullablePropertyValueDateTime(SystemProperty.RetentionLogUpdated);
        }
        
        /// <summary>
        /// Turns the repository's document property definitions into metadata definitions. Only
        /// computed properties are marked read-only; every other property type is writable.
        /// </summary>
        protected override IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore()
        {
            List<DmsMetaDataDefinition> ret = new List<DmsMetaDataDefinition>();

            var propDefs = ExplorerServerHelper.PublishService.GetPropertyDefinitions(RepositoryName, BusinessObjectCategory.Document, false);
            foreach (var propDef in propDefs)
            {
                var entry = new DmsMetaDataDefinition(propDef.Name, propDef.DisplayName, propDef.PropertySet.Name, propDef.PropertySet.DisplayName);
                entry.DataType = propDef.DataType;
                entry.PropertyType = propDef.PropertyType;
                entry.Length = propDef.Length;
                entry.ReadOnly = (propDef.PropertyType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.ComputedProperty);

                ret.Add(entry);
            }

            return ret;
        }

        /// <summary>
        /// Reads values for an entity addressed by item ID, not by global ID. Unlike ReadMetaData,
        /// the result always has one slot per requested name, in the same order, with null where
        /// the document has no such property. For example, names A and X give [valueA, null] when X
        /// is absent.
        /// </summary>
        protected override object[] ReadMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, string layoutName = null)
        {
            var document = ExplorerServerHelper.PublishService.GetDocumentForExportByItemID(RepositoryName, entityId, metadataDefNames.ToList());

            var ret = new List<object>();
            foreach (string propertyName in metadataDefNames)
            {
                var systemProperty = document.Properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
                ret.Add(systemProperty != null ? systemProperty.Value : null);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// This source does not support writing feedback properties back; every call throws.
        /// </summary>
        protected override void WriteMetaDataCore(string entityId, IEnumerable<string> metadataDefNames, IEnumerable<object> metadataValues)
        {
            throw new NotSupportedException(DmsExplorerResources.NotSupported_NoFeedbackProps);
        }

        /// <summary>
        /// A data package provider is returned only for package-creating jobs, or for
        /// default-behavior jobs whose source is MeridianExplorer. In both cases the job options
        /// must also begin with "_PACKAGE_". Every other case returns null.
        /// </summary>
        protected override IPublishJobItemProvider GetItemProviderCore(string jobOptions, ExecutionContext context)
        {
            PublishBehavior behavior = JobConfiguration.Publishing.Behavior;
            if (behavior == PublishBehavior.CreatePackage ||
                (behavior == PublishBehavior.Default && (PublishingConfiguration.SourceDmsCategory == DmsCategory.MeridianExplorer)))
            {
                if (jobOptions != null && jobOptions.StartsWith("_PACKAGE_"))
                {
                    return new DataPackageItemProvider(this);
                }
            }

            return null;
        }

        /// <summary>
        /// Exports relations only when the target is a file system, the job creates a package, or
        /// the file system adaptor is set up for data packages; otherwise the item gets no
        /// relations. Entity references and tag-document relations both go into the same Relations
        /// list.
        /// </summary>
        private void ReadReferences(string repositoryName, PublishWorkItem workItem, Action<string> log, Document document)
        {
            BusinessObjectCategory category = workItem.ExtendedData.Category;
            string globalID = workItem.Source.ID;
            if (PublishingConfiguration.TargetDmsCategory == DmsCategory.FileSystem || PublishingConfiguration.Behavior == PublishBehavior.CreatePackage ||
                PublishingConfiguration.FileSystemAdaptorSettings.DataPackageSetttings.IsDataPackage)
            {
                List<DmsEntityReference> entityReferences = ExplorerServerHelper.PublishService.ExportReferences(repositoryName, category, globalID, false, 0, -1);
                workItem.ExtendedData.Relations.AddRange(entityReferences);

                List<DmsTagDocRelation> tagdocRelations = ExplorerServerHelper.PublishService.ExportTagDocRelationsGlobalIDs(repositoryName, category, globalID);
                workItem.ExtendedData.Relations.AddRange(tagdocRelations);
            }
        }

        /// <summary>
        /// Downloads the native file of each document returned by ExportReferences into the
        /// ICESource folder and records each path in ReferenceContentFilePaths. ExportReferences is
        /// called with true here, unlike in ReadReferences. This runs from ReadContent after that
        /// folder has been recreated.
        /// </summary>
        private void ReadDrawingPartsForRendering(string repositoryName, PublishWorkItem workItem, Action<string> log)
        {
            BusinessObjectCategory category = workItem.ExtendedData.Category;
            string globalID = workItem.Source.ID;

            string destinationPath = System.IO.Path.Combine(JobConfiguration.TemporaryPath, @"ICESource");

            List<DmsEntityReference> entityReferences = ExplorerServerHelper.PublishService.ExportReferences(repositoryName, category, globalID, true, 0, -1);
            foreach (var relation in entityReferences)
            {
                string relatedGlobalID = relation.RelatedGlobalID;
                // Only the document's identity is needed, so no extra properties are requested.
                Document relatedDocument = ExplorerServerHelper.PublishService.GetDocumentForExportByGlobalID(repositoryName, relatedGlobalID, new List<string>());
                ContentItem content = ExplorerServerHelper.PublishService.GetDocumentContentItems(repositoryName, relatedDocument.ID, relatedDocument.RevisionID).FirstOrDefault(p => p.ContentType == ContentType.Native);

                // The native content's name is used; a missing or blank name falls back to the
                // document name.
                string contentName = content != null && !String.IsNullOrWhiteSpace(content.Name)
                    ? content.Name
                    : relatedDocument.Name;

                string contentFileName = System.IO.Path.Combine(destinationPath, PublishPath.GetSafeFileName(contentName));

                if (content != null)
                {
                    // A file with the same safe name, for example from the main document or an
                    // earlier reference, is deleted before the download.
                    if (System.IO.File.Exists(contentFileName))
                    {
                        System.IO.File.Delete(contentFileName);
                    }

                    using (var contentworker = new ContentStreamHelper(contentFileName))
                    {
                        if (!ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, relatedDocument.ID, content.ID, ContentDataType.File, contentworker))
                        {
                            string msg = string.Format(DmsExplorerResources.ERR_FAILED_GETCONTENT + ": {0}, {1}", relatedDocument.Name, relatedDocument.RevisionID);
                            // A failed download of a zero-size item only logs a warning. Any other
                            // failure throws and ends the reading of this work item.
                            if (content.Size == 0)
                            {
                                workItem.Log.WriteWarning(msg);
                            }
                            else
                            {
                                throw new Exception(msg);
                            }
                        }
                    }
                }
                else
                {
                    // References without native content get an empty placeholder file, so each
                    // reference still contributes a path.
                    File.WriteAllText(contentFileName, string.Empty);
                }

                // Added whenever no exception was thrown, including for empty placeholders and
                // zero-size warnings.
                workItem.Source.ReferenceContentFilePaths.Add(contentFileName);
            }
        }

        /// <summary>
        /// Downloads the native file, its redlines, an optional existing rendition with its
        /// redlines, and hybrid parts into the ICESource folder, and records every path on the work
        /// item. Which parts are fetched depends on the job behavior and the common job settings.
        /// </summary>
        private void ReadContent(
            string repositoryName,
            PublishWorkItem workItem,
            Action<string> log,
            Document document
            )
        {
            if (workItem.ExtendedData.Category != BusinessObjectCategory.Document)
            {
                return;
            }

            // ReadDrawingPartsForRendering uses the same folder, so all files of one work item sit
            // side by side.
            string destinationPath = Path.Combine(JobConfiguration.TemporaryPath, @"ICESource");

            // Cleans up destination path to avoid combining old files.
            DirectoryEx.CreateEmptyDirectory(destinationPath);

            List<ContentItem> contents = ExplorerServerHelper.PublishService.GetDocumentContentItems(repositoryName, document.ID, document.RevisionID);
            // Only the first native content item is used.
            ContentItem nativeContent = contents.FirstOrDefault(p => p.ContentType == ContentType.Native);

            string contentName = nativeContent != null && !String.IsNullOrWhiteSpace(nativeContent.Name) ? nativeContent.Name : document.Name;
            string nativeFileName = Path.Combine(destinationPath, PublishPath.GetSafeFileName(contentName));
            // The redline path replaces the extension, so Plan.dwg gives Plan.red. It is computed
            // even when there is no native content, because the redline extraction further down
            // reads it.
            string redlineFileName = System.IO.Path.ChangeExtension(nativeFileName, ".red");
            if (nativeContent != null) // Empty document is allowed
            {
                #region Native

                using (var contentworker = new ContentStreamHelper(nativeFileName))
                {
                    // Despite its name, itemSucceeded is true when the write call returned false,
                    // and that is the case handled as a failure below.
                    bool itemSucceeded = false;
                    // The latest revision is read by content item ID; an older revision is read by
                    // revision ID and content type.
                    if (document.IsLatestRevision)
                    {
                        itemSucceeded = !ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, document.ID, nativeContent.ID, ContentDataType.File, contentworker);
                    }
                    else
                    {
                        itemSucceeded = !ExplorerServerHelper.PublishService.WriteDocumentRevisionToStream(repositoryName, document.ID, document.RevisionID, ContentType.Native, ContentDataType.File, contentworker);
                    }
                    if (itemSucceeded)
                    {
                        string msg = string.Format(DmsExplorerResources.ERR_FAILED_GETCONTENT + ": {0}, {1}", document.Name, document.RevisionID);
                        // Zero-size content that fails to download is tolerated with a warning;
                        // otherwise an exception stops this item.
                        if (nativeContent.Size == 0)
                        {
                            workItem.Log.WriteWarning(msg);
                        }
                        else
                        {
                            throw new Exception(msg);
                        }
                    }
                }
                #endregion

                #region Redline

                // Redlines are fetched when they are published or when they are to be included in
                // the rendition. A failed redline download is not an error; RedlineFilePath is
                // simply left unset.
                if (CommonJobSettings.PublishRedlineData || CommonJobSettings.IncludeRedlinesInRendition)
                {
                    using (var contentworker = new ContentStreamHelper(redlineFileName))
                    {
                        bool itemSucceeded = true;
                        if (document.IsLatestRevision)
                        {
                            itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, document.ID, nativeContent.ID, ContentDataType.Redlines, contentworker);
                        }
                        else
                        {
                            itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionToStream(repositoryName, document.ID, document.RevisionID, ContentType.Native, ContentDataType.Redlines, contentworker);
                        }
                        if (itemSucceeded)
                        {
                            workItem.Content.NativeContent.RedlineFilePath = redlineFileName;
                        }
                    }
                }

                #endregion
            }
            else
            {
                // A document without native content gets an empty file, so the native paths below
                // are always set.
                File.WriteAllText(nativeFileName, string.Empty);
            }

            workItem.Source.ContentFilePath = nativeFileName;
            workItem.Content.NativeContent.FullPath = nativeFileName;
            workItem.Content.NativeContent.FileName = FilePath.GetFileName(nativeFileName);

            // Stays true unless an existing rendition item is found. It then decides whether
            // redlines are extracted and referenced drawings are downloaded.
            bool nativeOnly = true;
            // Existing renditions are taken for MoC updates, when the job publishes existing
            // renditions, or for packages that target a Model. Items that exclude native content
            // skip this block entirely.
            if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMoc ||
                PublishingConfiguration.CommonJobSettings.PublishExistingRendition ||
                (PublishingConfiguration.Behavior == PublishBehavior.CreatePackage && PublishingConfiguration.TargetDmsCategory == DmsCategory.Model))
            {
                if (!workItem.WorkItemOptions.ExcludeNative)
                {
                    ContentItem renditionItem = contents.FirstOrDefault(p => p.ContentType == ContentType.Rendition);
                    if (renditionItem != null)
                    {
                        // The rendition keeps its own name unless that name is blank or equals the
                        // native file name, ignoring case. In that case the name is derived from
                        // the document name, so Plan.dwg becomes Plan.rend.dwg.
                        string renditionName = !String.IsNullOrWhiteSpace(renditionItem.Name) && !renditionItem.Name.Equals(workItem.Content.NativeContent.FileName, StringComparison.OrdinalIgnoreCase)
                            ? renditionItem.Name
                            : Path.GetFileNameWithoutExtension(document.Name) + ".rend" + Path.GetExtension(document.Name);
                        string renditionFileName = Path.Combine(destinationPath, PublishPath.GetSafeFileName(renditionName));
                        // For example, Plan.rend.dwg gives Plan.rend.rendred.
                        string renditionRedlineFileName = System.IO.Path.ChangeExtension(renditionFileName, ".rendred");

                        using (var contentworker = new ContentStreamHelper(renditionFileName))
                        {
                            bool itemSucceeded = true;
                            if (document.IsLatestRevision)
                            {
                                itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, document.ID, renditionItem.ID, ContentDataType.File, contentworker);
                            }
                            else
                            {
                                itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionToStream(repositoryName, document.ID, document.RevisionID, ContentType.Rendition, ContentDataType.File, contentworker);
                            }
                            // Here itemSucceeded is the write result itself, so false is the
                            // failure case.
                            if (!itemSucceeded)
                            {
                                string msg = string.Format(DmsExplorerResources.ERR_FAILED_GETRENDITION + ": {0}, {1}", document.Name, document.RevisionID);
                                if (renditionItem.Size == 0)
                                {
                                    workItem.Log.WriteWarning(msg);
                                }
                                else
                                {
                                    throw new Exception(msg);
                                }
                            }

                            // The rendition paths are set even after a tolerated zero-size
                            // failure.
                            workItem.Content.SourceRendition.FullPath = renditionFileName;
                            workItem.Content.SourceRendition.FileName = renditionName;
                        }

                        // Rendition redlines are fetched only when PublishRedlineData is set, not
                        // for IncludeRedlinesInRendition. A failed write leaves RedlineFilePath
                        // unset.
                        if (CommonJobSettings.PublishRedlineData)
                        {
                            using (var contentworker = new ContentStreamHelper(renditionRedlineFileName))
                            {
                                bool itemSucceeded = true;
                                if (document.IsLatestRevision)
                                {
                                    itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, document.ID, renditionItem.ID, ContentDataType.Redlines, contentworker);
                                }
                                else
                                {
                                    itemSucceeded = ExplorerServerHelper.PublishService.WriteDocumentRevisionToStream(repositoryName, document.ID, document.RevisionID, ContentType.Rendition, ContentDataType.Redlines, contentworker);
                                }
                                if (itemSucceeded)
                                {
                                    workItem.Content.SourceRendition.RedlineFilePath = renditionRedlineFileName;
                                }
                            }
                        }

                        // Reached whenever a rendition item exists, even if its download ended in
                        // a zero-size warning.
                        nativeOnly = false;
                    }
                }
            }
            
            // When no existing rendition was taken, redlines are extracted from the .red file into
            // the folder if IncludeRedlinesInRendition is set. The referenced drawings are then
            // downloaded through ReadDrawingPartsForRendering.
            if (nativeOnly)
            {
                if (CommonJobSettings.IncludeRedlinesInRendition)
                {
                    ExtractRedlinesResult redlineResult = ServicesFacade.ExtractRedlines(redlineFileName, destinationPath);
                    workItem.Content.NativeRedlineFilePathsForAutoVueRenderEngine.AddRange(redlineResult.FilePaths);
                }
                
                ReadDrawingPartsForRendering(repositoryName, workItem, log);
            }

            // Gets reference documents
            if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMoc ||
                (PublishingConfiguration.Behavior == PublishBehavior.CreatePackage && !PublishingConfiguration.IncrementalPublishingSettings.RenditionStreamOnly))
            {
                // Hybrid parts are fetched for MoC updates and for packages that are not
                // rendition-stream-only. Parts with a blank name or the document's own name are
                // skipped. Each part is read by its content item ID whatever the revision, and is
                // added to HybridParts even after a zero-size warning.
                foreach (ContentItem content in contents.Where(p => p.ContentType == ContentType.Hybrid).ToList())
                {
                    if (!String.IsNullOrWhiteSpace(content.Name) && !content.Name.Equals(document.Name, StringComparison.OrdinalIgnoreCase)) // Don't overload the native file.
                    {
                        string contentFileName = Path.Combine(destinationPath, PublishPath.GetSafeFileName(content.Name));

                        using (var contentworker = new ContentStreamHelper(contentFileName))
                        {
                            if (!ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(repositoryName, document.ID, content.ID, ContentDataType.File, contentworker))
                            {
                                string msg = string.Format(DmsExplorerResources.ERR_FAILED_GETHYBRID + ": {0}, {1}", document.Name, document.RevisionID);
                                if (content.Size == 0)
                                {
                                    workItem.Log.WriteWarning(msg);
                                }
                                else
                                {
                                    throw new Exception(msg);
                                }
                            }

                            workItem.Content.HybridParts.Add(new DmsContentInfo()
                            {
                                FullPath = contentFileName,
                                FileName = content.Name
                            });
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the time reported by the repository server rather than the local clock.
        /// </summary>
        DateTime IPublishSourceItemProvider.GetServerTime()
        {
            return ExplorerServerHelper.PublishService.GetServerTime(RepositoryName);
        }

        /// <summary>
        /// Records the job start time from the server, then lists the package documents. Any
        /// provider other than DataPackageItemProvider throws NotSupportedException.
        /// </summary>
        List<PublishSourceItemProviderItem> IPublishSourceItemProvider.GetModifiedItems(ItemProviderBase provider, DateTime? baseline)
        {
            JobStarted = ExplorerServerHelper.PublishService.GetServerTime(RepositoryName);

            if (provider is DataPackageItemProvider itemProvider)
            {
                return GetPackageItems(itemProvider.RepositoryName, itemProvider.PackageID);
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Loads the package, caches its context in _mc for ReadEntityCore, and turns each package
        /// document into a provider item keyed by its global ID. A missing package or a package
        /// without documents throws.
        /// </summary>
        private List<PublishSourceItemProviderItem> GetPackageItems(string repositoryName, int packageID)
        {
            ExplorerDataPackage package = new ExplorerDataPackage(SourceDms, packageID);
            if (package.ExplorerPackage == null)
                throw new Exception("Package not found. " + packageID.ToString());

            _mc = package.Mc; 
            // Only these three properties are requested. The global ID becomes the item ID and
            // must be present on every entry, because First throws when it is missing.
            List<string> propertyNames = new List<string>() { SystemProperty.GlobalID.ToString(), SystemProperty.Name.ToString(), SystemProperty.Modified.ToString() };
            List<StaticCollectionEntry> items = package.GetPackageDocuments(propertyNames);

            List<PublishSourceItemProviderItem> pkgItems = new List<PublishSourceItemProviderItem>();

            if (items == null || items.Count() == 0)
            {
                throw new Exception(DmsExplorerResources.ERR_PACKAGEISEMPTY);
            }

            foreach (StaticCollectionEntry entry in items)
            {
                Document doc = entry.Item as Document;
                string itemID = (string)doc.Properties.First(p => p.Name.Equals(SystemProperty.GlobalID.ToString(), StringComparison.OrdinalIgnoreCase)).Value;
                PublishSourceItemProviderItem pkgItem = new PublishSourceItemProviderItem()
                {
                    ItemID = itemID,
                    Name = doc.Name,
                    PublishOptions = string.Empty
                };

                // Publish options start empty and gain IncludeSource and IncludeRendition from the
                // package flags, so every item of one package gets the same options.
                if (package.ExplorerPackage.IncludeSource)
                {
                    pkgItem.PublishOptions = PublishOptionsHelper.AddPublishOption(pkgItem.PublishOptions, PublishOption.IncludeSource);
                }

                if (package.ExplorerPackage.IncludeRendition)
                {
                    pkgItem.PublishOptions = PublishOptionsHelper.AddPublishOption(pkgItem.PublishOptions, PublishOption.IncludeRendition);
                }

                pkgItems.Add(pkgItem);
            }

            return pkgItems;
        }

        /// <summary>
        /// Turns off publishing of multiple, outdated and under-change revisions for every work
        /// item passed in.
        /// </summary>
        void IPublishSourceItemProvider.InitializeItemOptions(PublishWorkItem workItem)
        {
            workItem.WorkItemOptions.PublishMultipleRevisions = false;
            workItem.WorkItemOptions.PublishOutDatedRevisions = false;
            workItem.WorkItemOptions.PublishUnderChangeRevision = false;
        }


        /// <summary>
        /// Called with the job's item counts. It checks the node, then sets the package state, and
        /// starts the finalize task on the primary enterprise service only when every item passed.
        /// </summary>
        void IPublishSourceItemProvider.OnCompleted(ItemProviderBase provider, int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
           
            if (provider is DataPackageItemProvider dataPackageItemProvider)
            {
                var repositoryName = dataPackageItemProvider.RepositoryName;
                var packageID = dataPackageItemProvider.PackageID;
                var requestedByUserID = dataPackageItemProvider.JobConfiguration.Context.InputPayload.RequestedByUserID;

                ExplorerDataPackage package = new ExplorerDataPackage(SourceDms, packageID);
                string memberServerName = MachineName.GetLocalMachineName(true);

                // Throws when a target cluster name is configured and does not match this machine;
                // an empty setting skips the check.
                if (!string.IsNullOrWhiteSpace(PublishingConfiguration.TargetClusterName) && !MachineName.IsSameMachine(memberServerName, PublishingConfiguration.TargetClusterName, false))
                {
                    throw new Exception("Package task should be executed on the same cluster node as the publish job.");
                }

                // Any item not counted as passed marks the package EndedWithErrors and no finalize
                // task is started. For example, a total of 10 with 9 passed and 1 failed reports
                // 10 and 1 in the message.
                if (totalWorkItemsCount != passedWorkItemsCount)
                {
                    Utils.UpdatePackageStateWithEvents(SourceDms.Name, packageID, FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionStatus.EndedWithErrors,
                        requestedByUserID, string.Format(DmsExplorerResources.PRG_PACKAGEJOB_FAILED, package.PackageName, totalWorkItemsCount, failedWorkItemsCount));
                    return;
                }

                Utils.UpdatePackageStateWithEvents(SourceDms.Name, packageID, FenveTor.EnterpriseService.Contracts.Dms.StaticCollectionStatus.Released,
                    requestedByUserID, string.Format(DmsExplorerResources.PRG_PACKAGEJOB_SUCCEEDED, package.PackageName));

                // The finalize task is pinned to this machine and runs in a surrogate process. An
                // Excel manifest is requested only when the target is a MeridianProject.
                FinalizeDataPackagesTaskInput taskInput = new FinalizeDataPackagesTaskInput()
                {
                    JobName = PublishingConfiguration.Name,
                    SourcePackageID = package.PackageID,
                    SourceDms = SourceDms,
                    TargetDms = TargetDms,
                    Description = string.Format(DmsExplorerResources.TASK_FinalizeExportPackage, package.PackageName),
                    RequestedByUserID = requestedByUserID,
                    UseExcelManifest = TargetDms.Category == DmsCategory.MeridianProject,
                    TargetClusterName = memberServerName,
                    UseSurrogateProcess = true
                };

                using (var svcWrapper = WcfServiceCatalog.Wcf.Catalog.GetServiceClientInPrimaryES<IBCDataPackageService>())
                {
                    // If the data package service client cannot be obtained, the error is logged
                    // and the package stays Released without a finalize task.
                    if (svcWrapper == null)
                    {
                        LogFacade.WriteError("Data Package service not available.", LogCategory.StartUp);
                        return;
                    }

                    svcWrapper.Client.StartPackageFinalizeTask(taskInput);
                }
            }
        }

        /// <summary>
        /// Reports one queue item's result on its package entry. The success and fail flags each
        /// come from the status, so any other status sends both as false. The timestamp passed is
        /// JobStarted, and nothing happens when the job has no package provider.
        /// </summary>
        void IPublishSourceItemProvider.UpdateSourceItemAfterPublising(QueueItem item, DateTime synchronizedAt)
        {
            var itemProvider = JobConfiguration.ItemProvider as DataPackageItemProvider;
            if (itemProvider != null)
            {
                var packageID = itemProvider.PackageID;
                var itemID = item.ItemId;
                ExplorerServerHelper.CollectionsService.UpdatePackageItem(
                    SourceDms.Name,
                    packageID,
                    BusinessObjectCategory.Document,
                    itemID,
                    item.Status == QueueItemStatus.Success,
                    item.Status == QueueItemStatus.Fail,
                    item.ProcessComments,
                    JobStarted);
            }
        }

    }
}
