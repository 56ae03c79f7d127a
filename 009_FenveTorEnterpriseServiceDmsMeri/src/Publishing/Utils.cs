/*
 * Static helpers that publishing adapters call against a vault repository. They cover locating
 * folders and documents, walking a document's revision history, and ownership through the document
 * lock ID. They also write metadata, rebuild earlier revisions on a target, read workflow logs,
 * handle drawing layout properties and references, run script events and start prior-revision
 * watermarking. Several helpers take an optional log callback. They report per-item failures there
 * (a property save, a global ID, a workflow log, a script event) and carry on, so one bad value
 * does not stop the publish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Publisher;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// Vault helpers shared by the publishing adapters of this module (and by the package import of 010).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The property set that holds the drawing layout properties.
        /// </summary>
        public const string DrawingLayoutPropertySetName = "DrawingLayout";

        /// <summary>
        /// The reference type that links a published drawing layout to its drawing.
        /// </summary>
        public const string DrawingLayoutReferenceTypeName = "DrawingLayout";

        /// <summary>
        /// The lock that marks a document whose ownership (master copy) lies with another vault.
        /// </summary>
        internal const string OwnershipReleasedLockID = "MOC";

        #region Repository

        public static string GetRepositoryAddress(string dataStoreName, string machineName)
        {
            // The address is upper-cased, so "Store1" on "srv1" and "STORE1" on "SRV1" both give
            // "STORE1@SRV1" and compare equal.
            return string.Format("{0}@{1}", dataStoreName, machineName).ToUpperInvariant();
        }

        public static BCRepository CreateTransaction(string dataStoreName, string machineName, bool detectChangedDocuments)
        {
            return BCMeridian.CreateTransaction(dataStoreName, machineName, detectChangedDocuments);
        }

        public static string GetServerVersion(PublishAdapterBase adapter, BCRepository repository)
        {
            return string.Format("{0} ({1}): {2}", DmsMeridianResources.MeridianServerVersion, adapter.ModuleName, repository.EDMServerVersion);
        }

        public static BCFolder GetFolderFromPath(BCRepository repository, string path)
        {
            // An empty path and "\" both mean the vault root.
            if (string.IsNullOrEmpty(path) || path == "\\")
            {
                return repository.Root;
            }

            // A missing path gives null, and so does an existing path that is not a folder,
            // because of the as-cast.
            return repository.FSObjectExists(path) ? repository.GetFSObject(path) as BCFolder : null;
        }

        /// <summary>
        /// Gives the document ID that carries the global ID, or null when no document carries it.
        /// </summary>
        public static string GetDocumentIdWithGlobalId(BCRepository repository, string globalID)
        {
            // An empty global ID returns null without querying the repository.
            if (string.IsNullOrEmpty(globalID))
            {
                return null;
            }

            try
            {
                string id = repository.GetDocumentIDWithGlobalID(globalID);
                // An empty ID and a MeridianException both map to null, so callers need test only
                // for null.
                return string.IsNullOrEmpty(id) ? null : id;
            }
            catch (MeridianException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gives the ID of the project that holds the object, or an empty string when it is in no project.
        /// </summary>
        public static string GetProjectFolderID(BCFSObject fsobject, BCRepository repository, Action<string> log)
        {
            if (fsobject == null)
            {
                return string.Empty;
            }

            try
            {
                // A folder is its own starting point; any other object starts from its parent
                // folder.
                BCFolder folder = fsobject as BCFolder ?? fsobject.ParentFolder;
                if (folder == null)
                {
                    return string.Empty;
                }

                // A document's own folder may be the project; a folder gives the project above it.
                if (!(fsobject is BCFolder) && folder.IsProject)
                {
                    return folder.ID;
                }

                return folder.ParentProjectID ?? string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception is passed to the optional log and turned into the "no project"
                // result.
                log?.Invoke(ex.Message);
                return string.Empty;
            }
        }

        #endregion

        #region Documents and revisions

        /// <summary>
        /// Creates a document of the named type (or the default type) at the vault path; missing folders are created.
        /// </summary>
        public static BCDocument CreateDocument(BCRepository repository, string vaultPath, string documentTypeName)
        {
            // For "\Projects\P1\a.dwg" the folder path is "\Projects\P1", split into "Projects"
            // and "P1". Each existing segment is reused and each missing one is created under the
            // folder reached so far.
            string folderPath = Path.GetDirectoryName(vaultPath) ?? "\\";
            BCFolder folder = repository.Root;
            foreach (string name in folderPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // TrimEnd keeps the root "\" from doubling: root plus "Projects" gives
                // "\Projects".
                string childPath = folder.Path.TrimEnd('\\') + "\\" + name;
                // An existing object at a segment's path is cast to BCFolder, so a document with
                // that path makes the cast throw.
                folder = repository.FSObjectExists(childPath) ? (BCFolder)repository.GetFSObject(childPath) : folder.NewFolder(name);
            }

            // An empty type name passes null to NewDocument, which the summary describes as the
            // default type.
            BCDocumentType type = string.IsNullOrEmpty(documentTypeName) ? null : repository.Environment.DocumentTypes[documentTypeName];
            BCDocument document = folder.NewDocument(type);
            document.DisplayName = Path.GetFileName(vaultPath);
            return document;
        }

        /// <summary>
        /// Gives the revision with the given version ID, or the document itself for an empty or current ID.
        /// </summary>
        public static BCDocument GetDocumentVersion(BCDocument document, string revisionID)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // IDs compare without regard to case. An ID that matches no revision also falls back
            // to the document itself instead of failing.
            if (!string.IsNullOrEmpty(revisionID) && !string.Equals(document.Versionable.VersionID, revisionID, StringComparison.OrdinalIgnoreCase))
            {
                BCDocument version = document.Versionable.Versions.FirstOrDefault(v => string.Equals(v.Versionable.VersionID, revisionID, StringComparison.OrdinalIgnoreCase));
                if (version != null)
                {
                    return version;
                }
            }

            return document;
        }

        /// <summary>
        /// Gives the revision at the history index (0 is the oldest).
        /// </summary>
        public static BCDocument GetVersionItem(BCDocument document, int index)
        {
            var versions = document.Versionable.Versions;
            // An out-of-range index raises InvalidOperationException with the resource message,
            // not an index exception from the collection.
            if (index < 0 || index >= versions.Count)
            {
                throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_GetVersionItemFailed);
            }

            return versions[index];
        }

        /// <summary>
        /// Gives the history index of the revision with the version ID, or -1.
        /// </summary>
        public static int GetVersionIndexByVersionID(BCDocument document, string versionID)
        {
            var versions = document.Versionable.Versions;
            for (int index = 0; index < versions.Count; index++)
            {
                if (string.Equals(versions[index].Versionable.VersionID, versionID, StringComparison.OrdinalIgnoreCase))
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gives the revision before the document's own, or null for a first revision.
        /// </summary>
        public static BCDocument GetDocumentPreviousRevision(BCDocument document)
        {
            // The document's own version ID is looked up in its history. If it is absent, index
            // becomes Count, so the newest history entry counts as the previous revision. With 3
            // entries, own at index 2 gives versions[1], own at 0 gives null, and own absent gives
            // versions[2].
            int index = GetVersionIndexByVersionID(document, document.Versionable.VersionID);
            var versions = document.Versionable.Versions;
            if (index < 0)
            {
                index = versions.Count;
            }

            return index > 0 ? versions[index - 1] : null;
        }

        public static BCDocument GetMasterDocument(BCDocument document)
        {
            // MasterCopy is read only when a master ID is set; a document with no master gives
            // null without touching it.
            return string.IsNullOrEmpty(document.MasterCopyID) ? null : document.MasterCopy;
        }

        /// <summary>
        /// A project copy is active while its master has not yet been replaced by it.
        /// </summary>
        public static bool IsProjectCopyActive(BCDocument document)
        {
            // A copy stops being active once its workflow status carries the Released flag.
            return !string.IsNullOrEmpty(document.MasterCopyID) && !document.Workflow.Status.HasFlag(DocumentWorkflowFlags.Released);
        }

        public static BCReadOnlyCollection<BCHybridPartDocument> GetHybridParts(BCDocument document)
        {
            BCHybridMainDocument main = document as BCHybridMainDocument;
            // A document that is not a hybrid main document gives null, not an empty collection.
            return main != null ? main.HybridParts() : null;
        }

        public static bool IsDocumentLocked(BCDocument document, Action<string> log)
        {
            // Any non-empty lock counts, including OwnershipReleasedLockID set by
            // ReleaseOwnership.
            if (string.IsNullOrEmpty(document.LockID))
            {
                return false;
            }

            log?.Invoke(DmsMeridianResources.Log_DocumentLocked);
            return true;
        }

        public static void SetGlobalIDIfEmpty(BCDocument document, string globalID, Action<string> log)
        {
            // An existing global ID is never overwritten.
            if (!string.IsNullOrEmpty(document.GlobalID))
            {
                return;
            }

            try
            {
                log?.Invoke(string.Format(DmsMeridianResources.Log_SetGlobalId, globalID));
                document.GlobalID = globalID;
            }
            catch (Exception ex)
            {
                // A failed assignment is only logged, so the caller continues without a global ID.
                log?.Invoke(string.Format(DmsMeridianResources.Log_SetGlobalId_Failed, ex.Message));
            }
        }

        #endregion

        #region Ownership (master management)

        /// <summary>
        /// The vault owns the document while no other vault holds it locked.
        /// </summary>
        public static bool HasOwnership(BCDocument document)
        {
            // Ownership and IsDocumentLocked test the same LockID, so an owned document is never
            // reported as locked; a null document has no ownership.
            return document != null && string.IsNullOrEmpty(document.LockID);
        }

        public static bool GrantOwnership(BCDocument document)
        {
            // The result re-reads the lock after clearing it, so false means the repository did
            // not accept the cleared value.
            document.LockID = string.Empty;
            return HasOwnership(document);
        }

        public static void ReleaseOwnership(BCDocument document)
        {
            if (document != null)
            {
                // A null document is ignored; otherwise the marker lock makes HasOwnership false
                // until GrantOwnership clears it.
                document.LockID = OwnershipReleasedLockID;
            }
        }

        #endregion

        #region Metadata

        public static void SaveMetadata(BCDocument document, IEnumerable<DmsMetaData> metadata, Action<string> log)
        {
            // Drawing layout properties are skipped here; they are stored per layout, as
            // GetDrawingLayoutPropertyValues reads them.
            foreach (DmsMetaData data in metadata.Where(m => !IsDrawingLayoutProperty(m.MetaData)))
            {
                // A value in set "Custom" named "Title" is saved as "Custom.Title"; a value with
                // no set name uses the bare name.
                string fullName = string.IsNullOrEmpty(data.MetaData.PropertySetName) ? data.Name : data.MetaData.PropertySetName + "." + data.Name;
                try
                {
                    document.Repository.SavePropertyValue(document, fullName, data.Value);
                }
                catch (Exception ex)
                {
                    // A failing property is logged and the loop goes on with the rest.
                    log?.Invoke(string.Format(DmsMeridianResources.Error_SavePropertyFailed, fullName, ex.Message));
                }
            }
        }

        /// <summary>
        /// Writes the item's own values: its global ID and display name.
        /// </summary>
        public static void SaveMetadata(BCDocument document, PublishWorkItem workItem, Action<string> log)
        {
            log?.Invoke(DmsMeridianResources.Log_SaveDocumentMetadata);
            // An empty global ID on the work item writes nothing.
            if (!string.IsNullOrEmpty(workItem.ExtendedData.GlobalID))
            {
                SetGlobalIDIfEmpty(document, workItem.ExtendedData.GlobalID, log);
            }
        }

        public static void CopyModificationInfo(BCDocument source, BCDocument target)
        {
            target.Modified = source.Modified;
            target.ModifiedBy = source.ModifiedBy;
        }

        public static void CopyModificationInfo(PublishWorkItem workItem, BCDocument target)
        {
            // DateTime.MinValue and an empty user name count as unset, so the target keeps its own
            // values for them.
            if (workItem.ExtendedData.Modified != DateTime.MinValue)
            {
                target.Modified = workItem.ExtendedData.Modified;
            }

            if (!string.IsNullOrEmpty(workItem.ExtendedData.ModifiedByUserName))
            {
                target.ModifiedBy = workItem.ExtendedData.ModifiedByUserName;
            }
        }

        public static void CopyRevisionInfo(BCDocument source, BCDocument target)
        {
            // The source's version number is stored as the target's AMVersionable.RevisionNumber
            // property.
            target.Repository.SavePropertyValue(target, "AMVersionable.RevisionNumber", source.Versionable.VersionNr);
        }

        public static void CopyRevisionInfo(PublishWorkItem workItem, BCDocument target)
        {
            if (!string.IsNullOrEmpty(workItem.ExtendedData.RevisionNumber))
            {
                target.Repository.SavePropertyValue(target, "AMVersionable.RevisionNumber", workItem.ExtendedData.RevisionNumber);
            }
        }

        /// <summary>
        /// Recreates the source's earlier revisions on the target, oldest first, each with the named
        /// properties (and the modification info when asked).
        /// </summary>
        public static void CopyRevisions(BCDocument source, string targetID, BCRepository targetRepository, List<string> sourceProperties, List<string> targetProperties,
            bool preserveModificationInfo, Action<string> log)
        {
            // The source's current version is excluded, so only earlier revisions are recreated,
            // in the order Versions gives them.
            var versions = source.Versionable.Versions.Where(v => !string.Equals(v.Versionable.VersionID, source.Versionable.VersionID, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (BCDocument version in versions)
            {
                log?.Invoke(string.Format(DmsMeridianResources.Log_CopyRevision, version.Versionable.VersionNr));
                // The target is fetched by ID again on every pass, after the previous revision's
                // EndDraftVersion.
                BCDocument target = (BCDocument)targetRepository.GetFSObject(targetID);
                // Each source revision becomes one draft version on the target, carrying that
                // revision's workflow comment; EndDraftVersion below closes it.
                target.Versionable.BeginDraftVersion(version.Workflow.Comment);

                // Properties pair by position, and the longer list's extra names are ignored: with
                // 3 source and 2 target names, only the first two pairs are copied.
                for (int i = 0; i < sourceProperties.Count && i < targetProperties.Count; i++)
                {
                    try
                    {
                        // Each value is read from the historic revision in the source repository
                        // and written to the target's draft; a failure is logged per property.
                        targetRepository.SavePropertyValue(target, targetProperties[i], source.Repository.LoadPropertyValue(version, sourceProperties[i]));
                    }
                    catch (Exception ex)
                    {
                        log?.Invoke(string.Format(DmsMeridianResources.Error_SavePropertyFailed, targetProperties[i], ex.Message));
                    }
                }

                CopyRevisionInfo(version, target);
                if (preserveModificationInfo)
                {
                    CopyModificationInfo(version, target);
                }

                target.Versionable.EndDraftVersion();
            }
        }

        #endregion

        #region Workflow

        public static string GetWorkflowLog(PublishAdapterBase adapter, PublishWorkItem workItem, BCDocument revision, BCDocumentWorkflow workflow)
        {
            try
            {
                // An explicit workflow is used first, then the revision's own. A read failure is
                // written to the work item's log and gives null.
                return (workflow ?? revision.Workflow).Log;
            }
            catch (Exception ex)
            {
                workItem.WriteLog(adapter, string.Format(DmsMeridianResources.Error_DocumentWFLogReadFailed, ex.Message));
                return null;
            }
        }

        public static string GetWorkflowLog(PublishAdapterBase adapter, PublishWorkItem workItem, BCProject project)
        {
            try
            {
                // A project keeps its workflow log as a property of the project workflow.
                return Convert.ToString(project.Repository.LoadPropertyValue(project, "AMProjectWorkflowPropertySet.Log", PropertyDefFlags.eSetValueNullIfPDNotFound));
            }
            catch (Exception ex)
            {
                workItem.WriteLog(adapter, string.Format(DmsMeridianResources.Error_DocumentWFLogReadFailed, ex.Message));
                return null;
            }
        }

        #endregion

        #region Drawing layouts

        public static bool IsDrawingLayoutProperty(DmsMetaDataDefinition definition)
        {
            // The set name is compared without regard to case, and a null definition is never a
            // layout property.
            return definition != null && string.Equals(definition.PropertySetName, DrawingLayoutPropertySetName, StringComparison.OrdinalIgnoreCase);
        }

        public static List<DmsMetaDataDefinition> GetDrawingLayoutProperties(BCRepository repository)
        {
            var result = new List<DmsMetaDataDefinition>();
            // A vault without the DrawingLayout property set gives an empty list. Each definition
            // found is marked ReadOnly.
            BCPropertySet set = repository.Environment.PropertySets.FirstOrDefault(p => string.Equals(p.Name, DrawingLayoutPropertySetName, StringComparison.OrdinalIgnoreCase));
            if (set == null)
            {
                return result;
            }

            foreach (BCPropertyDef def in set.PropertyDefs)
            {
                result.Add(new DmsMetaDataDefinition(def.Name, def.DisplayName, set.Name, set.DisplayName) { ReadOnly = true });
            }

            return result;
        }

        /// <summary>
        /// Reads the layout's values of the drawing layout properties; a layout keeps them under
        /// "&lt;set&gt;.&lt;layout&gt;.&lt;property&gt;" of the document.
        /// </summary>
        public static List<DmsMetaData> GetDrawingLayoutPropertyValues(BCRepository repository, BCDocument document, string layoutName, IEnumerable<DmsMetaDataDefinition> layoutProperties)
        {
            var result = new List<DmsMetaData>();
            foreach (DmsMetaDataDefinition definition in layoutProperties)
            {
                // For layout "A1" and property "Scale", the path read is "DrawingLayout.A1.Scale".
                object value = repository.LoadPropertyValue(document, string.Format("{0}.{1}.{2}", DrawingLayoutPropertySetName, layoutName, definition.Name), PropertyDefFlags.eSetValueNullIfPDNotFound);
                result.Add(new DmsMetaData(definition, value));
            }

            return result;
        }

        public static BCDocRefType CreateDrawingLayoutReferenceType(BCRepository repository)
        {
            BCDocRefType type = repository.Environment.DocRefTypes.FirstOrDefault(t => string.Equals(t.Name, DrawingLayoutReferenceTypeName, StringComparison.OrdinalIgnoreCase));
            // An existing reference type is reused, matched without regard to case, and created
            // only when absent.
            return type ?? repository.Environment.NewDocRefType(DrawingLayoutReferenceTypeName);
        }

        /// <summary>
        /// Links the document published for a drawing layout to the drawing's own published document.
        /// </summary>
        public static void CreateDrawingLayoutReference(BCRepository repository, PublishWorkItem workItem, string targetID)
        {
            // Work items without a current drawing layout create no reference.
            if (string.IsNullOrEmpty(workItem.GetCurrentDrawingLayoutName()))
            {
                return;
            }

            string drawingID = GetDocumentIdWithGlobalId(repository, workItem.ExtendedData.GlobalID);
            // No reference is made when no document carries the item's global ID, or when that
            // document is the target itself, which would link it to itself.
            if (string.IsNullOrEmpty(drawingID) || string.Equals(drawingID, targetID, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            BCDocument drawing = (BCDocument)repository.GetFSObject(drawingID);
            // The reference is stored on the drawing and points to the layout's target document.
            drawing.NewDocRef(targetID, CreateDrawingLayoutReferenceType(repository));
        }

        #endregion

        #region References

        public static void CreateDocumentReference(BCRepository repository, BCDocument document, DmsEntityReference relation, string relatedDocumentID)
        {
            // Unlike the drawing layout type, a missing reference type is not created; the call
            // throws instead.
            BCDocRefType type = repository.Environment.DocRefTypes.FirstOrDefault(t => string.Equals(t.Name, relation.TypeName, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_CreateReferenceFailed);
            }

            // For an Incoming relation, the reference is stored on the related document and points
            // to this one. Otherwise this document points to the related one.
            if (relation.Direction == DmsEntityReferenceDirection.Incoming)
            {
                ((BCDocument)repository.GetFSObject(relatedDocumentID)).NewDocRef(document.ID, type);
            }
            else
            {
                document.NewDocRef(relatedDocumentID, type);
            }
        }

        #endregion

        #region Script events

        public static bool IsPublisherEventEnabled(PublishingConfiguration configuration, PublishWorkItem workItem)
        {
            // Script events run only when the vault adaptor settings exist, events are enabled,
            // and the work item needs processing.
            return configuration.MerdianAdaptorSettings != null && configuration.MerdianAdaptorSettings.EnableScriptEvents && !workItem.WorkItemOptions.NoProcessingRequired;
        }

        public static string GetPublishOptionsForVbEvents(Publisher.Configurations.JobConfiguration jobConfiguration, PublishWorkItem workItem)
        {
            // A null PublishOptions becomes an empty string.
            return workItem.PublishOptions ?? string.Empty;
        }

        /// <summary>
        /// Runs the vault's script event for the document (or the vault) and gives its result. A failed
        /// event is logged and gives null.
        /// </summary>
        public static object RaiseVbEvent(BCRepository repository, string documentId, string eventName, object arg, Action<string> log)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            if (log == null)
            {
                // Without a callback, failures go to Trace.
                log = message => Trace.WriteLine(message);
            }

            try
            {
                // An empty ID runs the event with no document, at vault level.
                var document = !string.IsNullOrEmpty(documentId) ? repository.GetFSObject(documentId) : null;
                using (var serviceProvider = new BCServiceProvider(repository))
                using (var scriptExecutor = new BCSMetadata(serviceProvider, document))
                {
                    object result = scriptExecutor.EvaluateScriptExpression(eventName, arg);
                    // Auto properties are saved after evaluation. Any exception in lookup,
                    // evaluation or saving is logged and gives null, the same result as an event
                    // that returns null.
                    scriptExecutor.SaveAutoProperties();
                    return result;
                }
            }
            catch (Exception ex)
            {
                log(string.Format("{0}: {1}", eventName, ex.Message));
                return null;
            }
        }

        #endregion

        #region Watermarking

        /// <summary>
        /// Watermarks the rendition of the revision before the item's target revision. The watermark is
        /// applied by a post-rendering (watermarking) module, which this build does not hold.
        /// </summary>
        public static bool WatermarkPriorRevision(PublishWorkItem workItem, Publisher.Configurations.JobConfiguration jobConfiguration, BCRepository repository,
            string workingDirectory, bool renditionOnly, Action<string> log)
        {
            log(DmsMeridianResources.Log_InitiatePriorWatermarking);
            // An empty target ID, or a target that is not a document, leaves no prior revision, so
            // the method returns false.
            BCDocument target = string.IsNullOrEmpty(workItem.Target.ID) ? null : repository.GetFSObject(workItem.Target.ID) as BCDocument;
            BCDocument prior = target != null ? GetDocumentPreviousRevision(target) : null;
            if (prior == null)
            {
                log(DmsMeridianResources.Log_NoRevisionToWatermark);
                return false;
            }

            // Whenever a prior revision exists, the method throws ArgumentException, so callers
            // must expect either false or this exception.
            throw new ArgumentException(DmsMeridianResources.Argument_WatermarkingModuleNotFound);
        }

        #endregion
    }
}
