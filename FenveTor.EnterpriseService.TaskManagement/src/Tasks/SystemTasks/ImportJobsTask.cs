/*
 * Imports a job bundle by handing it to the publishing configuration service together with the
 * requesting user and the input's two import flags. The result of the import is reported only
 * through the Succeeded flag of the output payload.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Imports a bundle of publishing jobs (and their rendition configurations) through the
    /// publishing configuration service.
    /// </summary>
    [TaskDefinition("ES.System.ImportJobsTask", typeof(JobsImportInput))]
    public sealed class ImportJobsTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (JobsImportInput)context.InputPayload;
            // The failure output is set before the service call, so if ImportJobs throws, the
            // execution still carries Succeeded = false; it is replaced only once the call
            // returns.
            context.OutputPayload = new JobsImportOutput { Succeeded = false };

            context.Progress.ReportProgress(10, string.Format("Importing {0} jobs...", input.JobBundle.PublishingConfigurations.Count));
            Wcf.Catalog.GetService<IPublishingConfigurationService>()
                .ImportJobs(input.JobBundle, input.RequestedByUserID, input.ImportRenditionConfigurations, input.ReplaceExistingWithSameName);

            context.OutputPayload = new JobsImportOutput { Succeeded = true };
            context.Progress.ReportProgress(100, "Jobs imported.");
        }
    }
}
