using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Publisher.Metadata;

namespace FenveTor.Publisher
{
    /// <summary>
    /// One document (or folder, project, tag) that a publish job carries from its source
    /// repository through the rendition modules to its target repository.
    /// </summary>
    public class PublishWorkItem : WorkItemBase
    {
        private readonly Dictionary<string, object> _runTimeData = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public PublishWorkItem(QueueItem queueItem, IWorkItemLog log)
            : base(queueItem)
        {
            QueueItem = queueItem;
            Log = log ?? new WorkItemLog();
            Source = new DmsEntity();
            Target = new DmsEntity();
            Content = new WorkItemContent();
            ExtendedData = new WorkItemExtendedData();
            WorkItemOptions = new WorkItemOptions();
            Dependencies = new List<DmsEntity>();
            RelatedItems = new List<PublishWorkItem>();
            if (queueItem != null)
            {
                Source.ID = queueItem.ItemId;
                Source.RevisionID = queueItem.RevisionId;
                Source.VaultPath = queueItem.DocumentPath;
                Source.Name = string.IsNullOrEmpty(queueItem.DocumentPath) ? null : System.IO.Path.GetFileName(queueItem.DocumentPath);
                PublishOptions = queueItem.PublishOptions;
                RenderOptions = queueItem.RenderOptions;
                if (queueItem.RunTimeData != null)
                {
                    foreach (var entry in queueItem.RunTimeData)
                        _runTimeData[entry.Key] = entry.Value;
                }
            }
        }

        /// <summary>
        /// The publishing queue entry this work item was made from (null for items that a
        /// provider makes without a queue entry).
        /// </summary>
        public QueueItem QueueItem { get; private set; }

        public string ID
        {
            get { return Source.ID; }
        }

        public string RevisionID
        {
            get { return Source.RevisionID; }
        }

        public DmsEntity Source { get; private set; }

        public DmsEntity Target { get; private set; }

        public WorkItemContent Content { get; private set; }

        public WorkItemExtendedData ExtendedData { get; private set; }

        public WorkItemOptions WorkItemOptions { get; private set; }

        /// <summary>
        /// Packed publish options of the queue entry (see <see cref="PublishOptionsHelper"/>).
        /// </summary>
        public string PublishOptions { get; set; }

        /// <summary>
        /// Packed render options of the queue entry ("name=value;...").
        /// </summary>
        public string RenderOptions { get; set; }

        public IWorkItemLog Log { get; private set; }

        /// <summary>
        /// True when the source revision is not the current one; renderers then leave the title
        /// blocks alone.
        /// </summary>
        public bool IsOutdatedRevision { get; set; }

        /// <summary>
        /// Entities that must be published with this item. While the list is not empty the job
        /// runs the item again (the source adapter removes an entry each time it is done).
        /// </summary>
        public List<DmsEntity> Dependencies { get; private set; }

        /// <summary>
        /// Related items read together with this one (relation resolution).
        /// </summary>
        public List<PublishWorkItem> RelatedItems { get; private set; }

        public void AddDependency(string id, string revisionID, string vaultPath, BusinessObjectCategory category)
        {
            Dependencies.Add(new DmsEntity
            {
                ID = id,
                RevisionID = revisionID,
                VaultPath = vaultPath,
                Name = string.IsNullOrEmpty(vaultPath) ? null : System.IO.Path.GetFileName(vaultPath),
                Category = category
            });
        }

        public void SetRunTimeData(string key, object value)
        {
            _runTimeData[key] = value;
        }

        public object GetRunTimeData(string key, object defaultValue)
        {
            object value;
            return _runTimeData.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Run-time value stored with a queue item, or <paramref name="defaultValue"/>.
        /// </summary>
        public static object GetRunTimeData(QueueItem item, string key, object defaultValue)
        {
            object value;
            return item != null && item.RunTimeData != null && item.RunTimeData.TryGetValue(key, out value) ? value : defaultValue;
        }

        protected override string GetWorkItemDescription()
        {
            return Source.ToString();
        }
    }

    /// <summary>
    /// The content files of a work item.
    /// </summary>
    public class WorkItemContent
    {
        public WorkItemContent()
        {
            NativeContent = new DmsContentInfo();
            SourceRendition = new DmsContentInfo();
            RenderEngineOutput = new DmsContentInfo();
            PDFTronXOD = new DmsContentInfo();
            HybridParts = new List<DmsContentInfo>();
            NativeRedlineFilePathsForAutoVueRenderEngine = new List<string>();
        }

        public DmsContentInfo NativeContent { get; private set; }

        /// <summary>
        /// A rendition that already exists in the source repository.
        /// </summary>
        public DmsContentInfo SourceRendition { get; private set; }

        /// <summary>
        /// The file made by the rendition module.
        /// </summary>
        public DmsContentInfo RenderEngineOutput { get; private set; }

        public DmsContentInfo PDFTronXOD { get; private set; }

        public List<DmsContentInfo> HybridParts { get; private set; }

        public List<string> NativeRedlineFilePathsForAutoVueRenderEngine { get; private set; }
    }

    /// <summary>
    /// Processing switches of a single work item, set by the adapters and the item provider.
    /// </summary>
    public class WorkItemOptions
    {
        public bool ExcludeNative { get; set; }
        public bool UseContentReference { get; set; }
        /// <summary>
        /// The item is handled outside the publish pipeline: it is neither read, rendered nor
        /// written.
        /// </summary>
        public bool NoProcessingRequired { get; set; }
        /// <summary>
        /// The item is read and written but not rendered.
        /// </summary>
        public bool NoRenderOption { get; set; }
        public bool DoNotPublishOption { get; set; }
        public bool TargetEqualSource { get; set; }
        public bool ResolveRelations { get; set; }
        public bool PublishMultipleRevisions { get; set; }
        public bool PublishOutDatedRevisions { get; set; }
        public bool PublishUnderChangeRevision { get; set; }
        public string MocOwnership { get; set; }
        public bool MocIsMaster { get; set; }
        public DeletedItemPublishOption DeleteOption { get; set; }
    }

    /// <summary>
    /// Repository data of a work item that the source adapter reads and the target adapter
    /// writes.
    /// </summary>
    public class WorkItemExtendedData
    {
        public WorkItemExtendedData()
        {
            Relations = new List<DmsEntityRelation>();
            FolderPath = new List<FolderWithID>();
        }

        public BusinessObjectCategory Category { get; set; }
        public string GlobalID { get; set; }
        public string GlobalRevisionID { get; set; }
        public string AMObjectID { get; set; }
        public string MasterID { get; set; }
        public string DisplayName { get; set; }
        public string DocumentNumber { get; set; }
        public string ObjectTagNumber { get; set; }
        public string ProjectID { get; set; }
        public string ProjectNumber { get; set; }
        public string WorkItemProjectID { get; set; }
        public string WorkItemProjectParentID { get; set; }
        public List<FolderWithID> FolderPath { get; private set; }
        public string ItemTypeName { get; set; }
        public string ItemTypeDisplayName { get; set; }
        public string ItemIssueReason { get; set; }
        public string RevisionNumber { get; set; }
        public bool IsCurrentRevision { get; set; }
        public bool IsUnderRevisionByAnyone { get; set; }
        public bool HasRevisionUnderChange { get; set; }
        public bool IsProjectCopyActive { get; set; }
        public DateTime EffectivityStart { get; set; }
        public DateTime Modified { get; set; }
        public DateTime FTUpdated { get; set; }
        public string CreatedByUserName { get; set; }
        public string ModifiedByUserName { get; set; }
        public DocumentWorkflowState MeridianDocumentWorkflowStatus { get; set; }
        public string MeridianDocumentWorkflowState { get; set; }
        public string MeridianDocumentWorkflowStatusText { get; set; }
        public string MeridianDocumentWorkflowStatusAction { get; set; }
        public string[] MeridianDocumentWorkflowStatusPersons { get; set; }
        public string[] MeridianDocumentWorkflowManagers { get; set; }
        public string MeridianDocumentWorkflowStatusInProject { get; set; }
        public string MeridianWorkflowLog { get; set; }
        public string RenditionPageLayout { get; set; }
        public string RenditionPageOrientation { get; set; }
        public string RenditionPageSize { get; set; }
        public string RenditionPenSettingsFile { get; set; }
        public string RenditionRenderColor { get; set; }
        public int RenditionPrintQuality { get; set; }
        public string RenditionXODResolution { get; set; }
        public DateTime? RenditionUpdated { get; set; }
        public DateTime? RetentionExpirationDate { get; set; }
        public bool? RetentionRemoveLocalCopy { get; set; }
        public DateTime? RetentionRestrictedAccessDate { get; set; }
        public DateTime? RetentionModified { get; set; }
        public string RetentionModifiedBy { get; set; }
        public List<DmsEntityRelation> Relations { get; private set; }
    }
}
