using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;

using FenveTor.Publisher.Configurations;

namespace FenveTor.Publisher
{
    /// <summary>
    /// Supplies the queue items a publish job works on and hears back about each of them.
    /// </summary>
    public interface IPublishJobItemProvider
    {
        JobConfiguration JobConfiguration { get; }

        void Initialize(JobConfiguration jobConfiguration);

        IEnumerable<QueueItem> GetPendingItems(bool resumeOnly);

        void InitializeItemOptions(PublishWorkItem workItem);

        IWorkItemLog GetItemLog(QueueItem item);

        void OnItemComplete(PublishWorkItem workItem);

        void OnJobComplete(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount);
    }

    /// <summary>
    /// A source adapter that can list the items changed in its repository since a baseline
    /// (incremental and package publishing).
    /// </summary>
    public interface IPublishSourceItemProvider
    {
        DateTime GetServerTime();

        List<PublishSourceItemProviderItem> GetModifiedItems(ItemProviderBase provider, DateTime? baseline);

        void InitializeItemOptions(PublishWorkItem workItem);

        void OnCompleted(ItemProviderBase provider, int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount);

        void UpdateSourceItemAfterPublising(QueueItem item, DateTime synchronizedAt);
    }

    /// <summary>
    /// Base of the item providers: the job initializes it, asks for the pending items, gives
    /// each work item its options and log, and reports each finished item and the end of the
    /// job.
    /// </summary>
    public abstract class ItemProviderBase : IPublishJobItemProvider
    {
        public JobConfiguration JobConfiguration { get; private set; }

        public void Initialize(JobConfiguration jobConfiguration)
        {
            JobConfiguration = jobConfiguration;
            InitializeCore();
        }

        public IEnumerable<QueueItem> GetPendingItems(bool resumeOnly)
        {
            return GetPendingItemsCore(resumeOnly);
        }

        public void InitializeItemOptions(PublishWorkItem workItem)
        {
            InitializeItemOptionsCore(workItem);
        }

        public IWorkItemLog GetItemLog(QueueItem item)
        {
            return GetItemLogCore(item);
        }

        public void OnItemComplete(PublishWorkItem workItem)
        {
            OnItemCompleteCore(workItem);
        }

        public void OnJobComplete(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            OnJobCompleteCore(totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }

        /// <summary>
        /// True when the item's packed render options ("name=value;name;...") hold the named
        /// option.
        /// </summary>
        public static bool RenderOptionExists(PublishWorkItem workItem, string optionName)
        {
            if (workItem == null || string.IsNullOrEmpty(workItem.RenderOptions) || string.IsNullOrEmpty(optionName))
                return false;

            foreach (var part in workItem.RenderOptions.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part.Split('=')[0].Trim();
                if (string.Equals(name, optionName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        protected virtual void InitializeCore()
        {
        }

        protected abstract IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly);

        protected virtual void InitializeItemOptionsCore(PublishWorkItem workItem)
        {
        }

        /// <summary>
        /// The log of a work item; null gives the item a log of its own that is kept in memory.
        /// </summary>
        protected virtual IWorkItemLog GetItemLogCore(QueueItem item)
        {
            return new WorkItemLog();
        }

        protected virtual void OnItemCompleteCore(PublishWorkItem workItem)
        {
            OnItemCompleteCore(workItem.QueueItem);
        }

        protected virtual void OnItemCompleteCore(QueueItem item)
        {
        }

        protected virtual void OnJobCompleteCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
        }
    }
}
