/*
 * Imports exported Meridian sync data files into an Explorer repository and keeps a per-job
 * progress row in the ImportJob table so that a stopped import can resume. ImportToExplorerAsync
 * runs ImportToExplorer in a loop. ImportToExplorer registers the import source, picks the export
 * minutes that are not yet imported, and passes each minute to ImportDataFiles. ImportDataFiles
 * checks the first numbered file, then imports the files one by one through ImportExplorerSyncData
 * and records each finished file. Instance state (ExplorerRepository, ImportSourceId, property
 * definitions, root ids, user map) must be set by PrepareForImport and ReadConfiguration before
 * the import steps run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using FenveTor.Afx.Extensions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Explorer.Common.BusinessObjects;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.Explorer.Common.DataContracts;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.ExplorerServer.Data.DataAccess.SqlServer;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.MeridianToExplorer.Common;
using Enumerable =  System.Linq.Enumerable;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.DataAccess.SqlServer;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
using FenveTor.MeridianToExplorer.Explorer.DataImport;
using FenveTor.MeridianToExplorer.Explorer.ExplorerServer;
using FenveTor.MeridianToExplorer.Explorer.MeridianCloud;


namespace FenveTor.MeridianToExplorer.Explorer
{
    // map Meridian Vault to Explorer Repository

    public class ExplorerImporter
    {
        /// <summary>
        /// Target repository shared by every step. ImportToExplorer and GetCustomProperyDefinitions
        /// set it, and it must be set before any DAO or DaldeVikServer call. While it is null,
        /// reading ConnectionString throws.
        /// </summary>
        public RepositoryDescriptor ExplorerRepository { get; set; }
        public string ConnectionString => ExplorerRepository.ConnectionString;

        // Meridian columns
        public List<DbPropertyDefinition> AllDocumentPropertyDefinitions { get; set; }
        /// <summary>
        /// Asset and project definitions, like the document list above, are reloaded by
        /// ReadConfiguration for each export. They decide which custom tables receive columns and
        /// which custom properties are treated as keywords.
        /// </summary>
        public List<DbPropertyDefinition> AllAssetPropertyDefinitions { get; set; }
        public List<DbPropertyDefinition> AllProjectPropertyDefinitions { get; set; }
        /// <summary>
        /// ImportExplorerSyncData replaces this map as a whole for each data file.
        /// GetExplorerUserIdByName looks up trimmed, upper-invariant names, so an entry is found
        /// only if its key has that form.
        /// </summary>
        public Dictionary<string, int> ExplorerUserIdsByName { get; set; }
        /// <summary>
        /// Read from the repository by ReadConfiguration. RootAreaId becomes the parent passed to
        /// UpdateProjectHierarchy after projects are imported.
        /// </summary>
        public int RootAreaId { get; set; }
        public int RootFolderId { get; set; }
        /// <summary>
        /// May be null; GetCustomProperyDefinitions builds an importer with null settings. The
        /// folder helpers use null-conditional access, so a null value reaches FileHelper as a null
        /// base folder.
        /// </summary>
        public MeridianDmsSettings MeridianDmsSettings { get; set; }

        /// <summary>
        /// Asks FileHelper for the repository-specific folder under the configured sync DataFolder.
        /// New data files are read from this folder and, without archiving, deleted from it.
        /// </summary>
        public static string GetOutputFolder(string targetRepositoryName, MeridianDmsSettings meridianDmsSettings)
        {
            return FileHelper.GetDataFolderForRepositorySync(meridianDmsSettings?.ExplorerSync?.DataFolder, targetRepositoryName);
        }
        /// <summary>
        /// Nests two FileHelper calls: first the "ImportedData" folder under the sync DataFolder,
        /// then the repository folder under that one. So the archive location is different from the
        /// live data folder returned by GetOutputFolder.
        /// </summary>
        public static string GetArchiveFolder(MeridianDmsSettings settings, string targetRepositoryName)
        {
            return FileHelper.GetDataFolderForRepositorySync(FileHelper.GetDataFolderForRepositorySync(settings?.ExplorerSync?.DataFolder, "ImportedData"), targetRepositoryName);
        }

        /// <summary>
        /// Settings may be null. The user map starts empty, and the failed work item counter is
        /// reset here only, so it keeps adding up over the importer's lifetime.
        /// </summary>
        public ExplorerImporter(MeridianDmsSettings meridianDmsSettings)
        {
            MeridianDmsSettings = meridianDmsSettings;
            ExplorerUserIdsByName = new Dictionary<string, int>();
            FailedWorkItems = 0;
        }

        /// <summary>
        /// Runs import passes on a pool thread until the export at currentExport has been imported,
        /// there is nothing to wait for, or cancellation is requested. After a pass that stopped on
        /// a missing data file, it polls for that file once a second and then runs another full
        /// pass. Cancellation ends the loop quietly. Any other failure comes out as a
        /// PublishingException naming the repository.
        /// </summary>
        public async Task ImportToExplorerAsync(Guid requestID, CancellationTokenSource cancellationTokenSource, bool archiveDataFiles, string jobName, MeridianSpecification meridianVault, string repositoryName, long currentExport)
        {
            await Task.Run(() =>
            {
                try
                {
                    while (!cancellationTokenSource.IsCancellationRequested)
                    {
                        // The -1 placeholder is always overwritten by ImportToExplorer's out
                        // parameter.
                        var completedImport = -1L;
                        var expectedNextDataFile = ImportToExplorer(requestID, archiveDataFiles, jobName, meridianVault, repositoryName, false, currentExport, out completedImport);

                        // Example: with currentExport 0, one pass is made. With currentExport 500,
                        // the loop ends once completedImport reaches 500. An empty result means
                        // every candidate export finished, which includes currentExport because it
                        // is always in the list.
                        if (currentExport <= 0 || completedImport >= currentExport || string.IsNullOrEmpty(expectedNextDataFile) )
                            break;

                        // Blocks this pool thread with Wait until the expected file appears or the
                        // token is cancelled. Sleep(1000) sets the polling interval.
                        Task.Run(() =>
                        {
                            // wait until the file arrives or the task is cancelled
                            while (!File.Exists(expectedNextDataFile) && !cancellationTokenSource.IsCancellationRequested)
                                Thread.Sleep(1000);

                        }, cancellationTokenSource.Token).Wait();
                    }
                }
                catch (OperationCanceledException)
                {
                    // just stop
                }
                catch (PublishingException)
                {
                    // A PublishingException goes out unchanged so its message is kept. Every other
                    // exception is logged and wrapped below.
                    throw;
                }
                catch (Exception x)
                {
                    // Logged before wrapping so the original stack trace is in the log even if the
                    // caller only shows the outer message.
                    LogFacade.WriteError(x, FenveTor.Logging.LogCategory.Category3);
                    throw new PublishingException($"Import to repository '{repositoryName}' failed.", x);
                }
            }, cancellationTokenSource.Token);
        }

        /// <summary>
        /// Returns the path of the first missing data file, which the caller should wait for, or an
        /// empty string when every selected export was imported. completedImport reports the last
        /// export minute fully imported in this call, or -1. After each export is imported, its
        /// data files are archived or deleted.
        /// </summary>
        public string ImportToExplorer(Guid requestID, bool archiveDataFiles, string jobName, MeridianSpecification meridianVault, string repositoryName, bool requireImportToBeComplete, long currentExport, out long completedImport)
        {
            // Must come first: PrepareForImport, GetInputFiles and ReadConfiguration all read the
            // repository set here.
            ExplorerRepository = DaldeVikServer.Instance.GetRepository(repositoryName);

            var dataFolderPath = GetOutputFolder(repositoryName, MeridianDmsSettings);
            // The archive path is built only when archiving. Otherwise it is null and the opposite
            // flags passed below make FileHelper delete old files instead.
            var archiveFolderPath = archiveDataFiles ? GetArchiveFolder(MeridianDmsSettings, repositoryName) : null;

            // Throws if the repository needs an upgrade, so no files are touched. It also sets
            // ImportSourceId for all later writes.
            PrepareForImport(meridianVault);

            // File names are turned into export minutes. Distinct folds the numbered files of one
            // export into one minute, and Where drops a currentExport of 0 or less. Example: files
            // for minute 100 (parts 0 and 1) and minute 160, with currentExport 160, give [100,
            // 160].
            var filesToImport = GetInputFiles(archiveFolderPath, archiveDataFiles, !archiveDataFiles, jobName, ExplorerRepository, meridianVault,  dataFolderPath)
                // add the minute we are currently importing to the test as it has been imported already this pass
                .Select(FileHelper.ExportedDateFromFileName).Concat(new[] {currentExport}).Where(p=>p>0).Distinct().OrderBy(p=>p).ToList();

            // -1 tells the caller that no export was finished in this call.
            completedImport = -1;

            // Ascending order matters: each export is checked against the last completed one, so a
            // later export before an earlier one would fail the gap check.
            foreach (var file in filesToImport)
            {
                // A non-empty result is a missing file path. Returning at once leaves
                // completedImport at the previous export and skips archiving for the unfinished
                // one.
                var inputResult = ImportDataFiles( requestID, dataFolderPath, jobName, meridianVault, file, requireImportToBeComplete);
                if (!String.IsNullOrEmpty(inputResult))
                    return inputResult;
                
                // The export is recorded only after ImportDataFiles returned empty, that is, after
                // all its files were imported.
                completedImport = file;

                // Collects the data files FileHelper lists for this export minute; GetInputFiles
                // passes -1 instead to get every file.
                var archiveList = FileHelper.GetAllDataFileNamesFromFolder(dataFolderPath, jobName, meridianVault, completedImport);
                FileHelper.MoveFilesToArchiveFolderOrDelete(archiveFolderPath, archiveList, archiveDataFiles, !archiveDataFiles);
            }

            return string.Empty;
        }

        /// <summary>
        /// Lists the data files in the folder and removes those older than the last completed
        /// import. If no import has completed yet, it removes those older than the baseline file's
        /// FullExportBaseline instead. Removed files are also archived or deleted. It returns file
        /// names, not minutes. CountFilesPendingForImport calls this with both flags false.
        /// </summary>
        private static List<string> GetInputFiles(string archiveFolderPath, bool moveOldFilesToArchive, bool deleteOldFiles, string jobName, RepositoryDescriptor explorerRepository, MeridianSpecification meridianVault, string dataFolderPath)
        {
            var candidates = FileHelper.GetAllDataFileNamesFromFolder(dataFolderPath, jobName, meridianVault, -1);

            // A result of 0 or less means there is no ImportJob row or its LastCompleted is null,
            // which happens on the first import or after a reset.
            var lastImport = GetLastCompletedImportTime(explorerRepository, meridianVault, jobName);
            if ( lastImport <=0)
            {
                // The baseline file gives the cut-off for the first import when no completed
                // import is recorded.
                var baseline = ExplorerSyncBaseline.ReadFromFile(dataFolderPath, jobName, meridianVault, explorerRepository?.Name);
                if (baseline != null)
                {
                    // Example: with FullExportBaseline 300, files for minutes 200 and 250 are
                    // cleaned up, and files for 300 and later stay as candidates.
                    var oldFiles = candidates.Where(p => FileHelper.ExportedDateFromFileName(p) < baseline.FullExportBaseline).ToList();

                    // clean up
                    FileHelper.MoveFilesToArchiveFolderOrDelete(archiveFolderPath, oldFiles, moveOldFilesToArchive, deleteOldFiles);

                    candidates.RemoveAll(p => FileHelper.ExportedDateFromFileName(p) < baseline.FullExportBaseline);
                }
                else
                {
                    // Without a baseline nothing is filtered, so every file in the folder is a
                    // candidate.
                    LogFacade.WriteInformation("No baseline file. All data files will be imported.", FenveTor.Logging.LogCategory.Category3);
                }
            }
            else
            {
                // The comparison is strictly less-than. With lastImport 300, a file for minute 240
                // is cleaned up, and files for 300 and 360 stay.
                var oldFiles = candidates.Where(p => FileHelper.ExportedDateFromFileName(p) < lastImport).ToList();

                // clean up
                FileHelper.MoveFilesToArchiveFolderOrDelete(archiveFolderPath, oldFiles, moveOldFilesToArchive, deleteOldFiles);
                candidates.RemoveAll(p => FileHelper.ExportedDateFromFileName(p) < lastImport);
            }
            return candidates;
        }

        /// <summary>
        /// Refuses repositories that need an upgrade, then registers the Meridian vault as an
        /// import source. It stores the returned id in ImportSourceId.
        /// </summary>
        private void PrepareForImport(MeridianSpecification sourceVault)
        {
            // Checked before registering, so no ImportSource registration is made for a repository
            // that needs an upgrade.
            if (ExplorerRepository.DatabaseUpgradeRequired || ExplorerRepository.SoftwareUpgradeRequired)
            {
                string error = $"Upgrade required for '{ExplorerRepository.Name}' ({ExplorerRepository.SoftwareVersion}, {ExplorerRepository.DataVersion})";
                LogFacade.WriteError(error, FenveTor.Logging.LogCategory.Category3);
                throw new PublishingException(error);
            }

            // Register Import Source with Destination
            string result = ExplorerServerHelper.PublishService.RegisterImportSource(ExplorerRepository.Name, sourceVault.DataStore, sourceVault.Server, sourceVault.StreamRoot, sourceVault.WebAccessRoot, sourceVault.WebAccessLocationID, string.Empty);
            // The service returns the id as a string. Convert.ToInt32 throws if it is not numeric.
            // The id is then used when storing settings, projects, folders and documents.
            ImportSourceId = Convert.ToInt32(result);
        }

        /// <summary>
        /// Imports one export, identified by its start minute, from numbered data files 0 to
        /// TotalNumberOfFiles-1. It first checks file 0 against the job state, then imports from
        /// the resume index onward and records progress after each file. Returns empty when the
        /// export is complete, or the path of a missing file when completeness is not required.
        /// </summary>
        public string ImportDataFiles(Guid reuestID, string dataFolderPath, string jobName, MeridianSpecification source, long exportStartTime, bool requireExportToBeComplete)
        {
            // Read before anything is imported, so the gap check below compares with the state
            // left by earlier exports.
            var lastCompletedStartTime = GetLastCompletedImportTime(ExplorerRepository, source, jobName);

            // Reloads property definitions and root ids for each export.
            ReadConfiguration();

            // File 0 always exists for a started export and carries the header fields checked
            // below.
            var numberedFilePath = FileHelper.GetFilePathOfDataFile(dataFolderPath, exportStartTime, jobName, source, 0);
            if (!File.Exists(numberedFilePath))
            {
                // When not required, returning the path lets ImportToExplorerAsync wait for it.
                if (requireExportToBeComplete) 
                    throw new PublishingException("Initial data file is missing.");
                return numberedFilePath;
            }

            var data = ExplorerSyncData.LoadFromFile(numberedFilePath);

            // Each Invoke throws, so a failed check never continues to the import.
            Action<string> raiseError = (string message) => { throw new PublishingException(message); };

            if (lastCompletedStartTime > 0)
            {
                // Gap check: an incremental export based on a later point than the last completed
                // import means an export in between was skipped. Example: last completed 1000 and
                // ExportIncrementalFrom 1060 fails. ExportIncrementalFrom 1000, or 0 for a full
                // export, passes.
                if (data.ExportIncrementalFrom > 0 && data.ExportIncrementalFrom > lastCompletedStartTime)
                {
                    LogFacade.WriteWarning($"Missing incremental import data file. ({lastCompletedStartTime},{data.ExportIncrementalFrom})", FenveTor.Logging.LogCategory.Category3);
                    // The message treats the stored value as UTC DateTime ticks and shows it in
                    // local time.
                    raiseError.Invoke($"Missing incremental import data file. Last imported data was from {new DateTime(lastCompletedStartTime, DateTimeKind.Utc).ToLocalTime()}.");
                }
            }

            // The file must belong to the requested export minute, not just have a matching file
            // name.
            if (data.ExportStartTime != exportStartTime)
                raiseError.Invoke("Invalid time stamp in data file '" + numberedFilePath + "'");

            // Source and job name are compared case-insensitively, so files from another vault or
            // job in the same folder are rejected.
            if (!source.ToString().EqualsCi(data.Source.MeridianVault.ToString()))
                raiseError.Invoke("Invalid source in data file. " + numberedFilePath);

            if (!jobName.EqualsCi(data.Settings.PublishJobName))
                raiseError.Invoke("Invalid job name in data file. " + numberedFilePath);

            if (requireExportToBeComplete)
            { 
                // Checks that every numbered file exists before importing any of them, so a
                // required import cannot stop halfway with some files already committed.
                for (var i = 0; i < data.TotalNumberOfFiles; i++)
                {
                    var filePath = FileHelper.GetFilePathOfDataFile(dataFolderPath, data.ExportStartTime, jobName, source, i);
                    if (!File.Exists(filePath))
                        throw new FileNotFoundException($"Missing data file for import ({i} of {data.TotalNumberOfFiles}).", filePath);
                }
            }


            // Progress counts files. UpdateProgress below also resets FailedCount and the message.
            TotalCount = data.TotalNumberOfFiles;
            UpdateProgress(0, "Importing");
            var currentImportFile = String.Empty;
            try
            {
                // Resumes after the last recorded file. The start index is 0 unless the open
                // ImportJob entry is for this same export. Example: 5 files with 3 recorded for
                // this start minute resumes at index 3.
                for (var i = GetNextImportBatchIndex(data.Source.MeridianVault, jobName, data.ExportStartTime); i < data.TotalNumberOfFiles; i++)
                {
                    currentImportFile = FileHelper.GetFilePathOfDataFile(dataFolderPath, data.ExportStartTime, jobName, source, i);
                    if (!File.Exists(currentImportFile))
                    {
                        if (requireExportToBeComplete)
                            throw new FileNotFoundException($"Missing data file for import ({i} of {data.TotalNumberOfFiles}).", currentImportFile);
                        // Files before i are already recorded in ImportJob, so the next call
                        // resumes at i.
                        return currentImportFile;
                    }
                    UpdateProgress(i);

                    // File 0 was loaded for the checks. Any other index, including a resume start
                    // above 0, loads its own file.
                    if (data.FileNumber != i)
                        data = ExplorerSyncData.LoadFromFile(currentImportFile);
                    // Runs its own sequence of transactions, so a failure here leaves earlier
                    // files and earlier steps of this file committed.
                    ImportExplorerSyncData(reuestID, data);

                    // Records i+1 files done. On the last file i+1 equals the total, so the upsert
                    // already moves the row to LastCompleted and clears the current fields.
                    UpsertImportJobState(ExplorerRepository, data.Source.MeridianVault, jobName, data.ExportStartTime, data.TotalNumberOfFiles, i+1);
                }

                // Repeats the completed state. This also covers a TotalNumberOfFiles of 0, where
                // the loop never runs.
                SetImportCompleted(data.Source.MeridianVault, jobName, data.ExportStartTime, data.TotalNumberOfFiles);

                UpdateProgress(TotalCount, "Import completed");

                return String.Empty;
            }
            catch (PublishingException)
            {
                // Validation errors and errors that are already wrapped pass through unchanged.
                // Other errors are wrapped with the file being imported.
                throw;
            }
            catch (Exception x)
            {
                LogFacade.WriteError(x, FenveTor.Logging.LogCategory.Category3);
                throw new PublishingException("Failed to import: " + currentImportFile, x);
            }
        }

        /// <summary>
        /// Reports every document row of a failed data file as a failed work item in the persistent
        /// queue and adds them to FailedWorkItems. It does nothing when requestID is empty or no
        /// queue DAO is available. Its own errors are only logged, so the caller's original
        /// exception is what propagates.
        /// </summary>
        private void RaiseSyncDataFailed(Guid requestID, ExplorerSyncData syncData, Exception exReason)
        {
            if (requestID.Equals(Guid.Empty))
                return;

            DbPersistentQueueDao dao = PersistanceHelper.GetDao<DbPersistentQueueDao>();

            if (dao != null)
            {

                try
                {
                    IReadOnlyList<DRecord> failedItems = syncData.DocumentData.PropertiesPerDocument.DataRecords;
                    IReadOnlyList<DColumn> properties = syncData.DocumentData.PropertiesPerDocument.Columns;

                    // Column positions are looked up by name in the per-document table. Each row's
                    // Values is indexed by these positions.
                    int amIndex = properties.Select(dc => dc.ColumnName).ToList().IndexOf("AMID");
                    int displayNameIndex = properties.Select(dc => dc.ColumnName).ToList().IndexOf("CommonPropertySet._DISPLAYNAME");

                    TaskToken taskToken = new TaskToken();
                    taskToken.ExecutionID = requestID.ToString();

                    // Without an AMID column, the first column's value is used as the item id.
                    if (amIndex < 0)
                       amIndex = 0;

                    // might be edoc - no filename
                    if (displayNameIndex < 0)
                        displayNameIndex = properties.Count > 7 ? 7 : properties.Count;
                    // Only document rows are reported. Asset rows of the same data file are not.
                    foreach (var item in failedItems)
                    {
                        dao.RaiseWorkItemFailed(taskToken, item.Values[amIndex].ToString(), item.Values[displayNameIndex].ToString(), "Failed", "", exReason, "Bulk import failed.");
                    }

                    // Adds to the counter; nothing in this class resets it except the constructor.
                    FailedWorkItems += failedItems.Count;
                }
                catch (Exception x)
                {
                    LogFacade.WriteError(x, FenveTor.Logging.LogCategory.Category3);
                }
            }
        }

        /// <summary>
        /// Imports one data file as a fixed series of separate transactions: Meridian settings,
        /// obsolete items, users, projects and folders, documents and assets, then a full-text
        /// rebuild. Each transaction commits on its own, so a failure leaves earlier steps
        /// committed. Users come before projects, folders and documents so the user map is
        /// refreshed before the steps that receive this importer.
        /// </summary>
        public void ImportExplorerSyncData(Guid requestID, ExplorerSyncData data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));
            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
            {
                // Stores the named Meridian settings under the registered ImportSourceId in a
                // transaction of its own.
                Utils.StoreMeridianSettings(dao, data.Source.Configuration.NamedMeridianSettings, ImportSourceId);
                dao.CommitTransaction();
            }

            // A null list gives a null count, and null > 0 is false, so the step is skipped.
            if (data.ObsoleteFsObjects?.Count > 0)
            {
                // Process Obsolete
                using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
                {
                    // Items are always marked as deleted first. Purging runs only when the data
                    // file's settings ask for AutoDelete.
                    DaldeVikServer.Instance.MarkItemsAsDeletedFromSource(ExplorerRepository.Name, data.ObsoleteFsObjects, data.Source.MeridianVault.DataStore);

                    if (data.Settings.AutoDelete)
                    {
                        try
                        {
                            DaldeVikServer.Instance.PurgeDeletedItems(ExplorerRepository.Name, data.ObsoleteFsObjects, data.Source.MeridianVault.DataStore);
                        }
                        catch (Exception x)
                        {
                            // A purge failure is logged and not rethrown, so the marking above is
                            // still committed.
                            LogFacade.WriteError("Failed to remove all deleted items from the repository.", FenveTor.Logging.LogCategory.Category3);
                            LogFacade.WriteError(x, FenveTor.Logging.LogCategory.Category3);
                        }
                    }
                    dao.CommitTransaction();
                }
            }

            // User and Groups
            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
            {
                // The temporary user table is cleaned up in the finally block even when the import
                // fails. The transaction then ends without a commit.
                dao.UserTable.CreateTemporaryTable();
                try
                {
                    // The names are gathered with a comparer that matches the database collation,
                    // so names that differ only in case, or also in accents, are sent once.
                    ExplorerUserIdsByName = dao.UserTable.ImportUsers(GetAllRequiredUserNames(data, dao.AccentInsensitiveCollation));
                }
                finally
                {
                    dao.UserTable.Cleanup();
                }
                
                dao.CommitTransaction();
            }

            // Add "calculated" columns to data sets
            int? projectRowCount = data.ProjectData?.SystemProperties.RowCount;
            int? folderRowCount = data.FolderTable?.RowCount;

            // The counts are nullable; a missing project or folder set gives null, and null > 0 is
            // false. The calculated columns are added to the in-memory tables before any
            // transaction is opened.
            if (projectRowCount > 0)
            {
                LogFacade.WriteInformation($"Importing {projectRowCount} projects.", FenveTor.Logging.LogCategory.Category3);
                Utils.UpdateCalculatedProjectColumns(this, data.ProjectData.SystemProperties);
            }
            if (folderRowCount > 0)
            {
                LogFacade.WriteInformation($"Importing {folderRowCount} folders.", FenveTor.Logging.LogCategory.Category3);
                Utils.UpdateCalculatedFolderColumns(this, data.FolderTable);
            }

            // areas and folders
            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
            {
                // Null-conditional calls let a DAO without these tables skip them. The finally
                // block cleans up the same set.
                try
                {
                    // Create the temp tables
                    dao.ProjectTable?.CreateTempTables();
                    dao.FolderTable?.CreateTempTable();
                    // Create temp table for temporary keywords
                    dao.AreaKeywordTable?.CreateTempTable();

                    if (projectRowCount > 0)
                    {
                        // For Oracle this returns an empty list. Otherwise it returns at least
                        // "AreaCustom".
                        List<string> projectCustomTableNames = GetCustomTableNamesForProjects();
                        // Maps each custom project column to the custom table that holds it, using
                        // the repository's project property definitions.
                        Dictionary<string, List<MappedDColumn>> projectColumnsPerTable =  RevisionCustomImport.GroupCustomPropertiesPerTable(BusinessObjectCategory.Project, AllProjectPropertyDefinitions, data.ProjectData.CustomProperties.Columns);

                        dao.ProjectCustomTable.CreateTempTables(data.ProjectData.CustomProperties, projectColumnsPerTable);

                        // Project rows are imported after the custom temp tables exist and before
                        // the custom values, which are written against ProjectTable.
                        dao.ProjectTable.ImportProjects(data.ProjectData.SystemProperties, ImportSourceId, projectCustomTableNames, UseAutoDelete);

                        dao.ProjectCustomTable.ImportCustomProperties(data.ProjectData.CustomProperties, projectColumnsPerTable, GetProjectKeywordPropertyNamesAndIds(), dao.ProjectTable);
                    }

                    if (folderRowCount > 0)
                    {
                        dao.FolderTable.ImportFolders(data.FolderTable, ImportSourceId);
                    }

                    // The hierarchy is updated after folders are imported, using the RootAreaId
                    // read by ReadConfiguration.
                    if (projectRowCount > 0)
                    {
                        dao.ProjectTable.UpdateProjectHierarchy(RootAreaId);
                    }
                }
                finally
                {
                    // Cleanup runs even on failure. The exception then propagates and the
                    // transaction is disposed without a commit.
                    dao.ProjectCustomTable?.Cleanup();
                    dao.ProjectTable?.Cleanup();
                    dao.FolderTable?.Cleanup();
                    // Remove obsolete keyword from the table
                    dao.AreaKeywordTable?.Cleanup();
                }

                // commit changes
                dao.CommitTransaction();
            }

            // Filled during the document and asset import. They are used after that transaction
            // commits to remove obsolete revisions through RemoveObsoleteRevisions.
            List<int> obsoleteDocumentRevisionIds = new List<int>();
            List<int> obsoleteObjectTagRevisionIds = new List<int>();

            // documents
            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
            {
                try
                {
                    ImportDocumentsAndAssets(dao, data, obsoleteDocumentRevisionIds, obsoleteObjectTagRevisionIds);
                }
                catch (Exception x)
                {
                    // Reports the data file's documents as failed work items, then rethrows.
                    // Leaving without CommitTransaction discards the document and asset changes.
                    LogFacade.WriteError(x.Message, FenveTor.Logging.LogCategory.Category3);
                    RaiseSyncDataFailed(requestID, data, x);
                    throw;
                }

                dao.CommitTransaction();
            }

            // Runs only after the documents and assets transaction has committed.
            MeridianCloudSync.SyncToMeridianCloud(ExplorerRepository, data);

            // A3165 Bulk import from Meridian - need a way to remove obsolete records
            DaldeVikServer.Instance.RemoveObsoleteRevisions(ExplorerRepository.Name, obsoleteDocumentRevisionIds, obsoleteObjectTagRevisionIds, data.Source.MeridianVault.DataStore);
            // Runs after obsolete revisions are removed, outside any transaction opened here.
            DaldeVikServer.Instance.SetMissingSecurityProfileIds(ExplorerRepository.Name);


            // rebuild full text index for keyword.

            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, true))
            {
                try
                {
                    // A rebuild failure reports every document row as failed and returns without
                    // rethrowing. The imported data stays committed and ImportDataFiles still
                    // records the file as done.
                    dao.RebuildFullTextIndex(BusinessObjectCategory.Project);
                    dao.RebuildFullTextIndex(BusinessObjectCategory.Document);
                    dao.RebuildFullTextIndex(BusinessObjectCategory.Asset);
                }
                catch (Exception x)
                {
                    LogFacade.WriteError(x.Message, FenveTor.Logging.LogCategory.Category3);
                    RaiseSyncDataFailed(requestID, data, x);
                    return;
                }

                dao.CommitTransaction();
            }

        }

        /// <summary>
        /// Stages documents, then assets, through temp tables inside the caller's transaction. For
        /// each kind it imports header rows, revisions, master-project-copy preparation, custom
        /// properties and keywords. Relations and project copies run last because they read the
        /// filled revision tables. The temp tables are cleaned up in every case.
        /// </summary>
        private void ImportDocumentsAndAssets(IRepositoryDao dao, ExplorerSyncData data, List<int> obsoleteDocumentRevisionIds, List<int> obsoleteObjectTagRevisionIds)
        {
            var documentData = data.DocumentData;

            var assetData = data.AssetData;

            var documentRevisionCustomImport = new RevisionCustomImport(AllDocumentPropertyDefinitions, BusinessObjectCategory.Document);
            // Each custom import is built from the property definitions loaded by
            // ReadConfiguration. An empty definition list gives no custom columns.
            var assetRevisionCustomImport = new RevisionCustomImport(AllAssetPropertyDefinitions, BusinessObjectCategory.Asset);

            try
            {
                // create temp tables
                dao.DocumentTable.CreateTempTables();
                dao.ObjectTagTable.CreateTempTables();
                dao.DocumentRevisionTable.CreateTempTables();
                dao.ObjectTagRevisionTable.CreateTempTables();
                dao.DocumentMasterProjectCopyTable.CreateTempTables();
                dao.ObjectTagMasterProjectCopyTable.CreateTempTables();
                dao.DocumentRelationTable.CreateTempTables();
                dao.ObjectTagRelationTable.CreateTempTables();
                dao.DocumentKeywordTable.CreateTempTable();
                dao.ObjectTagKeywordTable.CreateTempTable();

                // The custom temp tables below are created from this column-to-table grouping, and
                // the same grouping is used when filling them.
                Dictionary<string, List<MappedDColumn>> documentColumnsPerTable = documentRevisionCustomImport.GetCustomPropertiesPerTable(documentData.CustomPropertiesPerRevision.Columns);
                Dictionary<string, List<MappedDColumn>> assetColumnsPerTable = assetRevisionCustomImport.GetCustomPropertiesPerTable(assetData.CustomPropertiesPerRevision.Columns);

                dao.DocumentRevisionCustomTable.CreateTempTables(documentColumnsPerTable);
                dao.ObjectTagRevisionCustomTable.CreateTempTables(assetColumnsPerTable);

                dao.DocumentRevisionContentTable.CreateTempTables();

                var documentRevisionImport = new RevisionImport(documentData.SystemPropertiesPerRevision, documentData.ContentItemsPerRevision, this);
                // Assets have no content items. Their import below gets a null content table and
                // false rendition flags.
                var assetRevisionImport = new RevisionImport(assetData.SystemPropertiesPerRevision, null, this);

                // load into temp tables
                dao.DocumentTable.Import(documentData.PropertiesPerDocument, documentData.RootFolderAmId, ImportSourceId, UseAutoDelete);
                dao.ObjectTagTable.Import(assetData.PropertiesPerDocument, null, ImportSourceId, UseAutoDelete);


                // Also adds the ids of revisions to drop to obsoleteDocumentRevisionIds.
                // ImportExplorerSyncData uses them after commit.
                documentRevisionImport.Import(dao, data.Source.MeridianVault.DataStore, documentRevisionCustomImport, dao.DocumentRevisionTable, dao.DocumentRevisionContentTable, data.Settings.UseRenditionFileExt, data.Settings.RenditionStreamOnly, obsoleteDocumentRevisionIds);
                dao.DocumentMasterProjectCopyTable.PrepareMasterProjectCopyImport(dao.DocumentRevisionTable);

                documentRevisionCustomImport.ImportForAllCustomTables(documentData.CustomPropertiesPerRevision, dao.DocumentRevisionCustomTable, documentColumnsPerTable);

                Dictionary<int, string> documentKeywordPropertyNamesAndIds = documentRevisionCustomImport.GetKeywordPropertyNamesAndIds();
                // Keywords are imported only when keyword properties are defined and there are
                // custom rows.
                if ((documentKeywordPropertyNamesAndIds.Count > 0) && (documentData.CustomPropertiesPerRevision.RowCount > 0))
                {
                    dao.DocumentKeywordTable.PopulateKeywordTable(documentData.CustomPropertiesPerRevision, dao.DocumentRevisionCustomTable, documentKeywordPropertyNamesAndIds);
                    dao.DocumentKeywordTable.ImportForDocTag(dao.DocumentRevisionTable);
                }

                assetRevisionImport.Import(dao, data.Source.MeridianVault.DataStore, assetRevisionCustomImport, dao.ObjectTagRevisionTable, null, false, false, obsoleteObjectTagRevisionIds);
                dao.ObjectTagMasterProjectCopyTable.PrepareMasterProjectCopyImport(dao.ObjectTagRevisionTable);

                assetRevisionCustomImport.ImportForAllCustomTables(assetData.CustomPropertiesPerRevision, dao.ObjectTagRevisionCustomTable, assetColumnsPerTable);

                Dictionary<int, string> assetKeywordPropertyNamesAndIds = assetRevisionCustomImport.GetKeywordPropertyNamesAndIds();
                if ((assetKeywordPropertyNamesAndIds.Count > 0) && (assetData.CustomPropertiesPerRevision.RowCount > 0))
                {
                    dao.ObjectTagKeywordTable.PopulateKeywordTable(assetData.CustomPropertiesPerRevision, dao.ObjectTagRevisionCustomTable, assetKeywordPropertyNamesAndIds);
                    dao.ObjectTagKeywordTable.ImportForDocTag(dao.ObjectTagRevisionTable);
                }

                // Relations and project copies are skipped when there are no revision rows. They
                // run after both revision imports because they resolve against the filled revision
                // tables.
                if (documentData.SystemPropertiesPerRevision.RowCount > 0)
                {
                    dao.DocumentRelationTable.Import(documentData.ReferencesPerRevision, dao.DocumentRevisionTable);
                }

                if (assetData.SystemPropertiesPerRevision.RowCount > 0)
                {
                    dao.ObjectTagRelationTable.Import(assetData.ReferencesPerRevision, dao.ObjectTagRevisionTable);
                }

                if (documentData.SystemPropertiesPerRevision.RowCount > 0)
                {
                    dao.DocumentMasterProjectCopyTable.Import(documentData.ProjectCopyRelationsPerRevision, dao.DocumentRevisionTable, dao.DocumentTable);
                }

                if (assetData.SystemPropertiesPerRevision.RowCount > 0)
                {
                    dao.ObjectTagMasterProjectCopyTable.Import(assetData.ProjectCopyRelationsPerRevision, dao.ObjectTagRevisionTable, dao.ObjectTagTable);
                }
            }
            finally
            {
                // Cleanup errors are logged, not thrown, so they cannot replace an exception from
                // the import above. A failing Cleanup skips the calls after it.
                try
                {
                    dao.DocumentTable.Cleanup();
                    dao.ObjectTagTable.Cleanup();
                    dao.DocumentRevisionTable.Cleanup();
                    dao.ObjectTagRevisionTable.Cleanup();
                    dao.DocumentRevisionCustomTable.Cleanup();
                    dao.ObjectTagRevisionCustomTable.Cleanup();
                    dao.DocumentMasterProjectCopyTable.Cleanup();
                    dao.ObjectTagMasterProjectCopyTable.Cleanup();
                    dao.DocumentRelationTable.Cleanup();
                    dao.ObjectTagRelationTable.Cleanup();
                    dao.DocumentKeywordTable.Cleanup();
                    dao.ObjectTagKeywordTable.Cleanup();
                    dao.DocumentRevisionContentTable.Cleanup();
                }
                catch (Exception x)
                {
                    LogFacade.WriteError("Table cleanup failed. " + x.Message, FenveTor.Logging.LogCategory.Category3);
                }
            }
        }

        /// <summary>
        /// Collects every created-by and modified-by name in the data file's projects, documents,
        /// assets and folders. Duplicates are removed with a comparer that ignores case, or case
        /// and accents when the collation does. "Unknown" is added and blank names are removed.
        /// </summary>
        private static List<string> GetAllRequiredUserNames(ExplorerSyncData data, bool AccentInsensitive)
        {
            // Example: with accent-insensitive collation, "Rene" and "RENÉ" count as one name.
            // With OrdinalIgnoreCase they stay two.
            var comparer = AccentInsensitive ? (IEqualityComparer<string>)new CaseAccentInsensitiveEqualityComparer() : StringComparer.OrdinalIgnoreCase;

            var collectFromTableProperty = new Func<DTable, string, IEnumerable<string>>(
                (DTable table, string propertyName) =>
                {
                    // Missing tables (null) add no names.
                    if (table == null)
                        return new string[] { };
                    // Values are trimmed of spaces only. A null value stays null and is removed
                    // after the union.
                    var ordinal = table.GetSourcePropertyIndex(propertyName);
                    return (from u in table.DataRecords
                            select u.Values[ordinal]?.ToString().Trim(" ".ToCharArray())).Distinct(comparer);
                });

            // Union removes duplicates across tables with the same comparer, so a name in several
            // tables appears once.
            var userNames =
                collectFromTableProperty(data.ProjectData?.SystemProperties, "AMFSObjectPropertySet._CREATEDBY").
                Union(collectFromTableProperty(data.DocumentData?.PropertiesPerDocument, "AMFSObjectPropertySet._CREATEDBY"), comparer).
                Union(collectFromTableProperty(data.DocumentData?.SystemPropertiesPerRevision, "AMFSObjectPropertySet._CREATEDBY"), comparer).
                Union(collectFromTableProperty(data.DocumentData?.SystemPropertiesPerRevision, "AMFSObjectPropertySet._MODIFIEDBY"), comparer).
                Union(collectFromTableProperty(data.AssetData?.PropertiesPerDocument, "AMFSObjectPropertySet._CREATEDBY"), comparer).
                Union(collectFromTableProperty(data.AssetData?.SystemPropertiesPerRevision, "AMFSObjectPropertySet._CREATEDBY"), comparer).
                Union(collectFromTableProperty(data.AssetData?.SystemPropertiesPerRevision, "AMFSObjectPropertySet._MODIFIEDBY"), comparer).
                Union(collectFromTableProperty(data.FolderTable, "AMFSObjectPropertySet._CREATEDBY"), comparer).
                ToList();
            // "Unknown" is always included because GetExplorerUserIdByName falls back to it for
            // blank names.
            if (!userNames.Contains("Unknown", comparer))
                userNames.Add("Unknown");

            // Blank and null names are removed after the "Unknown" check, so "Unknown" always
            // stays.
            userNames.RemoveAll(string.IsNullOrWhiteSpace);

            return userNames;
        }

        /// <summary>
        /// Loads the document, asset and project property definitions and the root area and folder
        /// ids from the current ExplorerRepository. ExplorerRepository must already be set.
        /// </summary>
        private void ReadConfiguration()
        {
            AllDocumentPropertyDefinitions = DaldeVikServer.Instance.GetAllDbPropertyDefinitions(ExplorerRepository.Name, BusinessObjectCategory.Document);
            AllAssetPropertyDefinitions = DaldeVikServer.Instance.GetAllDbPropertyDefinitions(ExplorerRepository.Name, BusinessObjectCategory.Asset);
            AllProjectPropertyDefinitions = DaldeVikServer.Instance.GetAllDbPropertyDefinitions(ExplorerRepository.Name, BusinessObjectCategory.Project);

            // Read-only transaction with no commit; nothing is written here.
            using (var dao = DaoHelper.StartTransaction(ExplorerRepository, false))
            {
                RootAreaId = dao.GetRootAreaId();
                RootFolderId = dao.GetRootFolderId();
            }
        }

        /// <summary>
        /// Maps a user name to its Explorer id. A blank name falls back to defaultName, or to
        /// "Unknown". The name is trimmed and upper-cased before the lookup, so "abc " finds the
        /// entry "ABC". An unknown name throws instead of returning a default id.
        /// </summary>
        public int GetExplorerUserIdByName(string userName, string defaultName = null)
        {
            if (string.IsNullOrWhiteSpace(userName))
                userName = defaultName ?? "Unknown";

            int result = (-1);
            if (ExplorerUserIdsByName.TryGetValue(userName.Trim().ToUpperInvariant(), out result))
                return result;
            throw new Exception("Unknown user: " + userName);
        }

        /// <summary>
        /// Set from RegisterImportSource by PrepareForImport. It stays 0 until then.
        /// </summary>
        public int ImportSourceId { get; set; }


        /// <summary>
        /// Returns the LastCompleted value from ImportJob, or -1 when there is no job row or the
        /// column is null. Any failure is wrapped in a PublishingException naming the job.
        /// </summary>
        public static long GetLastCompletedImportTime(RepositoryDescriptor explorerRepository, MeridianSpecification vault, string jobName)
        {
            try
            {
                GetImportJobStatus(explorerRepository, vault, jobName, out var lastCompleted, out _, out _, out _);

                return lastCompleted;
            }
            catch (Exception x)
            {
                throw new PublishingException("Failed to determine last completed import for " + jobName + " ", x);
            }
        }



        /// <summary>
        /// Gives the file index to resume from for the export starting at expectedStartDate. It is
        /// the recorded count of imported files when the open import is for that export, and 0
        /// otherwise.
        /// </summary>
        public int GetNextImportBatchIndex(MeridianSpecification vault, string jobName, long expectedStartDate)
        {
            try
            {
                GetImportJobStatus(ExplorerRepository, vault, jobName, out _, out var currentImport, out _, out int filesImported);

                // if there is no open import or a different one is open return 0
                if (expectedStartDate != currentImport)
                    return 0;

                // Example: for an open import at start minute 500 with 3 files imported, a call
                // for 500 returns 3 and a call for 560 returns 0.
                return filesImported;
            }
            catch (Exception x)
            {
                throw new PublishingException($"Failed to determine next input file for {jobName} ({expectedStartDate})",  x);
            }
        }

        /// <summary>
        /// Retrieves the state from ImportJob table
        ///
        /// If no wok in progress ( CurrentImport is NULL)
        ///     LastCompled &lt; Source Export Time indicates an export to be processed
        ///     LastCompled &gt; Source Export Time indicates the last processed export
        ///     
        /// If there is an item in the table (this does not mean there is anything to import)
        ///     New source export time of CurrentImport matching source export time indicates a fully imported export
        ///     New source time different from CurrentImport indicates a crash in the import.
        ///     
        /// currentImport = -1, filesCount = 0, filesImported = 0 No open import
        ///    lastCompleted is the minute of the last import imported in the system for this vault. 0 for first import time 
        /// currentImport = !-1, filesCount !=0 &amp;&amp; filesCount &gt; filesImported  Open import for export startng at minute is in progress.   
        ///    lastCompleted is the start time of the last completed import (-1) if there isn't one
        ///    currentImport is the start time of the export being processed
        ///    fileCount is the number of files in the current export (never zero in this case)
        ///    filesImported is the number of files successfully completed for this export.
        /// </summary>
        /// <param name="explorerRepository">Repository to query</param>
        /// <param name="vault">Source Vault specification</param>
        /// <param name="jobName">Meridian job inside the vault</param>
        /// <param name="lastCompleted">Completed export minute or -1</param>
        /// <param name="currentImport">Export minute being processed or -1</param>
        /// <param name="fileCount">Number of files in the current import</param>
        /// <param name="filesImported">Number of files successfully completed for the current import</param>
        /// <exception cref="Exception"></exception>
        private static void GetImportJobStatus(RepositoryDescriptor explorerRepository, MeridianSpecification vault, string jobName, out long lastCompleted, out long currentImport, out int fileCount, out int filesImported)
        {
            // These defaults are what callers receive when no job row exists, because of the early
            // return below.
            lastCompleted = -1;
            currentImport = -1;
            fileCount = 0;
            filesImported = 0;
            // ImportJob rows are found by job name together with the ImportSource name, which is
            // the vault's DataStore.
            var sourceName = vault.DataStore;

            using (var dao = DaoHelper.StartTransaction(explorerRepository, false))
            {
                try
                {
                    var p1 = BCParameter.Create(dao, "pJobName", jobName, false);
                    var p2 = BCParameter.Create(dao, "pSrcName", sourceName, false);

                    // does job exist? If so, get the ID
                    var jobId = dao.ExecuteScalar($"SELECT J.ID FROM ImportJob J " +
                        " JOIN ImportSource S ON S.ID=J.ImportSourceID " +
                        $" WHERE JobName={p1} AND S.Name={p2}", p1, p2);

                    if (jobId == null || jobId == DBNull.Value)
                        return;


                    // The reader callback copies the row's columns into this array. Without a row
                    // the entries stay null, so each out value keeps its default.
                    var values = new object[4];
                    dao.ExecuteReader(
                          "SELECT LastCompleted,CurrentImport,CurrentFileCount,CurrentFilesImported FROM ImportJob " +
                          $" WHERE ID={Convert.ToInt32(jobId)}", (System.Data.IDataReader reader) =>
                          {
                              reader.GetValues(values);
                          });
                      if (values[0] != null && values[0] != DBNull.Value)
                        lastCompleted = Convert.ToInt64(values[0]);
                    if (values[1] != null && values[1] != DBNull.Value)
                        currentImport = Convert.ToInt64(values[1]);
                    if (values[2] != null && values[2] != DBNull.Value)
                        fileCount = Convert.ToInt32(values[2]);
                    if (values[3] != null && values[3] != DBNull.Value)
                        filesImported = Convert.ToInt32(values[3]);
                }
                catch (Exception x)
                {
                    LogFacade.WriteError(x.Message, FenveTor.Logging.LogCategory.Category3);
                    throw;
                }
            }
        }


        /// <summary>
        /// Passing fileCount as the completed count makes UpsertImportJobState take its completed
        /// branch: it sets LastCompleted and clears the current fields.
        /// </summary>
        public void SetImportCompleted(MeridianSpecification vault, string jobName, long currentImport, int fileCount)
        {
            var sourceName = vault.DataStore;

            UpsertImportJobState(ExplorerRepository, vault, jobName, currentImport, fileCount, fileCount);
        }

        /// <summary>
        /// Writes the job state. When fileCount equals filesCompleted, currentImport becomes
        /// LastCompleted and the current fields are cleared. Otherwise currentImport, fileCount and
        /// filesCompleted are stored as an open import. It inserts the row if the job has none, and
        /// throws when currentImport is 0 or less.
        /// </summary>
        public static void UpsertImportJobState(RepositoryDescriptor explorerRepository, MeridianSpecification vault, string jobName, long currentImport, int fileCount, int filesCompleted)
        {
            if (currentImport<=0)
                throw new ArgumentException("currentImport");
 
            var sourceName = vault.DataStore;

            using (var dao = DaoHelper.StartTransaction(explorerRepository, true))
            {
                try
                {
                    var p1 = BCParameter.Create(dao, "pJobName", jobName, false);
                    var p2 = BCParameter.Create(dao, "pSrcName", sourceName, false);

                    // does job exist? If so, get the ID
                    var jobId = dao.ExecuteScalar($"SELECT J.ID FROM ImportJob J " +
                        " JOIN ImportSource S ON S.ID=J.ImportSourceID " +
                        $" WHERE JobName={p1} AND S.Name={p2}", p1, p2);

                    if (jobId == null || jobId == DBNull.Value)
                    {
                        // Get the source ID
                        var repositoyId = dao.ExecuteScalar($"SELECT ID FROM ImportSource " +
                                $" WHERE Name={p2}", p2);

                        // A new completed row holds only LastCompleted. For example, ResetBaseline
                        // with (newBaseline, 0, 0) takes this branch because 0 equals 0.
                        if (fileCount == filesCompleted)
                            // add a new entry for the job
                            dao.Execute("INSERT INTO ImportJob ( JobName,ImportSourceID, LastCompleted ) VALUES (" +
                                    $" {p1},{Convert.ToInt32(repositoyId)}," +
                                    $" {currentImport}" +
                                    ")", p1);
                        else
                            // add a new entry for the job
                            dao.Execute("INSERT INTO ImportJob ( JobName,ImportSourceID, CurrentImport,CurrentFileCount,CurrentFilesImported ) VALUES (" +
                                    $" {p1},{Convert.ToInt32(repositoyId)}," +
                                    $" {currentImport},{Convert.ToInt32(fileCount)},{filesCompleted}" +
                                    ")", p1);
                    }
                    else
                    {
                        // Setting the current fields to NULL closes the open import.
                        // GetImportJobStatus then reports currentImport -1 and zero counts.
                        if (fileCount == filesCompleted)
                            dao.Execute(
                                   " UPDATE ImportJob SET" +
                                   $" LastCompleted = {currentImport}," +
                                   " CurrentImport = NULL," +
                                   " CurrentFileCount = NULL," +
                                   " CurrentFilesImported = NULL " +
                                    $" WHERE ID = {Convert.ToInt32(jobId)}");
                        else
                            dao.Execute(
                                   " UPDATE ImportJob SET" +
                                   $" CurrentImport = {currentImport}, " +
                                   $" CurrentFileCount = {fileCount}, " +
                                   $" CurrentFilesImported = {filesCompleted} " +
                                    $" WHERE ID = {Convert.ToInt32(jobId)}");
                    }
                }
                catch (Exception x)
                {
                    LogFacade.WriteError($"Failed to update import status for repository '{explorerRepository.Name}'. " + x.Message, FenveTor.Logging.LogCategory.Category3);
                    throw;
                }
                dao.CommitTransaction();
            }
        }

        /// <summary>
        /// Deletes the job's ImportJob row, if there is one. Afterwards GetLastCompletedImportTime
        /// returns -1 and GetInputFiles uses the baseline file again.
        /// </summary>
        private static void ResetBaseline(RepositoryDescriptor explorerRepository, MeridianSpecification vault, string jobName, long newBaseline)
        {
            var sourceName = vault.DataStore;

            using (var dao = DaoHelper.StartTransaction(explorerRepository, true))
            {
                try
                {
                    var p1 = BCParameter.Create(dao, "pJobName", jobName, false);
                    var p2 = BCParameter.Create(dao, "pSrcName", sourceName, false);

                    // does job exist? If so, get the ID
                    var jobId = dao.ExecuteScalar($"SELECT J.ID FROM ImportJob J " +
                        " JOIN ImportSource S ON S.ID=J.ImportSourceID " +
                        $" WHERE JobName={p1} AND S.Name={p2}", p1, p2);

                    if (jobId != null && jobId!= DBNull.Value)
                    {
                        dao.Execute(
                               $"DELETE FROM ImportJob WHERE ID = {Convert.ToInt32(jobId)}");
                    }

                }
                catch (Exception x)
                {
                    LogFacade.WriteError($"Failed to reset import status for repository '{explorerRepository.Name}'. " + x.Message, FenveTor.Logging.LogCategory.Category3);
                    throw;
                }
                dao.CommitTransaction();
            }
        }

        /// <summary>
        /// Sets the succeeded count and message, and always resets FailedCount to 0. The message
        /// becomes null when it is not given.
        /// </summary>
        private void UpdateProgress(int succeeded, string message = null)
        {
            SucceededCount = succeeded;
            FailedCount = 0;
            ProgressMessage = message;
        }

        /// <summary>
        /// Returns the distinct upper-invariant owner tables of custom properties that are not
        /// keywords.
        /// </summary>
        private List<string> GetCustomTableNames(List<DbPropertyDefinition> pDefs)
        {
            return pDefs.Where(p => p.PropertyType == PropertyType.Custom && p.DataType != DataType.Keyword)
                                                     .Select(p => p.OwnerTable.TableName.ToUpperInvariant())
                                                     .Distinct().ToList();
        }

        /// <summary>
        /// Oracle repositories get an empty list. Otherwise the list always has at least one entry,
        /// falling back to "AreaCustom" when no custom project tables are defined.
        /// </summary>
        private List<string> GetCustomTableNamesForProjects()
        {
            if (ExplorerRepository.Provider == DbProviderCategory.OracleNET)
                return new List<string>(); // A1688

            var customTableNames = GetCustomTableNames(AllProjectPropertyDefinitions);

            // We always create at least one set of custom tables for UnknownCustom properties
            if (customTableNames.Count == 0)
            {
                customTableNames = new List<string> { "AreaCustom" };
            }
            return customTableNames;
        }

        /// <summary>
        /// Maps keyword property ids to names. int.Parse throws on an id that is not numeric, and a
        /// duplicate id throws in Add.
        /// </summary>
        public Dictionary<int, string> GetProjectKeywordPropertyNamesAndIds()
        {
            // Dictionary<propertyId, propertyName>
            var result = new Dictionary<int, string>();

            AllProjectPropertyDefinitions.Where(p => p.PropertyType == PropertyType.Custom && p.DataType == DataType.Keyword)
                .ToList().ForEach(p => result.Add(int.Parse(p.ID), p.Name));

            return result;
        }

        /// <summary>
        /// Fills the three lists with custom property definitions read from the named repository.
        /// Any previous contents are cleared first. It uses a temporary importer with null
        /// settings, so only repository data is read.
        /// </summary>
        public static void GetCustomProperyDefinitions(string repositoryName, List<DmsMetaDataDefinition> docDestinationProperties, List<DmsMetaDataDefinition> assetDestinationProperties, List<DmsMetaDataDefinition> projectDestinationProperties)
        {
            docDestinationProperties.Clear();
            assetDestinationProperties.Clear();
            projectDestinationProperties.Clear();

            var importer = new ExplorerImporter(null);
            importer.ExplorerRepository = DaldeVikServer.Instance.GetRepository(repositoryName);
            importer.ReadConfiguration();

            // Only Custom properties reach this mapping, so ReadOnly is false for every result.
            Func<DbPropertyDefinition, DmsMetaDataDefinition> metaDataDefinitionFromProperty = prop =>
                new DmsMetaDataDefinition(prop.Name, prop.DisplayName, prop.PropertySet.Name, prop.PropertySet.DisplayName)
                {
                    DataType = prop.DataType,
                    PropertyType = prop.PropertyType,
                    Length = prop.Length,
                    ReadOnly = prop.PropertyType == PropertyType.System
                };

            Func<List<DbPropertyDefinition>, IEnumerable<DmsMetaDataDefinition>> customDefinitions = all =>
                all.Where(p => p.PropertyType == PropertyType.Custom).Select(metaDataDefinitionFromProperty);

            docDestinationProperties.AddRange(customDefinitions(importer.AllDocumentPropertyDefinitions));
            assetDestinationProperties.AddRange(customDefinitions(importer.AllAssetPropertyDefinitions));
            projectDestinationProperties.AddRange(customDefinitions(importer.AllProjectPropertyDefinitions));
        }

            /// <summary>
            /// Progress fields set by UpdateProgress while ImportDataFiles runs.
            /// </summary>
            public int TotalCount { get; set; }
        public int SucceededCount { get; set; }
        public int FailedCount { get; set; }
        /// <summary>
        /// Counts document rows reported by RaiseSyncDataFailed, not files.
        /// </summary>
        public int FailedWorkItems { get; set; }

        public string ProgressMessage { get; set; }

        /// <summary>
        /// A3090 Bulk import from Meridian should automatically delete records removed from Meridian
        /// </summary>
        private bool UseAutoDelete
        {
            // Always true, so projects, documents and assets are always imported with auto-delete
            // on, whatever the data file's settings say.
            get { return true; }
        }

        /// <summary>
        /// With a positive baseline, the job is marked completed at that minute. Otherwise its
        /// ImportJob row is deleted so the baseline file applies again.
        /// </summary>
        public static void ResetBaseline(string repositoryName, MeridianSpecification vault, string jobName, long newBaseline)
        {
            var explorerRepository = DaldeVikServer.Instance.GetRepository(repositoryName);

            if (newBaseline > 0)
                ExplorerImporter.UpsertImportJobState(explorerRepository, vault, jobName, newBaseline, 0, 0);
            else
                ExplorerImporter.ResetBaseline(explorerRepository, vault, jobName, newBaseline);
        }

        /// <summary>
        /// Looks up the repository by name and returns the ImportJob state with the same defaults
        /// as GetImportJobStatus.
        /// </summary>
        public static void GetImportStatus(string repositoryName, MeridianSpecification vault, string jobName, out long lastCompleted, out long currentImport, out int fileCount, out int filesImported)
        {
            var explorerRepository = DaldeVikServer.Instance.GetRepository(repositoryName);

            ExplorerImporter.GetImportJobStatus(explorerRepository, vault, jobName, out lastCompleted, out currentImport, out fileCount, out filesImported);
        }


        /// <summary>
        /// Counts the candidate data files, not exports: two pending exports of 3 files each give
        /// 6. Older files are passed to FileHelper with both the archive and delete flags false.
        /// </summary>
        public static int CountFilesPendingForImport(MeridianDmsSettings meridianDmsSettings, string repositoryName, MeridianSpecification vault, string jobName)
        {
            var explorerRepository = DaldeVikServer.Instance.GetRepository(repositoryName);

            var dataFolderPath = ExplorerImporter.GetOutputFolder(repositoryName, meridianDmsSettings);

            var candidates = ExplorerImporter.GetInputFiles(String.Empty, false,false, jobName, explorerRepository, vault, dataFolderPath);

            return candidates.Count;
        }
    }

}
