using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Packages.Services;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

namespace FenveTor.EnterpriseService.Services.Meridian360
{
    [Serializable]
    public sealed class ImportedPortalPackagePurgeTaskInput : TaskInputBase
    {
    }

    /// <summary>
    /// Deletes the content that the portal delivered for packages whose import is done (imported
    /// or closed) from the folder where portal packages are received; the package records stay.
    /// </summary>
    [TaskDefinition("ES.System.ImportedPortalPackagePurgeTask", typeof(ImportedPortalPackagePurgeTaskInput))]
    public sealed class ImportedPortalPackagePurgeTask : TaskBase
    {
        private static readonly ImportPackageState[] DoneStates = { ImportPackageState.Imported, ImportPackageState.ImportCompleted, ImportPackageState.Closed };

        protected override void ExecuteCore(ExecutionContext context)
        {
            var profiles = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfiles(-1, -1, null);
            int total;
            var packages = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackages(0, 0, null, null, null, 0, int.MaxValue, out total);

            int purged = Purge(ImportPackageService.GetLocalFolderForMeridian360ImportPackages(), profiles, packages);
            context.Progress.ReportProgress(100, string.Format("Content of {0} imported portal packages purged.", purged));
        }

        /// <summary>
        /// A package came from the portal when its profile names a Meridian 360 tenancy (as the
        /// importer tells it); only content strictly inside the portal folder is deleted, its names
        /// compared as the file system compares them (ignoring case on Windows only).
        /// </summary>
        internal int Purge(string folder, IEnumerable<ImportProfile> profiles, IEnumerable<ImportPackage> packages)
        {
            var portalProfileIDs = profiles.Where(p => !string.IsNullOrEmpty(p.Meridian360Name)).Select(p => p.ID).ToList();
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var comparison = Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            int purged = 0;
            foreach (var package in packages.Where(p => portalProfileIDs.Contains(p.ProfileID) && DoneStates.Contains(p.Status) && !string.IsNullOrWhiteSpace(p.ContentFolderOrFile)))
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                string path = Path.GetFullPath(Path.Combine(root, package.ContentFolderOrFile)).TrimEnd(Path.DirectorySeparatorChar);
                if (!path.StartsWith(root, comparison))
                    continue;

                if (File.Exists(path))
                {
                    File.Delete(path);
                    purged++;
                }
                else if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                    purged++;
                }
            }
            return purged;
        }
    }
}
