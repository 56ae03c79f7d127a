using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.Exceptions;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data;
using FenveTor.Supports;

using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;

namespace FenveTor.EnterpriseService.Data.PersistentQueue
{
    /// <summary>
    /// Defines base API for Queue Access Object
    /// </summary>
    public abstract class DbPersistentQueueDao : DbBaseDao
    {
        /// <summary>
        /// Adiciona a coluna RequestID como parâmetro do command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameterName">The parameter name.</param>
        /// <param name="value">The request identifier.</param>
        /// <returns></returns>
        /// createDate: 13/11/2012
        protected abstract string AddRequestIdParameter(IDbCommand command, string parameterName, string value);

        /// <summary>
        /// Called to build the query text to centralize the query build of both Apendix and Ado Net.
        /// </summary>
        /// <param name="whereClause">The optional Where Clause</param>
        /// <param name="paging">The paging string part.</param>
        /// <returns>a query as text to be appended to table BCRequestQueue</returns>
        /// createDate: 13/11/2012
        protected abstract String OnGetNotificationsQueryBuild(String whereClause, string paging);

        /// <summary>
        /// Raises the performance monitored core.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="threadID">The thread identifier.</param>
        /// <param name="elapsedMs">The elapsed Ms.</param>
        /// createDate: 13/11/2012
        protected abstract void RaisePerformanceMonitoredCore(TaskToken queueState, string moduleName, string threadID, long elapsedMs);

        /// <summary>
        /// Raises the total items estimated core.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="numberOfItems">The number of items.</param>
        /// createDate: 13/11/2012
        protected abstract void RaiseTotalItemsEstimatedCore(TaskToken queueState, int numberOfItems);

        /// <summary>
        /// Raises the work item completed core.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="details">The workitem comment.</param>
        /// <param name="message">The message.</param>
        protected abstract void RaiseWorkItemCompletedCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message);

        /// <summary>
        /// Called to append an execution log item to the database.
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="itemId"></param>
        /// <param name="message"></param>
        /// createDate: 13/11/2012
        protected abstract void OnAppendExecutionLog(string requestId, string itemId, String message);

        /// <summary>
        /// Raises the work item failed core.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="workItemComment">The work item comment.</param>
        /// <param name="finalizerException">The finalizer exception.</param>
        /// <param name="message">The message.</param>
        protected abstract void RaiseWorkItemFailedCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, Exception finalizerException, string message);

        /// <summary>
        /// Ensures the queue table exists.
        /// </summary>
        /// CreateDate: 04/12/2012
        protected abstract void EnsureQueueTableExists();

        /// <summary>
        /// Called to get the execution progress for a given execution ID.
        /// </summary>
        /// <param name="execID">The exec ID.</param>
        /// <returns>Task Execution Progress as a value</returns>
        /// CreateDate: 04/12/2012
        protected abstract WorkItemStatistics GetWorkItemLogsCore(String execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize);

        /// <summary>
        /// Bulks the insert execution log.
        /// </summary>
        /// <param name="table">The table.</param>
        /// createDate: 2014-11-03
        protected abstract void BulkInsertExecutionLog(DataTable table);

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DbPersistentQueueDao"/> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        /// CreateDate: 04/12/2012
        protected DbPersistentQueueDao(DaoFacade facade)
            : base(facade)
        { }

        #endregion


        #region methods

        /// <summary>
        /// Enqueue the actual request, in order to be processed by the worker node service.
        /// </summary>
        /// <param name="taskRequestInfo">The task request info.</param>
        /// <param name="acknowledgedToken">The actual TaskToken instance for acknowledged request.</param>
        /// <param name="description">The request description</param>
        /// CreateDate: 04/12/2012
        public void QueueRequest(DbTaskRequestDto taskRequestInfo, TaskToken acknowledgedToken, string description, int requestedUserID, string requestedMachineName)
        {
            QueueRequestCore(taskRequestInfo, acknowledgedToken, description, requestedUserID, requestedMachineName);
        }

        /// <summary>
        /// Persists the acknowledged Token in database, using TaskToken informations.
        /// </summary>
        /// <param name="acknowledgedToken">The acknowledged token.</param>
        /// <returns>The TaskRequest instance with its actual feasible parameters & settings.</returns>
        /// CreateDate: 05/12/2012
        public DbTaskRequestDto PeekRequest(TaskToken acknowledgedToken)
        {
            return PeekRequestCore(acknowledgedToken);
        }

        /// <summary>
        /// Gets all history.
        /// </summary>
        /// <param name="jobCode"> The one job code. </param>
        /// <returns>List historycal executions requested </returns>
        /// createDate: 13/11/2012
        public List<ExecutionHistoryDto> GetHistoryByJobInputCode(string jobCode)
        {
            return GetHistoryByJobInputCodeCore(jobCode);
        }

        /// <summary>
        /// Determines whether [has request identifier] [the specified identifier].
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        ///   <c>true</c> if [has request identifier] [the specified identifier]; otherwise, <c>false</c>.
        /// </returns>
        /// createDate: 13/11/2012
        public bool TaskExists(string id)
        {
            return TaskExistsCore(id);
        }

        /// <summary>
        /// Gets the job input code by request identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>return is job input code by request identifier</returns>
        /// createDate: 13/11/2012
        public string GetJobInputCodeByRequestID(string id)
        {
            return GetJobInputCodeByRequestIDCore(id);
        }

        /// <summary>
        /// Called to Get Task output.
        /// </summary>
        /// <param name="response">The response token (on Task scope)</param>
        /// <param name="payloadType">The output data type</param>
        /// <returns>The Task output</returns>
        /// CreateDate: 06/12/2012
        public object GetOutput(TaskToken response, Type payloadType)
        {
            return GetOutputCore(response, payloadType);
        }

        /// <summary>
        /// Called to Set Task output payload.
        /// </summary>
        /// <param name="response">The response token (on Task scope)</param>
        /// <param name="payload">The output payLoad to set</param>
        /// CreateDate: 06/12/2012
        public void UpdateOutput(TaskToken response, object payload)
        {
            UpdateOutputCore(response, payload);
        }

        /// <summary>
        /// Updates the progress percentage.
        /// </summary>
        /// CreateDate: 06/12/2012
        public void UpdateProgressPercentage(TaskToken response, int percentage, string message)
        {
            UpdateProgressPercentageCore(response, percentage, message);
        }

        /// <summary>
        /// Updates the state of the progress.
        /// </summary>
        /// <param name="response">The response State.</param>
        /// <param name="tc">The Total Counter.</param>
        /// <param name="pc">The Passed Counter.</param>
        /// <param name="fc">The Failed counter.</param>
        /// CreateDate: 06/12/2012
        public void UpdateProgressCounters(TaskToken response, int tc, int pc, int fc)
        {
            UpdateProgressCountersCore(response, tc, pc, fc);
        }

        /// <summary>
        /// Raises the task started.
        /// </summary>
        /// CreateDate: 04/12/2012
        public void RaiseTaskStarted(TaskToken queueState, string message)
        {
            RaiseTaskStartedCore(queueState, message);
        }

        /// <summary>
        /// Raises the TaskCompleted Event on the execution environment for identified task.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="message">The message.</param>
        /// <param name="status">The status.</param>
        /// <exception cref="System.ArgumentException">The state  + status +  is invalid.</exception>
        /// CreateDate: 04/12/2012
        public void RaiseTaskCompleted(TaskToken queueState, String message, TaskExecutionStatus status)
        {
            // Only completed states are accepted. Any other state throws before the database is
            // touched.
            if (!status.IsCompleted())
                throw new ArgumentException(String.Format("The state {0} is invalid.", status), "status");

            RaiseTaskCompletedCore(queueState, message, status);
        }

        /// <summary>
        /// Raises the task activity message.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 04/12/2012
        public void RaiseTaskActivityMessage(TaskToken queueState, string message)
        {
            RaiseTaskActivityMessageCore(queueState, message);
        }

        /// <summary>
        /// Raises the total items estimated.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="numberOfItems">The number of items.</param>
        /// CreateDate: 04/12/2012
        public void RaiseTotalItemsEstimated(TaskToken queueState, int numberOfItems)
        {
            RaiseTotalItemsEstimatedCore(queueState, numberOfItems);
        }

        /// <summary>
        /// Creates the where clause.
        /// </summary>
        /// <param name="requestedAfter">The requested after.</param>
        /// <param name="jobInputCodeLike">The job input code like.</param>
        /// <param name="jobInputCodeExact">The job input code exact.</param>
        /// <param name="initiatedByLike">The initiated by like.</param>
        /// <param name="initiatedByExact">The initiated by exact.</param>
        /// <param name="statusFilter">The status filter.</param>
        /// <returns></returns>
        /// CreateDate: 04/12/2012
        protected string CreateWhereClause(IDbCommand command,
                                                  DateTime? requestedAfter,
                                                  string jobInputCodeLike,
                                                  string jobInputCodeExact,
                                                  string initiatedByLike,
                                                  string initiatedByExact,
                                                  string initiatedFromExact,
                                                  List<TaskExecutionStatus> statusFilter)
        {
            // Builds the filter clause and adds its parameters to the given command. Parameters
            // belong to one command, so each command that uses the clause must call this method
            // itself.
            var expressions = new List<string>();

            if (requestedAfter != null)
            {
                // The lower bound is converted to UTC because request times are written in UTC.
                expressions.Add(String.Format("RequestedAt >= {0}", AddParameterWithValue(command, "ReqDate", requestedAfter.Value.ToUniversalTime())));
            }

            // An exact job code takes precedence over the LIKE form. Both use the parameter name
            // JobCode, which is safe because only one of them is ever added.
            if (!string.IsNullOrWhiteSpace(jobInputCodeExact))
            {
                expressions.Add(string.Format("JobInputCode = {0}", AddParameterWithValue(command, "JobCode", jobInputCodeExact)));
            }
            else if (!string.IsNullOrWhiteSpace(jobInputCodeLike))
            {
                // The LIKE pattern is wrapped in % on both sides, so "ABC" matches any code
                // containing ABC. The value is passed as a parameter, not spliced into the SQL.
                expressions.Add(string.Format("JobInputCode LIKE {0}", AddParameterWithValue(command, "JobCode", string.Format("%{0}%", jobInputCodeLike))));
            }

            // The exact initiator takes precedence over the LIKE form, and they share the InitBy
            // parameter name for the same reason.
            if (!string.IsNullOrWhiteSpace(initiatedByExact))
            {
                expressions.Add(string.Format("InitiatedBy = {0}", AddParameterWithValue(command, "InitBy", initiatedByExact)));
            }
            else if (!string.IsNullOrWhiteSpace(initiatedByLike))
            {
                expressions.Add(string.Format("InitiatedBy LIKE {0}", AddParameterWithValue(command, "InitBy", string.Format("%{0}%", initiatedByLike))));
            }

            if (!string.IsNullOrWhiteSpace(initiatedFromExact))
            {
                expressions.Add(string.Format("InitiatedFrom = {0}", AddParameterWithValue(command, "InitFrom", initiatedFromExact)));
            }

            if (statusFilter != null && statusFilter.Count > 0)
            {
                var statusConditions = new List<string>();

                foreach (var item in statusFilter)
                {
                    // Each status gets its own numbered parameter, ItemState0, ItemState1 and so
                    // on. This keeps the names unique within one command.
                    string paramName = string.Format("ItemState{0}", statusConditions.Count);

                    statusConditions.Add(string.Format("ItemState = {0}", AddParameterWithValue(command, paramName, item.ToString())));
                }

                if (statusConditions.Count > 0)
                {
                    // The OR group is parenthesised so that the AND joining the other filters does
                    // not bind into it.
                    expressions.Add(string.Format("( {0} )", string.Join(" OR ", statusConditions)));
                }
            }

            if (expressions.Count == 0)
            {
                // With no filters this yields "1=1". Callers always place the result after WHERE,
                // so an empty clause would produce invalid SQL.
                expressions.Add("1=1");
            }

            return string.Join(" AND ", expressions);
        }

        /// <summary>
        /// Populates the notification.
        /// </summary>
        /// <param name="execID">The exec ID.</param>
        /// <param name="notification">The notification.</param>
        /// <param name="dataReader">The data reader.</param>
        /// CreateDate: 27/12/2012
        protected void PopulateNotification(String execID, TaskProgressInfo notification, IDataReader dataReader)
        {
            // The ordinals follow the column order of the select in GetRequestStateCore: 0
            // RequestID, 1 RequestedAt, and so on up to 15 Description. Ordinal 0 is not read here
            // because the id is passed in as execID. Any query feeding this method must keep that
            // order.
            notification.Token = new TaskToken(execID, GetDateTime(dataReader, 1, DateTime.UtcNow));
            notification.TaskCode = GetString(dataReader, 2, String.Empty);
            notification.StartedAt = GetDateTime(dataReader, 3, DateTime.UtcNow);
            // A null CompletedAt becomes DateTime.MinValue, which callers see as not finished.
            notification.FinishedAt = GetDateTime(dataReader, 4, DateTime.MinValue);
            notification.Prct = GetInt32(dataReader, 5, 0);
            notification.InitiatedBy = GetString(dataReader, 7, string.Empty);
            notification.InitiatedFrom = GetString(dataReader, 8, string.Empty);
            notification.LastUpdated = GetDateTime(dataReader, 13, DateTime.MinValue);
            notification.Msg = GetString(dataReader, 9, String.Empty);

            var statusValue = TaskExecutionStatus.PENDING;
            // A missing value falls back to PENDING. A value that does not parse leaves the status
            // at the enum's default value, because TryParse sets its output on failure.
            Enum.TryParse(GetString(dataReader, 6, statusValue.ToString()), out statusValue);

            notification.Status = statusValue;
            notification.Tc = GetInt32(dataReader, 10, 0);
            notification.Pc = GetInt32(dataReader, 11, 0);
            notification.Fc = GetInt32(dataReader, 12, 0);
            notification.WorkerProcessID = GetString(dataReader, 14, String.Empty);
            notification.Description = GetString(dataReader, 15, String.Empty);
        }

        /// <summary>
        /// Gets the notifications matching the given filters.
        /// </summary>
        /// CreateDate: 22/10/2015
        public TaskProgressCollection GetNotifications(DateTime? requestedAfter,
                                                       string jobInputCodeLike,
                                                       string jobInputCodeExact,
                                                       string initiatedByLike,
                                                       string initiatedByExact,
                                                       string initiatedFromExact,
                                                       List<TaskExecutionStatus> statusFilter,
                                                       int pageIndex,
                                                       int pageSize)
        {
            var notifications = new TaskProgressCollection();

            using (var connection = CreateAndOpenDbConnection())
            {
                using (var selectCommand = CreateDbCommand(connection))
                {
                    var whereClause = CreateWhereClause(selectCommand,
                                                        requestedAfter,
                                                        jobInputCodeLike,
                                                        jobInputCodeExact,
                                                        initiatedByLike,
                                                        initiatedByExact,
                                                        initiatedFromExact,
                                                        statusFilter);

                    var paging = string.Empty;
                    // Paging applies only when both pageIndex and pageSize are 0 or greater.
                    // Passing -1 for either returns every match.
                    if (pageIndex > -1 && pageSize > -1)
                    {
                        var initial = (pageIndex + 1);
                        var final = (pageIndex + pageSize);
                        // Rows are selected by position. For example, pageIndex 20 and pageSize 10
                        // give RowNumber BETWEEN 21 AND 30.
                        paging = String.Format("WHERE RowNumber BETWEEN {0} AND {1}", initial, final);
                    }

                    selectCommand.CommandText = OnGetNotificationsQueryBuild(whereClause, paging);
                    // Gives the listing query up to 120 seconds.
                    selectCommand.CommandTimeout = 120;
                    using (IDataReader dataReader = selectCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var notification = new TaskProgressInfo() { Status = TaskExecutionStatus.PENDING };

                            // A null RequestID becomes Guid.Empty instead of failing the read.
                            var execID = GetGuid(dataReader, 0, Guid.Empty);

                            PopulateNotification(execID.ToString(), notification, dataReader);

                            notifications.Notifications.Add(notification);
                        }

                        dataReader.Close();
                    }

                }

                using (var cmdCount = CreateDbCommand(connection))
                {
                    // The clause is rebuilt on the count command because its parameters were added
                    // to the select command only.
                    var whereClause = CreateWhereClause(cmdCount,
                                                        requestedAfter,
                                                        jobInputCodeLike,
                                                        jobInputCodeExact,
                                                        initiatedByLike,
                                                        initiatedByExact,
                                                        initiatedFromExact,
                                                        statusFilter);

                    // The count uses the same filters without paging, so ActualCount is the total
                    // number of matches, not the size of the page.
                    cmdCount.CommandText = String.Format("SELECT COUNT(RequestID) FROM BCRequestQueue WHERE {0}", whereClause);

                    notifications.ActualCount = Convert.ToInt32(cmdCount.ExecuteScalar());
                }
            }

            return notifications;
        }

        /// <summary>
        /// Gets the state of the request.
        /// </summary>
        /// CreateDate: 24/10/2015
        public TaskProgressInfo GetRequestState(TaskToken query)
        {
            return GetRequestStateCore(query);
        }

        /// <summary>
        /// Raises the workitem activity message.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="workItemComment">The work item comment.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseWorkitemActivityMessage(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            RaiseWorkitemActivityMessageCore(queueState, workItemID, workItemDesc, workItemStatus, workItemComment, message);
        }

        /// <summary>
        /// Raises the after processing work item.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="workItemComment">The work item comment.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseAfterProcessingWorkItem(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            RaiseAfterProcessingWorkItemCore(queueState, workItemID, workItemDesc, workItemStatus, workItemComment, message);
        }

        /// <summary>
        /// Raises the work item loaded.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="workItemComment">The work item comment.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseWorkItemLoaded(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            RaiseWorkItemLoadedCore(queueState, workItemID, workItemDesc, workItemStatus, workItemComment, message);
        }

        /// <summary>
        /// Raises the work item completed.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="details">The workitem comment.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseWorkItemCompleted(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message)
        {
            RaiseWorkItemCompletedCore(queueState, workItemID, workItemDesc, workItemStatus, details, message);
        }

        /// <summary>
        /// Raises the work item failed.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="workItemComment">The work item comment.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseWorkItemFailed(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, Exception finalizerException, string message)
        {
            RaiseWorkItemFailedCore(queueState, workItemID, workItemDesc, workItemStatus, workItemComment, finalizerException, message);
        }

        /// <summary>
        /// Raises the work item failed.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="workItemID">The work item identifier.</param>
        /// <param name="workItemDesc">The work item desc.</param>
        /// <param name="workItemStatus">The work item status.</param>
        /// <param name="details">The work item details.</param>
        /// <param name="message">The message.</param>
        /// CreateDate: 13/11/2012
        public void RaiseWorkItemFailed(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message)
        {
            RaiseWorkItemFailedCore(queueState, workItemID, workItemDesc, workItemStatus, details, message);
        }

        /// <summary>
        /// Raises the performance monitored.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="threadID">The thread identifier.</param>
        /// <param name="elapsedMs">The elapsed Ms.</param>
        /// CreateDate: 13/11/2012
        public void RaisePerformanceMonitored(TaskToken queueState, string moduleName, string threadID, long elapsedMs)
        {
            RaisePerformanceMonitoredCore(queueState, moduleName, threadID, elapsedMs);
        }

        /// <summary>
        /// Reports the work items counters.
        /// </summary>
        /// <param name="queueState">State of the queue.</param>
        /// <param name="numberSucceeded">The number succeeded.</param>
        /// <param name="numberFailed">The number failed.</param>
        /// CreateDate: 13/11/2012
        public void ReportWorkItemsCounters(TaskToken queueState, int numberSucceeded, int numberFailed)
        {
            ReportWorkItemsCountersCore(queueState, numberSucceeded, numberFailed);
        }

        /// <summary>
        /// Gets the performance measures.
        /// </summary>
        /// <param name="execId">The exec identifier.</param>
        /// <returns>PerfMeasure List filtered by execId</returns>
        /// CreateDate: 13/11/2012
        public List<PerfMeasure> GetPerformanceMeasures(String execID)
        {
            return GetPerformanceMeasuresCore(execID);
        }

        /// <summary>
        /// Gets the work item logs
        /// </summary>
        /// <param name="execID">The execID</param>
        /// <param name="filter">The filter by status</param>
        /// <param name="loadErrorStatistics">Indicates whether error statistics should be loaded or not</param>
        /// <returns></returns>
        public WorkItemStatistics GetWorkItemLogs(string execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
        {
            return GetWorkItemLogsCore(execID, filter, loadErrorStatistics, pageIndex, pageSize);
        }

        /// <summary>
        /// Populates the execution progress reader.
        /// </summary>
        /// <param name="execID">The ExecID.</param>
        /// <param name="dataReader">The DataReader.</param>
        /// <returns>
        /// The Execution Process as Value Object
        /// </returns>
        /// CreateDate: 04/12/2012
        protected WorkItemExecutionLog PopulateLogItem(String execID, IDataReader dataReader)
        {
            var logItem = new WorkItemExecutionLog { ExecID = execID };

            // Column ordinals must follow the select order used by the log queries, from LogTime
            // at 0 to the item state at 9.
            logItem.LogTime = GetDateTime(dataReader, 0, DateTime.Today);
            logItem.ItemID = GetString(dataReader, 1, String.Empty).ToString();
            logItem.Description = GetString(dataReader, 2, string.Empty);

            logItem.Status = GetString(dataReader, 3, string.Empty);
            logItem.Msg = GetString(dataReader, 4, string.Empty);
            logItem.ExceptionMessage = GetString(dataReader, 5, string.Empty);
            logItem.ContextData = GetString(dataReader, 6, string.Empty);
            logItem.LocalizedMessage = GetString(dataReader, 7, string.Empty);
            logItem.ExceptionType = GetString(dataReader, 8, string.Empty);

            var itemStateType = WorkItemStatus.Running;
            // State is set only when the text parses. Otherwise the log item keeps its own default
            // state.
            if (Enum.TryParse(GetString(dataReader, 9, itemStateType.ToString()), out itemStateType))
            {
                logItem.State = itemStateType;
            }

            return logItem;
        }

        /// <summary>
        /// Marks the non responding requests aborted.
        /// </summary>
        /// CreateDate: 04/12/2012
        public void MarkNonRespondingRequestsAborted()
        {
            MarkNonRespondingRequestsAbortedCore();
        }

        #region helpers

        protected List<ExecutionHistoryDto> GetHistoryByJobInputCodeCore(string jobCode)
        {
            var histories = new List<ExecutionHistoryDto>();

            // A blank job code returns an empty list without querying.
            if (!string.IsNullOrWhiteSpace(jobCode))
            {
                ExecuteCommand(command =>
                {
                    var parameterTaskInputCode = AddParameterWithValue(command, "TaskInputCode", jobCode);

                    // Newest requests come first.
                    command.CommandText = string.Format(@"SELECT RequestID, RequestedAt, ItemState, InitiatedBy FROM BCREQUESTQUEUE WHERE JobInputCode = {0} ORDER BY RequestedAt DESC", parameterTaskInputCode);

                    using (var reader = (IDataReader)command.ExecuteReader())
                    {
                        DateTime requestedDate = DateTime.UtcNow;
                        var execToken = string.Empty;
                        var status = TaskExecutionStatus.PENDING;
                        var initiatedBy = string.Empty;

                        while (reader.Read())
                        {
                            // The "N" format gives 32 hex digits with no hyphens, which is the
                            // form ExecToken carries.
                            execToken = GetGuid(reader, 0, Guid.Empty).ToString("N");
                            requestedDate = GetDateTime(reader, 1, requestedDate).ToLocalTime();

                            Enum.TryParse(GetString(reader, 2, TaskExecutionStatus.PENDING.ToString()), out status);

                            initiatedBy = GetString(reader, 3, string.Empty);

                            histories.Add(new ExecutionHistoryDto { ExecToken = execToken, RequestedAt = requestedDate, Status = status, RequestedBy = initiatedBy });
                        }
                    }
                });
            }

            return histories;
        }

        protected virtual void RaiseTaskCompletedCore(TaskToken queueState, String message, TaskExecutionStatus status)
        {
            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                string parameterCompleteAt = AddParameterWithValue(cmd, "completedAt", DateTime.UtcNow);
                string parameterState = AddParameterWithValue(cmd, "status", status.ToString());
                // The message is capped at 2000 characters to fit the Notes column.
                string parameterNotes = AddParameterWithValue(cmd, "notes", TruncateNVARCHAR22000(message));

                string parameterRequestID = AddRequestIdParameter(cmd, "RequestID", queueState.ExecutionID);
                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET CompletedAt = {0}, ItemState = {1}, Notes = {2} WHERE RequestID = {3} ", parameterCompleteAt, parameterState, parameterNotes, parameterRequestID);

                cmd.ExecuteNonQuery();
            });
        }

        protected void RaiseTaskStartedCore(TaskToken queueState, string message)
        {
            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                Process currProcess = Process.GetCurrentProcess();

                var parameterState = AddParameterWithValue(cmd, "status", TaskExecutionStatus.EXECUTING.ToString());
                var parameterNotes = AddParameterWithValue(cmd, "notes", TruncateNVARCHAR22000(message));
                var parameterStartedat = AddParameterWithValue(cmd, "StartedAt", DateTime.UtcNow);
                // The worker process id, name and start time recorded here identify which process
                // owns the request. A non-empty WorkerProcessID is one of the ways
                // MarkNonRespondingRequestsAborted decides that a stalled request is eligible.
                var parameterProcessId = AddParameterWithValue(cmd, "wpID", currProcess.Id.ToString());
                var parameterProcessName = AddParameterWithValue(cmd, "wpName", currProcess.ProcessName);
                // The process start time is stored in UTC, like the other timestamps in the queue
                // table.
                var parameterProcessStartTime = AddParameterWithValue(cmd, "wpStartTime", currProcess.StartTime.ToUniversalTime());
                var parameterRequestID = AddRequestIdParameter(cmd, "RequestID", queueState.ExecutionID);
                // InitiatedFrom is overwritten with the machine that runs the task, replacing the
                // machine that queued it.
                var initiatorFrom = AddParameterWithValue(cmd, "InitiatedFrom", MachineName.GetLocalMachineName());

                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET ItemState = {0}, Notes = {1}, StartedAt = {2} ,
                                                    WorkerProcessID = {3}, WorkerProcessName = {4}, WorkerProcessStartTime = {5}, InitiatedFrom = {6} 
                                                     WHERE RequestID = {7} ",
                                                    parameterState, parameterNotes, parameterStartedat, parameterProcessId, parameterProcessName,
                                                    parameterProcessStartTime, initiatorFrom, parameterRequestID);

                cmd.ExecuteNonQuery();
            });
        }

        protected void RaiseTaskActivityMessageCore(TaskToken queueState, string message)
        {
            ExecuteCommand(cmd =>
            {
                string notesParameter = AddParameterWithValue(cmd, "notes", TruncateNVARCHAR22000(message));
                string requestIdParameter = AddRequestIdParameter(cmd, "RequestID", queueState.ExecutionID);
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET Notes = {0} WHERE RequestID = {1} ", notesParameter, requestIdParameter);

                cmd.ExecuteNonQuery();
            });
        }

        protected TaskProgressInfo GetRequestStateCore(TaskToken token)
        {
            var progress = new TaskProgressInfo() { Status = TaskExecutionStatus.PENDING };

            this.ExecuteCommand(command =>
            {
                var requestIdParameter = AddRequestIdParameter(command, "requestID", token.ExecutionID);

                command.CommandText = string.Format(@" SELECT RequestID, RequestedAt, TaskCode, StartedAt,CompletedAt ,PercentCompleted ,ItemState ,
                                                         InitiatedBy ,InitiatedFrom,         Notes ,ItemsCount  ,PassedCount, FailedCount ,LastUpdateAt ,WorkerProcessID,Description
                                                  FROM BCRequestQueue where RequestID = {0}", requestIdParameter);

                using (var datarder = (IDataReader)command.ExecuteReader())
                {
                    while (datarder.Read())
                    {
                        PopulateNotification(token.ExecutionID, progress, datarder);
                        // Only the first row is used. When no row exists, the result keeps only
                        // its initial PENDING status.
                        break;
                    }
                }

            });

            return progress;
        }

        protected void RaiseWorkitemActivityMessageCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var trx = connection.BeginTransaction())
            using (var command = CreateDbCommand(connection, trx))
            {
                // The execution id is parsed as a Guid, so a malformed id throws FormatException
                // before any SQL runs.
                var requestIDParameter = AddParameterWithValue(command, "requestIDParam", new Guid(queueState.ExecutionID));
                var workItemIDParameter = AddParameterWithValue(command, "workItemIDParam", workItemID);
                var LogTimeParameter = AddParameterWithValue(command, "LogTimeParam", DateTime.UtcNow);
                var ItemStateParameter = AddParameterWithValue(command, "ItemStateParam", workItemStatus + string.Empty);
                var MessageParameter = AddParameterWithValue(command, "MessageParam", TruncateNVARCHAR22000(message));
                var ItemDetailsParameter = AddParameterWithValue(command, "ItemDetailsParam", workItemDesc + string.Empty);

                // Updates the item log row and the request notes as one batch. {4} is used twice,
                // so both tables receive the same message through a single parameter.
                string commandBuild = string.Format(@"UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4} , ItemDetails = {5} WHERE RequestID = {0} And ItemID = {1};
                                          Update BCRequestQueue SET Notes = {4} WHERE RequestID = {0};",
                                          requestIDParameter, workItemIDParameter, LogTimeParameter, ItemStateParameter, MessageParameter, ItemDetailsParameter);

                // Wraps both statements in the form the configured provider needs to run them as
                // one command.
                command.CommandText = DaoFacade.WrapCommandText(commandBuild);

                command.ExecuteNonQuery();

                // The commit makes the log update and the notes update take effect together. If
                // either fails, neither is kept.
                trx.Commit();
            }
        }

        public void AppendExecutionLog(string requestId, string itemId, String message)
        {
            ExecuteDataAccess(() =>
            {
                // Messages are truncated to 2000 characters before the subclass writes them.
                OnAppendExecutionLog(requestId, itemId, TruncateNVARCHAR22000(message));
            });
        }

        protected void RaiseAfterProcessingWorkItemCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            ExecuteCommand(cmd =>
            {
                var requestIDParameter = AddParameterWithValue(cmd, "requestID", new Guid(queueState.ExecutionID));
                var workItemIDParameter = AddParameterWithValue(cmd, "workItemID", workItemID);
                var LogTimeParameter = AddParameterWithValue(cmd, "LogTime", DateTime.UtcNow);
                var ItemStateParameter = AddParameterWithValue(cmd, "ItemState", workItemStatus + string.Empty);
                var MessageParameter = AddParameterWithValue(cmd, "MessageParam", TruncateNVARCHAR22000(message));
                var ItemDetailsParameter = AddParameterWithValue(cmd, "ItemDetails", workItemDesc + string.Empty);

                string commandBuild = string.Format(@"UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4} , ItemDetails = {5} WHERE RequestID = {0} And ItemID = {1}",
                                                 requestIDParameter, workItemIDParameter, LogTimeParameter, ItemStateParameter, MessageParameter, ItemDetailsParameter);

                cmd.CommandText = commandBuild;
                cmd.ExecuteNonQuery();
            });
        }

        protected void RaiseWorkItemFailedCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message)
        {
            ExecuteCommand(cmd =>
            {
                var requestIDParameter = AddParameterWithValue(cmd, "requestID", new Guid(queueState.ExecutionID));
                var workItemIDParameter = AddParameterWithValue(cmd, "workItemID", workItemID);
                var LogTimeParameter = AddParameterWithValue(cmd, "LogTime", DateTime.UtcNow);
                var ItemStateParameter = AddParameterWithValue(cmd, "ItemState", workItemStatus + string.Empty);
                var MessageParameter = AddParameterWithValue(cmd, "Message", TruncateNVARCHAR22000(message));
                var ItemDetailsParameter = AddParameterWithValue(cmd, "ItemDetails", workItemDesc + string.Empty);
                var ExceptionMessageParameter = AddParameterWithValue(cmd, "ExceptionMessage", TruncateNVARCHAR22000(details));
                // Failed items are always stored with EXCEPTIONTYPE "Error" and STATUS Error,
                // whatever workItemStatus says.
                var ExceptionTypeParameter = AddParameterWithValue(cmd, "EXCEPTIONTYPE", "Error");
                var STATUSParameter = AddParameterWithValue(cmd, "STATUSParam", WorkItemStatus.Error.ToString());

                string commandBuild = string.Format(@"UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4}, ItemDetails = {5} , ExceptionMessage = {6}, EXCEPTIONTYPE = {7}, STATUS = {8}  WHERE RequestID = {0} And ItemID = {1}",
                                                 requestIDParameter, workItemIDParameter, LogTimeParameter, ItemStateParameter, MessageParameter,
                                                 ItemDetailsParameter, ExceptionMessageParameter, ExceptionTypeParameter, STATUSParameter);
                cmd.CommandText = commandBuild;
                cmd.ExecuteNonQuery();
            });
        }

        protected void ReportWorkItemsCountersCore(TaskToken queueState, int numberSucceeded, int numberFailed)
        {
            ExecuteCommand(cmd =>
            {
                var requestIDParameter = AddParameterWithValue(cmd, "RequestID", new Guid(queueState.ExecutionID));
                var SUCCESSParameter = AddParameterWithValue(cmd, "SUCParam", numberSucceeded);
                var FAILEDParameter = AddParameterWithValue(cmd, "FAILEDParam", numberFailed);

                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET PassedCount={0}, FailedCount={1} WHERE RequestID={2}", SUCCESSParameter, FAILEDParameter, requestIDParameter);

                cmd.ExecuteNonQuery();
            });
        }

        protected void RaiseWorkItemLoadedCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, string message)
        {
            ExecuteCommand(cmd =>
            {
                var requestIDParameter = AddParameterWithValue(cmd, "requestID", new Guid(queueState.ExecutionID));
                var workItemIDParameter = AddParameterWithValue(cmd, "workItemID", workItemID);
                var LogTimeParameter = AddParameterWithValue(cmd, "LogTime", DateTime.UtcNow);
                var ItemStateParameter = AddParameterWithValue(cmd, "ItemState", workItemStatus + string.Empty);
                // Unlike the other calls, this message is not truncated before being stored.
                var MessageParameter = AddParameterWithValue(cmd, "Message", message);
                var ItemDetailsParameter = AddParameterWithValue(cmd, "ItemDetails", workItemDesc + string.Empty);
                // Inserts the first log row for a work item, with STATUS Running. The later Raise
                // calls update this row by RequestID and ItemID, so it must exist before them.
                var commandBuild = "INSERT INTO BCExecutionLog (RequestID, ItemID, LogTime, ItemState, Message, ItemDetails, STATUS) VALUES (";
                commandBuild += requestIDParameter + ", ";
                commandBuild += workItemIDParameter + ", ";
                commandBuild += LogTimeParameter + ", ";
                commandBuild += ItemStateParameter + ", ";
                commandBuild += MessageParameter + ", ";
                commandBuild += ItemDetailsParameter + ", ";
                commandBuild += AddParameterWithValue(cmd, "STATUSParam", WorkItemStatus.Running.ToString()) + "";
                commandBuild += ")";

                cmd.CommandText = commandBuild;
                cmd.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Persists the acknowledged Token in database, using TaskToken informations.
        /// </summary>
        /// <param name="acknowledgedToken">The acknowledged token.</param>
        /// <returns>
        /// The TaskRequest instance with its actual feasible parameters & settings.
        /// </returns>
        /// CreateDate: 05/12/2012
        protected DbTaskRequestDto PeekRequestCore(TaskToken acknowledgedToken)
        {
            string taskCode = String.Empty;
            string taskInputCode = String.Empty;
            byte[] inputData = null;

            ExecuteCommand(selectCommand =>
            {
                var pTokenID = AddRequestIdParameter(selectCommand, "requestID", acknowledgedToken.ExecutionID);
                selectCommand.CommandText = String.Format(@"SELECT TASKCODE, JobInputCode, INPUTDATA FROM BCREQUESTQUEUE WHERE REQUESTID = {0} ", pTokenID);

                using (var reader = (IDataReader)selectCommand.ExecuteReader())
                {
                    // If several rows match, the last one wins. With no match, empty codes and
                    // null input data are returned.
                    while (reader.Read())
                    {
                        // This read is not null-guarded, so a null TaskCode throws.
                        taskCode = reader.GetString(0);
                        taskInputCode = base.GetString(reader, 1, String.Empty);
                        // Non-binary or null input data is returned as null.
                        inputData = reader[2] is byte[] ? (byte[])reader[2] : null;
                    }
                }
            });


            return new DbTaskRequestDto(taskCode, taskInputCode, inputData);
        }



        /// <summary>
        /// Enqueue the actual request, in order to be processed by the worker node service.
        /// </summary>
        /// <param name="taskRequestInfo">The task request info.</param>
        /// <param name="acknowledgedToken">The actual TaskToken instance for acknowledged request.</param>
        /// createDate: 13/11/2012
        protected void QueueRequestCore(DbTaskRequestDto taskRequestInfo, TaskToken acknowledgedToken, string description, int requestedUserID, string requestedMachineName)
        {
            string userName = string.Empty;

            // The user is looked up only for positive ids. A missing user, or no id, leaves
            // InitiatedBy empty.
            if (requestedUserID > 0)
            {
                EnterpriseUser usuario = DaoFacade.GetDao<DbSecurityDao>().GetUserByID(requestedUserID);
                if (usuario != null)
                {
                    userName = usuario.Name;
                }
            }

            ExecuteCommand(command =>
            {
                var requestIdParameter = AddParameterWithValue(command, "requestID", acknowledgedToken.ExecutionID);
                var taskCodeParameter = AddParameterWithValue(command, "taskCode", taskRequestInfo.TaskCode);
                var taskInputCodeParameter = AddParameterWithValue(command, "taskInputCode", taskRequestInfo.UniqueTaskInputID);
                // RequestedAt comes from the token, so the stored time matches the time the caller
                // acknowledged.
                var requestTimeParameter = AddParameterWithValue(command, "requestTime", acknowledgedToken.RequestedAt);
                var precentParameter = AddParameterWithValue(command, "percentCompleted", 0);
                var statusParameter = AddParameterWithValue(command, "status", TaskExecutionStatus.PENDING.ToString());
                // Null input data is stored as an empty byte array, not as NULL.
                var inputDataParameter = AddParameterWithValue(command, "inputData", taskRequestInfo.InputData == null ? new Byte[0] : taskRequestInfo.InputData);
                var descriptionParameter = AddParameterWithValue(command, "description", TruncateNVARCHAR22000(description));
                var initiatorByParameter = AddParameterWithValue(command, "InitiatedBy", userName ?? string.Empty);
                var initiatorFrom = AddParameterWithValue(command, "InitiatedFrom", requestedMachineName ?? string.Empty);

                command.CommandText = String.Format(@" INSERT INTO BCREQUESTQUEUE (REQUESTID, REQUESTEDAT, TASKCODE, JobInputCode, PERCENTCOMPLETED, ITEMSTATE, INPUTDATA, Description,  InitiatedBy, InitiatedFrom) " +
                                                    " VALUES (  {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9} ) ",
                                                     requestIdParameter, requestTimeParameter, taskCodeParameter, taskInputCodeParameter, precentParameter, statusParameter,
                                                     inputDataParameter, descriptionParameter, initiatorByParameter, initiatorFrom);

                command.ExecuteNonQuery();
            });
        }

        protected Boolean TaskExistsCore(string id)
        {
            bool result = false;

            ExecuteCommand(cmd =>
            {
                var requestIdParameter = AddParameterWithValue(cmd, "RequestIdParam", id);

                cmd.CommandText = String.Format("SELECT 1 FROM  BCRequestQueue WHERE RequestID = {0}", requestIdParameter);

                // HasRows is read after Read. With SingleRow at most one row is fetched, so the
                // result is true exactly when the RequestID exists.
                using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    reader.Read();

                    // ReSharper disable once AccessToDisposedClosure
                    result = ((DbDataReader)reader).HasRows;
                }
            });

            return result;
        }

        protected String GetJobInputCodeByRequestIDCore(string id)
        {
            string result = string.Empty;

            ExecuteCommand(cmd =>
            {
                var pRequestedID = AddParameterWithValue(cmd, "RequestIdParam", id);

                cmd.CommandText = String.Format("SELECT JobInputCode FROM  BCRequestQueue WHERE RequestID = {0}", pRequestedID);

                using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    // When no row matches, the result stays empty.
                    if (reader.Read())
                        result = GetString(reader, 0, string.Empty);
                }
            });

            return result;
        }

        /// <summary>
        /// Called to Get Task output.
        /// </summary>
        /// <param name="response">The response token (on Task scope)</param>
        /// <param name="payloadType">The output data type.</param>
        /// <returns>The Task output</returns>
        /// CreateDate: 06/12/2012
        protected object GetOutputCore(TaskToken response, Type payloadType)
        {
            object output = null;

            ExecuteCommand(cmd =>
            {
                var executionIdParameter = AddParameterWithValue(cmd, "executionIdParam", new Guid(response.ExecutionID));

                cmd.CommandText = String.Format(@"SELECT OutputData FROM BCRequestQueue WHERE RequestID = {0}", executionIdParameter);

                using (var outputDataReader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    outputDataReader.Read();

                    if (((DbDataReader)outputDataReader).HasRows)
                    {
                        var bytes = (outputDataReader["OutputData"] is Byte[]) ? (Byte[])outputDataReader["OutputData"] : null;
                        if (bytes == null || bytes.Length == 0)
                        {
                            output = null;
                            // This return leaves only the lambda, not the method. A missing or
                            // empty OutputData yields a null output.
                            return;
                        }

                        // The decoding must match UpdateOutputCore, which writes UTF-32 bytes. Any
                        // other encoding would produce garbled JSON.
                        output = SerializationHelper.JsonDeserialize(Encoding.UTF32.GetString(bytes), payloadType);
                    }
                }
            });

            return output;
        }

        /// <summary>
        /// Called to Set Task output payload.
        /// </summary>
        /// <param name="response">The response token (on Task scope)</param>
        /// <param name="payLoad">The output payLoad to set</param>
        /// CreateDate: 06/12/2012
        protected void UpdateOutputCore(TaskToken response, object payLoad)
        {
            ExecuteCommand(command =>
            {
                // The payload is stored as UTF-32 bytes of its JSON text. GetOutputCore decodes it
                // with the same encoding, so both sides must change together.
                var pOutPayLoad = AddParameterWithValue(command, "OutputPayload", Encoding.UTF32.GetBytes(SerializationHelper.JsonSerialize(payLoad)));
                var pExecutionID = AddRequestIdParameter(command, "guid", response.ExecutionID);

                command.CommandText =
                    String.Format(
                    @" UPDATE BCRequestQueue SET OutputData = {0} WHERE RequestID = {1} ",
                        pOutPayLoad, pExecutionID);

                // No updated row means the RequestID does not exist. The failure is raised instead
                // of losing the payload silently.
                if (command.ExecuteNonQuery() < 1)
                    throw new Exception(String.Format("could persist Output PayLoad for request {0} to database table [TasksQueue]", response.ExecutionID));
            });
        }

        /// <summary>
        /// Called to set actual task progress state.
        /// </summary>
        /// CreateDate: 05/12/2012

        protected void UpdateProgressPercentageCore(TaskToken response, int percentage, string message)
        {
            // Values above 100 are stored as 100.
            if (percentage > 100)
                percentage = 100;

            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                var pPercentCompleted = AddParameterWithValue(cmd, "PercentCompleted", percentage);
                var pNotes = AddParameterWithValue(cmd, "notes", TruncateNVARCHAR22000(message));
                var pRequestId = AddRequestIdParameter(cmd, "RequestID", response.ExecutionID);

                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET PercentCompleted = {0}, Notes = {2} WHERE RequestID = {1} ", pPercentCompleted, pRequestId, pNotes);

                cmd.ExecuteNonQuery();
            });
        }

        protected void UpdateProgressCountersCore(TaskToken response, int tc = -1, int pc = -1, int fc = -1)
        {
            int percentage = 0;

            if (tc > 0)
            {
                // Done items include both passed and failed ones. For example, tc = 200, pc = 50
                // and fc = 30 give 100 * 80 / 200 = 40. Integer division truncates, so 1 of 3
                // gives 33.
                percentage = (100 * (pc + fc)) / tc;
            }

            // Clamps the value to 0..100. A tc of zero or less leaves the percentage at 0, which
            // also avoids dividing by zero.
            percentage = Math.Max(0, Math.Min(100, percentage));

            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                var pctColumnParam = AddParameterWithValue(cmd, "PercentCompleted", percentage);
                var requestIdParam = AddRequestIdParameter(cmd, "RequestID", response.ExecutionID);
                var updatedCounters = "";

                // Counters are written only when tc is 0 or greater. With the default of -1, only
                // PercentCompleted is updated and the stored counters are left as they are.
                if (tc >= 0)
                {
                    var tcParam = AddParameterWithValue(cmd, "TC", tc);
                    var pcParam = AddParameterWithValue(cmd, "PC", pc);
                    var fcParam = AddParameterWithValue(cmd, "FC", fc);

                    updatedCounters = string.Format(",ItemsCount={0},PassedCount={1},FailedCount={2} ", tcParam, pcParam, fcParam);
                }

                cmd.CommandText = String.Format(@"UPDATE BCRequestQueue SET PercentCompleted = {0} {2} WHERE RequestID = {1} ", pctColumnParam, requestIdParam, updatedCounters);

                cmd.ExecuteNonQuery();
            });
        }

        protected List<PerfMeasure> GetPerformanceMeasuresCore(String execID)
        {
            var measures = new List<PerfMeasure>();

            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                var pRequestId = AddRequestIdParameter(cmd, "RequestID", execID);

                cmd.CommandText = String.Format(@"SELECT RequestID, MODULENAME, THREADID, ELAPSEDMS FROM BCPerformanceMeasure Where RequestID = {0}", pRequestId);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var p = new PerfMeasure();
                        p.Module = GetString(reader, 1, String.Empty);
                        p.ThreadID = GetString(reader, 2, String.Empty);
                        p.Elapsed = GetLong(reader, 3, 0L);

                        measures.Add(p);
                    }

                    reader.Close();
                }
            });

            // The total covers only the measures of this request, so the shares of its modules add
            // up to about 100.
            var sumElapsed = measures.Select(p => p.Elapsed).Sum();

            foreach (var item in measures)
            {
                // The integer product is divided before the cast, so each share is a truncated
                // whole percentage. For example, 30 ms out of 70 ms gives 42. When all measures
                // are zero, every share is 0 instead of dividing by zero.
                item.Percentage = sumElapsed != 0 ? (double)((item.Elapsed * 100L) / sumElapsed) : 0.0;
            }

            return measures;
        }

        protected void MarkNonRespondingRequestsAbortedCore()
        {
            ExecuteCommand(command =>
            {
                var parameterCompleteAt = AddParameterWithValue(command, "Param1", DateTime.UtcNow);
                // The cut-off is 30 minutes before now in UTC. A request last updated at 10:00 UTC
                // qualifies from 10:30 UTC on.
                var parameterLimit = AddParameterWithValue(command, "Param2", DateTime.UtcNow.AddMinutes(-30));
                var parameterAborted = AddParameterWithValue(command, "Param3", TaskExecutionStatus.DEAD.ToString());
                var parameterDead = AddParameterWithValue(command, "Param4", TaskExecutionStatus.DEAD.ToString());
                var parameterPaused = AddParameterWithValue(command, "Param5", TaskExecutionStatus.PAUSED.ToString());
                var parameterAborting = AddParameterWithValue(command, "Param6", TaskExecutionStatus.ABORTING.ToString());
                var parameterPending = AddParameterWithValue(command, "Param7", TaskExecutionStatus.PENDING.ToString());

                // Marks stalled requests as DEAD. A row qualifies when its state is not DEAD,
                // PAUSED or ABORTING, its CompletedAt is not set and its LastUpdateAt is more than 30 minutes old. It must
                // also be either PENDING or have a WorkerProcessID set. The state comparisons use
                // UPPER on both sides, so stored casing does not matter. CompletedAt is set to the
                // current UTC time.
                command.CommandText = String.Format(@"UPDATE BCREQUESTQUEUE SET CompletedAt = {0}, ItemState = {1} WHERE  " +
                                                    "  UPPER(ITEMSTATE) <> UPPER({2}) AND UPPER(ITEMSTATE) <> UPPER({3}) AND UPPER(ITEMSTATE) <> UPPER({4}) " +
                                                    "  AND ( UPPER(ITEMSTATE) = UPPER({5}) OR NOT {7})" +
                                                    "  AND ( LastUpdateAt < {6} ) AND CompletedAt IS NULL ",
                                                     parameterCompleteAt, parameterAborted, parameterDead, parameterPaused, parameterAborting,
                                                     parameterPending, parameterLimit, FormatExpressionIsNullOrEmpty("WorkerProcessID"));

                command.ExecuteNonQuery();
            });
        }

        #endregion

        /// <summary>
        /// Deletes expired requests.
        /// </summary>
        /// <param name="dataPurgeOptionsDto">The data purge options dto.</param>
        /// <exception cref="NotSupportedException"></exception>
        /// <exception cref="QueryExecutionDataAccessException"></exception>
        /// <exception cref="QueryExecutionFailedException"></exception>
        /// CreateDate: 05/11/2015
        public void BulkDeleteLogs(DataPurgeOptionsDto dataPurgeOptionsDto)
        {
            // Purges only for interval purging with a positive threshold. Anything else, including
            // null options, does nothing. Execution logs and performance measures are purged by
            // their LogTime older than Threshold days.
            if (dataPurgeOptionsDto != null && dataPurgeOptionsDto.FrquencyKind == PurgeFrequenceKind.IntervalPurge && dataPurgeOptionsDto.Threshold > 0)
            {
                var config = new BulkDeleteConfig();
                config.Days = dataPurgeOptionsDto.Threshold;
                config.PrimaryTable = "BCExecutionLog";
                config.DateColumn = "LogTime";
                config.PrimaryKey = "ID";
                config.DetailTables = new List<BulkDeleteDetailTable>();

                this.ExecuteBulkDelete(config);

                config = new BulkDeleteConfig();
                config.Days = dataPurgeOptionsDto.Threshold;
                config.PrimaryTable = "BCPERFORMANCEMEASURE";
                config.DateColumn = "LogTime";
                config.PrimaryKey = "ID";
                config.DetailTables = new List<BulkDeleteDetailTable>();

                this.ExecuteBulkDelete(config);
            }
        }

        /// <summary>
        /// Deletes requests.
        /// </summary>
        /// <param name="dataPurgeOptionsDto">The data purge options dto.</param>
        /// <exception cref="NotSupportedException"></exception>
        /// <exception cref="QueryExecutionDataAccessException"></exception>
        /// <exception cref="QueryExecutionFailedException"></exception>
        /// CreateDate: 05/11/2015
        public void BulkDeleteRequests(DataPurgeOptionsDto dataPurgeOptionsDto)
        {
            // Same guard as BulkDeleteLogs. Requests are purged by RequestedAt older than
            // Threshold days.
            if (dataPurgeOptionsDto != null && dataPurgeOptionsDto.FrquencyKind == PurgeFrequenceKind.IntervalPurge && dataPurgeOptionsDto.Threshold > 0)
            {
                var config = new BulkDeleteConfig();
                config.Days = dataPurgeOptionsDto.Threshold;
                config.PrimaryTable = "BCRequestQueue";
                config.DateColumn = "RequestedAt";
                config.PrimaryKey = "ID";
                config.DetailTables = new List<BulkDeleteDetailTable>();

                this.ExecuteBulkDelete(config);
            }
        }

        public string TruncateNVARCHAR22000(string text)
        {
            // Notes, messages and descriptions are capped at 2000 characters. Null or empty text
            // becomes an empty string, and a 2500-character message keeps its first 2000
            // characters.
            const int MAX_LEN = 2000;
            if (String.IsNullOrEmpty(text))
                return string.Empty;

            if (text.Length > MAX_LEN)
                return text.Substring(0, MAX_LEN);

            return text;
        }

        public void BulkInsertWorkItemLog(WorkItemLogTable table)
        {
            try
            {
                this.BulkInsertExecutionLog(table.Table);
            }
            catch (Exception ex)
            {
                // Wraps any failure so callers see one message, with the cause kept as the inner
                // exception.
                throw new Exception("Failed to update executionlog.", ex);
            }
        }

        #endregion
    }
}
