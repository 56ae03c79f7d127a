/*
 * Defines the engine task that runs a publish job: ProcessQueue packs the request into a
 * PublishingTaskInput and enqueues it, and the engine later calls GetModules to build one
 * PublishJob and wrap it in three modules. The provider module initializes the job, loads the work
 * items and, when the task finishes, completes and disposes the job. The processing module runs
 * each item through the job, and the finalizer module closes each item. All three share one job
 * instance, and only the provider module calls the job's Initialize, so the other modules rely on
 * that having run.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// The task the engine runs when a job's publishing queue is kicked: the provider module
    /// loads the work items, the processing module reads, renders and writes each, the finalizer
    /// closes each item and then the job.
    /// </summary>
    [TaskDefinition(TaskID, typeof(PublishingTaskInput))]
    public class PublishingTask : ModularizedTaskBase
    {
        /// <summary>
        /// The attribute registers the task under this ID with PublishingTaskInput as its input
        /// type.
        /// </summary>
        public const string TaskID = "ES.Publishing.PublishingTask";

        /// <summary>
        /// Queues a run of the job (the "process queue" request of a publishing job).
        /// </summary>
        public static TaskToken ProcessQueue(string jobName, DmsSpecification source, DmsSpecification target, string documentID, string requestUserName, string jobOptions, string customTaskDescription)
        {
            // If no custom description is given, the job name is used as the task description.
            var input = new PublishingTaskInput
            {
                JobName = jobName,
                SourceRepository = source,
                TargetRepository = target,
                DocumentID = documentID,
                JobOptions = jobOptions,
                RequestedByUserName = requestUserName,
                Description = customTaskDescription ?? jobName
            };
            // Returns only a token; the job is loaded and run later, when the engine executes the
            // request.
            return TaskExecution.Engine.EnqueueExecutionRequest<PublishingTask, PublishingTaskInput>(input);
        }

        protected override IEnumerable<IModule> GetModules(ExecutionContext context)
        {
            var input = (PublishingTaskInput)context.InputPayload;
            // Load throws for an unknown job or rendering configuration, so GetModules fails
            // before any module exists.
            var job = CreateJob(input, context);
            return new IModule[]
            {
                new ProviderModule(job, input),
                new ProcessingModule(job),
                new FinalizerModule(job)
            };
        }

        /// <summary>
        /// Builds the run of the job; the stored definition by default.
        /// </summary>
        protected virtual PublishJob CreateJob(PublishingTaskInput input, ExecutionContext context)
        {
            return PublishJob.Load(input, context);
        }

        private sealed class ProviderModule : ProviderModuleBase
        {
            private readonly PublishJob _job;
            private readonly PublishingTaskInput _input;

            public ProviderModule(PublishJob job, PublishingTaskInput input)
            {
                _job = job;
                _input = input;
            }

            protected override bool InitializeModuleCore()
            {
                // Failures surface as exceptions from the job's Initialize, never as a false
                // return.
                _job.Initialize(_input.JobOptions, _input.DocumentID);
                return true;
            }

            protected override string GetModuleDisplayName()
            {
                // The adapters already exist because the job's constructor created them.
                return _job.SourceAdapter.ModuleName;
            }

            protected override void InitializeWorkItemsCore()
            {
                foreach (var workItem in _job.LoadWorkItems())
                    WorkItemList.Add(workItem);
            }

            protected override void OnTaskExecutionCompletedCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
            {
                // The finally block makes sure rendition modules, adapters and the temporary
                // folder are released even when a completion hook throws.
                try
                {
                    _job.Complete(totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
                }
                finally
                {
                    _job.Dispose();
                }
            }
        }

        private sealed class ProcessingModule : ModuleBase
        {
            private readonly PublishJob _job;

            public ProcessingModule(PublishJob job)
            {
                _job = job;
            }

            protected override bool InitializeModuleCore()
            {
                return true;
            }

            protected override string GetModuleDisplayName()
            {
                return "Rendition";
            }

            protected override WorkItemBase ProcessWorkItemCore(WorkItemBase workItem)
            {
                // Item failures are recorded on the item's status by the job, not thrown, so the
                // same item object is returned either way.
                _job.ProcessWorkItem((PublishWorkItem)workItem);
                return workItem;
            }
        }

        private sealed class FinalizerModule : FinalizerModuleBase
        {
            private readonly PublishJob _job;

            public FinalizerModule(PublishJob job)
            {
                _job = job;
            }

            protected override bool InitializeModuleCore()
            {
                return true;
            }

            protected override string GetModuleDisplayName()
            {
                return _job.TargetAdapter.ModuleName;
            }

            protected override WorkItemBase FinalizeWorkItemCore(WorkItemBase workItem)
            {
                // Adapter failures are caught inside CompleteWorkItem, but an exception from the
                // provider's OnItemComplete reaches the engine.
                _job.CompleteWorkItem((PublishWorkItem)workItem);
                return workItem;
            }

            /// <summary>
            /// Nothing to do here; job-level completion and disposal happen in the provider module.
            /// </summary>
            protected override void FinalizeCore()
            {
            }
        }
    }
}
