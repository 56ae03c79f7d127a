/*
 * Runs the publishing queue behind a per-call WCF service: it turns documents into queue items,
 * changes their status, queues runs of the publishing task and reads the incremental-publishing
 * state of Meridian-to-Explorer jobs. Data goes through two DAOs from PersistanceHelper:
 * DbPublishingQueueDao for queue items and columns, and DbIncrementalPublishingDao for baselines
 * and pending documents. Jobs are looked up by name with DbPublishDao, and a job's flags decide
 * whether enqueueing or restarting an item starts a run straight away. Each run is handed to
 * PublishingTask.ProcessQueue, which returns the TaskToken of the run. Item changes go through
 * UpdateItem, which loads an item, changes it and writes it back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Data.Publishing.Incremental;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Publisher.Modules;

namespace FenveTor.EnterpriseService.Services.Publishing
{
    /// <summary>
    /// The publishing queue of the configuration database (DbPublishingQueueDao and the
    /// incremental-publishing tables); a job's queue is processed by the publisher's task
    /// ES.Publishing.PublishingTask, which the task engine runs.
    /// </summary>
    [BCProtectedServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = false)]
    public sealed class PublishingQueueService : EnterpriseServiceBase, IPublishingQueueService
    {
        // The key of the stored column set of the queue page (AppConfigManager).
        private const string QueueColumnsKey = "PublishingQueueColumns";

        #region Columns and search

        /// <summary>
        /// The columns saved for the queue page, else the columns of the queue table.
        /// </summary>
        public List<QueueColumn> GetQueueColumns()
        {
            // An empty saved list counts as nothing saved, so after a reset or a save of an empty
            // or null list the page gets the queue table's own columns.
            var saved = AppConfigManager.GetConfigurationOrDefault<List<QueueColumn>>(QueueColumnsKey);
            return saved.Count > 0 ? saved : QueueDao.GetQueueColumns();
        }

        public void SaveQueueColumns(List<QueueColumn> queueColumns, EnterpriseUser user)
        {
            // Null is stored as an empty list, so saving null has the same effect as
            // ResetQueueColumns.
            AppConfigManager.SetConfiguration(queueColumns ?? new List<QueueColumn>(), QueueColumnsKey);
        }

        public void ResetQueueColumns()
        {
            AppConfigManager.SetConfiguration(new List<QueueColumn>(), QueueColumnsKey);
        }

        public List<QueueItemProperty> LoadDistinctValues(QueueColumn column, List<QueueFilterItem> filters, QueueItemOrderDirection direction, int pageNumber, int pageSize, out int totalCount)
        {
            var dao = QueueDao;
            // The DAO is taken once into a local so that the full column set and the query come
            // from the same instance. The requested column is looked up against every column of
            // the queue table.
            return dao.LoadDistinctValues(column, dao.GetQueueColumns(), filters, direction, pageNumber, pageSize, out totalCount);
        }

        public List<List<QueueItemProperty>> Search(List<QueueColumn> columns, List<QueueFilterItem> filters, IEnumerable<QueueItemOrderDefinition> sortDefinitions, int pageNumber, int pageSize, out int totalCount)
        {
            var dao = QueueDao;
            // The full table columns come first and the page's chosen columns second, matching the
            // argument order of the DAO's Search.
            return dao.Search(dao.GetQueueColumns(), columns, filters, sortDefinitions, pageNumber, pageSize, out totalCount);
        }

        #endregion

        #region Items

        /// <summary>
        /// Queues the documents for the job, waiting to be processed. With preventDuplicate a
        /// document still waiting in the job's queue stops the whole batch; else with
        /// continueOnDuplicate such documents are left out, and without it all are queued.
        /// Returns the items queued; a job set to run on added items is kicked for them.
        /// </summary>
        public Collection<QueueItem> EnqueueItems(string jobName, DmsSpecification source, DmsSpecification target, IEnumerable<QueueDocument> documents, string requestUserName = null, bool preventDuplicate = true, bool continueOnDuplicate = false)
        {
            // Both specifications are checked before any item is built, because each item copies
            // their names. A null document list just gives zero items.
            if (source == null)
                throw new ArgumentNullException("source");
            if (target == null)
                throw new ArgumentNullException("target");

            // Every item starts as AwaitingProcessing with the request time in server local time.
            // Missing properties become an empty collection, never null.
            var items = (documents ?? Enumerable.Empty<QueueDocument>()).Select(document => new QueueItem
            {
                JobName = jobName,
                SourceName = source.Name,
                TargetName = target.Name,
                ItemId = document.Id,
                DocumentPath = document.Path,
                RevisionId = document.RevisionId,
                Revision = document.Revision,
                RequestUserName = requestUserName,
                RequestDate = DateTime.Now,
                PublishOptions = document.PublishOptions,
                RenderOptions = document.RenderOptions,
                ManualRenderRawFlag = document.ManualRenderRawFlag,
                Status = QueueItemStatus.AwaitingProcessing,
                Properties = document.Properties ?? new Collection<QueueItemProperty>()
            }).ToList();

            // The flags map to a commit mode. preventDuplicate wins over continueOnDuplicate, and
            // only when both are false is the mode Always.
            BatchCommitKind mode = preventDuplicate ? BatchCommitKind.AllUnique
                : continueOnDuplicate ? BatchCommitKind.AnyUnique : BatchCommitKind.Always;
            // Add reports the duplicates as a dictionary keyed by the item objects themselves. The
            // lookup below therefore depends on passing this same list instance.
            var duplicates = QueueDao.Add(items, mode);

            // With AllUnique, one duplicate is enough to return an empty collection, and the job
            // is not kicked. For example, with three documents of which one is already waiting,
            // the result is empty.
            if (mode == BatchCommitKind.AllUnique && duplicates.Count > 0)
                return new Collection<QueueItem>();
            // In the other modes, any item Add reports is left out of the result. With AnyUnique
            // and that same example, two items come back.
            var queued = new Collection<QueueItem>(items.Where(item => !duplicates.ContainsKey(item)).ToList());

            // The job is read only when something was queued, so an empty result never triggers a
            // run.
            var job = queued.Count > 0 ? PersistanceHelper.GetDao<DbPublishDao>().GetByName(jobName, false) : null;
            if (job != null && job.ExecuteOnItemAdd)
                ProcessQueue(jobName, source, target, requestUserName);
            return queued;
        }

        public QueueItem GetItemById(int itemId, IEnumerable<string> propertyNames = null)
        {
            return QueueDao.GetById(itemId, propertyNames);
        }

        public string GetItemProcessLog(int itemId)
        {
            return QueueDao.GetItemProcessLog(itemId);
        }

        public void CancelItem(int itemId, string requestUserName = null)
        {
            UpdateItem(itemId, item =>
            {
                item.Status = QueueItemStatus.Canceled;
                item.CancelDate = DateTime.Now;
                // The requesting user's name is recorded in CancelComments. An unknown itemId
                // throws from UpdateItem before any change is made.
                item.CancelComments = requestUserName;
            });
        }

        /// <summary>
        /// The item waits to be processed again, as new: no retries, no earlier outcome. A job
        /// set to run on restarted items is kicked for it.
        /// </summary>
        public void RestartItem(int itemId, string requestUserName = null)
        {
            // Clearing the retry, process, cancel and obsolete fields makes the item look newly
            // queued, whatever state it was in before.
            var restarted = UpdateItem(itemId, item =>
            {
                item.Status = QueueItemStatus.AwaitingProcessing;
                item.RetryCount = 0;
                item.RetryDate = null;
                item.ProcessDate = null;
                item.ProcessComments = null;
                item.CancelDate = null;
                item.CancelComments = null;
                item.ObsoleteDate = null;
                item.ObsoleteComments = null;
            });

            // The job is found through the item's stored JobName. Its systems are matched by name,
            // with case ignored, against the item's source and target names.
            var job = PersistanceHelper.GetDao<DbPublishDao>().GetByName(restarted.JobName, false);
            // The run is limited to the restarted item's document by passing its ItemId as the
            // document ID.
            if (job != null && job.ExecuteOnItemRestart)
                ProcessQueueEx(job.Name, FindSystem(job.SourceSystems, restarted.SourceName), FindSystem(job.TargetSystems, restarted.TargetName), restarted.ItemId, requestUserName);
        }

        public void MarkItemAsObsolete(int itemId, string requestUserName = null)
        {
            UpdateItem(itemId, item =>
            {
                item.Status = QueueItemStatus.Obsolete;
                item.ObsoleteDate = DateTime.Now;
                item.ObsoleteComments = requestUserName;
            });
        }

        /// <summary>
        /// Back to the state an item is marked obsolete from: processed but not published.
        /// </summary>
        public void UnmarkItemAsObsolete(int itemId, string requestUserName = null)
        {
            UpdateItem(itemId, item =>
            {
                // Only the status and the obsolete fields change. Process and cancel data stay as
                // they were.
                item.Status = QueueItemStatus.AwaitingPublishing;
                item.ObsoleteDate = null;
                item.ObsoleteComments = null;
            });
        }

        #endregion

        #region Processing

        /// <summary>
        /// Queues a run of the job's publishing task for the items waiting in its queue.
        /// </summary>
        public TaskToken ProcessQueue(string jobName, DmsSpecification source, DmsSpecification target, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null)
        {
            // A null document ID means the run is not limited to any document.
            return PublishingTask.ProcessQueue(jobName, source, target, null, requestUserName, jobOptions, customTaskDescription);
        }

        /// <summary>
        /// As ProcessQueue, for the waiting items of the given document(s) only.
        /// </summary>
        public TaskToken ProcessQueueEx(string jobName, DmsSpecification source, DmsSpecification target, string documentID, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null)
        {
            return PublishingTask.ProcessQueue(jobName, source, target, documentID, requestUserName, jobOptions, customTaskDescription);
        }

        /// <summary>
        /// Queues a run for each unit, its systems found by name among the job's; returns the
        /// token of the last run queued.
        /// </summary>
        public TaskToken ProcessBatchQueue(IEnumerable<BatchPublishUnit> batchUnits, string requestUserName = null, bool continueOnFail = false)
        {
            // The result stays null when there are no units, or when every unit fails under
            // continueOnFail.
            TaskToken token = null;
            foreach (var unit in batchUnits ?? Enumerable.Empty<BatchPublishUnit>())
            {
                try
                {
                    var job = GetJob(unit.JobName);
                    token = ProcessQueue(job.Name, FindSystem(job.SourceSystems, unit.SourceName), FindSystem(job.TargetSystems, unit.TargetName), requestUserName);
                }
                catch (Exception)
                {
                    // With continueOnFail, a failed unit (for example an unknown job name, for
                    // which GetJob throws) is skipped and the loop goes on. Otherwise the first
                    // failure stops the batch, and units already queued stay queued.
                    if (!continueOnFail)
                        throw;
                }
            }
            return token;
        }

        /// <summary>
        /// Runs the job from the source and to the target at the given positions of its lists.
        /// </summary>
        public void QuickLaunch(string jobName, int sourceIndex, int destIndex)
        {
            var job = GetJob(jobName);
            // The indexes are zero-based positions in the job's configured source and target
            // lists, so (0, 1) means the first source and the second target.
            ProcessQueue(job.Name, job.SourceSystems[sourceIndex], job.TargetSystems[destIndex]);
        }

        #endregion

        #region Incremental publishing

        public void SetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target, DateTime? newBaseline, string requestUserName = null)
        {
            var dao = IncrementalDao;
            // The job, source and target are first resolved to the execution ID that the
            // incremental tables are keyed by. The new baseline, which may be null, is then stored
            // under that ID.
            dao.SetJobBaseline(dao.GetJobExecID(jobName, source, target), newBaseline);
        }

        /// <summary>
        /// The baseline of the job towards its Explorer target and the number of documents
        /// changed since then that wait to be published.
        /// </summary>
        public IncrementalPublishStatus GetSynchronizationStatus(string jobName, MeridianSpecification source)
        {
            // The first Explorer specification among the job's targets is used. GetJob throws for
            // an unknown job name.
            var target = GetJob(jobName).TargetSystems.OfType<ExplorerSpecification>().FirstOrDefault();
            var dao = IncrementalDao;
            // The baseline and the pending count are both read under one execution ID.
            int execID = dao.GetJobExecID(jobName, source, target);
            return new IncrementalPublishStatus
            {
                LastSynchronized = dao.GetJobBaseline(execID),
                NumberOfPendingItems = dao.GetItemCount(execID)
            };
        }

        public List<IncrementalPublishingItem> GetPendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, int pageNumber, int pageSize, out int totalCount)
        {
            var dao = IncrementalDao;
            // Only the ID and name of each pending row are copied into the contract type.
            // totalCount comes from the DAO's paging.
            return dao.GetPendingDocuments(dao.GetJobExecID(jobName, source, target), pageNumber, pageSize, out totalCount)
                .Select(item => new IncrementalPublishingItem { ItemId = item.ItemId, Name = item.Name }).ToList();
        }

        /// <summary>
        /// Removes the listed documents from the job's pending documents; all of them for null.
        /// </summary>
        public void RemovePendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, List<string> list, string requestUserName = null)
        {
            var dao = IncrementalDao;
            dao.RemovePendingDocuments(dao.GetJobExecID(jobName, source, target), list);
        }

        #endregion

        #region Not kept

        public Collection<QueueItem> GetItems(string jobName, string sourceName, string targetName, string requestUserName, QueueItemStatus? status, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IEnumerable<QueueItemProperty> properties, int pageNumber, int pageSize, out int totalCount)
        {
            throw new NotSupportedException();
        }

        public TaskToken ProcessSelectedMasters(string jobName, ExplorerSpecification source, MeridianSpecification target, string documentSelectionId, string projectFolderId, string requestUserName = null)
        {
            throw new NotSupportedException();
        }

        public DateTime? GetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target)
        {
            throw new NotSupportedException();
        }

        public void SetSynchronizationBaseline(string jobName, string sourceName, DateTime? newBaseline)
        {
            throw new NotSupportedException();
        }

        #endregion

        private static DbPublishingQueueDao QueueDao
        {
            // Each access asks PersistanceHelper for the DAO again. Methods that need it twice
            // take it once into a local.
            get { return PersistanceHelper.GetDao<DbPublishingQueueDao>(); }
        }

        private static DbIncrementalPublishingDao IncrementalDao
        {
            get { return PersistanceHelper.GetDao<DbIncrementalPublishingDao>(); }
        }

        private static PublishingConfiguration GetJob(string jobName)
        {
            // The second argument to GetByName is false here, as in every GetByName call in this
            // class. A missing job becomes an ArgumentException naming jobName.
            var job = PersistanceHelper.GetDao<DbPublishDao>().GetByName(jobName, false);
            if (job == null)
                throw new ArgumentException(string.Format("The publishing job '{0}' does not exist.", jobName), "jobName");
            return job;
        }

        private static DmsSpecification FindSystem(IEnumerable<DmsSpecification> systems, string name)
        {
            // Names are compared ordinally with case ignored, and the first match wins. When there
            // is no match, null is returned rather than an exception being thrown.
            return systems.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static QueueItem UpdateItem(int itemId, Action<QueueItem> change)
        {
            var dao = QueueDao;
            // The item is loaded without a property-name filter before the change is applied.
            var item = dao.GetById(itemId);
            if (item == null)
                throw new ArgumentException(string.Format("The queue item {0} does not exist.", itemId), "itemId");
            change(item);
            // The whole changed item is written back, and the same object is returned so callers
            // can read fields such as JobName from it.
            dao.Update(item);
            return item;
        }
    }
}
