/*
 * Batch task that builds an Explorer command from the command name in its input and runs it over
 * the batch items. OnInitialize must run first: it makes sure the server is running, then creates
 * and initializes the command that the later steps use. OnProcess then either hands the whole
 * input to the command in one pass, reporting progress per item, or falls back to the base loop,
 * which calls OnProcessItem for each item.
 */
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.Commands;
using FenveTor.ExplorerServer.Business.Commands;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Business
{
    [TaskDefinition("ES.Explorer.BatchOperation", typeof(ExplorerOperationTaskInput))]
    public sealed class ExplorerOperationTask : BatchOperationTask
    {
        /// <summary>
        /// Created in OnInitialize; OnProcess and OnProcessItem assume it has already been set.
        /// </summary>
        private ICommand _command;

        private ExplorerOperationTaskInput GetInput()
        {
            return (ExplorerOperationTaskInput)Input;
        }

        private static ExplorerCommandArgs CreateCommandArgs(BatchOperationContext context, ExplorerOperationTaskInput inputObj)
        {
            return new ExplorerCommandArgs(inputObj.Repository, inputObj.ViewID, inputObj.Category, context.Items.Select(i => i.ID), inputObj.UserData);
        }

        protected override void OnInitialize(BatchOperationContext context)
        {
            // The Explorer server must be up before the command provider is asked for a command.
            ExplorerServerHelper.EnsureServerRunning();
            var taskInput = GetInput();

            _command = ExplorerCommands.Provider.CreateCommand(taskInput.CommandName, taskInput.Repository, taskInput.ViewID, taskInput.Category, taskInput.Items);

            _command.Initialize(CreateCommandArgs(context, taskInput));
            base.OnInitialize(context);
        }

        //si se quiere realizar el procesar todos los objetos de seguidos y no en loop
        protected override void OnProcess(BatchOperationContext context)
        {
            // The cast requires the provider to have returned an ExplorerCommandBase, since only
            // that type can say whether it processes whole collections.
            var cmd = (ExplorerCommandBase)_command;
            if (cmd.SupportsCollectionProcessing())
            {
                // Each item the command reports back is shown as a progress message made of the
                // processed-text resource followed by that item.
                cmd.ProcessCollection(GetInput(), passedItem
                    => context.ReportCurrentItemProgress(
                        $"{DmsExplorerResources.PRG_PROCESSED} {passedItem}"));
            }
            else
            {
                base.OnProcess(context);
            }
        }


        protected override void OnProcessItem(BatchOperationContext context)
        {
            var input = GetInput();

            // Every per-item call receives the full list of batch item IDs as well as the current
            // item's ID, so the command can see the whole selection.
            _command.Execute(new ExplorerExecuteCommandArgs(input.Repository, input.ViewID, input.Category,
                context.Items.Select(i => i.ID), context.CurrentItem.ID, input.UserData));
        }
    }
}
