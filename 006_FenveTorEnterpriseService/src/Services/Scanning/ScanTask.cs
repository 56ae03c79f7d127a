using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scanning;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

namespace FenveTor.EnterpriseService.Services.Scanning
{
    /// <summary>
    /// Scans the files of the input's manifest through the scanning service; the scanned manifest
    /// is the output.
    /// </summary>
    [TaskDefinition("ES.System.ScanTask", typeof(ScanTaskInput))]
    public sealed class ScanTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (ScanTaskInput)context.InputPayload;
            context.Progress.ReportProgress(10, string.Format("Scanning {0} files...", input.ActivityManifest.ScanFilesActivities.Count));
            context.OutputPayload = new ScanTaskOutput { ActivityManifest = Wcf.Catalog.GetService<IScanningService>().Scan(input.ActivityManifest) };
            context.Progress.ReportProgress(100, "Files scanned.");
        }
    }
}
