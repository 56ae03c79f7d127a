/*
 * Runs a layer translation import as a queued task. It reads the input list and the replace flag,
 * reports progress, and calls the layer translation service through the WCF catalog. It then marks
 * the output as succeeded.
 */
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

namespace FenveTor.EnterpriseService.Services.LayerTranslation
{
    /// <summary>
    /// Imports the layer translation tables of an uploaded configuration through the layer
    /// translation service.
    /// </summary>
    [TaskDefinition("ES.System.LayerTranslationsImportTask", typeof(LayerTranslationsImportInput))]
    public sealed class LayerTranslationsImportTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (LayerTranslationsImportInput)context.InputPayload;
            // The output is set to failed before the import, so if the service call throws, the
            // task's output still says Succeeded = false.
            context.OutputPayload = new LayerTranslationsImportOutput { Succeeded = false };

            // The count is that of the whole input list, including tables that the import may
            // skip.
            context.Progress.ReportProgress(10, string.Format("Importing {0} layer translation tables...", input.List.Count));
            Wcf.Catalog.GetService<ILayerTranslationService>().ImportLayerTranslations(input.List, input.ReplaceExistingWithSameName);

            context.OutputPayload = new LayerTranslationsImportOutput { Succeeded = true };
            context.Progress.ReportProgress(100, "Layer translation tables imported.");
        }
    }
}
