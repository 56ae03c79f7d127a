/*
 * Exports the named package import profiles as a zip archive. The import package service returns
 * the profiles, they are serialized into one file in a scratch folder, and that file is zipped to
 * the export path. Progress is reported at 10, 60 and 100. The scratch folder is deleted in the
 * finally block, whether or not the export succeeds.
 */
using System.IO;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Exports package import profiles to a zip file holding ProfilesConfiguration.xml.
    /// </summary>
    [TaskDefinition("ES.System.ExportProfilesTask", typeof(ProfilesExportInput))]
    public sealed class ExportProfilesTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (ProfilesExportInput)context.InputPayload;

            context.Progress.ReportProgress(10, "Reading the profiles to export...");
            ProfilesList profiles = Wcf.Catalog.GetService<IImportPackageService>().ExportProfiles(input.ProfileNames);

            context.Progress.ReportProgress(60, string.Format("Saving {0} profiles...", profiles.Count));
            // The scratch folder is named after the execution id, so concurrent exports do not
            // write into the same folder.
            var tempDirectory = Path.Combine(CommonUtilities.GetTempDirectory(), context.ExecState.ExecutionID);
            Directory.CreateDirectory(tempDirectory);
            try
            {
                var profilesFile = Path.Combine(tempDirectory, ProfilesList.FileNameToSerialize);
                CommonUtilities.SerializeToFile(profiles, profilesFile);

                // The parent folder of the export path is created first, and any file already at
                // that path is removed, so the archive holds only this export.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(input.ExportPath)));
                if (File.Exists(input.ExportPath))
                    File.Delete(input.ExportPath);

                using (var zip = new Ionic.Zip.ZipFile(input.ExportPath))
                {
                    zip.AddFile(profilesFile, ".");
                    zip.Save();
                }
            }
            finally
            {
                Directory.Delete(tempDirectory, true);
            }

            context.Progress.ReportProgress(100, input.GetFinishedStatus());
        }
    }
}
