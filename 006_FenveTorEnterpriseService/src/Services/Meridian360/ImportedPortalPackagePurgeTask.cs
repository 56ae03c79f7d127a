using System;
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
            string folder = ImportPackageService.GetLocalFolderForMeridian360ImportPackages();
            int total;
            var packages = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackages(0, 0, null, null, null, 0, int.MaxValue, out total)
                .Where(p => DoneStates.Contains(p.Status) && !string.IsNullOrWhiteSpace(p.ContentFolderOrFile))
                .ToList();

            int purged = 0;
            foreach (var package in packages)
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                string path = Path.Combine(folder, package.ContentFolderOrFile);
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
            context.Progress.ReportProgress(100, string.Format("Content of {0} imported portal packages purged.", purged));
        }
    }
}
