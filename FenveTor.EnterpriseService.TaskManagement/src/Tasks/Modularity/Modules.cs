using System.Collections.Generic;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity
{
    /// <summary>
    /// A step of a modularized task.
    /// </summary>
    public interface IModule
    {
        string DisplayName { get; }

        bool Initialize(ExecutionContext context);
    }

    /// <summary>
    /// Common part of the modules: the execution context and the initialization step.
    /// </summary>
    public abstract class Module : IModule
    {
        protected ExecutionContext Context { get; private set; }

        /// <summary>The event log the modules write to (used by 008's modules).</summary>
        protected static FenveTor.Logging.ILogger Logger
        {
            get { return FenveTor.Logging.BCEvents.Log; }
        }

        public string DisplayName
        {
            get { return GetModuleDisplayName(); }
        }

        public bool Initialize(ExecutionContext context)
        {
            Context = context;
            return InitializeModuleCore();
        }

        protected abstract bool InitializeModuleCore();

        protected abstract string GetModuleDisplayName();
    }

    /// <summary>
    /// Module that processes each work item.
    /// </summary>
    public abstract class ModuleBase : Module
    {
        protected abstract WorkItemBase ProcessWorkItemCore(WorkItemBase workItem);

        internal WorkItemBase ProcessWorkItem(WorkItemBase workItem)
        {
            return ProcessWorkItemCore(workItem);
        }
    }

    /// <summary>
    /// First module of a task: it fills the list of work items.
    /// </summary>
    public abstract class ProviderModuleBase : Module
    {
        protected IList<WorkItemBase> WorkItemList { get; private set; }

        protected abstract void InitializeWorkItemsCore();

        /// <summary>Shows a message in the task's progress (used by 008's modules).</summary>
        protected void ShowStatusMessage(string message)
        {
            Context.Progress.ReportMessage(message);
        }

        protected virtual void OnTaskExecutionCompletedCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
        }

        internal IList<WorkItemBase> LoadWorkItems()
        {
            WorkItemList = new List<WorkItemBase>();
            InitializeWorkItemsCore();
            return WorkItemList;
        }

        internal void OnTaskExecutionCompleted(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            OnTaskExecutionCompletedCore(totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }
    }

    /// <summary>
    /// Last module of a task: it closes each work item, then the whole run.
    /// </summary>
    public abstract class FinalizerModuleBase : Module
    {
        protected abstract WorkItemBase FinalizeWorkItemCore(WorkItemBase workItem);

        protected abstract void FinalizeCore();

        internal WorkItemBase FinalizeWorkItem(WorkItemBase workItem)
        {
            return FinalizeWorkItemCore(workItem);
        }

        internal void FinalizeModule()
        {
            FinalizeCore();
        }
    }
}
