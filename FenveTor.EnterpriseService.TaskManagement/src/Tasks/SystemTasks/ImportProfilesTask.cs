/*
 * Passes the input's profile list, the requesting user and the replace-by-name flag to the import
 * package service.
 */
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Imports package import profiles through the import package service.
    /// </summary>
    [TaskDefinition("ES.System.ImportProfilesTask", typeof(ProfilesImportInput))]
    public sealed class ImportProfilesTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (ProfilesImportInput)context.InputPayload;

            context.Progress.ReportProgress(10, string.Format("Importing {0} profiles...", input.ProfilesList.Count));
            // No output payload is set, so success shows only as this call returning; any
            // exception propagates out of ExecuteCore.
            Wcf.Catalog.GetService<IImportPackageService>()
                .ImportProfiles(input.ProfilesList, input.RequestedByUserID, input.ReplaceExistingProfilesWithSameName);

            context.Progress.ReportProgress(100, "Profiles imported.");
        }
    }
}
