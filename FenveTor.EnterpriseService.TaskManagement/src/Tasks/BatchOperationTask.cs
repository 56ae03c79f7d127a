using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks
{
    /// <summary>
    /// State of a batch run: the selected items, the item being processed and the output with
    /// the outcome of each item.
    /// </summary>
    public class BatchOperationContext
    {
        private int _processedCount;
        private int _failedCount;

        internal BatchOperationContext(ExecutionContext executionContext, BatchOperationTaskInput input, BatchOperationTaskOutput output)
        {
            ExecutionContext = executionContext;
            Items = input.Items.ToList();
            Output = output;
        }

        public ExecutionContext ExecutionContext { get; private set; }

        public IList<BatchOperationItem> Items { get; private set; }

        public BatchOperationItem CurrentItem { get; internal set; }

        public BatchOperationTaskOutput Output { get; private set; }

        /// <summary>
        /// Counts one more item as processed and reports the counters with the message.
        /// </summary>
        public void ReportCurrentItemProgress(string message)
        {
            _processedCount++;
            ExecutionContext.Progress.ReportProgress(Items.Count, _processedCount - _failedCount, _failedCount, message);
        }

        internal void ReportCurrentItemFailed(string message)
        {
            _failedCount++;
            ReportCurrentItemProgress(message);
        }
    }

    /// <summary>
    /// Task that runs one operation over the items of a <see cref="BatchOperationTaskInput"/>; its
    /// output is a <see cref="BatchOperationTaskOutput"/> with the status of each item.
    /// </summary>
    public abstract class BatchOperationTask : TaskBase
    {
        protected TaskInputBase Input { get; private set; }

        protected sealed override void ExecuteCore(ExecutionContext context)
        {
            Input = context.InputPayload;
            var input = (BatchOperationTaskInput)Input;

            var output = new BatchOperationTaskOutput { OperationID = context.ExecState.ExecutionID };
            foreach (var item in input.Items)
                output.Items.Add(new BatchOperationOutputItem { ID = item.ID, Name = item.Name });
            context.OutputPayload = output;

            var batchContext = new BatchOperationContext(context, input, output);
            OnInitialize(batchContext);
            OnProcess(batchContext);
        }

        protected virtual void OnInitialize(BatchOperationContext context)
        {
            context.ExecutionContext.Progress.ReportProgress(context.Items.Count, 0, 0, null);
        }

        /// <summary>
        /// Processes the items one by one; a failing item is marked failed and the run goes on.
        /// </summary>
        protected virtual void OnProcess(BatchOperationContext context)
        {
            for (int i = 0; i < context.Items.Count; i++)
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                var outputItem = context.Output.Items[i];
                context.CurrentItem = context.Items[i];
                try
                {
                    OnProcessItem(context);
                    outputItem.Status = BatchItemStatus.Succeeded;
                    context.ReportCurrentItemProgress(outputItem.ToString());
                }
                catch (Exception ex)
                {
                    outputItem.Status = BatchItemStatus.Failed;
                    outputItem.Message = ex.Message;
                    context.ReportCurrentItemFailed(outputItem.ToString());
                }
            }
        }

        protected abstract void OnProcessItem(BatchOperationContext context);
    }
}
