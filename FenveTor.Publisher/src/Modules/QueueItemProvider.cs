using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// Default item provider: the items of the job that wait in the publishing queue (007). Each
    /// finished item is marked in the queue and gets its log appended to the queue entry.
    /// </summary>
    public class QueueItemProvider : ItemProviderBase
    {
        private readonly string _documentID;

        public QueueItemProvider(string documentID = null)
        {
            _documentID = documentID;
        }

        protected override IEnumerable<QueueItem> GetPendingItemsCore(bool bResumeOnly)
        {
            int total;
            var items = PersistanceHelper.GetDao<DbPublishingQueueDao>().GetItems(
                JobConfiguration.JobName,
                JobConfiguration.SourceDms == null ? null : JobConfiguration.SourceDms.Name,
                JobConfiguration.TargetDms == null ? null : JobConfiguration.TargetDms.Name,
                QueueItemStatus.AwaitingProcessing, null, null, null, null, null, 0, 0, out total);

            var pending = items.Where(p => string.IsNullOrEmpty(_documentID) || string.Equals(p.ItemId, _documentID, StringComparison.OrdinalIgnoreCase));
            int max = JobConfiguration.Publishing.MaxItemProcessCount;
            return max > 0 ? pending.Take(max).ToList() : pending.ToList();
        }

        protected override void OnItemCompleteCore(PublishWorkItem workItem)
        {
            var item = workItem.QueueItem;
            if (item == null)
                return;

            var dao = PersistanceHelper.GetDao<DbPublishingQueueDao>();
            item.ProcessDate = DateTime.Now;
            if (workItem.Status == WorkItemStatus.Succeeded)
            {
                item.Status = QueueItemStatus.Success;
                item.ProcessComments = null;
            }
            else
            {
                // A failed item is tried again by the next run until the job's retry limit;
                // then it stays processed but not published.
                item.RetryCount++;
                item.RetryDate = DateTime.Now;
                item.ProcessComments = workItem.StatusDetails;
                int maxRetry = JobConfiguration.Publishing.MaxRetryCount;
                item.Status = maxRetry > 0 && item.RetryCount >= maxRetry ? QueueItemStatus.AwaitingPublishing : QueueItemStatus.AwaitingProcessing;
            }
            dao.Update(item);

            string log = workItem.Log.ToString();
            if (!string.IsNullOrEmpty(log))
                dao.AppendProcessLog(item.Id, log);
        }
    }
}
