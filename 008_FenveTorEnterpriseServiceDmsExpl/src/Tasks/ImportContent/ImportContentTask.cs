/*
 * Switches a repository's content items from stream paths to content held in the database, unless
 * the repository's import settings have UseMeridianStreams set. ExecuteCore loads those settings
 * and chooses the branch. SetContentItemsToUseContentFromDatabase updates each item id, counting
 * successes and failures and reporting progress. Cancellation is checked before the work starts
 * and before each item, and a cancelled run returns with Succeeded still false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.ImportContent
{
    [TaskDefinition("ES.DaldeVik.ImportContentTask", typeof(RepositoryTaskInput))]
    public sealed class ImportContentTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            // The output is attached before any work, so an early return or a caught exception
            // still leaves a payload whose Succeeded is false.
            var output = new RepositoryTaskOutput();
            context.OutputPayload = output;
            output.Succeeded = false;

            var input = (RepositoryTaskInput)context.InputPayload;
            context.Progress.ReportProgress(1, "Initializing...");
            // This call sits outside the try block, so a failure while loading settings propagates
            // instead of being logged and turned into a false result.
            var config = PersistanceHelper.GetDao<DbSettingsDao>()
                .LoadDmsConfigurationData(input.RepositoryName, DmsCategory.Server, ImportContentConfig.Default);
            try
            {
                if (CancellationPending) return;

                // With streams enabled there is nothing to import: progress is set to 100 percent,
                // but the task reports failure.
                if (config.UseMeridianStreams)
                {
                    context.Progress.ReportProgress(100, "The repository is configured to use Meridian streams.");
                    output.Succeeded = false;
                }
                else
                {
                    // The two flags pick which items come back; RemoveContentTask passes them the
                    // other way round.
                    var contentItemIdsWithMismatchSource = ExplorerServerHelper.PublishService.GetDocumentContentItemsWithStreamPath(input.RepositoryName, true, false);
                    SetContentItemsToUseContentFromDatabase(context, input.RepositoryName, contentItemIdsWithMismatchSource);
                    if (CancellationPending) return;

                    context.Progress.ReportProgress(100, "Completed.");
                    output.Succeeded = true;
                }
            }
            catch (Exception exception)
            {
                LogFacade.WriteError("ImportContent failed. " + exception.Message, LogCategory.Task);
                LogFacade.WriteError(exception, LogCategory.Task);

                context.Progress.ReportMessage(exception.Message);
                output.Succeeded = false;
            }

            context.OutputPayload = output;
        }

        private void SetContentItemsToUseContentFromDatabase(ExecutionContext context, string repositoryName, List<int> contentItemIds)
        {
            var total = contentItemIds.Count;
            var successCount = 0;
            var failCount = 0;
            context.Progress.ReportProgress(1, "Processing");
            foreach (var contentItemId in contentItemIds)
            {
                if (CancellationPending) return;

                try
                {
                    var failedContentItem = ExplorerServerHelper.PublishService
                        .UpdateExistingContentItem_SetContentItemToUseContentFromDatabase(repositoryName, contentItemId);

                    // A non-empty dictionary from the update counts the item as failed, and each
                    // key/value pair is logged on its own line. A null or empty result counts as
                    // success.
                    if (failedContentItem?.Count > 0)
                    {
                        var failedContentTypes = failedContentItem.Select(p => string.Format("{0} * {1} : {2}", Environment.NewLine, p.Key, p.Value));
                        LogFacade.WriteWarning("Meridian streams where not found: " + string.Join("", failedContentTypes.ToArray()),
                            LogCategory.Task);
                        failCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
                catch (Exception e)
                {
                    // A failure on one item is logged and counted, and the loop moves on to the
                    // next id.
                    LogFacade.WriteWarning(string.Format("Failed to import content for '{0}'. \n\n {1}", contentItemId, e.Message), LogCategory.Task);
                    failCount++;
                }

                // Progress is reported every 50 processed items. The call after the loop adds the
                // last report, so 120 items report at 50, 100 and 120; a cancelled loop skips that
                // last report.
                if ((successCount + failCount) % 50 == 0)
                    context.Progress.ReportProgress(total, successCount, failCount, "Processing");
            }
            context.Progress.ReportProgress(total, successCount, failCount, "Processing");
        }
    }
}
