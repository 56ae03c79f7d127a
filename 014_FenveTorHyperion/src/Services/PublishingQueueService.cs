/*
 * Passes publishing-queue requests from a WCF endpoint that needs ASP.NET compatibility mode on to
 * a client obtained from the base class. The requests cover job processing, per-document
 * processing, batch processing, enqueuing, distinct-value lookups for queue columns and quick
 * launch. Each forwarding method gets a client wrapper from GetClientContract and calls the member
 * of the same name on its Client. It returns the result while the using block disposes the
 * wrapper, so nothing outlives a single call. ProcessBatchQueue and EnqueueItems first replace a
 * missing requester name with the caller's Windows identity. The other forwarding methods pass the
 * requester name on unchanged, null included. The remaining contract members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Activation;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.Hyperion.Services.Inspectors;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// SOAP service used to execute custom actions related to the Enterprise Service.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class PublishingQueueService : ServiceBase<IPublishingQueueService>, IPublishingQueueService
    {
        /// <summary>
        /// Every optional argument reaches the client as given, including a null requestUserName;
        /// unlike the batch and enqueue operations, no identity fallback is applied here.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public TaskToken ProcessQueue(string jobName, DmsSpecification source, DmsSpecification target, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null)
        {
            using (var client = GetClientContract())
            {
                return client.Client.ProcessQueue(jobName, source, target, requestUserName, jobOptions, enqueueIfTaskRunning, customTaskDescription);
            }
        }

        /// <summary>
        /// Works like ProcessQueue, with documentID added as the fourth argument of the forwarded
        /// call. The argument order must match the client signature exactly. Several neighbouring
        /// parameters are strings, so a swapped pair would still compile.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public TaskToken ProcessQueueEx(string jobName, DmsSpecification source, DmsSpecification target, string documentID, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null)
        {
            using (var client = GetClientContract())
            {
                return client.Client.ProcessQueueEx(jobName, source, target, documentID, requestUserName, jobOptions, enqueueIfTaskRunning, customTaskDescription);
            }
        }

        /// <summary>
        /// batchUnits is passed on as the same enumerable and is not read or copied here, so any
        /// enumeration of a lazy sequence happens inside the client call.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public TaskToken ProcessBatchQueue(IEnumerable<BatchPublishUnit> batchUnits, string requestUserName = null, bool continueOnFail = false)
        {
            // The replacement happens before the client is opened, so the forwarded call never
            // sees a null or empty name from the caller. For example, null or "" becomes the
            // caller's Windows account name, while "ops" is passed on as "ops".
            requestUserName = string.IsNullOrEmpty(requestUserName) ? System.ServiceModel.ServiceSecurityContext.Current.WindowsIdentity.Name : requestUserName;

            using (var client = GetClientContract())
            {
                return client.Client.ProcessBatchQueue(batchUnits, requestUserName, continueOnFail);
            }
        }

        /// <summary>
        /// preventDuplicate defaults to true and continueOnDuplicate to false. Both are passed on
        /// without being read here, so duplicate handling is decided by the client alone.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public Collection<QueueItem> EnqueueItems(string jobName, DmsSpecification source, DmsSpecification target, IEnumerable<QueueDocument> documents, string requestUserName = null, bool preventDuplicate = true, bool continueOnDuplicate = false)
        {
            // Uses the same fallback as ProcessBatchQueue: a null or empty requester becomes the
            // caller's Windows account name before the documents are sent to the client.
            requestUserName = string.IsNullOrEmpty(requestUserName) ? System.ServiceModel.ServiceSecurityContext.Current.WindowsIdentity.Name : requestUserName;

            using (var client = GetClientContract())
            {
                return client.Client.EnqueueItems(jobName, source, target, documents, requestUserName, preventDuplicate, continueOnDuplicate);
            }
        }

        /// <summary>
        /// This method never assigns totalCount itself; it receives whatever the client call
        /// writes, and it is set only when that call returns normally. pageNumber, pageSize and the
        /// filter list are passed on without any range or null checks here.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public List<QueueItemProperty> LoadDistinctValues(QueueColumn column, List<QueueFilterItem> filters, QueueItemOrderDirection direction, int pageNumber, int pageSize, out int totalCount)
        {
            using (var client = GetClientContract())
            {
                return client.Client.LoadDistinctValues(column, filters, direction, pageNumber, pageSize, out totalCount);
            }
        }

        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public List<IncrementalPublishingItem> GetPendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, int pageNumber, int pageSize, out int totalCount)
        {
            throw new NotSupportedException();
        }

        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public void RemovePendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, List<string> list, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public List<QueueColumn> GetQueueColumns()
        {
            throw new NotSupportedException();
        }

        public void ResetQueueColumns()
        {
            throw new NotSupportedException();
        }

        public void SaveQueueColumns(List<QueueColumn> queueColumns, EnterpriseUser user)
        {
            throw new NotSupportedException();
        }

        public List<List<QueueItemProperty>> Search(List<QueueColumn> columns, List<QueueFilterItem> filters, IEnumerable<QueueItemOrderDefinition> sortDefinitions, int pageNumber, int pageSize, out int totalCount)
        {
            throw new NotSupportedException();
        }

        public QueueItem GetItemById(int itemId, IEnumerable<string> propertyNames = null)
        {
            throw new NotSupportedException();
        }

        public string GetItemProcessLog(int itemId)
        {
            throw new NotSupportedException();
        }

        public Collection<QueueItem> GetItems(string jobName, string sourceName, string targetName, string requestUserName, QueueItemStatus? status, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IEnumerable<QueueItemProperty> properties, int pageNumber, int pageSize, out int totalCount)
        {
            throw new NotSupportedException();
        }

        public void CancelItem(int itemId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public void RestartItem(int itemId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public void MarkItemAsObsolete(int itemId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public void UnmarkItemAsObsolete(int itemId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public TaskToken ProcessSelectedMasters(string jobName, ExplorerSpecification source, MeridianSpecification target, string documentSelectionId, string projectFolderId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public void SetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target, DateTime? newBaseline, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public DateTime? GetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target)
        {
            throw new NotSupportedException();
        }

        public IncrementalPublishStatus GetSynchronizationStatus(string jobName, MeridianSpecification source)
        {
            throw new NotSupportedException();
        }

        public void SetSynchronizationBaseline(string jobName, string sourceName, DateTime? newBaseline)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Source and destination are given as integer indexes rather than specifications. The
        /// method returns nothing, so the caller gets no task token and learns of a failure only
        /// through an exception from the client call.
        /// </summary>
        [ServiceOperationBehavior(enableDataProviderRestore: true)]
        public void QuickLaunch(string jobName, int sourceIndex, int destIndex)
        {
            using (var client = GetClientContract())
            {
                client.Client.QuickLaunch(jobName, sourceIndex, destIndex);
            }
        }

    }
}
