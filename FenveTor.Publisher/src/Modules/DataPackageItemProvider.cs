/*
 * Turns one data package into the job's queue. InitializeCore reads the package's repository, ID
 * and name from the job options. GetPendingItemsCore has the source adapter list the package's
 * items with no baseline, and stamps each item with the server time read at that moment. Each
 * finished item is written back to the adapter with its outcome. Initialize must run before the
 * listing, and the listing must run before any completion, because each completion passes on the
 * server time the listing stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// Item provider of a data package run: the job options name the package as
    /// "_PACKAGE_|source|packageID|packageName" (by position); the source adapter lists the
    /// package's items and records the outcome of each.
    /// </summary>
    public class DataPackageItemProvider : ItemProviderBase
    {
        /// <summary>
        /// Compared exactly and case-sensitively with the first part of the job options.
        /// </summary>
        public const string JobOptionsPrefix = "_PACKAGE_";

        private readonly IPublishSourceItemProvider _source;
        /// <summary>
        /// Server time read by GetPendingItemsCore; until that runs it holds default(DateTime).
        /// </summary>
        private DateTime _serverTime;

        public DataPackageItemProvider(PublishSourceAdapterBase sourceAdaptor)
        {
            // Only an adapter that also implements the listing interface can feed a package, so
            // any other adapter, or null, fails here at construction rather than later at listing.
            _source = sourceAdaptor as IPublishSourceItemProvider;
            if (_source == null)
                throw new ArgumentException(string.Format("The source adapter '{0}' cannot list package items.", sourceAdaptor == null ? null : sourceAdaptor.ModuleName), nameof(sourceAdaptor));
        }

        public string RepositoryName { get; private set; }

        public int PackageID { get; private set; }

        public string PackageName { get; private set; }

        /// <summary>
        /// The lock value the documents of this package get in the source repository.
        /// </summary>
        public string PackageLockID
        {
            // E.g. repository "Src" and ID 42 give "Src|42".
            get { return string.Format(CultureInfo.InvariantCulture, "{0}|{1}", RepositoryName, PackageID); }
        }

        protected override void InitializeCore()
        {
            var input = JobConfiguration.Context.InputPayload as PublishingTaskInput;
            var parts = (input == null || input.JobOptions == null ? string.Empty : input.JobOptions).Split('|');
            int packageID;
            // Parts beyond the fourth are ignored; fewer than four parts, another prefix or a
            // non-integer ID throws. E.g. "_PACKAGE_|Src|42|Pkg" gives RepositoryName "Src",
            // PackageID 42 and PackageName "Pkg".
            if (parts.Length < 4 || parts[0] != JobOptionsPrefix || !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out packageID))
                throw new ArgumentException(string.Format("The job options do not name a data package: '{0}'.", input == null ? null : input.JobOptions));

            RepositoryName = parts[1];
            PackageID = packageID;
            PackageName = parts[3];
        }

        protected override IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly)
        {
            _serverTime = _source.GetServerTime();
            // A null baseline asks for the package's items regardless of change time, and
            // bResumeOnly plays no part. A null list from the adapter gives an empty queue.
            var items = _source.GetModifiedItems(this, null) ?? new List<PublishSourceItemProviderItem>();
            // Highest priority first; OrderByDescending is stable, so items of equal priority keep
            // the adapter's order.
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

        /// <summary>
        /// Overrides the base method, so the QueueItem overload is not reached from here.
        /// </summary>
        protected override void OnItemCompleteCore(PublishWorkItem workItem)
        {
            var item = workItem.QueueItem;
            if (item == null)
                return;
            // ProcessDate is local machine time, while the adapter also receives the server time
            // of the listing.
            item.ProcessDate = DateTime.Now;
            item.ProcessComments = workItem.StatusDetails;
            // Any status other than Succeeded is recorded as Failed, and the outcome is written
            // back for every item, failed ones included.
            item.Status = workItem.Status == WorkItemStatus.Succeeded ? QueueItemStatus.Success : QueueItemStatus.Failed;
            _source.UpdateSourceItemAfterPublising(item, _serverTime);
        }

        protected override void OnJobCompleteCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            _source.OnCompleted(this, totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }
    }
}
