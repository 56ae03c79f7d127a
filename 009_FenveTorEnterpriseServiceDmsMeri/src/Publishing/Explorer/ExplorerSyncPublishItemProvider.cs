/*
 * Runs a Meridian-to-Explorer sync inside the framework's request for pending items. It exports
 * documents from the job's Meridian vault through a MeridianExporter. Unless ManualImport is set,
 * it starts an ExplorerImporter as soon as the exporter reports a batch, then blocks until that
 * import ends. No queue items are returned. The export task, import task, one shared
 * CancellationTokenSource and two completion flags are shared between the wait loops and a
 * background progress poller. Job cancellation is forwarded to the token source. Exceptions from
 * faulted tasks are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GALDALIA;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.MeridianToExplorer.Explorer;
using FenveTor.MeridianToExplorer.Meridian;
using FenveTor.Publisher;
using FenveTor.Publisher.Modules;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.Dms.Meridian.Publishing.Explorer;
using System.Data.SqlClient;
using FenveTor.Logging;
using FenveTor.EnterpriseService.ServerUtility;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using ExecutionContext = FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext;
using System.Collections.Concurrent;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing.Explorer
{
    /// <summary>
    /// Provides publishing items based on a Meridian/Explorer source.
    /// Supports only one active queue item.
    /// Does not support work item or document logging.
    /// The provider will export documents from Meridian and import them into Explorer.
    /// Optionally, a single Meridian document can be exported based on the document id in the publish request.
    /// </summary>
    public sealed class ExplorerSyncPublishItemProvider : ItemProviderBase
    {
        #region Constants

        /// <summary>
        /// Poll period for both Task.Wait loops and the background export poller. It also sets the
        /// pace of the periodic export trace: 201 polls take about 402 seconds.
        /// </summary>
        private const int ProgressRefreshIntervalMsec = 2000;

        #endregion

        #region Properties

        /// <summary>
        /// Task returned by MeridianExporter.ExportAsync; ExportFromMeridian polls it and checks it
        /// for faults.
        /// </summary>
        private Task TheExportTask { get; set; }

        /// <summary>
        /// Set by StartImportToExplorer. Once it is non-null, no second import is started during
        /// the same batch sync.
        /// </summary>
        private Task TheImportTask { get; set; }

        /// <summary>
        /// Recreated on each ExecuteBatchSync and handed to both exporter and importer, so one
        /// Cancel stops both.
        /// </summary>
        private CancellationTokenSource TheCancellationTokenSource { get; set; }

        /// <summary>
        /// Current exporter.
        /// </summary>
        private MeridianExporter Exporter { get; set; }
        /// <summary>
        /// Current importer.
        /// </summary>
        private ExplorerImporter Importer { get; set; }

        /// <summary>
        /// Built from the running task's execution ID and passed to both the exporter and the
        /// importer.
        /// </summary>
        private Guid RequestId { get; }

        /// <summary>
        /// Gets the Meridian DMS settings.
        /// </summary>
        /// <value>
        /// The meridian DMS settings.
        /// </value>
        private MeridianDmsSettings MeridianDmsSettings { get; }



        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerSyncPublishItemProvider"/> class.
        /// </summary>
        /// <param name="sourceAdaptor">The source adaptor.</param>
        /// <param name="context">The context.</param>
        /// <param name="settings">The Meridian DMS settings.</param>
        /// <exception cref="System.ArgumentNullException">settings</exception>
        public ExplorerSyncPublishItemProvider(PublishSourceAdapterBase sourceAdaptor, ExecutionContext context, MeridianDmsSettings settings)
        {
            // The execution ID must be in a form the Guid constructor accepts, or construction
            // fails before the settings are checked.
            RequestId = new Guid(context.ExecState.ExecutionID);
            MeridianDmsSettings = settings;

            // Every sync step reads ExplorerSync, so a null settings object, or one without
            // ExplorerSync, is rejected here.
            if (MeridianDmsSettings?.ExplorerSync == null)
            {
                throw new ArgumentNullException($"{nameof(settings)}");
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Collects the pending publish work items.
        /// </summary>
        /// <param name="bResumeOnly">if set to <c>true</c> the job is actually missing items and the item provider should resume processing;
        /// otherwise it should resume all pending items from the last checkpoint.</param>
        /// <returns>
        /// List of publishing queue items.
        /// </returns>
        /// <exception cref="System.NotSupportedException"></exception>
        protected override IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly)
        {
            // Validate the publishing behavior against the allowed behaviors.
            if (JobConfiguration.Publishing.Behavior != PublishBehavior.Incremental)
            {
                // Any behavior other than Incremental is refused, with the behavior's name as the
                // message.
                throw new NotSupportedException(JobConfiguration.Publishing.Behavior.ToString());
            }

            // Export always runs. With ManualImport set, only the export happens in this job.
            var runExport = true;
            var runImport = !MeridianDmsSettings.ExplorerSync.ManualImport;

            // The whole sync runs synchronously here and returns only after export, and import
            // when enabled, have finished; otherwise it throws.
            ExecuteBatchSync(runExport, runImport);

            // The framework gets no queue items; export and import progress are reported from the
            // exporter's and importer's own counters.
            return new List<QueueItem>();
        }

        /// <summary>
        /// Executes the export and/or import in parallel.
        /// </summary>
        /// <param name="runExport">if set to <c>true</c> [run export].</param>
        /// <param name="runImport">if set to <c>true</c> [run import].</param>
        /// <exception cref="FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.PublishingException">
        /// Import into '{explorerRepository.Name}' failed. {exception.Message}
        /// or
        /// Export from '{meridianVault}' failed. {exception.Message}
        /// </exception>
        private void ExecuteBatchSync(bool runExport, bool runImport)
        {
            // Both specifications are resolved first, so a wrong source or target type throws
            // before any state is reset.
            var meridianVault = GetMeridianSpecification();
            var explorerRepository = GetExplorerSpecification();
            // Clears the previous run's exporter, importer and tasks, and creates a fresh token
            // source so an earlier cancellation does not carry over.
            Importer = null;
            Exporter = null;
            TheImportTask?.Dispose();
            TheImportTask = null;
            TheExportTask?.Dispose();
            TheExportTask = null;
            TheCancellationTokenSource?.Dispose();
            TheCancellationTokenSource = new CancellationTokenSource();

            // A phase that will not run starts as completed. For example, with ManualImport,
            // ImportCompleted is true, so any startImport call returns at once.
            ExportCompleted = !runExport;
            ImportCompleted = !runImport;

            // With import disabled, batch notifications from the export loop go to a no-op
            // callback.
            var startImport = runImport ? new Action<long>((l) => { StartImportToExplorer(l, meridianVault, explorerRepository); }) : new Action<long>((l) => { });


            // Start up the export task.
            if (runExport)
            {
                // Export options and custom property definitions come from the target Explorer
                // repository's configuration, so exported metadata matches what that repository
                // expects.
                var exportOptions = WcfServiceCatalog.Wcf.Catalog.GetService<IDaldeVikConfiguration>()
                    .GetImportContentConfig(explorerRepository.Name);
                var exportCustomProperties = new List<DmsMetaDataDefinition>();
                var exportCustomVersionProperties = new List<DmsMetaDataDefinition>();
                var exportCustomHybridProperties = new List<DmsMetaDataDefinition>();

                // The three lists are passed in empty and filled by this call.
                ExplorerImporter.GetCustomProperyDefinitions(explorerRepository.Name, exportCustomProperties,
                    exportCustomVersionProperties, exportCustomHybridProperties);

                Exporter = new MeridianExporter(MeridianDmsSettings, exportCustomProperties,
                    exportCustomVersionProperties, exportCustomHybridProperties, exportOptions, false);
                // Background progress poller; it is neither stored nor awaited. It loops until
                // ReportExportProgress returns false, which happens once ExportCompleted is set in
                // the finally below.
                Task.Run(
                    () =>
                    {
                        var i = 0;
                        Tracer.Start(Tracer.TraceKind.Debug, "Export");
                        try
                        {

                            while (ReportExportProgress())
                            {
                                Thread.Sleep(ProgressRefreshIntervalMsec);
                                // Because of the post-increment, the trace fires when i was 200,
                                // so once every 201 polls. At 2000 ms per poll that is about every
                                // 402 seconds; i then restarts at 0.
                                if (i++ >= 200)
                                {
                                    i = 0;
                                    Tracer.Trace(
                                        "Exported: {1} of {0} documents. {2} documents per second. {3} workers.",
                                        Exporter.ProgressTotalCount, Exporter.SucceededCount + Exporter.FailedCount,
                                        Exporter.RunningDocsPerSec, Exporter.WorkerCount);
                                }
                            }
                        }
                        finally
                        {
                            // A final summary is traced however the loop ends, then the tracer is
                            // stopped.
                            Tracer.Trace("Exported: {1} of {0} documents. {2} documents per second. {3} workers.",
                                Exporter.ProgressTotalCount, Exporter.SucceededCount + Exporter.FailedCount,
                                Exporter.RunningDocsPerSec, Exporter.WorkerCount);
                            Tracer.Stop(true);
                        }
                    });

                try
                {
                    string documentId = null;

                    // Only a PublishingTaskInput payload supplies a single document id. Any other
                    // payload leaves documentId null.
                    if (JobConfiguration.Context.InputPayload is PublishingTaskInput publishingTaskInput)
                    {
                        documentId = publishingTaskInput.DocumentID;
                    }

                    ExportFromMeridian(meridianVault, explorerRepository, startImport, documentId);
                }
                catch (PublishingException)
                {
                    // A PublishingException passes through unchanged. Any other exception is
                    // logged and wrapped with the vault in the message.
                    throw;
                }
                catch (Exception exception)
                {
                    LogFacade.WriteError(exception);
                    throw new PublishingException(
                        $"Export from '{meridianVault}' failed. {exception.Message}", exception);
                }
                finally
                {
                    // Set even when the export fails, so the background poller's loop ends.
                    ExportCompleted = true;
                }

                // Returns false here; the value is ignored.
                ReportExportProgress(); // final progress report
            }
            // Without import, the sync ends after the export.
            if (!runImport)
            {
                return;
            }

            // import the from share
            StartImportToExplorer(0, meridianVault, explorerRepository);
            // Blocks until the import finishes. That import was started either by a batch callback
            // during export or by the call just above, which passes 0 as the batch.
            WaitForImportToComplete();
        }

        private void StartImportToExplorer(long currentExport, MeridianSpecification meridianVault, ExplorerSpecification explorerRepository)
        {
            // Returns at once if import is disabled or already finished.
            if (ImportCompleted)
            {
                return;
            }
            // RaiseErrorForFaultedTask only returns false or throws. So an existing import task is
            // never replaced: a healthy one makes this method return, and a faulted one throws its
            // exception. Repeated batch callbacks therefore start exactly one import.
            if (TheImportTask != null) //in this case we are importing a second time, so check if the current importer has finished
            {
                //check if import task raised an exception
                if (!RaiseErrorForFaultedTask(TheImportTask, "Explorer import failed"))
                {
                    return;
                }
            }

            try
            {
                // Always start the import task
                Importer = new ExplorerImporter( MeridianDmsSettings );
                // currentExport is the exporter's batch number when the import starts, or 0 when
                // it starts after the export. The importer shares the job's token source.
                TheImportTask = Importer.ImportToExplorerAsync(RequestId, TheCancellationTokenSource,
                    MeridianDmsSettings.ExplorerSync.ArchiveDataFiles, JobConfiguration.Publishing.Name,
                    meridianVault, explorerRepository.Name, currentExport);
            }
            catch(PublishingException)
            {
                throw;
            }
            catch (Exception exception)
            {
                // Other exceptions are wrapped with the repository name in the message.
                throw new PublishingException($"Import into '{explorerRepository.Name}' failed. " + exception.Message, exception);
            }
        }
        /// <summary>
        /// Once the export completes, the import task will be done as well.
        /// </summary>
        private void WaitForImportToComplete()
        {
            // Nothing to wait for if no import was started.
            if (TheImportTask == null)
            {
                return;
            }
            if (ImportCompleted)
            {
                return;
            }
            
            ReportImportProgress();

            try
            {
                // Wait returns false on timeout, so the body runs about every 2 seconds. If the
                // task faults or is cancelled, Wait throws an AggregateException, handled below.
                while (!TheImportTask.Wait(ProgressRefreshIntervalMsec))
                {
                    
                    // The job's pending cancellation is forwarded only once; the loop keeps
                    // waiting for the import to stop.
                    if (this.JobConfiguration.Context.Progress.CancellationPending && !TheCancellationTokenSource.IsCancellationRequested)
                    {
                        TheCancellationTokenSource.Cancel();
                    }
                    else
                    {
                        // Throws if the import has faulted; otherwise the flag stays false.
                        if (!RaiseErrorForFaultedTask(TheImportTask, "Explorer import failed"))
                        {
                            ImportCompleted = false;
                        }
                    }

                    ReportImportProgress();
                }
            }
            catch (AggregateException ex)
            {
                // Every inner exception is logged. A single one is rethrown directly; several are
                // rethrown as one flattened aggregate.
                foreach (var exception in ex.InnerExceptions)
                {
                    LogFacade.WriteError($"Explorer import failed: {exception.Message}");
                }
                if (ex.InnerExceptions.Count == 1)
                {
                    throw ex.InnerExceptions[0];
                }

                throw ex.Flatten();
            }

            // Reached only after Wait has returned true, meaning the import task has completed.
            ImportCompleted = true;

            ReportImportProgress();
        }

        /// <summary>
        /// Export from Meridian (source) to export directory
        /// </summary>
        /// <param name="meridianVault">The Meridian vault.</param>
        /// <param name="explorerRepository">The explorer repository.</param>
        private void ExportFromMeridian(MeridianSpecification meridianVault, ExplorerSpecification explorerRepository, Action<long> startImport, string documentID = null)
        {
            var meridianService = WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianConfiguration>();
            var vaultRegisteredSetting = meridianService.GetRegisteredVaultSettings(meridianVault.ToString());

            try
            {
                // documentID is passed through as is; it stays null unless the job input named a
                // document.
                TheExportTask = Exporter.ExportAsync(TheCancellationTokenSource, RequestId, JobConfiguration.JobName, MeridianDmsSettings.ExplorerSync.ItemsPerFile, meridianVault, meridianService, vaultRegisteredSetting, explorerRepository, JobConfiguration.Publishing.IncrementalPublishingSettings, JobConfiguration.MetaDataMappings, JobConfiguration.Publishing.CommonJobSettings, documentID);

                while (!TheExportTask.Wait(ProgressRefreshIntervalMsec))
                {
                    // Same cancellation forwarding as the import loop, using the same token
                    // source.
                    if (this.JobConfiguration.Context.Progress.CancellationPending && !TheCancellationTokenSource.IsCancellationRequested)
                    {
                        TheCancellationTokenSource.Cancel();
                    }
                    else
                    {
                        // While the export runs without a fault, each poll offers the exporter's
                        // current batch to startImport once it is above 0. For example, batch 3
                        // leads to StartImportToExplorer(3, ...). The first call starts the import
                        // so it overlaps the export; later calls return.
                        if (!RaiseErrorForFaultedTask(TheExportTask, "Export failed"))
                        {
                            ExportCompleted = false;

                            //check if we should import first.
                            if (Exporter?.CurrentExportBatch > 0)
                            {
                                startImport(Exporter.CurrentExportBatch);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // If the export task faulted, its own inner exceptions are thrown in place of the
                // caught one. Otherwise, for example after a cancellation, the caught exception is
                // rethrown.
                RaiseErrorForFaultedTask(TheExportTask, "Export failed");
                throw;
            }

            // Last fault check before the export is marked done.
            RaiseErrorForFaultedTask(TheExportTask, "Export failed");

            ExportCompleted = true;
        }

        /// <summary>
        /// Written on the calling thread and read by the background export poller.
        /// </summary>
        private bool ImportCompleted { get; set; }
        private bool ExportCompleted { get; set; }


        /// <summary>
        /// Called when job completes.
        /// </summary>
        /// <param name="totalWorkItemsCount">Total number of publish work items that was performed in this job.</param>
        /// <param name="passedWorkItemsCount">Total of successfully published work items.</param>
        /// <param name="failedWorkItemsCount">Total of failed publish work items.</param>
        protected override void OnJobCompleteCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            //report final status (otherwise will be reported that there's still one failure remaining
            if (Exporter != null)
            {
                // Failures reported are the larger of the exporter's and importer's counts, never
                // below 0. For example, exporter 3 and importer 5 give 5. The status message is
                // null.
                var fails = Math.Max(0, Exporter.FailedCount);
                if (Importer != null)
                {
                    fails = Math.Max(fails, Importer.FailedWorkItems);
                }

                JobConfiguration?.Context.Progress.ReportProgress(Exporter.ProgressTotalCount,
                    Math.Max(0, Exporter.SucceededCount), fails, null);
            }
        }

        /// <summary>
        /// No queue items come from this provider, so work items need no processing.
        /// </summary>
        protected override void InitializeItemOptionsCore(PublishWorkItem workItem)
        {
            // The items are managed outside of this framework, so we don't need to load the items.
            workItem.WorkItemOptions.NoProcessingRequired = true;
        }


        /// <summary>
        /// Per-item logs are not supported.
        /// </summary>
        protected override IWorkItemLog GetItemLogCore(QueueItem item)
        {
            return null;
        }

        protected override void OnItemCompleteCore(QueueItem item)
        {
            // Do nothing!
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Reports counts when the exporter knows a total, otherwise only the status message. The
        /// return value drives the background poller's loop.
        /// </summary>
        public bool ReportExportProgress()
        {
            if (Exporter == null)
            {
                return false;
            }

            var statusMessage = string.IsNullOrWhiteSpace(Exporter.ProgressMessage)
                ? "Exporting"
                : Exporter.ProgressMessage;

            if (Exporter.ProgressTotalCount > 0)
            {
                var fails = Math.Max(0, Exporter.FailedCount);
                if (Importer != null)
                {
                    fails = Math.Max(fails, Importer.FailedWorkItems);
                }

                JobConfiguration?.Context.Progress.ReportProgress(Exporter.ProgressTotalCount,
                    Math.Max(0, Exporter.SucceededCount), fails , statusMessage);
            }
            else
            {
                JobConfiguration?.Context.Progress.ReportMessage(statusMessage);
            }

            //Set loop flag to false if export has been finished already.
            return !ExportCompleted;
        }

        /// <summary>
        /// While the export is still running, nothing is reported and true is returned. Without an
        /// importer it returns false.
        /// </summary>
        public bool ReportImportProgress()
        {
            if (Exporter != null && !ExportCompleted)
            {
                return true;
            }
            if (Importer == null)
            {
                return false;
            }

            // Falls back to a counter message, for example "Importing 40 of 100".
            var statusMessage = string.IsNullOrWhiteSpace(Importer.ProgressMessage)
                ? $"Importing {Importer.SucceededCount} of {Importer.TotalCount}"
                : Importer.ProgressMessage;

            JobConfiguration?.Context.Progress.ReportMessage(statusMessage);

            return !ImportCompleted;
        }

        private MeridianSpecification GetMeridianSpecification()
        {
            // The job's source must be a MeridianSpecification; anything else, including null,
            // throws ArgumentNullException.
            var meridianVault = JobConfiguration.SourceDms as MeridianSpecification;

            if (meridianVault == null)
            {
                throw new ArgumentNullException(nameof(meridianVault));
            }


            var meridianService = WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianConfiguration>();
            // If the vault is registered, its stream root and web access values overwrite those on
            // the job's own specification object. Otherwise the job's values stay.
            var meridianRegisteredSystem = meridianService.LoadRegisteredSystem(meridianVault.Name, DmsCategory.Meridian) as MeridianSpecification;

            if (meridianRegisteredSystem != null)
            {
                meridianVault.StreamRoot = meridianRegisteredSystem.StreamRoot;
                meridianVault.WebAccessLocationID = meridianRegisteredSystem.WebAccessLocationID;
                meridianVault.WebAccessRoot = meridianRegisteredSystem.WebAccessRoot;
            }

            return meridianVault;
        }

        private ExplorerSpecification GetExplorerSpecification()
        {
            // The job's target must be an ExplorerSpecification; anything else, including null,
            // throws.
            var explorerRepository = JobConfiguration.TargetDms as ExplorerSpecification;

            if (explorerRepository == null)
            {
                throw new ArgumentNullException(nameof(explorerRepository));
            }

            return explorerRepository;
        }

        /// <summary>
        /// Returns false for a null or non-faulted task. Otherwise it logs each inner exception
        /// with the given prefix and throws; it never returns true.
        /// </summary>
        private static bool RaiseErrorForFaultedTask(Task task, string message)
        {
             if (task == null)
             {
                 return false;
             }
             if (!task.IsFaulted)
             {
                 return false;
             }
             if (task.Exception != null)
             {
                 foreach (var exception in task.Exception.InnerExceptions)
                 {
                     LogFacade.WriteError(message + ": " + exception.Message);
                 }

                 if (task.Exception.InnerExceptions.Count == 1)
                 {
                     throw task.Exception.InnerExceptions[0];
                 }
    
                 throw task.Exception.Flatten();
             }

            // Reached only if a faulted task carries no exception.
            throw new PublishingException(message);
        }

        #endregion
    }
}
