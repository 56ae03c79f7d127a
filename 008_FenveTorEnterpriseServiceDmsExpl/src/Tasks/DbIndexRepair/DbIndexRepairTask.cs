/*
 * Two task-manager tasks rebuild the search indexes of one repository named in a
 * DbIndexRepairInput. Each calls the explorer configuration service's rebuild methods in a fixed
 * order and reports progress before each step. When all steps finish, it resets the DaldeVik
 * configuration cache with the Local direction and marks the DbIndexRepairOutput as succeeded. An
 * exception inside the try block becomes a progress message and a false Succeeded flag instead of
 * propagating.
 */
namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.DbIndexRepair;

using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.DbIndexRepair;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

using System;

/// <summary>
/// Full rebuild covers the property indexes for documents, tags and areas, then the full-text
/// indexes.
/// </summary>
[TaskDefinition("ES.DaldeVik.BuildIndexTask", typeof(DbIndexRepairInput))]
public class BuildIndexTask : TaskBase
{
    protected override void ExecuteCore(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
    {
        var outputPayload = new DbIndexRepairOutput();
        // The cast and the user lookup sit outside the try block, so a wrong payload type or a
        // failing lookup escapes ExecuteCore and no OutputPayload is assigned.
        var inputPayload = (DbIndexRepairInput)context.InputPayload;
        var user = PersistanceHelper.GetDao<Data.Security.DbSecurityDao>().GetUserByID(inputPayload.RequestedByUserID);
        try
        {
            var repositoryName = inputPayload.RepositoryName;
            var explorerConfigurationService = ExplorerServerHelper.ConfigurationService;
            // Starting at -10 makes the first pre-increment report 0, so the four steps report 0,
            // 10, 20 and 30, and completion jumps straight to 100.
            var progress = -10;
            context.Progress.ReportProgress(progress += 10, "Rebuilding document indexes...");
            explorerConfigurationService.RebuildDocumentPropertyIndexes(repositoryName);
            context.Progress.ReportProgress(progress += 10, "Rebuilding tag indexes...");
            explorerConfigurationService.RebuildObjectTagPropertyIndexes(repositoryName);
            context.Progress.ReportProgress(progress += 10, "Rebuilding project indexes...");
            explorerConfigurationService.RebuildAreaPropertyIndexes(repositoryName);
            context.Progress.ReportProgress(progress += 10, "Rebuilding full text indexes...");
            explorerConfigurationService.RebuildFullTextIndexes(repositoryName);
            context.Progress.ReportProgress(100, "Reindexing completed");
            // Reached only after every rebuild returned, so a failure in any step skips the cache
            // reset.
            ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<FenveTor.EnterpriseService.Contracts.Dms.IDaldeVikConfiguration>().ResetCache(FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.ResetCacheRequestDirection.Local);

            outputPayload.Succeeded = true;
        }
        catch (Exception ex)
        {
            // Only the exception message reaches the progress channel, and the remaining rebuild
            // steps and the cache reset are skipped.
            context.Progress.ReportMessage(ex.Message);
            outputPayload.Succeeded = false;
        }
        // Assigned on both the success path and the caught-failure path, so the Succeeded flag
        // tells the caller the outcome.
        context.OutputPayload = outputPayload;
    }
}

/// <summary>
/// A lighter variant that rebuilds only the text search indexes of document, tag and area
/// properties, with no full-text step.
/// </summary>
[TaskDefinition("ES.DaldeVik.BuildTextIndexTask", typeof(DbIndexRepairInput))]
public class BuildTextIndexTask : TaskBase
{
    protected override void ExecuteCore(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
    {
        var outputPayload = new DbIndexRepairOutput();
        var inputPayload = (DbIndexRepairInput)context.InputPayload;
        var user = PersistanceHelper.GetDao<Data.Security.DbSecurityDao>().GetUserByID(inputPayload.RequestedByUserID); ;
        try
        {
            var repositoryName = inputPayload.RepositoryName;
            var explorerConfigurationService = ExplorerServerHelper.ConfigurationService;
            // The same -10 start makes the three steps report 0, 10 and 20 before the final 100.
            var progress = -10;
            context.Progress.ReportProgress(progress += 10, "Updating text search index for documents...");
            explorerConfigurationService.RebuildDocumentPropertyTextIndex(repositoryName);
            context.Progress.ReportProgress(progress += 10, "Updating text search index for tags...");
            explorerConfigurationService.RebuildObjectTagPropertyTextIndex(repositoryName);
            context.Progress.ReportProgress(progress += 10, "Updating text search index for projects...");
            explorerConfigurationService.RebuildAreaPropertyTextIndex(repositoryName);
            context.Progress.ReportProgress(100, "Reindexing completed");
            ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<FenveTor.EnterpriseService.Contracts.Dms.IDaldeVikConfiguration>().ResetCache(FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.ResetCacheRequestDirection.Local);

            outputPayload.Succeeded = true;
        }
        catch (Exception ex)
        {
            context.Progress.ReportMessage(ex.Message);
            outputPayload.Succeeded = false;
        }
        context.OutputPayload = outputPayload;
    }
}
