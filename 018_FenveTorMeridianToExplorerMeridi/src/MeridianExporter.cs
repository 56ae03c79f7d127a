/*
 * Exports changed Meridian documents, folders and projects into numbered data files for an
 * Explorer repository sync, and keeps a baseline file so that a later run can resume or continue
 * incrementally. Export first builds the sync data and column layout, then reads the baseline or
 * creates one (from the file, the database job baseline, or the server clock). It then either
 * resumes a running export or lists the changed, retried and obsolete items. ExportToDataFiles
 * then writes one file per batch, saving the baseline after each file but the last. The static
 * helpers read, adjust, page through or retire the same baseline file, and the progress counters
 * are updated from the parallel document reader's callback.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using FenveTor.Afx.Extensions;

using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.Dms;

using FenveTor.EnterpriseService.Data.Publishing.Incremental;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Data.PersistentQueue;

using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;

using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;

using FenveTor.MeridianToExplorer.Meridian.Readers;
using FenveTor.MeridianToExplorer.Meridian.Support;

#endregion

namespace FenveTor.MeridianToExplorer.Meridian
{
    public class MeridianExporter
    {
        #region Constructor

        /// <summary>
        /// Name of the stored property definition collection that
        /// CreateStoredPropertyDefCollections creates on the vault before documents are read.
        /// </summary>
        public static readonly string CustomDocumentProperties_StoredPropertyDefCollectionName = "BulkImport_DOC_SPDCN";

        /// <summary>
        /// Created fresh for each ExportDocuments call and read by UpdateProgressCounters to derive
        /// RunningSec and RunningDocsPerSec; while it is null those two values and WorkerCount are
        /// left unchanged.
        /// </summary>
        private Stopwatch Stopwatch { get; set; }

        #endregion

        public MeridianExporter(MeridianDmsSettings meridianDmsSettings, 
                                List<DmsMetaDataDefinition> docDestinationProperties, 
                                List<DmsMetaDataDefinition> tagDestinationProperties, 
                                List<DmsMetaDataDefinition> projectDestinationProperties, 
                                ImportContentConfig importContentConfig, bool enablePerformanceTrace = false)
        {
            this.MeridianDmsSettings = meridianDmsSettings;
            this.EnablePerformanceTrace = enablePerformanceTrace;
            // Set through the type name rather than on this instance, so the flag is shared by
            // every exporter in the process.
            BCTracePerDocument.Enabled = enablePerformanceTrace;
            // -1 means no data file has been written yet in this run; ExportToDataFiles sets it to
            // the export start ticks after each file.
            this.CurrentExportBatch = -1;
            this.DocDestinationProperties = docDestinationProperties;
            this.TagDestinationProperties = tagDestinationProperties;
            this.ProjectDestinationProperties = projectDestinationProperties;
            this.ImportContentConfig = importContentConfig;
        }

        # region Properties

        public List<DmsMetaDataDefinition> DocDestinationProperties { get; private set; }

        public List<DmsMetaDataDefinition> TagDestinationProperties { get; private set; }
        
        public List<DmsMetaDataDefinition> ProjectDestinationProperties { get; private set; }

        public bool EnablePerformanceTrace { get; private set; }

        public ImportContentConfig ImportContentConfig { get; private set; }
        /// <summary>
        /// Passed to ParallelDocumentReader as its thread limit.
        /// </summary>
        public int MaxThreadCount => this.MeridianDmsSettings.ExplorerSync.NumberOfThreads;

        public static string GetOutputFolder(MeridianDmsSettings meridianDmsSettings, string targetRepositoryName)
        {
            // The null-conditional chain passes a null data folder when the settings or their
            // ExplorerSync section are missing.
            return FileHelper.GetDataFolderForRepositorySync(meridianDmsSettings?.ExplorerSync?.DataFolder, targetRepositoryName);
        }

        /// <summary>
        /// Span in minutes, clamped to 1..1440 (one minute to one day): a setting of 0 gives 1 and
        /// 2000 gives 1440. LoadPendingDocuments subtracts this span from the incremental start so
        /// changes near the previous baseline are read again.
        /// </summary>
        public int TransactionSpan => Math.Min(1440, Math.Max(1, this.MeridianDmsSettings.TransactionSpan));

        public bool IgnoreMissingContent => MeridianDmsSettings.IgnoreMissingContent;

        public MeridianDmsSettings MeridianDmsSettings { get; private set; }
        #endregion

        #region exporting

        /// <summary>
        /// Runs Export on the thread pool and swallows OperationCanceledException thrown inside it.
        /// Because the token is also passed to Task.Run, a token that is already cancelled before
        /// the delegate starts makes the returned task cancelled instead.
        /// </summary>
        public async Task ExportAsync(CancellationTokenSource cancellationTokenSource, Guid requestId, string jobName, int numberOfDocumentsPerFile,
                MeridianSpecification meridianVault, IMeridianConfiguration meridianConfigurationService, VaultRegSettingsData vaultRegSettingsData, 
                ExplorerSpecification explorerRepository, IncrementalPublishingSettings settings, IEnumerable<MetaDataMapCollection> metadataMaps, CommonJobSettings commonJobSettings, string documentID = null)
        {
            // Reset here as well as in the constructor so that a reused exporter reports "no file
            // written" until the new run writes its first file.
            this.CurrentExportBatch = -1;

            await Task.Run(() =>
            {
                try
                {
                    this.Export(cancellationTokenSource, requestId, jobName, numberOfDocumentsPerFile, 
                                meridianVault, meridianConfigurationService, vaultRegSettingsData, explorerRepository, 
                                settings, metadataMaps, commonJobSettings, documentID);
                }
                catch (OperationCanceledException) { }
                return;
            }, cancellationTokenSource.Token);
        }

        public void Export(CancellationTokenSource cancellationTokenSource, Guid requestId, string jobName, int numberOfDocumentsPerFile,
                MeridianSpecification meridianVault, IMeridianConfiguration meridianConfigurationService, VaultRegSettingsData vaultRegSettingsData, 
                ExplorerSpecification explorerRepository, IncrementalPublishingSettings settings, IEnumerable<MetaDataMapCollection> metadataMaps, CommonJobSettings commonJobSettings, string documentID = null)
        {
            // Order matters: PrepareForExport fixes ExportStartTime from the server clock, the
            // baseline is resolved next, LoadPendingDocuments fills the pending list, and only
            // then are files written.
            this.UpdateProgressMessage("Exporting from Meridian");

            var data = this.PrepareForExport(jobName, meridianVault, vaultRegSettingsData, meridianConfigurationService, 
                                             settings, metadataMaps, commonJobSettings);

            string folderForRepositorySync = GetOutputFolder(this.MeridianDmsSettings, explorerRepository.Name);

            // ReadFromFile may return null; the code then tries GetLastSyncTimeTicks, which falls
            // back to the database job baseline, so an earlier sync can still be continued
            // incrementally.
            var baseline = ExplorerSyncBaseline.ReadFromFile(folderForRepositorySync, jobName, meridianVault, explorerRepository.Name);
            if (baseline == null)
            {
               var fullExportBaseline = GetLastSyncTimeTicks(this.MeridianDmsSettings, jobName, meridianVault, explorerRepository);
               if (fullExportBaseline > 0) // export from data in sql db.
               {
                   baseline = new ExplorerSyncBaseline
                        {
                            JobName = data.Settings.PublishJobName,
                            DatastoreName = data.Source.MeridianVault.DataStore,
                            FullExportBaseline = fullExportBaseline,
                            LastCompletedExportBaseline = fullExportBaseline
                        };
               }
            } 
            // With no baseline at all, LastCompletedExportBaseline 0 makes ExportIncrementalFrom
            // 0, so syncItemsChangedSince stays null and no change-time filter is applied.
            baseline = baseline ?? new ExplorerSyncBaseline
            {
                JobName = data.Settings.PublishJobName,
                DatastoreName = data.Source.MeridianVault.DataStore,
                FullExportBaseline = data.ExportStartTime,
                LastCompletedExportBaseline = 0
            };

            DateTime? syncItemsChangedSince = null;
            var noItemsProccessedBeforeStart = 0;
            this.LoadPendingDocuments(folderForRepositorySync, data, baseline, numberOfDocumentsPerFile, out noItemsProccessedBeforeStart, out syncItemsChangedSince, documentID);

            this.ExportToDataFiles(folderForRepositorySync, cancellationTokenSource, requestId, data, baseline, noItemsProccessedBeforeStart, syncItemsChangedSince);
            // The check is true only when a running export exists and its pending list has been
            // emptied. A cancelled run keeps its pending documents and its RunningExport, so the
            // next run can resume it.
            if (baseline.RunningExport?.PendingDocuments.Count == 0)
            {
                baseline.LastCompletedExportBaseline = data.ExportStartTime;
                baseline.RunningExport = null;
                // A single-document export does not persist the completed baseline, so it does not
                // move the job's incremental start time.
                if (String.IsNullOrWhiteSpace(documentID))
                {
                    baseline.WriteToFile(folderForRepositorySync);
                }
            }
        }

        /// <summary>
        /// Fills baseline.RunningExport and the file counters in data, either from the saved
        /// baseline (resume) or from a fresh listing of changed documents. It returns how many
        /// documents had succeeded before this start and the change-time lower bound.
        /// </summary>
        private void LoadPendingDocuments(string outputFolder, ExplorerSyncData data, ExplorerSyncBaseline baseline, int numberOfDocumentPerFile,
                                                out int noItemsProccessedBeforeStart, out DateTime? syncItemsChangedSince, string documentID = null)
        {
            noItemsProccessedBeforeStart = 0;
            if (baseline == null)
            {
                throw new ArgumentNullException(nameof(baseline));
            }
            syncItemsChangedSince = null;
            // Resume is tried only for whole-job runs; a documentID always forces a fresh listing.
            // On resume syncItemsChangedSince stays null, but resumed runs start at FileNumber >
            // 0, so folders and projects are not read again.
            if (string.IsNullOrWhiteSpace(documentID) && this.TryResumeFromBaseline(outputFolder, data, baseline))
            {
                // Used by the progress counters to subtract work done by earlier runs from this
                // run's succeeded count.
                noItemsProccessedBeforeStart = baseline.RunningExport?.SucceededDocumentCount ?? 0;
                this.UpdateProgressCounters(baseline, noItemsProccessedBeforeStart, "Resuming export");
            }
            else
            {
                HashSet<string> documentIdsToBeProcessed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Replaces any stale running export, so pending documents from an unresumable run
                // are listed again by the query below.
                baseline.RunningExport = new RunningExport();
                data.ExportIncrementalFrom = baseline.LastCompletedExportBaseline;
                data.ObsoleteFsObjects.Clear();
                this.UpdateProgressMessage("Finding documents to be exported");
                using (BCRepository repository = new BCRepository(data.Source.MeridianVault.DataStore, data.Source.MeridianVault.Server))
                {
                    // A baseline at or after the vault server's current time cannot be exported
                    // from, so the run is rejected.
                    if (data.ExportIncrementalFrom >= repository.ServerTime.Ticks)
                    {
                        throw new PublishingException("Invalid baseline");
                    }

                    if (data.ExportIncrementalFrom > 0)
                    {
                        // Math.Abs guards against a negative span. For example, a span of 60 and a
                        // baseline of 12:00 UTC give syncItemsChangedSince 11:00 UTC.
                        var ts = new TimeSpan(0, Math.Abs(data.Settings.TransactionSpan), 0);
                        syncItemsChangedSince = new DateTime(data.ExportIncrementalFrom, DateTimeKind.Utc).Subtract(ts);
                    }

                    // Without a documentID, all modified documents in the configured collection
                    // are listed; with one, only that ID is looked up against the same time bound.
                    // The HashSet drops duplicates case-insensitively.
                    foreach (var id in string.IsNullOrWhiteSpace(documentID) ? DocumentReader.GetModifiedDocuments(syncItemsChangedSince, data.Settings.DocumentCollectionName, repository, this.TransactionSpan) : DocumentReader.GetModifiedDocumentID(syncItemsChangedSince, repository, documentID))
                    {
                        documentIdsToBeProcessed.Add(id);
                    }
                    foreach (var id in DocumentReader.GetObsoleteFSObjects(syncItemsChangedSince, repository, this.TransactionSpan))
                    {
                        data.ObsoleteFsObjects.Add(id);
                    }
                }
                // Documents that failed in earlier runs are merged into this listing and the retry
                // list is emptied. ExportDocuments adds back any that fail again.
                baseline.DocumentsToBeRetried?.ForEach(d => documentIdsToBeProcessed.Add(d.ItemId));
                baseline.DocumentsToBeRetried?.Clear();
                // Documents found obsolete are not exported, even when they also appear as
                // modified or retried.
                documentIdsToBeProcessed.ExceptWith(data.ObsoleteFsObjects);

                // Obsolete items are kept for deletion only when the target should follow source
                // deletions (DeleteTargetWithSource).
                if (!data.Settings.AutoDelete)
                {
                    data.ObsoleteFsObjects.Clear();
                }

                // The per-file size is clamped to 100..100000; for example, 10 becomes 100.
                numberOfDocumentPerFile = Math.Min(100000, Math.Max(100, numberOfDocumentPerFile));
                baseline.RunningExport.NumberOfDocumentPerFile = numberOfDocumentPerFile;
                baseline.RunningExport.PendingDocuments = documentIdsToBeProcessed.ToList();
                data.FileNumber = 0;
                // Integer division puts the remainder into the last file. For example, 250
                // documents at 100 per file give 2 files: file 0 takes 100 and the last takes 150.
                // 50 documents give Max(1, 0) = 1 file.
                var numberOfFiles = Math.Max(1, documentIdsToBeProcessed.Count / numberOfDocumentPerFile);
                data.TotalNumberOfFiles = numberOfFiles;
                baseline.RunningExport.TotalNumberOfFiles = numberOfFiles;
            }

            if (baseline.RunningExport?.PendingDocuments != null)
            {
                // On resume this is only the count still pending, not the original total.
                this.ProgressTotalCount = baseline.RunningExport.PendingDocuments.Count;
            }
        }

        /// <summary>
        /// Writes one data file per loop pass from data.FileNumber up to TotalNumberOfFiles. After
        /// every file except the last it saves the baseline, so an interrupted run can resume at
        /// the next file. Any failure is rethrown as a PublishingException with its message
        /// prefixed.
        /// </summary>
        private void ExportToDataFiles(string outputFolder, CancellationTokenSource cancellationTokenSource, Guid requestId, 
            ExplorerSyncData data, ExplorerSyncBaseline baseline, int noItemsProccessedBeforeStart,
            DateTime? syncItemsChangedSince)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            if (baseline == null)
            {
                throw new ArgumentNullException(nameof(baseline));
            }
            try
            {
                while (data.FileNumber < data.TotalNumberOfFiles)
                {
                    // Cancellation is checked only between files; a file in progress is finished
                    // first, and the remaining ids stay pending in the baseline.
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    var succeededCount = 0;

                    // Each file holds only its own batch, so the rows from the previous file are
                    // cleared before reading.
                    data.ClearExportedData();

                    WorkerInput workerInput = new WorkerInput(data, requestId)
                    {
                        CustomPropertyNames = data.Source.Configuration.DocumentCustomProperties.Select(p => p.Name).ToList(),
                    };

                    var isFirstFile = data.FileNumber == 0;
                    var isLastFile = data.FileNumber >= data.TotalNumberOfFiles - 1;
                    // Folders and projects are read only for the first file; later files only
                    // refresh the root folder id.
                    this.ExportFoldersAndProjects(data, syncItemsChangedSince, isFirstFile);

                    // A listing with no documents still writes a file holding folders and
                    // projects.
                    if (baseline.RunningExport != null && baseline.RunningExport.PendingDocuments.Count > 0)
                    {
                        this.ExportDocuments(cancellationTokenSource, data, baseline, workerInput,
                                                isLastFile, noItemsProccessedBeforeStart, out succeededCount);
                    }
                    // get the dangling parent folders.
                    var includedFolderIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    var missingParentFolderIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    GetFolderIds(data, includedFolderIds, missingParentFolderIds);
                    GetProjectIds(data, includedFolderIds, missingParentFolderIds);
                    GetParentFolders(data, includedFolderIds, missingParentFolderIds);
                    if (missingParentFolderIds.Count > 0)
                    {
                        // Parent folders referenced in this file but not yet in it are appended to
                        // the folder table before writing, so each file can link its items to
                        // their folders.
                        using (BCRepository repository = new BCRepository(data.Source.MeridianVault.DataStore, data.Source.MeridianVault.Server))
                        {
                            ProjectsAndFoldersReader.AppendParentFolderToTable(data, repository, includedFolderIds, missingParentFolderIds);
                        }
                    }

                    data.WriteToFile(outputFolder);
                    this.CurrentExportBatch = data.ExportStartTime;

                    // Accumulated across files and runs; it is persisted with the baseline so that
                    // a resumed run can report earlier work.
                    baseline.RunningExport.SucceededDocumentCount += succeededCount;
                    if (!isLastFile)
                    {
                        // Stores the start time and the next file number so that
                        // TryResumeFromBaseline can find files 0..FileNumber-1 by name.
                        baseline.RunningExport.ExportStartTime = data.ExportStartTime;
                        baseline.RunningExport.FileNumber = data.FileNumber + 1;
                        // The baseline and the in-memory data must agree on the file count, or a
                        // resumed run would compute different batch sizes.
                        if (baseline.RunningExport.TotalNumberOfFiles != data.TotalNumberOfFiles)
                        {
                            throw (new Exception(string.Format("Invalid filecount in baseline. {0}/{1}",
                                baseline.RunningExport.TotalNumberOfFiles, data.TotalNumberOfFiles)));
                        }
                        baseline.WriteToFile(outputFolder);
                    }
                    else
                    {
                        this.UpdateProgressCounters(baseline, noItemsProccessedBeforeStart, "Export completed");
                    }
                    data.FileNumber++;
                }
            }
            catch (Exception ex)
            {
                throw (new PublishingException("Export failed. " + ex.Message, ex));
            }
        }

        /// <summary>
        /// Rejects data without a datastore or server before opening the repository.
        /// PrepareFolderTable runs for every file, but folder and project contents are read only
        /// for the first file.
        /// </summary>
        private void ExportFoldersAndProjects(ExplorerSyncData data, DateTime? syncItemsChangedSince, bool isFirstFile)
        {
            if (string.IsNullOrEmpty(data?.Source?.MeridianVault?.DataStore))
            {
                throw new ArgumentNullException("DataStore");
            }
            if (string.IsNullOrEmpty(data?.Source?.MeridianVault?.Server))
            {
                throw new ArgumentNullException("Server");
            }
            var defaultProjectColumns = ProjectsAndFoldersReader.PrepareFolderTable(data);
            if (isFirstFile)
            {
                using (BCRepository repository = new BCRepository(data.Source.MeridianVault.DataStore, data.Source.MeridianVault.Server))
                {
                    data.DocumentData.RootFolderAmId = repository.Root.ID; 
                    this.UpdateProgressMessage("Reading project details");
                    ProjectsAndFoldersReader.Read(data, repository, data.Source.MeridianVaultSettings, syncItemsChangedSince, defaultProjectColumns, this.UpdateProgressMessage);
                    LogFacade.WriteInformation(string.Format("Exported {0} folders", data.FolderTable.RowCount), LogCategory.Application);
                }
            }
            else
            {
                using (BCRepository repository = new BCRepository(data.Source.MeridianVault.DataStore, data.Source.MeridianVault.Server))
                {
                    data.DocumentData.RootFolderAmId = repository.Root.ID;
                }
            }
        }

        /// <summary>
        /// Takes one batch of ids from the pending list and reads them in parallel. It reports
        /// successes through succeededCount, adds failed ids to the baseline's retry list, and
        /// bulk-inserts the per-document log rows.
        /// </summary>
        private void ExportDocuments(CancellationTokenSource cancellationTokenSource, ExplorerSyncData data, 
                                     ExplorerSyncBaseline baseline, WorkerInput workerInput,  
                                     bool isLastFile, int noItemsProccessedBeforeStart, out int succeededCount)
        {
            succeededCount = 0;
            this.UpdateProgressCounters(baseline, noItemsProccessedBeforeStart, "Exporting documents");

            // The last file takes every remaining id, including the integer-division remainder;
            // other files take at most NumberOfDocumentPerFile.
            var queueSize = isLastFile ? baseline.RunningExport.PendingDocuments.Count : Math.Min(baseline.RunningExport.NumberOfDocumentPerFile, baseline.RunningExport.PendingDocuments.Count);
            var ids = baseline.RunningExport.PendingDocuments.PopRange(queueSize);
            try
            {
                this.Stopwatch = new Stopwatch();
                this.Stopwatch.Start();
                // The callback refreshes the shared progress counters while workers run; a null
                // message is shown as "Exporting".
                ParallelDocumentReader reader = new ParallelDocumentReader(workerInput,
                    (succeeded, failed, workers, message) => this.UpdateProgressCounters(baseline, noItemsProccessedBeforeStart, message ?? "Exporting", succeeded, failed, workers),
                    cancellationTokenSource, this.MaxThreadCount);
                var workItemsChangedLogs = reader.ReadDocuments(ids, data);
                var failedWorkItemIds = workItemsChangedLogs.GetFailedDocumentIds().ToList();
                // Every log row that is not in the failed set counts as a success.
                succeededCount = workItemsChangedLogs.RowCount - failedWorkItemIds.Count;
                baseline.DocumentsToBeRetried.AddRange(failedWorkItemIds);
                PersistentQueueDao.BulkInsertWorkItemLog(workItemsChangedLogs);
            }
            catch (Exception)
            {
                this.Stopwatch.Stop();
                this.Stopwatch = null;
                throw;
            }
        }

        /// <summary>
        /// Builds the sync data from the vault configuration, then sets the document and folder
        /// column layouts and creates the stored property definition collection. ExportToDataFiles
        /// relies on these columns when it looks up the folder table columns.
        /// </summary>
        private ExplorerSyncData PrepareForExport(string jobName, MeridianSpecification meridianVault,
                                                VaultRegSettingsData vaultRegSettingsData,
                                                IMeridianConfiguration meridianConfigurationService,
                                                IncrementalPublishingSettings settings,
                                                IEnumerable<MetaDataMapCollection> metadataMaps, CommonJobSettings commonJobSettings)
        {
            var vaultConfig = MeridianUtils.GetMeridianVaultConfiguration(meridianConfigurationService, meridianVault);
            var data = this.InitializeExplorerSyncData(jobName, meridianVault, vaultRegSettingsData, settings, metadataMaps, vaultConfig, commonJobSettings);

            CombinedDocumentReader.SetDocumentDataColumns(data, this.DocDestinationProperties, this.TagDestinationProperties);
            ProjectsAndFoldersReader.SetFolderDataColumns(data, this.ProjectDestinationProperties);
            CreateStoredPropertyDefCollections(data);

            return data;
        }

        /// <summary>
        /// Resume is possible only when a running export has written at least one file and every
        /// earlier data file still exists. It then restores the start time and file counters, so
        /// the numbering continues without a gap.
        /// </summary>
        private bool TryResumeFromBaseline(string outputFolder, ExplorerSyncData data, ExplorerSyncBaseline baseline)
        {
            var rx = baseline?.RunningExport;
            if (rx == null || rx.FileNumber <= 0)
            {
                return false;
            }
            // For example, with FileNumber 3 the files numbered 0, 1 and 2 must all exist; any
            // missing one logs a warning and forces a fresh listing.
            for (var i = 0; i < rx.FileNumber; i++)
            {
                var filePath = FileHelper.GetFilePathOfDataFile(outputFolder, rx.ExportStartTime, baseline, i);
                if (!File.Exists(filePath))
                {
                    LogFacade.WriteWarning("Cannot resume export due to missing data file. " + filePath, LogCategory.Application);
                    return false;
                }
            }

            data.ExportStartTime = rx.ExportStartTime;
            data.ExportIncrementalFrom = baseline.LastCompletedExportBaseline;
            data.FileNumber = rx.FileNumber;
            data.TotalNumberOfFiles = rx.TotalNumberOfFiles;
            return true;
        }

        /// <summary>
        /// The custom property list is the union of the columns read from the table view and the
        /// vault's configured document custom properties, so duplicates under
        /// DmsMetaDataDefinition's equality are dropped. The names are also stored in the static
        /// CombinedDocumentReader.SpdcPropertyFullNames, which is shared by every export in the
        /// process.
        /// </summary>
        private static void CreateStoredPropertyDefCollections(ExplorerSyncData data)
        {
            var meridianVault = data.Source.MeridianVault;
            var vaultConfig = data.Source.Configuration;
            var customDocProps = new DmsMetaDataDefinition[0]
                                    .Union(DocumentVersionedPropertiesReader.ColumnsReadFromTableView.Select(p => new DmsMetaDataDefinition(p.ColumnName)))
                                    .Union(vaultConfig.DocumentCustomProperties).ToList();
            CombinedDocumentReader.SpdcPropertyFullNames = customDocProps.Select(p => p.Name).ToList();
            MeridianUtils.CreateStoredPropertyDefCollection(meridianVault.DataStore, meridianVault.Server,
                                                        CustomDocumentProperties_StoredPropertyDefCollectionName,
                                                        customDocProps);
        }

        /// <summary>
        /// Opens the repository once to take the server clock and the server details.
        /// ExportStartTime comes from the vault server's time, not the local clock, so it is
        /// compared later with times on that same server.
        /// </summary>
        private ExplorerSyncData InitializeExplorerSyncData(string jobName, MeridianSpecification meridianVault,
                                                VaultRegSettingsData vaultRegSettingsData,
                                                IncrementalPublishingSettings settings,
                                                IEnumerable<MetaDataMapCollection> metadataMaps,
                                                MeridianVaultConfiguration vaultConfig, CommonJobSettings commonJobSettings)
        {
            ExplorerSyncData data = new ExplorerSyncData();
            using (BCRepository repository = new BCRepository(meridianVault.DataStore, meridianVault.Server))
            {
                data.ExportStartTime = repository.ServerTime.Ticks;
                data.Settings.PublishJobName = jobName;
                data.Settings.IgnoreMissingStreams = IgnoreMissingContent;
                data.Settings.AutoDelete = settings.DeleteTargetWithSource;
                data.Settings.TransactionSpan = this.TransactionSpan;

                // A DataLibrary sync overrides the job options: draft revisions, history and
                // redline data are always included, while rendition-only, rendition file
                // extensions and outdated renditions are always off.
                data.Settings.IsDataLibraySync = settings.SyncType == SyncType.DataLibrary;

                data.Settings.RenditionStreamOnly = !data.Settings.IsDataLibraySync && settings.RenditionStreamOnly;
                data.Settings.IncludeDraftRevision = data.Settings.IsDataLibraySync || settings.IncludeDraftRevision;
                data.Settings.IncludeHistory = data.Settings.IsDataLibraySync || settings.IncludeHistory;
                data.Settings.UseRenditionFileExt = !data.Settings.IsDataLibraySync && settings.UseRenditionFileExt;
                data.Settings.PublishOutdatedRenditions = !data.Settings.IsDataLibraySync && commonJobSettings.PublishOutdatedRenditions;
                data.Settings.PublishRedlineData = data.Settings.IsDataLibraySync || commonJobSettings.PublishRedlineData;

                data.Source.MeridianVault = meridianVault;
                data.Source.RootFolderId = repository.Root.ID;
                data.Source.EdmServerVersion = repository.EDMServerVersion;
                data.Source.EdmServerAddress = repository.AMServer.Address;
                data.Source.EdmBuildNumber = repository.AMServer.BuildNumber;
                data.Source.MeridianVaultSettings = vaultRegSettingsData;
                data.Source.Configuration = vaultConfig;
                data.Settings.Mappings = metadataMaps.ToList();

                // A DataLibrary sync uses empty collection names rather than the configured ones.
                if (data.Settings.IsDataLibraySync)
                {
                    data.Settings.DocumentCollectionName = "";
                    data.Settings.ProjectCollectionName = "";
                }
                else
                {
                    data.Settings.DocumentCollectionName = settings.DocumentCollectionName;
                    data.Settings.ProjectCollectionName = settings.ProjectCollectionName;
                }
            }
            return data;
        }

        /// <summary>
        /// Rewrites the baseline so that the job counts as in sync up to the given ticks; future
        /// times are rejected. The running export and the retry list are dropped, so the next run
        /// lists changes again from the new point.
        /// </summary>
        public static void UpdateBaseline(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault,
                                                string explorerRepositoryName, long isInSyncUntilTicks)
        {
            if (isInSyncUntilTicks > DateTime.UtcNow.Ticks)
            {
                throw new ArgumentException("Invalid datetime for baseline.");
            }

            string folderForRepositorySync = GetOutputFolder(meridianDmsSettings, explorerRepositoryName);
            var baseline = ExplorerSyncBaseline.ReadFromFile(folderForRepositorySync, jobName, meridianVault, explorerRepositoryName);
            if (baseline != null)
            {
                if (baseline.RunningExport != null)
                {
                    // make sure all document will be republished.
                    baseline.RunningExport = null;
                }

                baseline.LastCompletedExportBaseline = isInSyncUntilTicks;
                // FullExportBaseline is only ever lowered here, never raised, and only when the
                // new value is not negative.
                if (isInSyncUntilTicks >= 0 && baseline.FullExportBaseline > isInSyncUntilTicks)
                {
                    baseline.FullExportBaseline = isInSyncUntilTicks;
                }
                baseline.DocumentsToBeRetried?.Clear();
            }
            else
            {
                // With no baseline file, both times start at the given ticks.
                baseline = new ExplorerSyncBaseline
                {
                    JobName = jobName,
                    DatastoreName = meridianVault.DataStore,
                    FullExportBaseline = isInSyncUntilTicks,
                    LastCompletedExportBaseline = isInSyncUntilTicks
                };
            }
            baseline.WriteToFile(folderForRepositorySync);
        }

        /// <summary>
        /// A null id list clears the whole retry list; otherwise only matching ids are removed,
        /// compared case-insensitively. The baseline is written only if a baseline exists and its
        /// retry list is not already known to be empty.
        /// </summary>
        public static void UpdateBaselineRemoveFailedItems(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault,
                                                string explorerRepositoryName, List<string> failedItemIds)
        {
            string folderForRepositorySync = GetOutputFolder(meridianDmsSettings, explorerRepositoryName);
            var baseline = ExplorerSyncBaseline.ReadFromFile(folderForRepositorySync, jobName, meridianVault, explorerRepositoryName);
            if (baseline == null)
            {
                return;
            }
            if (baseline.DocumentsToBeRetried?.Count == 0)
            {
                return;
            }
            if (failedItemIds == null)
            {
                // clear all failed documents
                baseline.DocumentsToBeRetried?.Clear();
            }
            else
            {
                failedItemIds.ForEach(p =>
                {
                    var itemToBeRetried = baseline.DocumentsToBeRetried?.FirstOrDefault(x => String.Equals(x.ItemId, p, StringComparison.OrdinalIgnoreCase));
                    if (itemToBeRetried != null)
                    {
                        baseline.DocumentsToBeRetried?.Remove(itemToBeRetried);
                    }
                });
            }
            baseline.WriteToFile(folderForRepositorySync);
        }

        /// <summary>
        /// Returns one page of the retry list and its total count. For example, pageSize 20 and
        /// pageNumber 2 skip 40 and take 20. A negative page becomes 0, and pageSize &lt;= 0
        /// returns the whole list as page 0.
        /// </summary>
        public static List<IncrementalPublishingItem> GetBaselineFailedItems(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault,
                                                        string explorerRepositoryName, int pageNumber, int pageSize, out int totalCount)
        {
            totalCount = 0;

            string folderForRepositorySync = GetOutputFolder(meridianDmsSettings, explorerRepositoryName);
            var result = new List<IncrementalPublishingItem>();
            var baseline = ExplorerSyncBaseline.ReadFromFile(folderForRepositorySync, jobName, meridianVault, explorerRepositoryName);
            if (baseline == null)
            {
                return result;
            }
            if (baseline.DocumentsToBeRetried == null)
            {
                return result;
            }
            if (baseline.DocumentsToBeRetried.Count == 0)
            {
                return result;
            }
            totalCount = baseline.DocumentsToBeRetried.Count;
            pageNumber = Math.Max(0, pageNumber);
            if (pageSize <= 0)
            {
                pageSize = totalCount;
                pageNumber = 0;
            }
            return baseline.DocumentsToBeRetried?.Skip(pageSize * pageNumber).Take(pageSize).ToList();
        }

        /// <summary>
        /// Rather than deleting the baseline file, it moves it to the same name with the extension
        /// "blback", replacing any earlier backup. Any failure is logged and rethrown as a generic
        /// exception.
        /// </summary>
        public static void DeleteBaseline(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault,
                                                        string explorerRepositoryName)
        {
            try
            {
                string filePath = ExplorerSyncBaseline.GetFilePath(GetOutputFolder(meridianDmsSettings, explorerRepositoryName), jobName, meridianVault, explorerRepositoryName);
                if (filePath != null & File.Exists(filePath))
                {
                    var fileMoveTo = Path.ChangeExtension(filePath, "blback");
                    if (File.Exists(fileMoveTo))
                    { 
                        File.Delete(fileMoveTo);
                    }
                    FileHelper.WaitForFileMove(filePath, fileMoveTo);

                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.Application);
                throw new Exception("Failed to delete baseline");
            }
        }

        /// <summary>
        /// With batch synchronization enabled, the baseline file supplies the last completed time,
        /// or the full export time when no run has completed. When that yields 0, the database job
        /// baseline is used; 0 means no sync time is known.
        /// </summary>
        public static long GetLastSyncTimeTicks(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault, ExplorerSpecification explorerRepository)
        {
            var lastSyncTime = 0L;
            if (meridianDmsSettings.ExplorerSync.EnableBatchSynchronization)
            {
                var baseline = ExplorerSyncBaseline.ReadFromFile(GetOutputFolder(meridianDmsSettings, explorerRepository.Name), jobName, meridianVault, explorerRepository.Name);
                if (baseline != null)
                {
                    lastSyncTime = baseline.LastCompletedExportBaseline > 0 ? baseline.LastCompletedExportBaseline : baseline.FullExportBaseline;
                }
            }
            if (lastSyncTime > 0) { return lastSyncTime; }

            var dao = PersistanceHelper.GetDao<DbIncrementalPublishingDao>();
            var jobExecId = dao.GetJobExecID(jobName, meridianVault, explorerRepository);
            var baselineDate = dao.GetJobBaseline(jobExecId);
            return (baselineDate == null ? 0 : baselineDate.Value.Ticks);
        }

        /// <summary>
        /// Reports the last sync time, the count still pending in a running export, and the count
        /// waiting for retry; both counts stay 0 without a baseline file.
        /// </summary>
        public static void GetSyncStatus(MeridianDmsSettings meridianDmsSettings, string jobName, MeridianSpecification meridianVault, ExplorerSpecification explorerRepository, out long lastSyncTime, out int runningDocument, out int failedDocument)
        {
            runningDocument = 0;
            failedDocument = 0;
            lastSyncTime = GetLastSyncTimeTicks(meridianDmsSettings, jobName, meridianVault, explorerRepository);
            var baseline = ExplorerSyncBaseline.ReadFromFile(GetOutputFolder(meridianDmsSettings, explorerRepository.Name), jobName, meridianVault, explorerRepository.Name);
            if (baseline != null)
            {
                if (baseline.RunningExport?.PendingDocuments != null)
                {
                    runningDocument = baseline.RunningExport.PendingDocuments.Count;
                }

                if (baseline.DocumentsToBeRetried != null)
                {
                    failedDocument = baseline.DocumentsToBeRetried.Count;
                }
            }
        }

        #endregion

        public int WorkerCount { get; set; }

        public long RunningSec { get; set; }

        public long RunningDocsPerSec { get; set; }

        private int ProgressInCurrentBatch { get; set; }

        private int FailedInCurrentBatch { get; set; }

        public int ProgressTotalCount { get; set; }

        private int SucceededDocumentCount { get; set; }

        private int FailedDocumentsCount { get; set; }

        /// <summary>
        /// The succeeded count for this run is the persisted succeeded count minus work from before
        /// the start, plus progress in the current batch.
        /// </summary>
        public int SucceededCount => this.SucceededDocumentCount + this.ProgressInCurrentBatch;

        public int FailedCount => this.FailedDocumentsCount + this.FailedInCurrentBatch;

        public string ProgressMessage { get; set; }

        public long CurrentExportBatch { get; set; }

        private DbPersistentQueueDao PersistentQueueDao => PersistanceHelper.GetDao<DbPersistentQueueDao>();

        /// <summary>
        /// Negative batch values keep the previous counters, so callers can update only the
        /// message. Rates are integer divisions: 250 documents in 10 seconds give 25 per second,
        /// and under one second gives 0.
        /// </summary>
        public void UpdateProgressCounters(ExplorerSyncBaseline baseline, int noItemsProccessedBeforeStart, string message, int completedInCurrentBatch = 0, int failedInCurrentBatch = 0, int workerCount = 1)
        {
            this.ProgressInCurrentBatch = (completedInCurrentBatch >= 0) ? completedInCurrentBatch : this.ProgressInCurrentBatch;
            this.FailedInCurrentBatch = failedInCurrentBatch >= 0 ? failedInCurrentBatch : this.FailedInCurrentBatch;
            // Requires baseline.RunningExport and DocumentsToBeRetried to be set; both are read
            // without null checks.
            this.SucceededDocumentCount = baseline.RunningExport.SucceededDocumentCount - noItemsProccessedBeforeStart;
            this.FailedDocumentsCount = baseline.DocumentsToBeRetried.Count;
            if (this.Stopwatch != null)
            {
                this.RunningSec = 0;
                this.RunningSec = this.Stopwatch.ElapsedMilliseconds / 1000;

                this.RunningDocsPerSec = this.RunningSec > 0 ? this.ProgressInCurrentBatch / this.RunningSec : 0;
                this.WorkerCount = workerCount;
            }
            this.UpdateProgressMessage(message);
        }

        public void UpdateProgressMessage(string message)
        {
            // A null or empty message keeps the current one.
            this.ProgressMessage = string.IsNullOrEmpty(message) ? this.ProgressMessage : message;
        }

        /// <summary>
        /// Checks the parent of every document row and every asset row against the folders included
        /// so far.
        /// </summary>
        private static void GetParentFolders(ExplorerSyncData data, HashSet<string> includedFolderIds, HashSet<string> missingParentFolderIds)
        {
            GetParentFoldersFromTable(data.DocumentData.PropertiesPerDocument, includedFolderIds, missingParentFolderIds);
            GetParentFoldersFromTable(data.AssetData.PropertiesPerDocument, includedFolderIds, missingParentFolderIds);
        }

        private static void GetParentFoldersFromTable(DTable table, HashSet<string> includedFolderIds, HashSet<string> missingParentFolderIds)
        {
            // The column found here is the one used as the parent id of each document or asset
            // row.
            var parentIdColumnIndex = table.GetSourcePropertyIndex("AMDocumentPropertySet.*XC4800881716f11d1b47b000000000000%");
            foreach (var record in table.DataRecords)
            {
                var id = record.Values[parentIdColumnIndex]?.ToString();
                if (!string.IsNullOrWhiteSpace(id))
                {
                    if (!includedFolderIds.Contains(id))
                    {
                        missingParentFolderIds.Add(id);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every non-blank folder id to the included set. A parent is marked missing when it
        /// is not yet in the set at the time its row is read.
        /// </summary>
        private static void GetFolderIds(ExplorerSyncData data, HashSet<string> includedFolderIds, HashSet<string> missingParentFolderIds)
        {
            var table = data.FolderTable;
            var amIdColumnIndex = table.GetSourcePropertyIndex("AMID");
            var parentIdColumnIndex = table.GetSourcePropertyIndex("*XC4800880716f11d1b47b000000000000%");

            foreach (var record in table.DataRecords)
            {
                var id = record.Values[amIdColumnIndex]?.ToString();
                var parentId = record.Values[parentIdColumnIndex]?.ToString();
                if (!string.IsNullOrWhiteSpace(id))
                {
                    includedFolderIds.Add(id);

                    if (!string.IsNullOrWhiteSpace(parentId))
                    {
                        if (!includedFolderIds.Contains(parentId))
                        {
                            missingParentFolderIds.Add(parentId);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles projects like folders, and also removes each project id from the missing set,
        /// since a project can be the parent of a folder.
        /// </summary>
        private static void GetProjectIds(ExplorerSyncData data, HashSet<string> includedFolderIds, HashSet<string> missingParentFolderIds)
        {
            var table = data.ProjectData.SystemProperties;
            var amIdColumnIndex = table.GetSourcePropertyIndex("AMID");
            var parentIdColumnIndex = table.GetSourcePropertyIndex("*XC4800880716f11d1b47b000000000000%");

            foreach (var record in table.DataRecords)
            {
                var id = record.Values[amIdColumnIndex]?.ToString();
                var parentId = record.Values[parentIdColumnIndex]?.ToString();
                if (!string.IsNullOrWhiteSpace(id))
                {
                    includedFolderIds.Add(id);
                    // project is a folder as well.
                    if (missingParentFolderIds.Contains(id))
                    {
                        missingParentFolderIds.Remove(id);
                    }
                    if (!string.IsNullOrWhiteSpace(parentId))
                    {
                        if (!includedFolderIds.Contains(parentId))
                        {
                            missingParentFolderIds.Add(parentId);
                        }
                    }
                }
            }
        }
    }
}
