using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.MeridianToExplorer.Common
{
    /// <summary>
    /// The sync state of one job and vault, kept as a file beside the data files of the target
    /// repository: up to when the vault is exported, the export still running and the documents
    /// that failed and are to be tried again.
    /// </summary>
    public class ExplorerSyncBaseline
    {
        public const string FileExtension = "baseline";

        public ExplorerSyncBaseline()
        {
            DocumentsToBeRetried = new List<IncrementalPublishingItem>();
        }

        public string JobName { get; set; }

        public string DatastoreName { get; set; }

        /// <summary>Start (ticks, UTC) of the full export the sync is based on.</summary>
        public long FullExportBaseline { get; set; }

        /// <summary>Start (ticks, UTC) of the last export that was completed; 0 when none.</summary>
        public long LastCompletedExportBaseline { get; set; }

        /// <summary>The export under way; null when none is.</summary>
        public RunningExport RunningExport { get; set; }

        public List<IncrementalPublishingItem> DocumentsToBeRetried { get; set; }

        public static string GetFilePath(string folder, string jobName, MeridianSpecification meridianVault, string explorerRepositoryName)
        {
            // The folder is already the target repository's own.
            return GetFilePath(folder, jobName, meridianVault?.DataStore);
        }

        private static string GetFilePath(string folder, string jobName, string datastoreName)
        {
            return Path.Combine(folder, FileHelper.GetDataFileNamePrefix(jobName, datastoreName) + "." + FileExtension);
        }

        /// <summary>The baseline of the job and vault, or null when it has none.</summary>
        public static ExplorerSyncBaseline ReadFromFile(string folder, string jobName, MeridianSpecification meridianVault, string explorerRepositoryName)
        {
            var path = GetFilePath(folder, jobName, meridianVault, explorerRepositoryName);
            if (!File.Exists(path))
            {
                return null;
            }
            using (var stream = File.OpenRead(path))
            {
                var baseline = (ExplorerSyncBaseline)new XmlSerializer(typeof(ExplorerSyncBaseline)).Deserialize(stream);
                baseline.DocumentsToBeRetried = baseline.DocumentsToBeRetried ?? new List<IncrementalPublishingItem>();
                return baseline;
            }
        }

        public void WriteToFile(string folder)
        {
            Directory.CreateDirectory(folder);
            var path = GetFilePath(folder, JobName, DatastoreName);
            var tempPath = path + ".tmp";
            using (var stream = File.Create(tempPath))
            {
                new XmlSerializer(typeof(ExplorerSyncBaseline)).Serialize(stream, this);
            }
            if (File.Exists(path)) File.Delete(path);
            File.Move(tempPath, path);
        }
    }

    /// <summary>State of an export split over several data files, so that it can be resumed.</summary>
    public class RunningExport
    {
        public RunningExport()
        {
            PendingDocuments = new List<string>();
        }

        public long ExportStartTime { get; set; }

        /// <summary>The next data file to write.</summary>
        public int FileNumber { get; set; }

        public int TotalNumberOfFiles { get; set; }

        public int NumberOfDocumentPerFile { get; set; }

        public int SucceededDocumentCount { get; set; }

        /// <summary>Ids of the documents not yet exported.</summary>
        public List<string> PendingDocuments { get; set; }
    }
}
