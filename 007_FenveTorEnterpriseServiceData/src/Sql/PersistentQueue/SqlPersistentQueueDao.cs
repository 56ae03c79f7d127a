using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Data.Sql.PersistentQueue
{
    /// <summary>
    /// SQL console provider persistent queue DAO implementation
    /// </summary>
    public sealed class SqlPersistentQueueDao : DbPersistentQueueDao
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="facade">The data access facade.</param>
        public SqlPersistentQueueDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
        protected override void EnsureQueueTableExists()
        {
            //Provider already have a schema creation script
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="command">Underlying command instance.</param>
		/// <param name="parameterName">Name of the parameter to be used in resulting SQL query.</param>
		/// <param name="value">Actual value of the parameter.</param>
		/// <returns>Parameter name of the inserted parameter value.</returns>
        protected override string AddRequestIdParameter(IDbCommand command, string parameterName, string value)
        {
            // The request ID is sent as a Guid, so a value that is not a valid Guid string throws
            // here before any query runs.
            return AddParameterWithValue(command, parameterName, new Guid(value));
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="token">Task identifier.</param>
		/// <param name="numberOfItems">Number of items to be reported.</param>
        protected override void RaiseTotalItemsEstimatedCore(TaskToken token, int numberOfItems)
        {
            var command = new SqlCommand();

            command.Parameters.AddWithValue("@itemsCount", numberOfItems);
            command.Parameters.AddWithValue("@RequestID", new Guid(token.ExecutionID));

            // Setting the total also resets passed and failed counts to zero, so progress restarts
            // from nothing.
            string query = string.Format("UPDATE [BCRequestQueue] SET [PassedCount] = 0, [FailedCount] = 0, [ItemsCount] = {0} WHERE [RequestID] = {1} ", command.Parameters[0].ParameterName, command.Parameters[1].ParameterName);

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                command.CommandType = CommandType.Text;
                command.CommandText = query;
                command.Connection = conn;

                command.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="execID">Identifier of the task.</param>
		/// <param name="filter">Optional, task status filter (i.e. one that allow to filter results of the fetch operation).</param>
		/// <param name="loadErrorStatistics">Specifies whether error statistics grouped by exception type should be loaded.</param>
		/// <param name="pageIndex">Logical zero based index fetched page. Ignored, if <paramref name="pageSize"/> is set to -1</param>
		/// <param name="pageSize">Page size. Set to -1 to indicate, that no paging should be performed.</param>
		/// <returns>Generic task statistics.</returns>
        protected override WorkItemStatistics GetWorkItemLogsCore(string execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
        {
            var result = new WorkItemStatistics();

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                SqlCommand command = new SqlCommand(string.Empty, conn);
                SqlCommand commandCount = new SqlCommand(string.Empty, conn);
                var filterClauses = new StringBuilder();

                // Both commands need their own parameter objects because a SqlParameter can belong
                // to only one command.
                SqlParameter requestP = command.Parameters.AddWithValue("@ReqID", new Guid(execID));
                commandCount.Parameters.AddWithValue("@ReqID", new Guid(execID));

                // The request clause is always added first, so the length checks below are always
                // true and every later clause is joined with AND.
                filterClauses.AppendFormat(" [RequestID] = {0}", requestP.ParameterName);

                if (filter != null)
                {
                    // filter on Info level
                    if (filter == WorkItemStatus.OK)
                    {
                        SqlParameter paramFilter = command.Parameters.AddWithValue("@Filter", WorkItemStatus.OK.ToString());
                        commandCount.Parameters.AddWithValue("@Filter", WorkItemStatus.OK.ToString());
                        if (filterClauses.Length > 0)
                            filterClauses.Append(" AND");

                        filterClauses.AppendFormat(" [STATUS] = {0}", paramFilter.ParameterName);
                    }
                    //filter on Error level
                    else if (filter == WorkItemStatus.Fail)
                    {
                        SqlParameter paramFilter = command.Parameters.AddWithValue("@Filter", WorkItemStatus.Fail.ToString());
                        commandCount.Parameters.AddWithValue("@Filter", WorkItemStatus.Fail.ToString());
                        if (filterClauses.Length > 0)
                            filterClauses.Append(" AND ");
                        filterClauses.AppendFormat(" [STATUS] = {0}", paramFilter.ParameterName);
                    }
                    else if (filter == WorkItemStatus.Skip)
                    {
                        // all not Info entries            
                        SqlParameter paramFilter = command.Parameters.AddWithValue("@SFilter", WorkItemStatus.OK.ToString());
                        commandCount.Parameters.AddWithValue("@SFilter", WorkItemStatus.OK.ToString());
                        if (filterClauses.Length > 0)
                            filterClauses.Append(" AND");

                        filterClauses.AppendFormat(" [STATUS] <> {0}", paramFilter.ParameterName);

                        paramFilter = command.Parameters.AddWithValue("@FFilter", WorkItemStatus.Fail.ToString());
                        commandCount.Parameters.AddWithValue("@FFilter", WorkItemStatus.Fail.ToString());

                        if (filterClauses.Length > 0)
                            filterClauses.Append(" AND ");

                        filterClauses.AppendFormat(" [STATUS] <> {0}", paramFilter.ParameterName);
                    }
                }

                // Rows are numbered failure types first, newest first within a type; paging below
                // filters on this number.
                string sql = " SELECT [LogTime],[ItemID],[ItemDetails] ,[ItemState] ,[Message] ,[ExceptionMessage] ,[ContextData] ,[LocalizedMessage], [EXCEPTIONTYPE], [STATUS] , ROW_NUMBER() OVER (ORDER BY [EXCEPTIONTYPE] ASC, [LogTime] DESC) AS 'RowNumber' FROM [BCExecutionLog]";
                string countSql = " SELECT COUNT([RequestID]) from [BCExecutionLog] ";

                if (filterClauses.Length > 0)
                {
                    sql = string.Format("{0} where {1}", sql, filterClauses.ToString());
                    countSql = string.Format("{0} where {1}", countSql, filterClauses.ToString());
                }

                ////paging
                if (pageIndex > -1 && pageSize > -1)
                {
                    // RowNumber starts at 1, so pageIndex is used as a row offset, not a page
                    // number. For pageIndex 0 and pageSize 10 the range is 1 to 10; pageIndex 10
                    // gives 11 to 20.
                    int startIndex = (pageIndex + 1);
                    int endIndex = startIndex + pageSize - 1;
                    sql = " WITH TEMPSTATE AS ( " + sql + " ) SELECT * FROM TEMPSTATE where RowNumber BETWEEN " + startIndex + " AND " + endIndex;
                }
                else
                {
                    sql = " WITH TEMPSTATE AS ( " + sql + " ) SELECT * FROM TEMPSTATE ";
                }

                commandCount.CommandText = countSql;
                // The count uses the same filter as the data query, so ActualCount is the total of
                // matching rows before paging.
                object itemsCount = commandCount.ExecuteScalar();
                commandCount.Dispose();

                result.ActualCount = Convert.ToInt32(itemsCount);
                command.CommandText = sql;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        WorkItemExecutionLog log = PopulateLogItem(execID, reader);
                        ((List<WorkItemExecutionLog>)result.Items).Add(log);
                    }
                    reader.Close();
                }
            }

            if (loadErrorStatistics)
            {
                // Error groups are counted over all rows of the request, ignoring the status
                // filter and paging.
                ExecuteCommand(command =>
                {
                    string reqParam = AddParameterWithValue(command, "ReqIDParam", new Guid(execID));
                    command.CommandText = string.Format(" SELECT EXCEPTIONTYPE, COUNT(*) FROM BCEXECUTIONLOG WHERE REQUESTID = {0} GROUP BY EXCEPTIONTYPE ", reqParam);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A NULL exception type is reported as an empty string and a NULL
                            // count as zero.
                            string errorType = GetString(reader, 0, string.Empty);
                            int count = GetInt32(reader, 1, 0);
                            result.Groups.Add(new ExceptionMeasure() { ErrorType = errorType, Count = count });
                        }
                    }
                });
            }

            return result;
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="token">Task identifier.</param>
		/// <param name="moduleName">Name of the module being monitored.</param>
		/// <param name="threadID">Identifier of the thread being monitored.</param>
		/// <param name="elapsedMs">Elapsed time.</param>
        protected override void RaisePerformanceMonitoredCore(TaskToken token, string moduleName, string threadID, long elapsedMs)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand(string.Empty, conn);
                SqlParameter requestID = command.Parameters.AddWithValue("@requestID", new Guid(token.ExecutionID));
                SqlParameter moduleNameParam = command.Parameters.AddWithValue("@moduleName", moduleName);
                SqlParameter threadIDParam = command.Parameters.AddWithValue("@threadID", threadID);
                SqlParameter elapsedMsParam = command.Parameters.AddWithValue("@elapsedMs", elapsedMs);
                SqlParameter logTimeParam = command.Parameters.AddWithValue("@LogTime", DateTime.UtcNow);
                // Updates the row for this request and module, adding elapsed time to the running
                // total; only if no row matched is a new row inserted. The pair is not locked
                // between the two statements.
                string msg1 = "UPDATE [BCPERFORMANCEMEASURE] SET [THREADID] = {2}, [ELAPSEDMS] = ({3} + [ELAPSEDMS]), [LogTime] = {4} WHERE [REQUESTID] = {0} AND [MODULENAME] = {1};IF @@ROWCOUNT = 0 INSERT [BCPERFORMANCEMEASURE] ([REQUESTID],[MODULENAME],[THREADID],[ELAPSEDMS],[LogTime]) VALUES ({0}, {1}, {2}, {3},{4});";

                command.CommandText = string.Format(
                    msg1,
                    requestID.ParameterName,
                    moduleNameParam.ParameterName,
                    threadIDParam.ParameterName,
                    elapsedMsParam.ParameterName,
                    logTimeParam.ParameterName
                );

                command.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="whereClause">Generated "where" clause of the query.</param>
		/// <param name="paging">Generated "paging" clause of the query.</param>
		/// <returns>Resulting SQL query string.</returns>
        protected override string OnGetNotificationsQueryBuild(string whereClause, string paging)
        {
            return
                string.Format(
                    "WITH TEMPSTATE AS (SELECT RequestID,RequestedAt,TaskCode,StartedAt,CompletedAt,PercentCompleted,ItemState,InitiatedBy,InitiatedFrom,Notes,ItemsCount,PassedCount,FailedCount,LastUpdateAt,WorkerProcessID,Description,ROW_NUMBER() OVER (ORDER BY RequestedAt DESC) AS 'RowNumber' FROM BCRequestQueue WHERE {0}) SELECT * FROM TEMPSTATE {1}",
                        whereClause,
                        paging);
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="queueState">Task identifier.</param>
		/// <param name="workItemID">ID of the work item (as for how it is classifies within task).</param>
		/// <param name="workItemDesc">Description of the item to be logged.</param>
		/// <param name="workItemStatus">An arbitrary status string (custom, plugin-dependent status).</param>
		/// <param name="details">Details text appended to the logged exception message.</param>
		/// <param name="message">An optional log message, if any.</param>
        protected override void RaiseWorkItemCompletedCore(TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message)
        {
            ExecuteCommand(command =>
            {
                string requestIdParameter = AddParameterWithValue(command, "requestID", new Guid(queueState.ExecutionID));
                string workItemIDParameter = AddParameterWithValue(command, "workItemID", workItemID);
                string loggedDateParameter = AddParameterWithValue(command, "LogTime", DateTime.UtcNow);
                string workItemStatusParam = AddParameterWithValue(command, "ItemState", workItemStatus + string.Empty);
                string messageParam = AddParameterWithValue(command, "Message", message + string.Empty);
                string workItemDescParam = AddParameterWithValue(command, "ItemDetails", workItemDesc + string.Empty);
                // A completed item is always marked OK, whatever custom status string is passed.
                var statusParam = AddParameterWithValue(command, "STATUSParam", WorkItemStatus.OK.ToString());
                string exceptionMessage = AddParameterWithValue(command, "ExceptionMessage", details);

                // The details text is appended to any earlier exception message rather than
                // replacing it; ISNULL keeps a NULL column from making the whole result NULL. No
                // row is inserted if none matches.
                string query =
                    string.Format(
                        "UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4} , ItemDetails = {5}, STATUS = {6}, ExceptionMessage = ISNULL(ExceptionMessage,'') + {7}   WHERE RequestID = {0} And ItemID = {1}",
                        requestIdParameter,
                        workItemIDParameter,
                        loggedDateParameter,
                        workItemStatusParam,
                        messageParam,
                        workItemDescParam,
                        statusParam,
                        exceptionMessage
                    );

                command.CommandText = query;
                command.ExecuteNonQuery();
            });
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="queueState">Task identifier.</param>
		/// <param name="workItemID">ID of the work item (as for how it is classifies within task).</param>
		/// <param name="workItemDesc">Description of the item to be logged.</param>
		/// <param name="workItemStatus">An arbitrary status string (custom, plugin-dependent status).</param>
		/// <param name="workItemComment">Optional, additional comment text.</param>
		/// <param name="finalizerException">A finalizer exception, if any.</param>
		/// <param name="message">An optional log message, if any.</param>
        protected override void RaiseWorkItemFailedCore(TaskToken queueState, string workItemID, string workItemDesc,
            string workItemStatus, string workItemComment, Exception finalizerException, string message)
        {
            ExecuteCommand(cmd =>
            {
                string requestIdParameter = AddParameterWithValue(cmd, "requestID", new Guid(queueState.ExecutionID));
                string workItemIDParameter = AddParameterWithValue(cmd, "workItemID", workItemID);
                string loggedDateParameter = AddParameterWithValue(cmd, "LogTime", DateTime.UtcNow);
                string workItemStatusParam = AddParameterWithValue(cmd, "ItemState", workItemStatus + string.Empty);
                string messageParam = AddParameterWithValue(cmd, "Message", message + string.Empty);
                string workItemDescParam = AddParameterWithValue(cmd, "ItemDetails", workItemDesc + string.Empty);
                // The exception is broken down once, and its stack, message, diagnostic text and
                // type fill separate columns.
                ExceptionHelper.ExceptionDiagnosisResult r = ExceptionHelper.Diagnose(finalizerException);
                string errContextParam = AddParameterWithValue(cmd, "Ctx", r.CombinedStackTrace);
                string expMessageParam = AddParameterWithValue(cmd, "ExceptionMessage", ExceptionHelper.ToDiagnosticsString(r));
                string locMessageParam = AddParameterWithValue(cmd, "LocMessage", r.CombinedMessage);
                string errorTypeParam = AddParameterWithValue(cmd, "EXCEPTIONTYPE", r.ActualType);
                var statusParam = AddParameterWithValue(cmd, "STATUSParam", WorkItemStatus.Fail.ToString());

                // A failed item is always marked Fail and its diagnostic text appended to earlier
                // messages.
                string query = string.Format("UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4}, ContextData = {5}, LocalizedMessage = {6} , ItemDetails = {7} , ExceptionMessage = ISNULL(ExceptionMessage,'') + {8}, EXCEPTIONTYPE = {9}, STATUS = {10}  WHERE RequestID = {0} And ItemID = {1}",
                    requestIdParameter, workItemIDParameter,
                    loggedDateParameter,
                    workItemStatusParam, messageParam, errContextParam, locMessageParam, workItemDescParam, expMessageParam, errorTypeParam, statusParam);

                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
            });
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="requestId">Identifier (NOT serial-number) of the task being appended (as string).</param>
		/// <param name="itemId">Identifier of the item being appended within task.</param>
		/// <param name="message">Arbitrary log item comment.</param>
        protected override void OnAppendExecutionLog(string requestId, string itemId, string message)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand("", conn))
                {
                    command.CommandText = string.Format("UPDATE BCExecutionLog SET ExceptionMessage=ISNULL(ExceptionMessage,'') + {2} WHERE RequestID={1} AND ItemID={0}",
                        AddParameterWithValue(command, "IID", itemId),
                        AddParameterWithValue(command, "RID", requestId),
                        AddParameterWithValue(command, "MESS", message));

                    // Zero affected rows means no log row exists for this request and item, and
                    // that is raised as an error.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        throw new InvalidOperationException(string.Format("Failed to update row: {0}", itemId));
                    }
                }
            }
        }

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="sourceTable">Source data table.</param>
		protected override void BulkInsertExecutionLog(DataTable sourceTable)
		{
			string targetTable = @"BCExecutionLog";
			int bulkCopyTimeout = 300;
			// A batch size of zero sends all rows in a single batch.
			int batchSize = 0;
			using (IDbConnection connect = CreateAndOpenDbConnection())
			{
				// The bulk copy runs inside the transaction, so either all rows are stored or none
				// are.
				using (SqlTransaction trans = (SqlTransaction)connect.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					var sqlCopy = new SqlBulkCopy((SqlConnection)connect, SqlBulkCopyOptions.KeepNulls, trans);
					sqlCopy.DestinationTableName = targetTable;
					sqlCopy.BatchSize = batchSize;
					sqlCopy.BulkCopyTimeout = bulkCopyTimeout;

					// Columns are mapped by name, so every source column must exist with the same
					// name in the target table.
					foreach (DataColumn col in sourceTable.Columns)
					{
						string colname = col.ColumnName;
						sqlCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(colname, colname));
					}

					sqlCopy.WriteToServer(sourceTable);
					sqlCopy.Close();

					trans.Commit();
				}
			}
		}
	}
}
