using System;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.ServerUtility.Supports;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Test task for the notification channel: it is watched by <see cref="TaskLifetime"/> with
    /// the input's notification settings, works through a number of dummy items with a delay
    /// each, and fails on request.
    /// </summary>
    [TaskDefinition("ES.System.NotificationDebugTask", typeof(NotificationDebuggingTaskInput))]
    public sealed class NotificationDebugTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (NotificationDebuggingTaskInput)context.InputPayload;
            TaskLifetime.Manager.Observe(input.NotificationSettings, context.ExecState.ExecutionID, input.Description);

            for (int item = 1; item <= input.NumberOfItems; item++)
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                Thread.Sleep(Math.Max(0, input.DelayAmt));
                context.Progress.ReportProgress(input.NumberOfItems, item, 0, string.Format("Item {0} of {1} processed.", item, input.NumberOfItems));
            }

            if (input.ForceFail)
                throw new InvalidOperationException("The notification debugging task was asked to fail.");
        }
    }
}
