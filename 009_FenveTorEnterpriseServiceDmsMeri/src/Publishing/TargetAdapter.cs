/*
 * Publishes work items into a document vault as a publishing target, either by writing content,
 * metadata, references, workflow state and ownership, or, when the behavior is RenditionOnly, by
 * replacing only the rendition of the document that already exists. The base-class hooks share
 * state through the work item: Target.ID and Target.VaultPath are resolved, rewritten or created
 * here and read by later steps. Every write opens its own repository through
 * CreateMeridianTransaction, disposes it with using and keeps changes by calling Commit. Tag
 * settings loaded in JobInitializeCore are later read when tag relations are turned into
 * references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Dms.Meridian.Tasks.AssetManagement;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Metadata;
using FenveTor.Publisher.Modules;
using FenveTor.Supports;
using FenveTor.MeridianProxy.Supports.AML;


namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// Represents the Meridian target adapter.
    /// </summary>
    [PublishingModule(DmsCategory.Meridian)]
    public sealed class TargetAdapter : PublishTargetAdapterBase, IMeridianPublishAdapter
    {
        #region Constructors

        /// <summary>
        /// Created once in the constructor and queried with the vault's data store and server, so
        /// repeated metadata-definition requests on this adapter share one cache.
        /// </summary>
        private readonly MetaDataCache _metaDataCache;

        /// <summary>
        /// Set by InitializeAimSettings during JobInitializeCore and read by
        /// ConvertTagDocRelationToReferences; it stays null until job initialization has run.
        /// </summary>
        private BCAimsModuleSettings _aimsSettings;

        public TargetAdapter()
            : base(DmsMeridianResources.ModuleName)
        {
            _metaDataCache = new MetaDataCache();
        }
        /// <summary>
        /// JobItemCompleteCore appends the target ID of each item that did not fail and carries the
        /// MocUpdateNonEffective option; there is no duplicate check, so an ID appears once per
        /// completion.
        /// </summary>
        List<string> _MastersToBeCheckedOut = new List<string>();
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Meridian DMS.
        /// </summary>
        private MeridianSpecification MeridianSpecification
        {
            get
            {
                // A TargetDms of another type fails at this cast with InvalidCastException; only a
                // null value reaches the InvalidOperationException below, which names the concrete
                // adapter type.
                var result = (MeridianSpecification)TargetDms;

                if (result == null)
                {
                    throw new InvalidOperationException(
                        string.Format(DmsMeridianResources.InvalidOperation_Module_NotInitialized,
                                      GetType().FullName));
                }

                return result;
            }
        }

        #endregion

        #region Methods

        protected override void WriteEntityCore(PublishWorkItem workItem)
        {
            // Each item gets its own subfolder under the job's temporary path, prepared by
            // DirectoryEx.CreateEmptyDirectory; UpdateContent and UpdateRendition pass it on when
            // watermarking the prior revision.
            var workingDirectory = Path.Combine(JobConfiguration.TemporaryPath, "MeridianTarget");
            DirectoryEx.CreateEmptyDirectory(workingDirectory);

            // Binds the work item and this adapter once, so every helper below can log with a
            // plain string.
            Action<string> log = message => workItem.WriteLog(this, message);

            // Every behavior other than RenditionOnly writes the full document; RenditionOnly only
            // swaps the rendition of the existing document, whose ID JobItemInitializeCore copied
            // from the source.
            if (PublishingConfiguration.Behavior != PublishBehavior.RenditionOnly)
            {
                // DoNotPublishOption skips the content pass only; references and ownership below
                // still run against whatever Target.ID already holds.
                if (!workItem.WorkItemOptions.DoNotPublishOption)
                {
                    UpdateContent(workItem, workingDirectory, log);
                }

                // A second content pass runs only for Publish behavior, without global-ID
                // matching, with native content included, and when the source and target vault
                // paths differ ignoring case. Example: source "\A\pump.dwg" and target
                // "\B\pump.dwg" first write \B, then this block updates the document at the source
                // location as well.
                if (PublishingConfiguration.Behavior == PublishBehavior.Publish &&
                    !PublishingConfiguration.MerdianAdaptorSettings.IdentifyByGlobalId &&
                    !workItem.WorkItemOptions.ExcludeNative && !string.Equals(workItem.Source.VaultPath, workItem.Target.VaultPath, StringComparison.OrdinalIgnoreCase)
                    )
                {
                    // Special case: the path changed.

                    // save the original path and id, they may be changed in the following work.
                    var contentFilePath = workItem.Target.ContentFilePath;
                    // The ID and vault path are saved because the redirected pass below overwrites
                    // them, and the later reference and ownership steps must again address the
                    // newly published document.
                    var targetId = workItem.Target.ID;
                    var targetVaultPath = workItem.Target.VaultPath;

                    // change the path and id to point to the item location, not new location.
                    workItem.Target.ContentFilePath = workItem.Source.ContentFilePath;
                    // With the ID cleared, UpdateContent resolves the document by VaultPath
                    // through PathToID when one exists there, and otherwise creates a new one.
                    workItem.Target.ID = null;
                    workItem.Target.ChangeFileName(workItem.Source.Name);
                    // UpdateContent applies redlines only from NativeContent.RedlineFilePath, so
                    // the source rendition's redline is moved there for this pass.
                    workItem.Content.NativeContent.RedlineFilePath =
                        workItem.Content.SourceRendition.RedlineFilePath; // copy redline data to avoid following replacement action.

                    // Runs the full content logic, including the Retire and Unretire options and
                    // check-in, against the source-side location.
                    UpdateContent(workItem, workingDirectory, log);

                    // restore the path and id
                    workItem.Target.ContentFilePath = contentFilePath;
                    workItem.Target.ID = targetId;
                    workItem.Target.VaultPath = targetVaultPath;
                    // If the pass applied the redline, UpdateContent has already set
                    // NativeContent's path to an empty string, so copying it back blanks the
                    // source rendition's redline and keeps it from being applied a second time.
                    workItem.Content.SourceRendition.RedlineFilePath = workItem.Content.NativeContent.RedlineFilePath; // copy redline data to avoid following replacement action.
                }

                // Both steps need Target.ID, which UpdateContent fills in when it creates a new
                // document, so they must follow the content pass.
                UpdateReferences(workItem, log);
                UpdateForMasterManagement(workItem);
            }
            else
            {
                // Only the rendition stream changes here; metadata, references, workflow and
                // ownership are left as they are.
                UpdateRendition(workItem, workingDirectory, log);
            }
        }

        protected override IList<DmsMetaDataDefinition> GetMetaDataDefinitionsCore()
        {
            // An invalid configuration yields an empty list here instead of letting the
            // MeridianSpecification getter or a transaction throw.
            if (!Valid)
            {
                return new List<DmsMetaDataDefinition>();
            }

            return _metaDataCache.Get(MeridianSpecification.DataStore, MeridianSpecification.Server);
        }

        protected override bool JobInitializeCore()
        {
            // Runs before the behavior check and opens a transaction, so an invalid vault
            // configuration throws here with the validation message.
            InitializeAimSettings();
            
            // UpdateMaster needs exactly one source system, and it must be an
            // ExplorerSpecification; zero sources, two sources or another specification type all
            // end in the exception below.
            if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
            {
                ExplorerSpecification masterSource = null;
                if (PublishingConfiguration.SourceSystems.Count == 1)
                {
                    masterSource = PublishingConfiguration.SourceSystems[0] as ExplorerSpecification;
                }

                if (masterSource == null)
                {
                    throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_MasterRepositoryIsUndefined);
                }
            }

            return true;
        }

        protected override void JobItemInitializeCore(PublishWorkItem workItem)
        {
            // In RenditionOnly mode the target is the source document itself;
            // ValidateAdaptorSettingsCore requires the same DMS on both sides, so the source ID
            // addresses it directly.
            if (PublishingConfiguration.Behavior == PublishBehavior.RenditionOnly)
            {
                workItem.Target.ID = workItem.Source.ID;
            }
        }

        protected override void JobItemWrittenCore(PublishWorkItem workItem)
        {
            Action<string> log = message => workItem.WriteLog(this, message);
            // The Attach audit record is written against the source ID and revision only for
            // rendition-only runs that don't carry the NoAudits option.
            if (PublishingConfiguration.Behavior == PublishBehavior.RenditionOnly &&
                !workItem.PublishOptions.GetPublishOption(PublishOption.NoAudits))
            {
                var auditTrailer = new AuditTrailer(this);
                auditTrailer.AddRecord(workItem.Source.ID, workItem.Source.RevisionID, AuditTrailer.ActionKind.Attach, null, null, log);
            }

            // When publisher events are disabled for this item, only the audit above is written.
            if (!Utils.IsPublisherEventEnabled(PublishingConfiguration, workItem))
            {
                return;
            }

            string publishOptions = Utils.GetPublishOptionsForVbEvents(JobConfiguration, workItem);
            // The event handler receives four values in this order: the source DMS category as
            // text, the source DMS name, the source document ID, and the publish-options string.
            object[] parameters = new object[] {
                this.SourceDms.Category.ToString(),
                this.SourceDms.Name,
                workItem.Source.ID,
                publishOptions
            };
            
            // Change detection is switched on for this transaction; the event is raised against
            // the target document and kept by the Commit that follows.
            using (BCRepository repository = CreateMeridianTransaction(true))
            {
                Utils.RaiseVbEvent(repository, workItem.Target.ID, "PublisherDestinationEvent_AfterPublish", parameters, log);

                repository.Commit();
            }
        }

        protected override void JobItemCompleteCore(PublishWorkItem workItem)
        {
            Action<string> log = message => workItem.WriteLog(this, message);
            var auditTrailer = new AuditTrailer(this);

            // The prior-revision note is attached to the audit only when the item succeeded and
            // the WatermarkPriorRevision setting is on; in every other case null is passed.
            string watermarkPriorInfo =
            ((workItem.Status == WorkItemStatus.Succeeded && PublishingConfiguration.MerdianAdaptorSettings.WatermarkPriorRevision) ?
                DmsMeridianResources.WatermarkPriorRevision : null);



            if (!workItem.PublishOptions.GetPublishOption(PublishOption.NoAudits))
            {
                // A Publish audit record is added against the target revision and carries whether
                // the item succeeded, so failed items are audited as well.
                auditTrailer.AddRecord(workItem.Target.ID, workItem.Target.RevisionID,
                                   AuditTrailer.ActionKind.Publish, workItem.Status == WorkItemStatus.Succeeded,
                                   watermarkPriorInfo, log);
            }

            // Items with status other than Failed that carry MocUpdateNonEffective are queued by
            // target ID.
            if (workItem.Status != WorkItemStatus.Failed &&
                workItem.PublishOptions.HasPublishOption(PublishOption.MocUpdateNonEffective))
            {
                this._MastersToBeCheckedOut.Add(workItem.Target.ID);
            }

            if (PublishingConfiguration.Behavior == PublishBehavior.RenditionOnly && FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.IsHosted) // Generate thumbnails only for hosted rendition-only transfers
            {
                // Check and create thumbnail image
                
                if (System.IO.File.Exists(workItem.Source.ContentFilePath))
                {
                    // A missing or zero-length source content file leaves the thumbnail untouched.
                    FileInfo oFileInfo = new FileInfo(workItem.Source.ContentFilePath);

                    if (oFileInfo.Length > 0)
                    {
                        // Refresh the thumbnail when it is older than the document.
                        using (BCRepository repository = CreateMeridianTransaction())
                        {
                            BCDocument doc = (BCDocument)repository.GetFSObject(workItem.Target.ID);

                            // The thumbnail is regenerated only when its timestamp is older than
                            // the document's last modification, so unchanged documents are
                            // skipped; Commit runs only after a refresh.
                            if (doc != null && doc.ThumbnailUpdated < doc.Modified)
                            {
                                DocumentContent.RefreshThumbnail(doc, PublishingConfiguration.CommonJobSettings.SecondsTimeout,
                                                                    JobConfiguration.TemporaryPath, (message) => workItem.WriteLog(this, message));
                                repository.Commit();
                            }
                        }
                    }
                }
            }
        }

        protected override void JobItemDetermineDestinationCore(PublishWorkItem workItem)
        {
            Action<string> log = message => workItem.WriteLog(this, message);

            // Rendition-only items keep the source ID set in JobItemInitializeCore, so no lookup
            // is needed.
            if (PublishingConfiguration.Behavior == PublishBehavior.RenditionOnly)
            {
                return;
            }

            using (BCRepository repository = CreateMeridianTransaction())
            {

                // The configured vault path is tried first; when it exists, the document found
                // there wins over any global-ID match.
                bool sourceExists = repository.FSObjectExists(workItem.Target.VaultPath);
                var globalID = workItem.ExtendedData.GlobalID;
                

                if (!sourceExists)
                {
                    // The missing path is only logged; the item goes on, and UpdateContent later
                    // creates a document at this path when no ID is found.
                    log(string.Format(DmsMeridianResources.Log_DocumentPathNotFound, workItem.Target.VaultPath));
                    
                }

                if (sourceExists)
                {
                    workItem.Target.ID = repository.PathToID(workItem.Target.VaultPath);
                }
                else // Try finding by GlobalID
                {
                    // metadata GlobalID matching is not for same vault 
                    if (!IsSourceSameVault && !String.IsNullOrEmpty(globalID) && PublishingConfiguration.MerdianAdaptorSettings.IdentifyByGlobalId)
                    {
                        workItem.Target.ID = Utils.GetDocumentIdWithGlobalId(repository, globalID);
                        if (string.IsNullOrEmpty(workItem.Target.ID))
                        {
                            log(DmsMeridianResources.Log_GlobalIdNotFound);
                        }
                        else
                        {
                            // The vault path is rewritten to the relative path of the document
                            // found, so later steps and logs point at its real location instead of
                            // the configured one.
                            var path = PublishPath.ToRelativePath(repository.GetFSObject(workItem.Target.ID).Path);
                            log(string.Format(DmsMeridianResources.Log_FoundByGlobalId, globalID, workItem.Target.ID, path));
                                
                            workItem.Target.VaultPath = path;
                        }
                    }
                }
                
            }
        }

        protected override void JobCompleteCore()
        {
            // Adds nothing beyond the base implementation.
            base.JobCompleteCore();
        }

        #endregion

        #region Target Meridian事务处理

        /// <summary>
        /// Creates a Meridian transaction.
        /// </summary>
        /// <returns>The Meridian transaction.</returns>
        public BCRepository CreateMeridianTransaction(bool detectChangedDocuments=false)
        {
            if (!Valid)
            {
                throw new InvalidOperationException(ValidationMessage);
            }

            return Utils.CreateTransaction(MeridianSpecification.DataStore, MeridianSpecification.Server, detectChangedDocuments);
        }



        /// <summary>
        /// True only when the configured source category is Meridian; IsSourceSameVault checks it
        /// before casting the source specification.
        /// </summary>
        private bool IsMeridianSource
        {
            get
            {
                return PublishingConfiguration.SourceDmsCategory == DmsCategory.Meridian;
            }
        }

        /// <summary>
        /// Returns false for a source of another category before any cast is made. Example: source
        /// "Vault1" on "srv" and target "VAULT1" on "srv" match, because data stores are compared
        /// ignoring case and servers with MachineName.IsSameMachine.
        /// </summary>
        private bool IsSourceSameVault
        {
            get
            {
                if (!IsMeridianSource)
                {
                    return false;
                }

                var source = (MeridianSpecification)JobConfiguration.SourceDms;
                var target = (MeridianSpecification)JobConfiguration.TargetDms;

                bool SameVault = string.Equals(source.DataStore, target.DataStore, StringComparison.OrdinalIgnoreCase) &&
                                MachineName.IsSameMachine(source.Server, target.Server, true);
                return SameVault;
            }
        }

        private BCRepository CreateSourceMeridianTransaction()
        {
            // Returns null when the job's source adapter isn't a SourceAdapter; UpdateContent
            // accepts a null repository in its using block and then works without a source
            // document.
            SourceAdapter adapter = JobConfiguration.SourceAdaptor as SourceAdapter;
            if (adapter == null)
            {
                return null;
            }

            return adapter.CreateMeridianTransaction();
        }

        /// <summary>
        /// Copy workflow comment
        /// </summary>
        /// <param name="source">The source document.</param>
        /// <param name="target">The target document.</param>
        private void CopyWorkflowComment(BCDocument source, BCDocument target)
        {
            string oldComment = target.Workflow.Log;
            target.Workflow.ClearLog();
            target.Workflow.AddToLog(source.Workflow.Log);
            target.Workflow.AddToLog(oldComment);
        }


        /// <summary>
        /// Updates the content.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="log">The log.</param>
        private void UpdateContent(PublishWorkItem workItem, string workingDirectory, Action<string> log)
        {
            #region 参数声明
            // The flags start at check-in and check-out on; options and later branches only switch
            // them off, and check-in is done once at the end only if still on.
            bool fCheckIn = true;
            bool fPreserveWorkflowStatus = PublishingConfiguration.MerdianAdaptorSettings.PreserveWorkflowStatus;
            // Always check-out unless publish options to not check-out.
            bool fCheckOut = true;
            bool fCreateThumbnail = false;
            #endregion

            // NoRelease keeps the document checked out after publishing.
            if (workItem.PublishOptions.GetPublishOption(PublishOption.NoRelease))
            {
                fCheckIn = false;
                log(string.Format(DmsMeridianResources.Log_NoReleaseOption, PublishOption.NoRelease));
            }

            // DataOnly skips check-out, content and check-in, but metadata, document type, name
            // and workflow steps still run.
            if (workItem.PublishOptions.GetPublishOption(PublishOption.DataOnly))
            {
                fCheckOut = false;
                fCheckIn = false;
                log(string.Format(DmsMeridianResources.Log_DataOnlyOption, PublishOption.DataOnly));
            }

            // The target transaction is the outer one, so source changes are committed before the
            // target's own Commit at the end.
            using (BCRepository repository = CreateMeridianTransaction(true))
            {
                BCEnvironment environment = repository.Environment;

                using (BCRepository sourceRepository = CreateSourceMeridianTransaction())
                {
                    #region Get the Source Document.

                    BCDocument sourceDocument = null;

                    if (sourceRepository != null)
                    {
                        // A null source repository leaves sourceDocument null, which turns off
                        // revision copying, workflow preservation and the published comments
                        // below.
                        sourceDocument = (BCDocument)sourceRepository.GetFSObject(workItem.Source.ID);
                    }

                    #endregion

                    #region Get the Target Document.

                    BCDocument targetDocument;

                    string docTypeName = workItem.ExtendedData.ItemTypeName;
                    BCDocumentType docType;


                    // An empty or unknown type name falls back to the environment's default type;
                    // docTypeName then holds the default's display name, or null when there is no
                    // default, and a null name never changes the document type below.
                    if (string.IsNullOrEmpty(docTypeName) || !environment.DocumentTypes.TryGetValue(docTypeName, out docType))
                    {
                        docType = environment.DefaultDocumentType;
                        string defaultDocTypeName = docType != null ? docType.DisplayName : null;
                        log(string.Format(DmsMeridianResources.Log_UseDefaultDocumentType,
                                            Convert.ToString(docTypeName),
                                            Convert.ToString(defaultDocTypeName)));

                        docTypeName = defaultDocTypeName;
                    }

                    // special case: if target document doesn't exist, but was found by vaultpath, treat as exist. 
                    if (!repository.FSObjectExists(workItem.Target.ID) && repository.FSObjectExists(workItem.Target.VaultPath))
                    {
                        workItem.Target.ID = repository.PathToID(workItem.Target.VaultPath);
                    }

                    #endregion

                    #region Retire / Unretire / Create Document

                    // Retire is checked before Unretire, so an item carrying both is only retired;
                    // the method returns here without metadata, content or the final commit, and
                    // commits only when the document exists.
                    if (workItem.PublishOptions.GetPublishOption(PublishOption.Retire))
                    {
                        log(string.Format(DmsMeridianResources.Log_RetireOption, PublishOption.Retire));

                        if (repository.FSObjectExists(workItem.Target.ID))
                        {
                            targetDocument = (BCDocument)repository.GetFSObject(workItem.Target.ID);

                            DocumentWorkflow.Retire(targetDocument, log);

                            repository.Commit();
                        }

                        return;
                    }

                    // Like Retire, this shortcut skips every later step and commits only when the
                    // document exists.
                    if (workItem.PublishOptions.GetPublishOption(PublishOption.Unretire))
                    {
                        log(string.Format(DmsMeridianResources.Log_UnretireOption, PublishOption.Unretire));

                        if (repository.FSObjectExists(workItem.Target.ID))
                        {
                            targetDocument = (BCDocument)repository.GetFSObject(workItem.Target.ID);

                            DocumentWorkflow.Unretire(targetDocument, log);

                            repository.Commit();
                        }
                        return;
                    }

                    bool watermarked = false;

                    // A document missing by ID, even after the path lookup above, is created at
                    // the vault path with the resolved type.
                    if (!repository.FSObjectExists(workItem.Target.ID))
                    {
                        log(string.Format(DmsMeridianResources.Log_CreateDocument, workItem.Target.VaultPath, docTypeName));

                        targetDocument = Utils.CreateDocument(repository, workItem.Target.VaultPath, docTypeName);

                        // The new ID is written back so the rest of this method, later passes and
                        // the reference and ownership steps address the created document.
                        workItem.Target.ID = targetDocument.ID;

                        if (PublishingConfiguration.MerdianAdaptorSettings.IdentifyByGlobalId)
                        {
                            this.SetTargetDocumentGlobalId(workItem, targetDocument, log);
                        }


                        // In UpdateMaster mode ownership is released straight after creation.
                        if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                        {
                            // release ownership after creating.
                            Utils.ReleaseOwnership(targetDocument);
                        }


                        // Recreate Revisions
                        if (sourceDocument != null
                            && JobConfiguration.PublishingCapability.EnableCopyMeridianRevisions
                            && PublishingConfiguration.MerdianAdaptorSettings.CopyRevisions
                            )
                        {
                            // The names of the target metadata entries are used for both
                            // column-name lists passed to CopyRevisions.
                            List<string> metaDataSheetColumnName = new List<string>();
                            foreach (var metaData in workItem.Target.MetaData)
                            {
                                metaDataSheetColumnName.Add(metaData.Name);
                            }

                            Utils.CopyRevisions(sourceDocument, targetDocument.ID, targetDocument.Repository, metaDataSheetColumnName, metaDataSheetColumnName, PublishingConfiguration.MerdianAdaptorSettings.PreserveModificationInfo, message => workItem.WriteLog(this, message));
                            //after copying revisions the document target must be recreated
                            targetDocument = (BCDocument)repository.GetFSObject(workItem.Target.ID);
                            if (PublishingConfiguration.MerdianAdaptorSettings.CopyRevisionsWithComment)
                            {
                                log(String.Format(DmsMeridianResources.Log_CopyRevisionsWithComment));
                                this.CopyWorkflowComment(sourceDocument, targetDocument);
                            }

                        }
                    }
                    else
                    {
                        // For an existing document the run-time override or the
                        // WatermarkPriorRevision setting decides whether to try watermarking; the
                        // flag then holds what Utils.WatermarkPriorRevision returned, which is
                        // later passed to UpdateRenditionStream.
                        watermarked = GetWatermarkPriorRevision(workItem);

                        if (watermarked)
                        {
                            watermarked = Utils.WatermarkPriorRevision(workItem, JobConfiguration, repository, workingDirectory,
                                 false, log);
                        }

                        targetDocument = (BCDocument)repository.GetFSObject(workItem.Target.ID);
                    }
                    #endregion

                    #region Handle MOC / non-MOC

                    if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                    {
                        if (fCheckOut)
                        {
                            // The source revision number and target version number are turned into
                            // strings by concatenating an empty string, so a null value compares
                            // as "".
                            DateTime sourceTimeStamp = workItem.ExtendedData.Modified; // source timestamp.
                            string sourceVersionNr = workItem.ExtendedData.RevisionNumber + String.Empty;
                            DateTime targetTimeStamp = targetDocument.Modified; // target timestamp.

                            string targetVersionNr = targetDocument.Versionable.VersionNr + String.Empty;
                            // Ticks are 100 ns, so one second is 10,000,000 ticks. Example: source
                            // 10:00:00.4 and target 10:00:01.2 differ by 0.8 s, and with equal
                            // version numbers such as "3" and "3" content handling is skipped.
                            long timestampDeltaTicks = Math.Abs(sourceTimeStamp.Subtract(targetTimeStamp).Ticks);
                            long maxDeltaTicks = new TimeSpan(0, 0, 1).Ticks;
                            bool revisionSame = sourceVersionNr.Equals(targetVersionNr, StringComparison.OrdinalIgnoreCase);

                            bool needCheckIn = Utils.HasOwnership(targetDocument);
                            bool canSkipContentHandling = revisionSame && (timestampDeltaTicks < maxDeltaTicks);

                            // When Utils.HasOwnership reports true, the method returns at once,
                            // before check-out and before the transactions are committed.
                            if (needCheckIn)
                            {
                                return;
                            }

                            // With the same revision and timestamps within one second, check-out
                            // and check-in are both turned off so the current locking stays as it
                            // is; only metadata and workflow data are written.
                            if (canSkipContentHandling)
                            {
                                fCheckOut = false; // skip all the following.
                                fCheckIn = false; // ensure no check in - i.e. keep current locking.
                                log(string.Format(DmsMeridianResources.Log_DataOnlyOption, PublishOption.DataOnly));
                            }
                        }

                        // In UpdateMaster mode the target's workflow log is replaced by the log
                        // carried in the item's extended data, even when content handling is
                        // skipped.
                        targetDocument.Workflow.ClearLog();
                        targetDocument.Workflow.AddToLog(workItem.ExtendedData.MeridianWorkflowLog);
                    }

                    if (fCheckOut)
                    {
                        DocumentWorkflow.CheckOut(targetDocument, log);
                    }

                    #endregion

                    #region Document Type

                    // The type changes only when a name is known and differs ignoring case.
                    if (!string.Equals(targetDocument.DocumentTypeName, docTypeName, StringComparison.OrdinalIgnoreCase) &&
                        !string.IsNullOrEmpty(docTypeName))
                    {
                        log(string.Format(DmsMeridianResources.Log_ChangeDocumentType, docTypeName));

                        targetDocument.DocumentType = environment.DocumentTypes[docTypeName];
                    }

                    #endregion

                    #region Document Name

                    string newDocumentName = workItem.Target.Name;

                    if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                    {
                        // UpdateMaster keeps the target's base name but takes the extension from
                        // the native content file. Example: Target.Name "Pump.pdf" with native
                        // file "Pump.dwg" gives "Pump.dwg".
                        newDocumentName = Path.ChangeExtension(newDocumentName,
                            Path.GetExtension(workItem.Content.NativeContent.FileName));
                    }

                    // A rename happens only for a non-empty name that differs ignoring case, so a
                    // change in letter case alone is not applied.
                    if (!string.Equals(targetDocument.DisplayName, newDocumentName, StringComparison.OrdinalIgnoreCase) &&
                        !string.IsNullOrEmpty(newDocumentName))
                    {
                        log(string.Format(DmsMeridianResources.Log_ChangeDocumentName, newDocumentName));
                        
                        targetDocument.DisplayName = newDocumentName;
                    }

                    #endregion

                    #region Content and Redline

                    // Content and rendition are written only to a document checked out in this
                    // pass.
                    if (fCheckOut)
                    {
                        string targetContent = workItem.Target.ContentFilePath;
                        // The temporary content file is marked for deletion only when the target
                        // file path is the source file path, ignoring case.
                        bool deleteSourceFile = string.Equals(workItem.Source.ContentFilePath,
                                                              workItem.Target.ContentFilePath,
                                                              StringComparison.OrdinalIgnoreCase);

                        // UpdateMaster publishes the native content file and always marks it for
                        // deletion.
                        if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                        {
                            targetContent = workItem.Content.NativeContent.FullPath;
                            deleteSourceFile = true;
                        }

                        DmsContentInfo renditionContent = workItem.Content.RenderEngineOutput;
                        // The render engine output is used when its file exists; otherwise the
                        // source rendition is used.
                        if (string.IsNullOrEmpty(renditionContent.FullPath) || !System.IO.File.Exists(renditionContent.FullPath))
                        {
                            renditionContent = workItem.Content.SourceRendition;
                        }

                        // A missing or empty target content path skips content publishing without
                        // error.
                        if (!string.IsNullOrEmpty(targetContent) && System.IO.File.Exists(targetContent))
                        {
                            DocumentContent.PublishContent(
                                workItem, targetContent, deleteSourceFile,
                                sourceDocument, targetDocument, log);
                        }

                        // Only UpdateMaster writes the rendition stream during the content pass;
                        // other behaviors leave the rendition as it is here.
                        if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster &&
                            renditionContent != null && System.IO.File.Exists(renditionContent.FullPath))
                        {
                            UpdateRenditionStream(targetDocument, renditionContent.FullPath, renditionContent.FileName, workItem.Content.PDFTronXOD.FullPath, JobConfiguration, watermarked, log);
                        }
                    }

                    #endregion

                    #region Meta-data

                    // This part is always active.

                    Utils.SaveMetadata(targetDocument, workItem.Target.MetaData, log);
                    // Metadata is saved through two overloads, first from the target's metadata
                    // list and then from the work item; it runs even for DataOnly items.
                    Utils.SaveMetadata(targetDocument, workItem, log);

                    if (!string.IsNullOrWhiteSpace(workItem.Content.NativeContent.RedlineFilePath))
                    {
                        // Apply the redlines when the target content is the source content or the source rendition.
                        bool anyTargetTypeEqual = workItem.WorkItemOptions.TargetEqualSource;
                        // Redlines apply when TargetEqualSource is set, or when the target content
                        // path equals the source content path or the source rendition path,
                        // ignoring case.
                        if (!anyTargetTypeEqual) {
                            anyTargetTypeEqual = String.Equals(workItem.Target.ContentFilePath,
                                                           workItem.Source.ContentFilePath,
                                                           StringComparison.OrdinalIgnoreCase) ||
                                                String.Equals(workItem.Target.ContentFilePath,
                                                           workItem.Content.SourceRendition.FullPath,
                                                           StringComparison.OrdinalIgnoreCase);
                        }
                        
                        if (anyTargetTypeEqual)
                        {
                            using (BCDocumentUI documentUI = new BCDocumentUI(targetDocument))
                            {
                                // The redline file is attached through the document UI and then
                                // deleted from disk.
                                documentUI.RedlinesFile = workItem.Content.NativeContent.RedlineFilePath;

                                workItem.Content.NativeContent.RedlineFilePath.SafeDeleteFile();
                            }
                        }

                        // clear temp redline file, even if the target does not equal the source,
                        // so clients do not see a new rendition with old redline marks.
                        workItem.Content.NativeContent.RedlineFilePath = "";
                    }

                    #endregion

                    #region Target Custom Option Part.

                    if (sourceDocument != null)
                    {
                        // Modification info is copied from the source document only when a source
                        // document exists and PreserveModificationInfo is on.
                        if (PublishingConfiguration.MerdianAdaptorSettings.PreserveModificationInfo)
                        {
                            Utils.CopyModificationInfo(sourceDocument, targetDocument);
                        }
                    }

                    #endregion

                    #region CDWF

                    string cdwf = string.Empty;

                    // The option value must have exactly two ';'-separated parts. Example: "Design
                    // ; Review" gives context "Design" and name "Review", while "A" or "A;B;C"
                    // throws ArgumentException.
                    if (workItem.PublishOptions.GetPublishOption(PublishOption.ConfigurableWorkflow, out cdwf))
                    {
                        string[] args = cdwf.Split(';');

                        if (args.Length != 2)
                        {
                            throw new ArgumentException(string.Format(DmsMeridianResources.Argument_InvalidOptions, workItem.PublishOptions));
                        }

                        string workflowContext = args[0].Trim();
                        string workflowName = args[1].Trim();

                        log(string.Format(DmsMeridianResources.Log_CdwfOption, cdwf));

                        DocumentWorkflow.MoveToConfigurableWorkflow(targetDocument, workflowContext, workflowName, log);

                        // the target must stay checked-out
                        fCheckIn = false;
                        // Clearing both flags keeps the document checked out and stops the source
                        // workflow state from overriding the workflow just chosen.
                        fPreserveWorkflowStatus = false;
                    }

                    #endregion

                    #region Thumbnails

                    if (PublishingConfiguration.MerdianAdaptorSettings.CreateThumbnail)
                    {
                        using (BCDocumentUI targetDocumentUI = new BCDocumentUI(targetDocument))
                        {
                            // For documents whose UI reports IsAmfs the refresh is deferred to the
                            // second transaction after the main commit; the others are refreshed
                            // here.
                            fCreateThumbnail = targetDocumentUI.IsAmfs;
                        }
                        

                        if (!fCreateThumbnail) // Update the thumbnail of not linked files directly here
                        {
                            DocumentContent.RefreshThumbnail(targetDocument, PublishingConfiguration.CommonJobSettings.SecondsTimeout,
                                                                JobConfiguration.TemporaryPath, log);
                        }
                    }

                    #endregion

                    #region Preserving Information

                    if (sourceDocument != null)
                    {
                        // Workflow status, managers and to-do persons are copied only when the
                        // item names no source revision or names the source's current version.
                        if (string.IsNullOrEmpty(workItem.Source.RevisionID) ||
                            string.Equals(sourceDocument.Versionable.VersionID, workItem.Source.RevisionID,
                                          StringComparison.OrdinalIgnoreCase))
                        {
                            #region Workflow Status

                            if (fPreserveWorkflowStatus)
                            {
                                log(string.Format(DmsMeridianResources.Log_Workflow_Copy,
                                                  sourceDocument.Workflow.StatusText, sourceDocument.Workflow.Status,
                                                  targetDocument.Workflow.StatusText, targetDocument.Workflow.Status));

                                // MoveToWorkflow is given the check-in flag, so check-in is
                                // cleared afterwards to keep the document from being checked in a
                                // second time below.
                                DocumentWorkflow.MoveToWorkflow(targetDocument, sourceDocument.Workflow, fCheckIn, log);

                                log(string.Format(DmsMeridianResources.Log_Workflow_CopyCompleted,
                                                  targetDocument.Workflow.StatusText, targetDocument.Workflow.Status));

                                fCheckIn = false;
                            }

                            #endregion

                            #region Mangers & To-Do Persons
                            if (PublishingConfiguration.MerdianAdaptorSettings.PreserveWorkflowManagers)
                            {
                                DocumentWorkflow.CopyManagers(sourceDocument, targetDocument, log);
                            }

                            if (PublishingConfiguration.MerdianAdaptorSettings.PreserveWorkflowToDoPersons)
                            {
                                DocumentWorkflow.CopyToDoPersons(sourceDocument, targetDocument, log);
                            }
                            #endregion
                        }

                        if (PublishingConfiguration.MerdianAdaptorSettings.PreserveRevisionInfo)
                        {
                            // Revision info is copied from the source revision named by the item
                            // even when that revision is not the current one.
                            Utils.CopyRevisionInfo(
                                Utils.GetDocumentVersion(sourceDocument, workItem.Source.RevisionID), targetDocument);
                        }
                    }

                    #endregion

                    #region Check In - RP

                    if (fCheckIn)
                    {
                        #region Copy Modification Info - RP

                        // Make sure the modification info is updated in the target documents.
                        if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                        {
                            // UpdateMaster also copies modification and revision info from the
                            // work item just before check-in.
                            Utils.CopyModificationInfo(workItem, targetDocument);
                        }

                        #endregion

                        #region Ownership - RP

                        if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster)
                        {
                            Utils.CopyRevisionInfo(workItem, targetDocument);
                        }

                        #endregion

                        DocumentWorkflow.CheckIn(targetDocument, log);
                    }

                    #endregion

                    #region Comments and Commit
                    if (sourceDocument != null)
                    {
                        // A source document implies a non-null source repository, so both display
                        // names are available for the two comments.
                        if (PublishingConfiguration.MerdianAdaptorSettings.AddCommentIfPublished)
                        {
                            DocumentWorkflow.AddComment(targetDocument, String.Format(DmsMeridianResources.AddCommentIfPublished_TargetMessage, sourceRepository.DisplayName));
                            DocumentWorkflow.AddComment(sourceDocument, String.Format(DmsMeridianResources.AddCommentIfPublished_SourceMessage, repository.DisplayName));
                        }

                        // Source changes, including the comment, are committed only when a source
                        // document was loaded.
                        sourceRepository.Commit();
                    }

                    // Add a drawing layout reference.
                    Utils.CreateDrawingLayoutReference(repository, workItem, workItem.Target.ID);
                    #endregion
                }

                repository.Commit();
            }
            #region Thumbnail Content - RP

            // Runs only for documents flagged above, in a new transaction, so the refresh sees the
            // content committed by the main transaction.
            if (fCreateThumbnail)
            {
                using (BCRepository repository = CreateMeridianTransaction(true))
                {
                    DocumentContent.RefreshThumbnail((BCDocument)repository.GetFSObject(workItem.Target.ID),
                                                        PublishingConfiguration.CommonJobSettings.SecondsTimeout, JobConfiguration.TemporaryPath, log);
                    repository.Commit();
                }
            }

            #endregion
        }


        /// <summary>
        /// Converts the <seealso cref="FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DmsTagDocRelation"/> to 
        /// collection of <seealso cref="FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DmsEntityReference"/>
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="relations"></param>
        /// <returns></returns>
        private List<DmsEntityReference> ConvertTagDocRelationToReferences(PublishWorkItem workItem, List<DmsTagDocRelation> relations)
        {
            var result = new List<DmsEntityReference>();
            
            if (PublishingConfiguration.SourceDmsCategory != DmsCategory.Explorer || !_aimsSettings.TagsPresent)
            {
                return result;
            }
            
            foreach (var relation in relations)
            {
                // An empty TagReferenceDirection gives From and any other value gives To; a Tag
                // work item reverses that. Example: an empty direction on a Tag item gives To.
                var eRefDir = (_aimsSettings.TagReferenceDirection.Equals("", StringComparison.OrdinalIgnoreCase)) ? DmsEntityReferenceDirection.From : DmsEntityReferenceDirection.To;

                if (workItem.ExtendedData.Category == BusinessObjectCategory.Tag)
                    eRefDir = (eRefDir == DmsEntityReferenceDirection.From) ? DmsEntityReferenceDirection.To : DmsEntityReferenceDirection.From;

                DmsEntityReference eref = new DmsEntityReference
                {
                    RelatedGlobalID = relation.RelatedGlobalID,
                    Direction = eRefDir,
                    Name = "TagObject Reference",
                    TypeName = _aimsSettings.TagReferenceType
                };

                result.Add(eref);
            }

            return result;
        }
        /// <summary>
        /// Updates the references.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="log">The log.</param>
        private void UpdateReferences(PublishWorkItem workItem, Action<string> log)
        {
            var relationsToUpdate = workItem.ExtendedData.Relations;
            
            if (relationsToUpdate.Count > 0 && PublishingConfiguration.SourceDmsCategory == DmsCategory.Explorer)
            {
                // Relations that are neither document references nor tag relations are left out.
                var docReferencesToUpdate = relationsToUpdate.Where(p => p is DmsEntityReference).Select(p => p as DmsEntityReference).ToList();
                var tagReferencesToUpdate = relationsToUpdate.Where(p => p is DmsTagDocRelation).Select(p => p as DmsTagDocRelation).ToList();

                docReferencesToUpdate.AddRange(ConvertTagDocRelationToReferences(workItem, tagReferencesToUpdate));

                try
                {
                    using (BCRepository repository = CreateMeridianTransaction(true))
                    {
                        BCDocument targetDocument = repository.GetFSObject(workItem.Target.ID) as BCDocument;

                        foreach (var docReference in docReferencesToUpdate)
                        {
                            // A reference whose global ID finds no target document is skipped,
                            // except for UpdateMaster with MocUpdateNonEffective, where it fails
                            // the whole item.
                            string targetDocID = Utils.GetDocumentIdWithGlobalId(repository, docReference.RelatedGlobalID);
                            if ( !String.IsNullOrEmpty(targetDocID))
                            {
                                Utils.CreateDocumentReference(repository, targetDocument, docReference, targetDocID);
                            }
                            else if (PublishingConfiguration.Behavior == PublishBehavior.UpdateMaster &&
                                workItem.PublishOptions.HasPublishOption(PublishOption.MocUpdateNonEffective))
                            {
                                // The throw is caught by the handler below and wrapped again, and
                                // the Commit further down is never reached.
                                throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_CreateReferenceFailed);
                            }
                        }
                        repository.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure is logged with the target name and rethrown with the original
                    // exception as the inner one.
                    string message = string.Format(DmsMeridianResources.Log_CreateReferencesFailed, workItem.Target.Name);

                    log.Invoke(message);

                    throw new InvalidOperationException(message, ex);
                }
            }
        }

        /// <summary>
        /// Synchronizes the references from files.
        /// </summary>
        /// <param name="documentIDs">The document referenced on.</param>
        /// <param name="log">The log action delegate.</param>
        public override void SynchronizeReferencesFromFiles(IList<string> documentIDs, Action<string> log)
        {
            try
            {
                using (BCRepository repository = CreateMeridianTransaction(true))
                {
                    foreach (string documentID in documentIDs)
                    {
                        if (string.IsNullOrWhiteSpace(documentID))
                        {
                            continue;
                        }

                        using (BCDocument document = repository.GetFSObject(documentID) as BCDocument)
                        {
                            using (var documentUI = new BCDocumentUI(document))
                            {
                                try
                                {
                                    documentUI.UpdateReferences();
                                }
                                catch (Exception ex)
                                {
                                    log(string.Format(DmsMeridianResources.Log_CreateReferencesFailed, ex.Message));
                                }
                            }
                        }
                    }
                    repository.Commit();

                    foreach (string documentID in documentIDs)
                    {
                        if (string.IsNullOrWhiteSpace(documentID))
                        {
                            continue;
                        }

                        using (BCDocument document = repository.GetFSObject(documentID) as BCDocument)
                        {
                            using (var refs = document.IncomingDocRefs())
                            {
                                // count tracks the incoming references still left, so at least one
                                // always remains. Example: three incoming references of that type
                                // lose the first two, count going 3 to 2 to 1, and the third is
                                // kept.
                                int count = refs.Count;

                                for (int i = 0; i < refs.Count; i++)
                                {
                                    using (var docRef = refs[i])
                                    {
                                        if (count > 1)
                                        {
                                            using (var docRefType = docRef.DocRefType)
                                            {
                                                if (String.CompareOrdinal(docRefType.Name, "RTRenditionReference") == 0)
                                                {
                                                    using (var sourceDocument = docRef.Source)
                                                    {
                                                        try
                                                        {
                                                            // The incoming reference is removed through the
                                                            // outgoing side of its source document; on failure
                                                            // count is not lowered and the error is only logged.
                                                            sourceDocument.DeleteOutGoingDocRefWithID(docRef.ID);
                                                            count--;
                                                        }
                                                        catch (System.Exception ex)
                                                        {
                                                            log(ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    repository.Commit();
                }
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        
        /// <summary>
        /// Updates the for Master Management: get or release ownership by assignment
        /// </summary>
        /// <param name="workItem">The work item.</param>
        private void UpdateForMasterManagement(PublishWorkItem workItem)
        {
            // Ownership changes apply to UpdateMaster only.
            if (PublishingConfiguration.Behavior != PublishBehavior.UpdateMaster)
            {
                return;
            }

            using (BCRepository repository = CreateMeridianTransaction(false))
            {
                // Target.ID already holds the document ID.
                string documentId = workItem.Target.ID;

                BCDocument target = repository.GetFSObject(documentId) as BCDocument;

                if (target != null)
                {
                    var masterTarget = TargetDms as MeridianSpecification;
                    // Ownership is granted when the item's MocOwnership equals the target data
                    // store, ignoring case, and released otherwise. Example: "VaultA" against
                    // "vaulta" grants, and a null MocOwnership releases.
                    if (masterTarget != null && workItem.WorkItemOptions.MocOwnership != null && workItem.WorkItemOptions.MocOwnership.Equals(
                            masterTarget.DataStore,
                            StringComparison.OrdinalIgnoreCase
                            ))
                    {
                        // A failed grant throws, so nothing is committed from this transaction.
                        if (!Utils.GrantOwnership(target))
                        {
                            throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_GrantOwnershipFailed);
                        }
                    }
                    else
                    {
                        Utils.ReleaseOwnership(target);
                    }

                    repository.Commit();
                }
            }
        }

        private bool GetWatermarkPriorRevision(PublishWorkItem workItem)
        {
            // A boolean run-time value stored under this key overrides the setting; a missing
            // value or one of another type falls back to WatermarkPriorRevision.
            object result = workItem.GetRunTimeData("CPF_WATERMARK_PRIOR", null);
            //Adding run-time options
            if ( result  is bool)
                    return (bool)result;
            
            return PublishingConfiguration.MerdianAdaptorSettings.WatermarkPriorRevision;

        }
        /// <summary>
        /// Updates the rendition.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="log">The log.</param>
        private void UpdateRendition(PublishWorkItem workItem, string workingDirectory, Action<string> log)
        {
            using (BCRepository repository = CreateMeridianTransaction(true))
            {
                bool watermarked = GetWatermarkPriorRevision(workItem);
                
                if (watermarked)
                {
                    watermarked = Utils.WatermarkPriorRevision(workItem, JobConfiguration, repository, workingDirectory, true, log);
                }

                BCDocument targetDocument = (BCDocument)repository.GetFSObject(workItem.Target.ID);

                if (!PublishingConfiguration.RenderedByForge)
                {
                    // the source file may already be a rendition file
                    string renditionFilePath = (!(ItemProviderBase.RenderOptionExists(workItem, "_ExistingRendition_") && // render engine option with said name exists.
                        !String.IsNullOrWhiteSpace(workItem.Target.ContentFilePath) && // target file exists
                        !String.IsNullOrWhiteSpace(workItem.Content.SourceRendition.FullPath) && // source file file exists
                        workItem.Content.SourceRendition.FullPath.Equals(workItem.Target.ContentFilePath, StringComparison.OrdinalIgnoreCase))  // source rendition equal target file
                        ? workItem.Target.ContentFilePath : string.Empty);

                    string fileName = workItem.Target.Name;

                    UpdateRenditionStream(targetDocument, renditionFilePath, fileName, workItem.Content.PDFTronXOD.FullPath, JobConfiguration, watermarked, log);

                }
                else
                {
                    // Just make the rendition locks pending so Forge can do its thing after the item was published.
                    targetDocument.LockID = string.Empty;
                }
               
                repository.Commit();
            }
        }

        /// <summary>
        /// Writes the rendition file and an optional XOD stream to the document, then updates
        /// rendition properties and clears a rendition-pending lock. It does not commit; callers
        /// commit the repository. The flag passed to AddRendition and PutStreamFile is derived from
        /// the version state and stream sizes below.
        /// </summary>
        private static void UpdateRenditionStream(BCDocument document, string filePath, string fileName, string filePathXOD, JobConfiguration jobConfig, 
            bool fPriorRevision, Action<string> log)
        {
            bool fNewContent = false;

            //XOD should also support rendition.
            bool xodExists = (!String.IsNullOrWhiteSpace(filePathXOD) && System.IO.File.Exists(filePathXOD));

            if (System.IO.File.Exists(filePath) || xodExists)
            {
                using (BCDocumentUI sourceDocumentUI = new BCDocumentUI(document))
                {
                    BCVersionable versionable = document.Versionable;

                    // When the document has no versionable, is under revision by anyone, or a
                    // prior revision was watermarked, the flag is set true directly. Otherwise it
                    // becomes true only with at least two versions and content stream sizes of
                    // current and previous revision equal ignoring case.
                    if (versionable != null && !versionable.IsUnderRevisionByAnyone && !fPriorRevision)
                    {
                        if (versionable.VersionCount >= 2)
                        {
                            // Compare the content stream info with the previous revision.
                            bool streamPresented = false;
                            string curFileSize = null;

                            try
                            {
                                // A failure reading stream info is swallowed; streamPresented then
                                // stays false and the flag stays false.
                                curFileSize = document.GetStreamInfo(out streamPresented, BCDocument.StreamKind.cdstrContent);
                            }
                            catch {  }

                            if (streamPresented)
                            {
                                var prevDoc = Utils.GetDocumentPreviousRevision(document);

                                if( prevDoc !=  null)
                                {
                                    streamPresented = false;

                                    string prevFileSize = null;

                                    try
                                    {
                                        prevFileSize = prevDoc.GetStreamInfo(out streamPresented, BCDocument.StreamKind.cdstrContent);
                                    }
                                    catch { }

                                    if (streamPresented && string.Compare(curFileSize, prevFileSize, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        fNewContent = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        fNewContent = true;
                    }

                    if (System.IO.File.Exists(filePath))
                    {
                        log(string.Format(DmsMeridianResources.Log_LoadRenditionContent, filePath));

                        bool isFirstCheckedFail = false;
                        // A negative retry count is treated as zero, so there is always at least
                        // one attempt.
                        int iTriedTime = jobConfig.PublishingCapability.RetryWriteRendition;
                        var addRenditionRetryInterval = jobConfig.PublishingCapability.WaitWriteRendition;
                        int maxWaitTime = jobConfig.Publishing.CommonJobSettings.SecondsTimeout;//Seconds

                        if (iTriedTime < 0)
                        {
                            iTriedTime = 0;
                        }

                        // Retries AddRendition with a shared time budget. Example: 2 retries, 5 s
                        // interval and 12 s timeout give failure, 7 s left, wait; failure, 2 s
                        // left, wait; third failure, no tries left, rethrow. With an 8 s timeout
                        // the second failure leaves -2 s and rethrows with the timeout log.
                        while (iTriedTime >= 0)
                        {
                            try
                            {
                                sourceDocumentUI.AddRendition(filePath, fNewContent);
                                break;
                            }
                            catch
                            {
                                isFirstCheckedFail = true;
                                log("{FAIL}" + String.Format(DmsMeridianResources.Log_UpdateFailed, iTriedTime, addRenditionRetryInterval) + "{FAIL}");
                                iTriedTime--;

                                // stop retrying when no tries are left or the interval is less than 1
                                if (iTriedTime < 0 || addRenditionRetryInterval <= 0)
                                {
                                    // An interval of zero or less rethrows on the first failure,
                                    // since waiting could not give the write another chance.
                                    throw;
                                }

                                maxWaitTime -= addRenditionRetryInterval;

                                if (maxWaitTime < 0)
                                {
                                    log("{FAIL}" + String.Format(DmsMeridianResources.Log_JobTimeOut, jobConfig.Publishing.CommonJobSettings.SecondsTimeout) + "{FAIL}");
                                    throw;
                                }

                                Thread.Sleep(addRenditionRetryInterval * 1000);
                            }
                        }

                        // Logs completion only when the write succeeded after at least one
                        // failure.
                        if (isFirstCheckedFail)
                        {
                            log(DmsMeridianResources.Log_UpdateDone);
                        }
                    }

                    if (xodExists)
                    {
                        log(string.Format(DmsMeridianResources.Log_LoadRenditionXodContent, filePathXOD));
                        // The XOD file is stored as a separate stream named "PDFTRONXOD" with the
                        // same flag as the rendition.
                        sourceDocumentUI.PutStreamFile("PDFTRONXOD", filePathXOD, fNewContent);
                    }
                }
            }

            if (System.IO.File.Exists(filePath))
            {
                BCRepository repository = document.Repository;

                // Viewer data is always reset to DBNull after a new rendition file.
                List<string> propertyNames = new List<string>() { "BCRenditionPropertySet._VIEWERDATA" };
                List<object> propertyValues = new List<object>() { DBNull.Value };

                string originalFormat = Convert.ToString(repository.LoadPropertyValue(document, "BCRenditionPropertySet._FORMAT", PropertyDefFlags.ReadOnly));
                string newFormat = System.IO.Path.GetExtension(fileName);

                if (!string.IsNullOrEmpty(newFormat))
                {
                    // The format is the extension without its dot, upper-cased, and is saved only
                    // when it differs from the stored one ignoring case. Example: "report.pdf"
                    // gives "PDF", which is skipped when "pdf" is already stored.
                    var format = newFormat.Substring(newFormat.IndexOf('.') + 1);
                    format = format.ToUpper();
                    if (!string.Equals(format , originalFormat, StringComparison.OrdinalIgnoreCase))
                    {
                        propertyNames.Add("BCRenditionPropertySet._FORMAT");
                        propertyValues.Add(format);
                    }
                }

                repository.SavePropertyValues(document, propertyNames, propertyValues, PropertyDefFlags.ReadOnly);
            }

            string lockId = document.LockID;

            // Only a lock ID recognized as rendition-pending by AMLHelper is cleared; other locks
            // stay.
            if (!string.IsNullOrWhiteSpace(lockId) && AMLHelper.IsRendPendingLockID(lockId))
            {
                document.LockID = null;
            }
        }

        private void InitializeAimSettings()
        {
            // The transaction is disposed without Commit; it serves to load the tag settings and
            // to call CreateDrawingLayoutReferenceType.
            using (BCRepository repository = CreateMeridianTransaction())
            {
                _aimsSettings = new BCAimsModuleSettings(repository);
                Utils.CreateDrawingLayoutReferenceType(repository);
            }
        }

        private void SetTargetDocumentGlobalId(PublishWorkItem workItem, BCDocument targetDocument, Action<string> log)
        {
            // Nothing is set for a same-vault source or when IdentifyByGlobalId is off.
            if (IsSourceSameVault || !PublishingConfiguration.MerdianAdaptorSettings.IdentifyByGlobalId)
            {
                return;
            }

            string sourceGlobalID = workItem.ExtendedData.GlobalID;
            if (!string.IsNullOrEmpty(sourceGlobalID))
            {
                // The source global ID is written only where the target has none yet, as the
                // helper's name says.
                Utils.SetGlobalIDIfEmpty(targetDocument, sourceGlobalID, log);
                return;
            }

            // A Meridian source must supply a global ID, so an empty one throws; for other sources
            // the target is left without one.
            if (IsMeridianSource)
            {
                throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_UndefinedGlobalID);
            }
        }

        #endregion
        #region 参数验证
        /// <summary>
        /// The base validation runs first and its message is returned unchanged on failure. Data
        /// store and server are both required. Outside RenditionOnly, CopyRevisionsWithComment
        /// needs CopyRevisions; in RenditionOnly the source and target DMS must be equal, because
        /// the target document is the source document itself.
        /// </summary>
        protected override bool ValidateAdaptorSettingsCore(out string errorMessage)
        {
            errorMessage = string.Empty;

            // Base class first.
            if (!base.ValidateAdaptorSettingsCore(out errorMessage))
            {
                return false;
            }

            if (string.IsNullOrEmpty(MeridianSpecification.DataStore) ||
                string.IsNullOrEmpty(MeridianSpecification.Server))
            {
                errorMessage = DmsMeridianResources.SourceSettings_VaultNotSpecified;
                return false;
            }

            if (PublishingConfiguration.Behavior != PublishBehavior.RenditionOnly)
            {
                if (!PublishingConfiguration.MerdianAdaptorSettings.CopyRevisions && PublishingConfiguration.MerdianAdaptorSettings.CopyRevisionsWithComment)
                {
                    errorMessage = DmsMeridianResources.TargetSettings_CopyRevisionsDisabled;
                    return false;
                }
            }
            else
            {
                if (!SourceDms.Equals(TargetDms))
                {
                    errorMessage = DmsMeridianResources.TargetSettings_UpdateRendition;
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
