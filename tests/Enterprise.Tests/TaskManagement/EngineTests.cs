/*
 * Runs the task engine on small task types defined here: a counting task, a task that waits to be
 * cancelled, a modular task made of a provider and a rejecting module, and a batch task that
 * rejects one item. Most tests take the queue path through RunQueued, which serializes the input,
 * records the request in a VolatileExecutionStore, runs it synchronously and reads back its state.
 * The cancellation test enqueues on the engine and polls its notifications with WaitFor, and the
 * batch test runs in-process on a CustomExecutionContext. NumberProvider.Completed is a static
 * that the modular test reads after its run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Data;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using Xunit;
using ExecutionContext = FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext;

namespace Enterprise.Tests.TaskManagement
{
    /// <summary>
    /// Serializable because the queue path stores the input serialized in the request.
    /// </summary>
    [Serializable]
    public class CountingInput : TaskInputBase
    {
        public int Count { get; set; }

        public bool Fail { get; set; }
    }

    /// <summary>
    /// The string is the task code RunQueued passes; the engine finds this type by it and reads the
    /// input as CountingInput.
    /// </summary>
    [TaskDefinition("ES.Tests.CountingTask", typeof(CountingInput))]
    public sealed class CountingTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var input = (CountingInput)context.InputPayload;
            // Reports i of Count for each i from 1 to Count; with Count 4 the last report is 4 of
            // 4.
            for (int i = 1; i <= input.Count; i++)
                context.Progress.ReportProgress(input.Count, i, 0, "item " + i);
            // Thrown after the progress reports, this ends the run Failed with this message as its
            // state message.
            if (input.Fail)
                throw new InvalidOperationException("counting failed");
            // Output is set only when the run did not throw.
            context.OutputPayload = new BatchOperationTaskOutput { OperationID = "counted " + input.Count };
        }
    }

    [TaskDefinition("ES.Tests.WaitingTask", typeof(CountingInput))]
    public sealed class WaitingTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var watch = Stopwatch.StartNew();
            // Checks for cancellation every 20 ms for up to 20 seconds; with no cancellation it
            // returns normally.
            while (watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                // Throwing TaskCancellationException is how a cancelled run ends as Aborted rather
                // than Failed.
                if (CancellationPending)
                    throw new TaskCancellationException();
                Thread.Sleep(20);
            }
        }
    }

    public sealed class NumberItem : WorkItemBase
    {
        /// <summary>
        /// The number goes to the base and is read back as workItem.Data by the module.
        /// </summary>
        public NumberItem(int number) : base(number) { }
    }

    public sealed class NumberProvider : ProviderModuleBase
    {
        /// <summary>
        /// Starts at -1 and, being static, holds the value from the latest NumbersTask run.
        /// </summary>
        public static int Completed = -1;
        protected override bool InitializeModuleCore() { return true; }
        protected override string GetModuleDisplayName() { return "Numbers"; }
        protected override void InitializeWorkItemsCore()
        {
            // Three work items carrying 1, 2 and 3.
            for (int i = 1; i <= 3; i++)
                WorkItemList.Add(new NumberItem(i));
        }
        /// <summary>
        /// Encodes the counts as passed * 10 + failed: two passed and one failed gives 21.
        /// </summary>
        protected override void OnTaskExecutionCompletedCore(int total, int passed, int failed) { Completed = passed * 10 + failed; }
    }

    public sealed class RejectTwoModule : ModuleBase
    {
        protected override bool InitializeModuleCore() { return true; }
        protected override string GetModuleDisplayName() { return "Reject two"; }
        protected override WorkItemBase ProcessWorkItemCore(WorkItemBase workItem)
        {
            // Only item 2 throws; the run still finishes and goes on to item 3.
            if ((int)workItem.Data == 2)
                throw new InvalidOperationException("two");
            return workItem;
        }
    }

    [TaskDefinition("ES.Tests.NumbersTask", typeof(CountingInput))]
    public sealed class NumbersTask : ModularizedTaskBase
    {
        /// <summary>
        /// The provider that makes the work items is yielded before the module that processes them.
        /// </summary>
        protected override IEnumerable<IModule> GetModules(ExecutionContext context)
        {
            yield return new NumberProvider();
            yield return new RejectTwoModule();
        }
    }

    [TaskDefinition("ES.Tests.BatchTask", typeof(BatchOperationTaskInput))]
    public sealed class RejectingBatchTask : BatchOperationTask
    {
        protected override void OnProcessItem(BatchOperationContext context)
        {
            // Only item b throws; a and c pass through.
            if (context.CurrentItem.ID == "b")
                throw new InvalidOperationException("no b");
        }
    }

    public class EngineTests
    {
        private static TaskToken NewToken()
        {
            // A new GUID per call keeps each test's token distinct.
            return new TaskToken(Guid.NewGuid().ToString("N"), DateTime.UtcNow);
        }

        // The queue path: a request holding a task code and serialized input, as
        // TriggerTaskOnCluster reads it from BCRequestQueue, recorded in the in-memory store.
        private static TaskProgressInfo RunQueued(string taskCode, TaskInputBase input)
        {
            var store = new VolatileExecutionStore();
            var token = NewToken();
            // The input is stored serialized alongside its UniqueInputID, as a queued request
            // holds it.
            var request = new DbTaskRequestDto(taskCode, input.UniqueInputID, TaskExecution.Engine.SerializeInput(input));
            store.QueueRequest(request, token, input.Description, 0, "here");
            // Runs on the calling thread, so the stored state is final when read on the next line.
            TaskExecution.Engine.RunRequest(request, token, store);
            return store.GetState(token);
        }

        private static TaskProgressInfo WaitFor(TaskToken token, Func<TaskExecutionStatus, bool> reached)
        {
            var watch = Stopwatch.StartNew();
            var state = TaskExecution.Engine.QueryNotification(token);
            // Polls every 20 ms until the status matches or 10 seconds pass and returns the last
            // state either way, so a timeout surfaces as a failed status assertion.
            while (!reached(state.Status) && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(20);
                state = TaskExecution.Engine.QueryNotification(token);
            }
            return state;
        }

        [Fact]
        public void TaskFoundByIdRunsReportsProgressAndFinishes()
        {
            var state = RunQueued("ES.Tests.CountingTask", new CountingInput { Count = 4, Description = "count" });

            Assert.Equal(TaskExecutionStatus.Finished, state.Status);
            Assert.Equal(100, state.Prct);
            Assert.Equal(4, state.Pc);
            Assert.Equal("Finished", state.Msg);
        }

        [Fact]
        public void ThrowingTaskEndsFailedWithItsMessage()
        {
            var state = RunQueued("ES.Tests.CountingTask", new CountingInput { Count = 1, Fail = true });

            Assert.Equal(TaskExecutionStatus.Failed, state.Status);
            Assert.Equal("counting failed", state.Msg);
        }

        [Fact]
        public void UnknownTaskCodeEndsFailed()
        {
            var state = RunQueued("ES.Tests.NoSuchTask", new CountingInput());

            Assert.Equal(TaskExecutionStatus.Failed, state.Status);
            Assert.Contains("ES.Tests.NoSuchTask", state.Msg);
        }

        [Fact]
        public void CancelledTaskEndsAbortedThroughCancellationException()
        {
            var token = TaskExecution.Engine.EnqueueVolatileRequest<WaitingTask, CountingInput>(new CountingInput());
            // Waiting for EXECUTING makes the cancellation land inside ExecuteCore's loop.
            var state = WaitFor(token, p => p == TaskExecutionStatus.EXECUTING);
            TaskExecution.Engine.CancelExecution(token);
            // Waits for any completed status, then checks below that it is Aborted.
            state = WaitFor(token, p => p.IsCompleted());

            Assert.Equal(TaskExecutionStatus.Aborted, state.Status);
            // The state message equals the default message of TaskCancellationException.
            Assert.Equal(new TaskCancellationException().Message, state.Msg);
        }

        [Fact]
        public void ModularTaskGoesOnAfterAFailingWorkItem()
        {
            var state = RunQueued("ES.Tests.NumbersTask", new CountingInput());

            Assert.Equal(TaskExecutionStatus.Finished, state.Status);
            // The three counts are 3, 2 and 1 after the item that threw.
            Assert.Equal(new[] { 3, 2, 1 }, new[] { state.Tc, state.Pc, state.Fc });
            // 21 traces back to passed * 10 + failed with two passed and one failed.
            Assert.Equal(21, NumberProvider.Completed);
        }

        [Fact]
        public void BatchTaskRecordsTheOutcomeOfEachItem()
        {
            var items = new[] { "a", "b", "c" }.Select(p => new BatchOperationItem { ID = p, Name = p });
            // The input carries three items, a, b and c, and null for its second argument.
            var context = new CustomExecutionContext(new BatchOperationTaskInput(items, null));

            // Runs on the calling thread against the given context, so OutputPayload is read
            // straight from it.
            TaskExecution.RunInProcessTasks(new RejectingBatchTask(), context);

            var output = (BatchOperationTaskOutput)context.OutputPayload;
            // Statuses follow the input order; b's failure does not stop c.
            Assert.Equal(new[] { BatchItemStatus.Succeeded, BatchItemStatus.Failed, BatchItemStatus.Succeeded }, output.Items.Select(p => p.Status).ToArray());
            Assert.Equal("no b", output.Items[1].Message);
        }
    }
}
