/*
 * Keeps a baseline time per job in the application configuration, keyed by job name. Each listing
 * reads the source server's time and asks the adapter for the items changed since the stored
 * baseline. At the end of the job, that server time becomes the new baseline only when no item
 * failed. Succeeded items are reported back to the adapter one by one; failed ones are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

using FenveTor.Publisher.Configurations;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// Item provider of incremental jobs: the source adapter lists the items changed since the
    /// server time of the last run that ended without failures; that time is kept per job.
    /// </summary>
    public class IncrementalPublishItemProvider : ItemProviderBase
    {
        private readonly IPublishSourceItemProvider _source;
        /// <summary>
        /// Server time of this run's listing, and the candidate for the next baseline.
        /// </summary>
        private DateTime _serverTime;

        public IncrementalPublishItemProvider(PublishSourceAdapterBase sourceAdaptor, ExecutionContext context)
        {
            _source = sourceAdaptor as IPublishSourceItemProvider;
            if (_source == null)
                throw new ArgumentException(string.Format("The source adapter '{0}' cannot list modified items.", sourceAdaptor == null ? null : sourceAdaptor.ModuleName), nameof(sourceAdaptor));
        }

        protected override IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly)
        {
            // Read before the items are listed, so a change made during listing or publishing
            // carries a later time than the new baseline and is listed again by the next run.
            _serverTime = _source.GetServerTime();
            // With no stored baseline, as on a job's first run, the adapter receives null.
            var baseline = AppConfigManager.HasConfiguration<IncrementalBaseline>(JobConfiguration.JobName)
                ? AppConfigManager.GetConfiguration<IncrementalBaseline>(JobConfiguration.JobName).SynchronizedAt
                : (DateTime?)null;

            var items = _source.GetModifiedItems(this, baseline) ?? new List<PublishSourceItemProviderItem>();
            // Highest priority first; bResumeOnly plays no part.
            return items.OrderByDescending(p => p.Priority).Select(p => new QueueItem
            {
                JobName = JobConfiguration.JobName,
                SourceName = JobConfiguration.SourceDms.Name,
                TargetName = JobConfiguration.TargetDms.Name,
                ItemId = p.ItemID,
                DocumentPath = p.Name,
                PublishOptions = p.PublishOptions,
                RenderOptions = p.RenderOptions,
                RequestDate = _serverTime
            }).ToList();
        }

        protected override void InitializeItemOptionsCore(PublishWorkItem workItem)
        {
            _source.InitializeItemOptions(workItem);
        }

        protected override void OnItemCompleteCore(PublishWorkItem workItem)
        {
            // Failed items are not reported, so the adapter's record of them stays unchanged.
            if (workItem.Status == WorkItemStatus.Succeeded && workItem.QueueItem != null)
                _source.UpdateSourceItemAfterPublising(workItem.QueueItem, _serverTime);
        }

        protected override void OnJobCompleteCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            // A single failure keeps the old baseline, so the next run lists everything changed
            // since then again, including items that succeeded this time.
            if (failedWorkItemsCount == 0)
                AppConfigManager.SetConfiguration(new IncrementalBaseline { SynchronizedAt = _serverTime }, JobConfiguration.JobName);
            _source.OnCompleted(this, totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }

        /// <summary>
        /// The stored baseline of an incremental job.
        /// </summary>
        public class IncrementalBaseline
        {
            /// <summary>
            /// Saved and read through AppConfigManager under the job's name.
            /// </summary>
            public DateTime SynchronizedAt { get; set; }
        }
    }
}
