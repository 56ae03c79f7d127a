/*
 * Checks the incremental-sync publishing jobs of an Explorer target repository against their
 * Meridian source vaults and writes the findings to the task output. ExecuteCore loads the jobs,
 * by name or by target repository, and builds a per-source lookup that decides which vaults may
 * have their out-of-scope items purged. For each active job and each Meridian source it reads the
 * source document and project states once, then runs these checks in turn: out-of-scope documents,
 * out-of-scope object tags, missing items, and, for jobs that are not documents-only, out-of-scope
 * projects and missing projects. Every check adds to the same output payload, which holds the
 * counters and the Report lines. A cancellation returns early and leaves Succeeded false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using static FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.MeridianToExplorer.Meridian;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging
{
    /// <summary>
    /// Check for
    /// 1) Documents in the target repository that doesn't have a source document (for instance in the case of document delete in source)
    /// 2) Object Tags in the target repository that doesn't have a source document (for instance in the case of document delete in source)
    /// 3) Optionally, mark out of scope documents for purging
    /// 4) Optionally, add the missing documents in the repository to the next incremental sync
    /// </summary>
    [TaskDefinition("ES.DaldeVik.SyncValidationTask", typeof(SyncValidationTaskInput))]
    public sealed class SyncValidationTask : TaskBase
    {
        /// <summary>
        /// Runs the whole validation on one shared output payload. Unexpected errors during loading
        /// or validation are caught and logged, but an empty job list and a non-incremental job
        /// throw outside those handlers and reach the caller.
        /// </summary>
        protected override void ExecuteCore(ExecutionContext context)
        {
            //  Input and Output
            var outputPayload = new SyncValidationTaskOutput();
            // The payload is attached before any work so that every early return, whether from
            // cancellation or an initialization error, still exposes zeroed counters and Succeeded
            // false.
            context.OutputPayload = outputPayload;
            outputPayload.Succeeded = false;
            outputPayload.Report = new List<string>();
            outputPayload.OutOfScopeDocumentCount = 0;
            outputPayload.OutOfScopeObjectTagCount = 0;
            outputPayload.OutOfScopeProjectCount = 0;
            outputPayload.MissingItemsCount = 0;
            // A direct cast, outside any try, so an input of another type throws
            // InvalidCastException to the caller.
            var inputPayload = (SyncValidationTaskInput) context.InputPayload;
            bool addMissingItems = inputPayload.AddMissingItems;
            bool findMissingItems = inputPayload.FindMissingItems;
            bool findOutOfScopeItems = inputPayload.FindOutOfScopeItems;

            // Our list to store publishing jobs which need to be evaluated
            var Jobs = new List<PublishingConfiguration>();

            context.Progress.ReportProgress(1, "Initializing...");

            // JobName takes precedence over RepositoryName. If both are empty, Jobs stays empty
            // and the count check below throws "Failed to load jobs".
            try
            {
                // Get the list of all jobs for the selected target repository
                if (!string.IsNullOrEmpty(inputPayload.JobName))
                {
                    // An unknown job name makes GetByName return null here, and that leads to the
                    // same "Failed to load jobs" exception.
                    var job = PersistanceHelper.GetDao<DbPublishDao>().GetByName(inputPayload.JobName, false);
                    if (job != null) { Jobs.Add(job); }
                }
                else if (!string.IsNullOrEmpty(inputPayload.RepositoryName))
                {
                    Jobs.AddRange(PersistanceHelper.GetDao<DbPublishDao>().GetJobsForTarget(inputPayload.RepositoryName));
                }
            }
            catch (Exception exc)
            {
                LogFacade.WriteError("SyncValidation failed to initialize. " + exc.Message, LogCategory.TimerEvent);
                LogFacade.WriteError(exc, LogCategory.TimerEvent);
                context.Progress.ReportMessage(exc.Message);
                outputPayload.Succeeded = false;
                return;
            }

            // Make sure we have at least one job to evaluate
            if (Jobs.Count == 0) { throw new Exception("Failed to load jobs"); }

            //  Get a lookup of all source collections whose incremental sync jobs all use DeleteTargetWithSource mode
            HashSet<string> sourceCollections = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Maps each source name, ignoring case, to every active job that reads from it. This
            // way a vault shared by several jobs is judged across all of them.
            var sourceCollectionLookup = new Dictionary<string, List<PublishingConfiguration>>(StringComparer.OrdinalIgnoreCase);
            foreach (var job in Jobs.Where(p => p.IsActive))
            {
                // Any active job that is not IncrementalSync aborts the task with
                // NotSupportedException. The throw happens before the validation try block, so it
                // is not turned into a Report entry.
                if (job.Behavior != PublishBehavior.IncrementalSync) { throw new NotSupportedException(string.Format("The selected job '{0}' is not valid for this operation.", job.Name)); }
                foreach (var source in job.SourceSystems)
                {
                    if (!sourceCollectionLookup.ContainsKey(source.Name)) { sourceCollectionLookup.Add(source.Name, new List<PublishingConfiguration>()); }
                    sourceCollectionLookup[source.Name].Add(job);
                }
            }
            // A source becomes purgeable only when PurgeOutOfScopeItems is set, every job reading
            // it has DeleteTargetWithSource, and, if more than one job reads it, none of them is
            // restricted to a document or project collection. Example: jobs J1 and J2 both read
            // vault A with delete-with-source, and J2 sets DocumentCollectionName; A is skipped.
            // If only J2 read A, A would be added, because the collection test runs only when
            // Count > 1.
            foreach (KeyValuePair<string, List<PublishingConfiguration>> kvp in sourceCollectionLookup)
            {
                if (inputPayload.PurgeOutOfScopeItems)
                {
                    List<PublishingConfiguration> jobsForSource = kvp.Value;
                    // "Not any job without DeleteTargetWithSource" is the same as "all jobs have
                    // it".
                    if (!jobsForSource.Any(j => !j.IncrementalPublishingSettings.DeleteTargetWithSource))
                    {
                        if (jobsForSource.Count > 1)
                        {
                            if (jobsForSource.Any(j => !String.IsNullOrEmpty(j.IncrementalPublishingSettings.DocumentCollectionName)))
                            {
                                continue;
                            }
                            if (jobsForSource.Any(j => !String.IsNullOrEmpty(j.IncrementalPublishingSettings.ProjectCollectionName)))
                            {
                                continue;
                            }
                        }
                        string sourceName = kvp.Key;
                        sourceCollections.Add(sourceName);
                    }
                }
            }


            context.Progress.ReportProgress(5, "Validating...");

            try
            {
                //  For each active job
                foreach (var job in Jobs.Where(p => p.IsActive))
                {
                    var jobName = job.Name;
                    //  If we have been asked to stop, stop.
                    if (CancellationPending) { return; }

                    //  If we don't have any targets, stop.
                    if (job.TargetSystems == null 
                        || job.TargetSystems.Count == 0 || job.TargetSystems[0] == null) 
                    {
                        throw new Exception(string.Format("No target repository defined for job '{0}'.", jobName));
                    }

                    // Only the first target is used. If it is not an ExplorerSpecification, the
                    // cast gives null and repositoryName becomes null.
                    var targetExplorerRepository = job.TargetSystems[0] as ExplorerSpecification;
                    var repositoryName = targetExplorerRepository?.Name;
                    var sourceSystems = job.SourceSystems.ToList();
                    var documentCollectionName = job.IncrementalPublishingSettings.DocumentCollectionName;

                    // Both services are fetched again for each job. The same instances serve every
                    // source of that job.
                    IMeridianConfiguration meridianConfigSupplier = Catalog.GetService<IMeridianConfiguration>();
                    ExplorerServer.Services.Import.IPublishService explorerTarget = ExplorerServerHelper.PublishService;

                    if (sourceSystems.Count > 0)
                    {
                        foreach (var source in sourceSystems)
                        {
                            // Only Meridian sources are validated. Sources of any other type are
                            // skipped without a Report line.
                            if (source is MeridianSpecification source1)
                            {
                                if (CancellationPending) { return; }

                                context.Progress.ReportProgress(10, "Reading from vault " + source1.Name);
                                MeridianDmsSettings meridianDmsSettings = meridianConfigSupplier.GetMeridianDmsSettings();

                                //  Get the job baseline
                                long jobBaselineTicks = GetSyncBaseline(meridianDmsSettings, jobName, source1, targetExplorerRepository);

                                // The state lists stay null when neither find flag is set. Each
                                // Find method returns at once when its own flag is off, so a null
                                // list is never searched. The project list is also loaded only for
                                // jobs that are not documents-only, which are the only jobs that
                                // call the project checks.
                                List<FSObjectState> sourceGlobalItemIDs = null;
                                List<FSObjectState> sourceProjectGlobalIDs = null;
                                if (findOutOfScopeItems || findMissingItems)
                                {
                                    sourceGlobalItemIDs = meridianConfigSupplier.GetDocumentStateForDocuments(source1, documentCollectionName);
                                    if (job.IncrementalPublishingSettings.SyncType != SyncType.DocumentsOnly)
                                    {
                                        context.Progress.ReportProgress(20, "Reading projects");
                                        sourceProjectGlobalIDs = meridianConfigSupplier.GetProjectState(source1);
                                    }
                                }

                                // The set computed above is passed as the purgeOutOfScopeItems
                                // argument. For any vault outside it, the out-of-scope checks only
                                // count and report, and mark nothing for deletion.
                                if (CancellationPending) { return; }

                                //---------------------------- Find all Documents available in target system (e.g. Explorer) that are
                                //----------------------------   - either from Meridian but deleted from the vault

                                //  This is a SOURCE > TARGET check - so DeleteTargetWithSource needs to be SET!
                                bool cleanAllSourceCollections = sourceCollections.Contains(source1.Name);

                                //  Cleanup the document collection
                                // - in the full target repository 
                                //      for source vault
                                //      for sync jobs not pulling from a document collection
                                //      for sync jobs not pulling from a project collection
                                //      for sync jobs using source-target-deletion
                                FindOutOfScopeDocuments(context, outputPayload, jobName, source1, documentCollectionName, repositoryName, findOutOfScopeItems, cleanAllSourceCollections, explorerTarget, sourceGlobalItemIDs);
                                if (CancellationPending) { return; }

                                //  Cleanup the object tag collection
                                // - in the full target repository 
                                //      for source vault
                                //      for sync jobs not pulling from a document collection
                                //      for sync jobs not pulling from a project collection
                                //      for sync jobs using source-target-deletion
                                FindOutOfScopeTags(context, outputPayload, jobName, source1, documentCollectionName, repositoryName, findOutOfScopeItems, cleanAllSourceCollections, explorerTarget, sourceGlobalItemIDs);

                                if (CancellationPending) { return; }

                                // A baseline of 0 or less means no recorded sync, so the
                                // missing-item checks use no date filter. Otherwise the ticks are
                                // read as a UTC time. Example: ticks for 10:00 UTC turn into 10:00
                                // UTC, and only source items with FTUpdated at or before that time
                                // are checked.
                                DateTime? _jobTicks = jobBaselineTicks > 0 ? new DateTime(jobBaselineTicks, DateTimeKind.Utc) : (DateTime?)null;
                                FindMissingItems(context, outputPayload, jobName, repositoryName, addMissingItems, findMissingItems, source1, meridianConfigSupplier, explorerTarget, sourceGlobalItemIDs, _jobTicks);

                                // Project checks run only for jobs that are not documents-only,
                                // which matches when sourceProjectGlobalIDs was loaded.
                                if (job.IncrementalPublishingSettings.SyncType != SyncType.DocumentsOnly)
                                {
                                    if (CancellationPending) { return; }

                                    FindOutOfScopeProjects(context, outputPayload, jobName, repositoryName, findOutOfScopeItems, cleanAllSourceCollections, source1, meridianConfigSupplier, explorerTarget, sourceProjectGlobalIDs);

                                    if (CancellationPending) { return; }

                                    FindMissingProjects(context, outputPayload, jobName, repositoryName, addMissingItems, findMissingItems, source1, meridianConfigSupplier, explorerTarget, sourceProjectGlobalIDs, _jobTicks);
                                }
                            }
                        }
                    }
                }
                // Success is reported only after every active job and source has been processed
                // without cancellation or exception.
                context.Progress.ReportProgress(100, "Evaluation completed.");
                outputPayload.Succeeded = true;
            }
            catch (Exception exc)
            {
                // Any failure during validation ends the run. Counts and Report lines gathered
                // before the failure stay in the payload, but Succeeded is false.
                LogFacade.WriteError("SyncValidation failed. " + exc.Message, LogCategory.TimerEvent);
                LogFacade.WriteError(exc, LogCategory.TimerEvent);
                context.Progress.ReportMessage(exc.Message);
                outputPayload.Succeeded = false;
            }

            // Assigns the same payload object that was attached at the start.
            context.OutputPayload = outputPayload;
        }

        /// <summary>
        /// Returns the ticks of the last recorded sync for this job, vault and target repository.
        /// ExecuteCore uses this value as the cutoff for the missing-item checks.
        /// </summary>
        private static long GetSyncBaseline(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification sourceMeridianVault, ExplorerSpecification targetExplorerRepository)
        {
            return MeridianExporter.GetLastSyncTimeTicks(meridianDmsSettings, jobName, sourceMeridianVault, targetExplorerRepository);
        }

        /// <summary>
        /// The sourceProjects parameter receives the source document states from ExecuteCore. Items
        /// changed after the baseline are left out. The target service returns those items that it
        /// reports as absent or needing an update, with progress mapped into the 46–49 range. With
        /// addMissingItems set, they are flagged as modified in Meridian so the job's next run
        /// picks them up; otherwise they are only counted and reported.
        /// </summary>
        private void FindMissingItems(ExecutionContext context, SyncValidationTaskOutput output, string jobName, string repositoryName, bool addMissingItems, bool findMissingItems, MeridianSpecification source, IMeridianConfiguration meridianSource, IPublishService explorerTarget, List<FSObjectState> sourceProjects, DateTime? jobBaseline)
        {
            if (!findMissingItems) { return; }
            if (CancellationPending) { return; }
            context.Progress.ReportProgress(45, "Searching for missing items...");
            // Example filter: with a baseline of 10:00, an item updated at 09:00 is checked and
            // one updated at 11:00 is not. With no baseline, every item is checked.
            var missingItems = explorerTarget.CheckUpdateRequiredForItem(repositoryName, source.DataStore, sourceProjects.Where(p => !jobBaseline.HasValue || p.FTUpdated <= jobBaseline.Value).ToList(), context.Progress, 46, 49, "Searching for missing items...");
            output.MissingItemsCount += missingItems.Count;
            if (addMissingItems && missingItems.Count > 0)
            {
                if (CancellationPending) { return; }
                context.Progress.ReportProgress(50, "Registering missing items...");
                // This is the only step in the method that writes to the source system.
                meridianSource.SetModifiedFlagForDocuments(source, missingItems);
                output.Report.Add(string.Format("{0} documents from '{1}' will be added to '{2}' on executing the '{3}' job.", missingItems.Count, source.Name, repositoryName, jobName));
            }
            else
            {
                // Reached both when adding is off and when nothing was found, so a "0 documents"
                // line is still written.
                output.Report.Add(string.Format("{0} documents from '{1}' were not found (or not up to date) in '{2}'", missingItems.Count, source.Name, repositoryName));
            }
            context.Progress.ReportProgress(55, "");
        }

        /// <summary>
        /// Lists the project GlobalIDs that the target holds for this source's DataStore and keeps
        /// those that match no source project. The search is a linear scan for each target ID, so
        /// the cost grows with target count × source count. Nothing is searched when the source or
        /// its DataStore is missing.
        /// </summary>
        private void FindOutOfScopeProjects(ExecutionContext context, SyncValidationTaskOutput output, string jobName, string repositoryName, bool findOutOfScopeItems, bool purgeOutOfScopeItems, MeridianSpecification source, IMeridianConfiguration meridianSource, IPublishService explorerTarget, List<FSObjectState> sourceProjectGlobalIDs)
        {
            if (!findOutOfScopeItems) { return; }

            if (CancellationPending) { return; }

            List<string> missingProjectIDs = new List<string>();
            if (source != null
                && !string.IsNullOrWhiteSpace(source.DataStore))
            {
                List<string> allProjectGlobalIDs = explorerTarget.GetAllProjectGlobalIDs(repositoryName, source.DataStore, true);
                context.Progress.ReportProgress(60, "Searching for out-of-scope projects...");
                foreach (string project in allProjectGlobalIDs)
                {
                    // Ignores case, so an ID that differs from the source ID only in case still
                    // counts as present.
                    if (!sourceProjectGlobalIDs.Any(p => p.GlobalID.Equals(project, StringComparison.OrdinalIgnoreCase)))
                    {
                        missingProjectIDs.Add(project);
                    }
                }

                output.OutOfScopeProjectCount += missingProjectIDs.Count;

                output.Report.Add(string.Format("{0} projects found in '{1}' without source project in {2}).", missingProjectIDs.Count, repositoryName, source.Name));

                if (purgeOutOfScopeItems && missingProjectIDs.Count > 0)
                {
                    if (CancellationPending) { return; }
                    context.Progress.ReportProgress(63, "Register out-of-scope projects for purging...");
                    // Marks the projects as deleted from source in the target and leaves the purge
                    // itself to the named job.
                    explorerTarget.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.Project, missingProjectIDs, source.DataStore);
                    output.Report.Add(string.Format("{0} projects will be purged from '{1}' by '{2}' job.", missingProjectIDs.Count, repositoryName, jobName));
                }
            }
        }

        /// <summary>
        /// Works like FindMissingItems, but for projects. Projects updated after the baseline are
        /// excluded, and those the target reports as needing an update are counted, and flagged for
        /// the next sync when addMissingProjects is set.
        /// </summary>
        private void FindMissingProjects(ExecutionContext context, SyncValidationTaskOutput output, string jobName, string repositoryName, bool addMissingProjects, bool findMissingProjects, MeridianSpecification source, IMeridianConfiguration meridianSource, IPublishService explorerTarget, List<FSObjectState> allProjects, DateTime? jobBaseline)
        {
            if (!findMissingProjects) { return; }
            if (CancellationPending) { return; }
            context.Progress.ReportProgress(64, "Searching for missing projects...");
            // This call passes no progress range, unlike the document check, so progress stays at
            // 64 until it returns.
            var missingProjects = explorerTarget.CheckUpdateRequiredForProjects(repositoryName, source.DataStore, allProjects.Where(p => !jobBaseline.HasValue || p.FTUpdated <= jobBaseline.Value).ToList());
            output.MissingItemsCount += missingProjects.Count;
            if (addMissingProjects && missingProjects.Count > 0)
            {
                if (CancellationPending) { return; }
                context.Progress.ReportProgress(66, "Registering missing projects...");
                meridianSource.SetModifiedFlagForProjects(source, missingProjects);
                output.Report.Add(string.Format("{0} projects from '{1}' will be added to '{2}' on executing the '{3}' job.", missingProjects.Count, source.Name, repositoryName, jobName));
            }
            else
            {
                output.Report.Add(string.Format("{0} projects from '{1}' were not found (or not up to date) in '{2}'", missingProjects.Count, source.Name, repositoryName));
            }
            context.Progress.ReportProgress(70, "");
        }

        /// <summary>
        /// Object tags are compared against the source document GlobalIDs, not against a separate
        /// tag list. A tag counts as out of scope when its GlobalID matches no source document.
        /// </summary>
        private void FindOutOfScopeTags(ExecutionContext context, SyncValidationTaskOutput output, string jobName, MeridianSpecification sourceVault, string collectionName, string repositoryName, bool findOutOfScopeItems, bool purgeOutOfScopeItems, IPublishService explorerTarget, List<FSObjectState> sourceGlobalItemIDs)
        {
            if (!findOutOfScopeItems) { return; }
            List<string> missingObjectTagIDs = new List<string>();
            if (sourceVault != null
                && !string.IsNullOrWhiteSpace(sourceVault.DataStore))
            {
                List<string> allObjectTagGlobalIDs = explorerTarget.GetAllObjectTagGlobalIDs(repositoryName, sourceVault.DataStore, true);
                context.Progress.ReportProgress(35, "Searching for out-of-scope object tags...");
                // A heartbeat measured in local time: progress is re-reported, and cancellation is
                // checked, at most once every five minutes of looping.
                DateTime statusTime = DateTime.Now.AddMinutes(5);
                foreach (string targetItem in allObjectTagGlobalIDs)
                {
                    if (!sourceGlobalItemIDs.Any(p => p.GlobalID.Equals(targetItem, StringComparison.OrdinalIgnoreCase)))
                    {
                        missingObjectTagIDs.Add(targetItem);
                    }
                    if (DateTime.Now > statusTime)
                    {
                        // The tag scan can stop partway here, in which case it returns without
                        // updating the counts or the Report.
                        if (CancellationPending) { return; }
                        context.Progress.ReportProgress(35, "Searching for out-of-scope object tags...");
                        statusTime = DateTime.Now.AddMinutes(5);
                    }
                }
                output.OutOfScopeObjectTagCount += missingObjectTagIDs.Count;
                output.Report.Add(string.Format("{0} object tags found in '{1}' without source document in {2} ({3}).", missingObjectTagIDs.Count, repositoryName, sourceVault.Name, string.IsNullOrWhiteSpace(collectionName) ? "All documents" : collectionName));
                if (purgeOutOfScopeItems && missingObjectTagIDs.Count > 0)
                {
                    if (CancellationPending) { return; }
                    context.Progress.ReportProgress(40, "Register out-of-scope object tags for purging...");
                    explorerTarget.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.Tag, missingObjectTagIDs, sourceVault.DataStore);
                    output.Report.Add(string.Format("{0} object tags will be purged from '{1}' by '{2}' job.", missingObjectTagIDs.Count, repositoryName, jobName));
                }
            }
            // Progress advances to 45 even when the DataStore check skipped the scan.
            context.Progress.ReportProgress(45, "");
        }

        /// <summary>
        /// Lists the document GlobalIDs that the target holds for this source's DataStore and
        /// collects those matching no source document, ignoring case. Depending on the purge flag,
        /// it then marks them as deleted from source.
        /// </summary>
        private void FindOutOfScopeDocuments(ExecutionContext context, SyncValidationTaskOutput output, string jobName, MeridianSpecification sourceVault, string collectionName, string repositoryName, bool findOutOfScopeItems, bool purgeOutOfScopeItems, IPublishService explorerTarget, List<FSObjectState> sourceGlobalItemIDs)
        {
            if (!findOutOfScopeItems) { return; }
            List<string> missingDocumentIDs = new List<string>();
            if (sourceVault != null 
                && !string.IsNullOrWhiteSpace(sourceVault.DataStore))
            {
                List<string> allDocumentGlobalIDs = explorerTarget.GetAllDocumentGlobalIDs(repositoryName, sourceVault.DataStore, true);
                context.Progress.ReportProgress(25, "Searching for out-of-scope documents...");
                DateTime statusTime = DateTime.Now.AddMinutes(5);
                // Unlike the tag loop, this loop never checks cancellation while scanning. It only
                // refreshes progress every five minutes.
                foreach (string targetItem in allDocumentGlobalIDs)
                {
                    if (!sourceGlobalItemIDs.Any(p => p.GlobalID.Equals(targetItem, StringComparison.OrdinalIgnoreCase)))
                    {
                        missingDocumentIDs.Add(targetItem);
                    }
                    if (DateTime.Now > statusTime)
                    {
                        context.Progress.ReportProgress(25, "Searching for out-of-scope documents...");
                        statusTime = DateTime.Now.AddMinutes(5);
                    }
                }
                // Checked once after the full scan. A cancellation here discards the results
                // without counting them.
                if (CancellationPending) { return; }
                output.OutOfScopeDocumentCount += missingDocumentIDs.Count;
                output.Report.Add(string.Format("{0} documents found in '{1}' without source document in {2} ({3}).", missingDocumentIDs.Count, repositoryName, sourceVault.Name, string.IsNullOrWhiteSpace(collectionName) ? "All documents" : collectionName));
                if (purgeOutOfScopeItems && missingDocumentIDs.Count > 0)
                {
                    if (CancellationPending) { return; }
                    context.Progress.ReportProgress(30, "Register out-of-scope documents for purging...");
                    // Marks the documents as deleted from source. The report line states that the
                    // named job will later remove them from the repository.
                    explorerTarget.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.Document, missingDocumentIDs, sourceVault.DataStore);
                    output.Report.Add(string.Format("{0} documents will be purged from '{1}' by '{2}' job.", missingDocumentIDs.Count, repositoryName, jobName));
                }
            }
            // Reports 30 even when nothing was scanned, so the next step's 35 follows in order.
            context.Progress.ReportProgress(30, "");
        }
    }
}
