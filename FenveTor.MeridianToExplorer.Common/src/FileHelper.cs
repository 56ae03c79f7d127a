using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.MeridianToExplorer.Common
{
    /// <summary>
    /// Folders and names of the export data files. A data file is named
    /// "{job}_{datastore}_{export start ticks}_{file number}.xsd" in the folder of its target
    /// repository, so that the files of one export sort together and in order.
    /// </summary>
    public static class FileHelper
    {
        public const string DataFileExtension = ".xsd";

        /// <summary>Setting (appSettings) for the root of the sync data when the job names none.</summary>
        public const string DefaultDataFolderSetting = "ExplorerSyncDataFolder";

        /// <summary>The root folder of the sync data: the given one, else the default.</summary>
        public static string GetRootFolderForSyncData(string dataFolder)
        {
            if (!string.IsNullOrWhiteSpace(dataFolder))
            {
                return dataFolder;
            }
            var configured = System.Configuration.ConfigurationManager.AppSettings[DefaultDataFolderSetting];
            return !string.IsNullOrWhiteSpace(configured)
                ? configured
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FenveTor", "ExplorerSync");
        }

        public static string GetDataFolderForRepositorySync(string dataFolder, string targetRepositoryName)
        {
            return Path.Combine(GetRootFolderForSyncData(dataFolder), ToFileNamePart(targetRepositoryName));
        }

        internal static string GetDataFileNamePrefix(string jobName, string datastoreName)
        {
            return ToFileNamePart(jobName) + "_" + ToFileNamePart(datastoreName);
        }

        public static string GetFilePathOfDataFile(string folder, long exportStartTime, ExplorerSyncBaseline baseline, int fileNumber)
        {
            return GetFilePathOfDataFile(folder, exportStartTime, baseline.JobName, baseline.DatastoreName, fileNumber);
        }

        public static string GetFilePathOfDataFile(string folder, long exportStartTime, string jobName, MeridianSpecification source, int fileNumber)
        {
            return GetFilePathOfDataFile(folder, exportStartTime, jobName, source?.DataStore, fileNumber);
        }

        private static string GetFilePathOfDataFile(string folder, long exportStartTime, string jobName, string datastoreName, int fileNumber)
        {
            return Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "{0}_{1:D19}_{2:D5}{3}",
                GetDataFileNamePrefix(jobName, datastoreName), exportStartTime, fileNumber, DataFileExtension));
        }

        /// <summary>The export start time in a data file name; -1 when the name is no data file name.</summary>
        public static long ExportedDateFromFileName(string path)
        {
            var parts = Path.GetFileNameWithoutExtension(path ?? string.Empty).Split('_');
            if (parts.Length < 4 || !long.TryParse(parts[parts.Length - 2], NumberStyles.None, CultureInfo.InvariantCulture, out var ticks))
            {
                return -1;
            }
            return ticks;
        }

        /// <summary>
        /// The data files of the job and vault in the folder, in order; only those of the given
        /// export when exportStartTime is positive.
        /// </summary>
        public static List<string> GetAllDataFileNamesFromFolder(string folder, string jobName, MeridianSpecification meridianVault, long exportStartTime)
        {
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            var prefix = GetDataFileNamePrefix(jobName, meridianVault?.DataStore) + "_";
            return Directory.GetFiles(folder, "*" + DataFileExtension)
                .Where(p => Path.GetFileName(p).StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                            && Path.GetFileName(p).Length > prefix.Length
                            && ExportedDateFromFileName(p) >= 0
                            && Path.GetFileNameWithoutExtension(p).Substring(prefix.Length).Count(c => c == '_') == 1)
                .Where(p => exportStartTime <= 0 || ExportedDateFromFileName(p) == exportStartTime)
                .OrderBy(p => Path.GetFileName(p), StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>Moves the files into the archive folder, or deletes them; with neither they stay.</summary>
        public static void MoveFilesToArchiveFolderOrDelete(string archiveFolder, IEnumerable<string> files, bool moveToArchive, bool delete)
        {
            if (moveToArchive && !string.IsNullOrEmpty(archiveFolder))
            {
                Directory.CreateDirectory(archiveFolder);
            }
            foreach (var file in files.ToList())
            {
                if (!File.Exists(file)) continue;
                if (moveToArchive && !string.IsNullOrEmpty(archiveFolder))
                {
                    var target = Path.Combine(archiveFolder, Path.GetFileName(file));
                    if (File.Exists(target)) File.Delete(target);
                    WaitForFileMove(file, target);
                }
                else if (delete)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>Moves a file, trying again for a while when it is still in use.</summary>
        public static void WaitForFileMove(string source, string target)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    File.Move(source, target);
                    return;
                }
                catch (IOException) when (attempt < 10)
                {
                    Thread.Sleep(500);
                }
            }
        }

        private static string ToFileNamePart(string name)
        {
            var invalid = Path.GetInvalidFileNameChars();
            // '_' separates the parts of a data file name, so it is escaped inside a part.
            return new string((name ?? string.Empty).Select(c => invalid.Contains(c) || c == '_' ? '-' : c).ToArray());
        }
    }
}
