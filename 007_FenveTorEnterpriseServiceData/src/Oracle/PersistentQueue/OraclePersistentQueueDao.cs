/*
 * Oracle-specific storage for a task queue. It records per-module timings, item counts, per-item
 * success or failure rows and appended log text, and reads those rows back as paged, filtered
 * statistics. Every writer asks AddParameterWithValue for a placeholder name and splices it into a
 * format string, so the command text and its parameters must be built on the same command object.
 * Writers run through the base ExecuteCommand or ExecuteCommandInTransaction helpers, while the
 * log reader opens its own connections. The completion and failure writers only update
 * BCExecutionLog rows that already exist for the request and item ID, such as rows written by
 * BulkInsertExecutionLog.
 */
using FenveTor.EnterpriseService.Data.Oracle.Supports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.Logging;


namespace FenveTor.EnterpriseService.Data.Oracle.PersistentQueue
{
  public class OraclePersistentQueueDao : FenveTor.EnterpriseService.Data.PersistentQueue.DbPersistentQueueDao
  {
    public OraclePersistentQueueDao(OracleDaoFacade facade) : base(facade) { }

    /// <summary>
    /// Reads a GUID stored as text. A database NULL yields defaultValue, but an unparsable string
    /// yields Guid.Empty, because TryParse overwrites the out variable when it fails.
    /// </summary>
    protected override Guid GetGuid(IDataReader reader, int ordinal, Guid defaultValue)
    {
      if (reader.IsDBNull(ordinal))
      {
        return defaultValue;
      }

      string value = reader.GetString(ordinal);
      Guid result = defaultValue;

      Guid.TryParse(value, out result);

      return result;
    }

    /// <summary>
    /// The request ID is bound as a plain string parameter, and the returned placeholder name goes
    /// into the caller's SQL.
    /// </summary>
    protected override string AddRequestIdParameter(IDbCommand command, string parameterName, string value)
    {
      return AddParameterWithValue(command, parameterName, value);
    }

    /// <summary>
    /// Accumulates elapsed time per request and module in BCPERFORMANCEMEASURE with one anonymous
    /// PL/SQL block, so the update-or-insert takes a single round trip.
    /// </summary>
    protected override void RaisePerformanceMonitoredCore(Contracts.DataContracts.TaskToken queueState, string moduleName, string threadID, long elapsedMs)
    {
      ExecuteCommand(command =>
      {
        string parmRequestID = AddParameterWithValue(command, "requestID", queueState.ExecutionID);
        string parmModuleName = AddParameterWithValue(command, "moduleName", moduleName);
        string parmThreadID = AddParameterWithValue(command, "threadID", threadID);
        string parmElapsedMs = AddParameterWithValue(command, "elapsedMs", elapsedMs);
        // The log time comes from this machine's clock in UTC, not from the database clock.
        string parmDate = AddParameterWithValue(command, "LogTime", DateTime.UtcNow);
        // The UPDATE adds to the stored total and replaces the thread ID and time. SQL%ROWCOUNT =
        // 0 means no row existed yet, so one is inserted. Example: a stored ELAPSEDMS of 100 and
        // an elapsedMs of 40 leave 140; with no stored row, the new row holds 40.
        string query = @" BEGIN   UPDATE BCPERFORMANCEMEASURE SET THREADID = {2}, ELAPSEDMS = ({3} + ELAPSEDMS), LogTime = {4}      WHERE REQUESTID = {0} AND MODULENAME = {1};    IF (SQL%ROWCOUNT = 0 ) then      INSERT INTO BCPERFORMANCEMEASURE (REQUESTID,MODULENAME,THREADID,ELAPSEDMS, LogTime) VALUES ({0}, {1}, {2}, {3}, {4});    END if; END; ";
        command.CommandText = string.Format(query, parmRequestID, parmModuleName, parmThreadID, parmElapsedMs, parmDate);

        command.ExecuteNonQuery();

      }, -1);
    }
    protected override void RaiseTotalItemsEstimatedCore(Contracts.DataContracts.TaskToken queueState, int numberOfItems)
    {
      ExecuteCommand(cmd =>
      {
        // Setting the estimate also resets PassedCount and FailedCount to zero, so any progress
        // counted before this call is lost.
        cmd.CommandText = string.Format(@"UPDATE BCRequestQueue SET PassedCount = 0, FailedCount = 0, ItemsCount = {0} WHERE RequestID = {1} ",
                  AddParameterWithValue(cmd, "itemsCount", numberOfItems),
                AddParameterWithValue(cmd, "RequestID", queueState.ExecutionID));
        cmd.ExecuteNonQuery();
      });
    }

    /// <summary>
    /// The Oracle implementation creates nothing here and returns at once.
    /// </summary>
    protected override void EnsureQueueTableExists()
    {
      return;
    }
    /// <summary>
    /// Builds one WHERE fragment shared by a COUNT query and a paged SELECT on the same connection.
    /// Each command gets its own copy of every parameter, because a parameter collection belongs to
    /// one command. When loadErrorStatistics is set, a second connection then groups the request's
    /// rows by exception type.
    /// </summary>
    protected override WorkItemStatistics GetWorkItemLogsCore(string execID, WorkItemStatus? filter, bool loadErrorStatistics, int pageIndex, int pageSize)
    {
      WorkItemStatistics statistics = new WorkItemStatistics();
      using (var connection = CreateAndOpenDbConnection())
      {
        using (var command = CreateDbCommand(connection))
        {

          using (var countingCommand = CreateDbCommand(connection))
          {
            StringBuilder sbQuery = new StringBuilder();
            string parmRequestID = AddParameterWithValue(command, "ReqIDParam", execID);
            AddParameterWithValue(countingCommand, "ReqIDParam", execID);
            // The RequestID condition always comes first, so sbQuery is never empty and every
            // Length check below adds AND.
            sbQuery.AppendFormat(" RequestID = {0}", parmRequestID);
            if (filter.HasValue)
            {
              switch (filter.Value)
              {
                case WorkItemStatus.Success:
                  {
                    string parmFilter = AddParameterWithValue(command, "FilterParam", WorkItemStatus.Success.ToString());
                    AddParameterWithValue(countingCommand, "FilterParam", WorkItemStatus.Success.ToString());
                    if (sbQuery.Length > 0)
                    {
                      sbQuery.Append(" AND ");
                    }

                    sbQuery.AppendFormat(" \"STATUS\" = {0}", parmFilter);
                  }

                  break;
                case WorkItemStatus.Failed:
                  {
                    string parmFilter = AddParameterWithValue(command, "FilterParam", WorkItemStatus.Failed.ToString());
                    AddParameterWithValue(countingCommand, "FilterParam", WorkItemStatus.Failed.ToString());

                    if (sbQuery.Length > 0)
                    {
                      sbQuery.Append(" AND ");
                    }

                    sbQuery.AppendFormat(" \"STATUS\" = {0}", parmFilter);
                  }
                  break;
                // Skipped means any status other than Success and Failed. It is written as two
                // inequality tests with separately named parameters.
                case WorkItemStatus.Skipped:
                  {
                    string parmFilterSuccessExclude = AddParameterWithValue(command, "SFilterParam", WorkItemStatus.Success.ToString());
                    AddParameterWithValue(countingCommand, "SFilterParam", WorkItemStatus.Success.ToString());
                    if (sbQuery.Length > 0)
                    {
                      sbQuery.Append(" AND ");
                    }

                    sbQuery.AppendFormat(" \"STATUS\" <> {0}", parmFilterSuccessExclude);

                    string parmFilterFailureExclude = AddParameterWithValue(command, "FFilterParam", WorkItemStatus.Failed.ToString());
                    AddParameterWithValue(countingCommand, "FFilterParam", WorkItemStatus.Failed.ToString());
                    if (sbQuery.Length > 0)
                    {
                      sbQuery.Append(" AND ");
                    }

                    sbQuery.AppendFormat(" \"STATUS\" <> {0}", parmFilterFailureExclude);
                  }
                  break;
              }
            }

            // RowNumber orders rows by exception type, then newest first, and the paging below
            // filters on it.
            string query = " SELECT LogTime,ItemID,ItemDetails ,ItemState ,Message ,ExceptionMessage ,ContextData ,LocalizedMessage, EXCEPTIONTYPE, STATUS , ROW_NUMBER() OVER (ORDER BY EXCEPTIONTYPE ASC, LogTime DESC) AS RowNumber FROM BCExecutionLog";
            string CountingQuery = " SELECT COUNT(RequestID) from BCExecutionLog ";
            if (sbQuery.Length > 0)
            {
              query = string.Format("{0} where {1}", query, sbQuery.ToString());
              CountingQuery = string.Format("{0} where {1}", CountingQuery, sbQuery.ToString());
            }

            // A negative pageIndex or pageSize turns paging off. Otherwise rows pageIndex+1
            // through pageIndex+pageSize are returned. For example, pageIndex 20 and pageSize 10
            // give RowNumber 21 to 30, so pageIndex acts as a row offset.
            if ((pageIndex > -1) && (pageSize > -1))
            {
              int startIndex = pageIndex + 1;
              int endIndex = startIndex + pageSize - 1;
              query = " Select * from ( " + query + " ) where RowNumber BETWEEN " + startIndex.ToString() + " AND " + endIndex.ToString();
            }

            countingCommand.CommandText = CountingQuery;
            object countObj = null;
            try
            {
              // The count ignores paging, so ActualCount is the total number of matching rows.
              countObj = countingCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
              throw new Exception("Failed to load execution log details. " + Environment.NewLine + countingCommand.CommandText, ex);
            }
            countingCommand.Dispose();
            // Convert.ToInt32 turns a null scalar into 0.
            statistics.ActualCount = Convert.ToInt32(countObj);
            command.CommandText = query;
            try
            {
              using (var reader = command.ExecuteReader())
              {
                while (reader.Read())
                {
                  // The cast requires statistics.Items to be a List<WorkItemExecutionLog>.
                  WorkItemExecutionLog log = PopulateLogItem(execID, reader);
                  ((List<WorkItemExecutionLog>)statistics.Items).Add(log);
                }
              }
            }
            catch (Exception ex)
            {
              // The error is rethrown with the SQL text attached, which holds placeholder names
              // rather than values.
              throw new Exception("Failed to load execution log details. " + Environment.NewLine + command.CommandText, ex);
            }
          }
        }
      }

      if (loadErrorStatistics)
      {
        using (var connection = CreateAndOpenDbConnection())
        {
          using (var command = CreateDbCommand(connection))
          {
            string parmRequestID = AddParameterWithValue(command, "ReqIDParam", execID);

            // The grouping covers every row of the request and ignores the status filter and
            // paging.
            string query = $" SELECT EXCEPTIONTYPE, COUNT(*) FROM BCEXECUTIONLOG WHERE REQUESTID = {parmRequestID} GROUP BY EXCEPTIONTYPE ";
            command.CommandText = query;
            try
            {
              using (var reader = command.ExecuteReader())
              {
                while (reader.Read())
                {
                  // Empty string and 0 are passed as the fallback values for the type and the
                  // count.
                  var errorType = GetString(reader, 0, string.Empty);
                  var count = GetInt32(reader, 1, 0);
                  statistics.Groups.Add(new ExceptionMeasure { ErrorType = errorType, Count = count });
                }
              }
            }
            catch (Exception ex)
            {
              throw new Exception("Failed to load execution log details. " + Environment.NewLine + query, ex);
            }
          }
        }
      }

      return statistics;
    }
    /// <summary>
    /// The caller's whereClause filters the inner query. Paging is appended after the subquery so
    /// that it can test RowNumber, which numbers requests newest first.
    /// </summary>
    protected override string OnGetNotificationsQueryBuild(string whereClause, string paging)
    {
      return string.Format(@"select * from
                  (SELECT RequestID ,
                    RequestedAt     ,
                    TaskCode        ,
                    StartedAt       ,
                    CompletedAt     ,
                    PercentCompleted,
                    ItemState       ,
                    InitiatedBy     ,
                    InitiatedFrom   ,
                    Notes           ,
                    ItemsCount      ,
                    PassedCount     ,
                    FailedCount     ,
                    LastUpdateAt    ,
                    WorkerProcessID ,
                    Description     ,
                    ROW_NUMBER() OVER (ORDER BY RequestedAt DESC) AS RowNumber
                     FROM BCRequestQueue
                    WHERE {0}
                  )
              {1}"
          , whereClause, paging);
    }
    /// <summary>
    /// Marks an existing BCExecutionLog row as Success, keyed by the request GUID and item ID. The
    /// row count is not checked, so zero matched rows raise no error here.
    /// </summary>
    protected override void RaiseWorkItemCompletedCore(Contracts.DataContracts.TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string details, string message)
    {
      ExecuteCommand(command =>
      {
        string parmRequestID = AddParameterWithValue(command, "requestID", new Guid(queueState.ExecutionID));
        string parmWorkItemID = AddParameterWithValue(command, "workItemID", workItemID);
        string parmLogTime = AddParameterWithValue(command, "LogTime", DateTime.UtcNow);
        // Concatenating string.Empty turns a null status or description into an empty string.
        string parmItemState = AddParameterWithValue(command, "ItemState", workItemStatus + string.Empty);
        string parmMessage = AddParameterWithValue(command, "Message", TruncateNVARCHAR22000(message));
        string parmItemDetails = AddParameterWithValue(command, "ItemDetails", workItemDesc + string.Empty);
        string parmStatus = AddParameterWithValue(command, "STATUSParam", WorkItemStatus.Success.ToString());
        string parmExceptionMessage = AddParameterWithValue(command, "ExceptionMessage", TruncateNVARCHAR22000(details));
        // details is appended to any ExceptionMessage already stored rather than replacing it, and
        // NVL covers a column that is still NULL.
        string query = string.Format("UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4} , ItemDetails = {5}, STATUS = {6}, ExceptionMessage = NVL(ExceptionMessage,'') || {7}   WHERE RequestID = {0} And ItemID = {1}",
          parmRequestID, parmWorkItemID, parmLogTime, parmItemState, parmMessage, parmItemDetails, parmStatus, parmExceptionMessage);


        command.CommandText = query;
        command.ExecuteNonQuery();
      }, -1);
    }

    /// <summary>
    /// Marks an existing row as Failed and stores the diagnosis of finalizerException. The combined
    /// stack trace goes to ContextData, the combined message to LocalizedMessage, the diagnostic
    /// string is appended to ExceptionMessage, and the actual type goes to EXCEPTIONTYPE, which
    /// GetWorkItemLogsCore sorts and groups by.
    /// </summary>
    protected override void RaiseWorkItemFailedCore(Contracts.DataContracts.TaskToken queueState, string workItemID, string workItemDesc, string workItemStatus, string workItemComment, Exception finalizerException, string message)
    {
      this.ExecuteCommand(cmd =>
      {
        string parmRequestID = AddParameterWithValue(cmd, "requestID", new Guid(queueState.ExecutionID));
        string parmWorkItemID = AddParameterWithValue(cmd, "workItemID", workItemID);
        string parmLogTime = AddParameterWithValue(cmd, "LogTime", DateTime.UtcNow);
        string parmItemState = AddParameterWithValue(cmd, "ItemState", workItemStatus + string.Empty);
        string parmMessage = AddParameterWithValue(cmd, "Message", TruncateNVARCHAR22000(message));
        string parmItemDetails = AddParameterWithValue(cmd, "ItemDetails", workItemDesc + string.Empty);
        ExceptionHelper.ExceptionDiagnosisResult diag = ExceptionHelper.Diagnose(finalizerException);
        string ExceptionContextData = AddParameterWithValue(cmd, "Ctx", diag.CombinedStackTrace);
        string exceptionDetails = ExceptionHelper.ToDiagnosticsString(diag);
        string parmExceptionMessage = AddParameterWithValue(cmd, "ExceptionMessage", TruncateNVARCHAR22000(exceptionDetails));
        string parmExceptionLocMessage = AddParameterWithValue(cmd, "LocMessage", diag.CombinedMessage);
        string parmExceptionType = AddParameterWithValue(cmd, "EXCEPTIONTYPE", diag.ActualType);
        string parmStatus = AddParameterWithValue(cmd, "STATUSParam", WorkItemStatus.Failed.ToString());

        string query = string.Format("UPDATE BCExecutionLog SET LogTime = {2}, ItemState = {3}, Message = {4}, ContextData = {5}, LocalizedMessage = {6} , ItemDetails = {7} , ExceptionMessage = NVL(ExceptionMessage,'') || {8}, EXCEPTIONTYPE = {9}, STATUS = {10}  WHERE RequestID = {0} And ItemID = {1}",
        parmRequestID, parmWorkItemID, parmLogTime, parmItemState, parmMessage, ExceptionContextData, parmExceptionLocMessage, parmItemDetails, parmExceptionMessage, parmExceptionType, parmStatus);
        cmd.CommandText = query;
        cmd.ExecuteNonQuery();
      }, -1);
    }

    protected override void OnAppendExecutionLog(string requestId, string itemId, string message)
    {
      ExecuteCommandInTransaction(command =>
      {
        // Placeholders are passed in the order item, request, message, so {0} is ItemID, {1} is
        // RequestID and {2} is the appended text. The message parameter is then retyped to NClob,
        // and unlike the other writers this one does not truncate the text.
        command.CommandText = string.Format("UPDATE BCExecutionLog SET ExceptionMessage=NVL(ExceptionMessage,'') || {2} WHERE RequestID={1} AND ItemID={0}",  AddParameterWithValue(command, "IID", itemId),  AddParameterWithValue(command, "RID", requestId), AddParameterWithValue(command, "MESS", message));
        ((OracleParameter)command.Parameters[":MESS"]).OracleType = OracleType.NClob;
        // Exactly one row must match; zero or several matched rows throw.
        var result = command.ExecuteNonQuery();

        if (result != 1)
          throw new InvalidOperationException(string.Format("Failed to update row: {0}", itemId));

      });
    }
    /// <summary>
    /// Inserts each row of sourceTable with one prepared INSERT, changing only the parameter values
    /// between executions, so the statement text is prepared once.
    /// </summary>
    protected override void BulkInsertExecutionLog(DataTable sourceTable)
    {
      int bulkLength = 300;
      ExecuteCommand(cmd =>
      {

        var oraParams = ((OracleCommand)cmd).Parameters;

        OracleParameter paramReqID = oraParams.Add(":RequestID", OracleType.NVarChar);
        OracleParameter paramItemID = oraParams.Add(":ItemID", OracleType.NVarChar);
        OracleParameter paramLogTime = oraParams.Add(":LogTime", OracleType.Timestamp);
        OracleParameter paramItemState = oraParams.Add(":ItemState", OracleType.NVarChar);
        OracleParameter paramMessage = oraParams.Add(":Message", OracleType.NVarChar);
        OracleParameter paramStatus = oraParams.Add(":Status", OracleType.NVarChar);
        OracleParameter paramItemDetails = oraParams.Add(":ItemDetails", OracleType.NVarChar);
        OracleParameter paramContextData = oraParams.Add(":ContextData", OracleType.NVarChar);
        OracleParameter paramExceptionMessage = oraParams.Add(":ExceptionMessage", OracleType.NVarChar);
        OracleParameter paramLocalizedMessage = oraParams.Add(":LocalizedMessage", OracleType.NVarChar);
        OracleParameter paramExceptionType = oraParams.Add(":ExceptionType", OracleType.NVarChar);
        // The format arguments follow the column list, not the order the parameters were added:
        // Status is added sixth but bound last.
        string sql = string.Format("INSERT INTO BCExecutionLog (RequestID,ItemID,LogTime,ItemState,Message,ContextData,LocalizedMessage,ItemDetails,ExceptionMessage,ExceptionType,Status) VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10})"
        , paramReqID.ParameterName, paramItemID.ParameterName, paramLogTime.ParameterName, paramItemState.ParameterName, paramMessage.ParameterName, paramContextData.ParameterName, paramLocalizedMessage.ParameterName, paramItemDetails.ParameterName, paramExceptionMessage.ParameterName, paramExceptionType.ParameterName, paramStatus.ParameterName);
        cmd.CommandText = sql;
        cmd.Prepare();
        foreach (DataRow row in sourceTable.Rows)
        {
          // RequestID is written as text through ToString, whatever type the column holds.
          paramReqID.Value = row["RequestID"].ToString();
          paramItemID.Value = row["ItemID"];
          // LogTime must hold a DateTime in every row, because the cast throws otherwise. Values
          // are converted to UTC to match the other writers.
          paramLogTime.Value = ((DateTime)row["LogTime"]).ToUniversalTime(); //Set independently from the DB
          paramItemState.Value = row["ItemState"];
          // Only Message and ExceptionMessage go through TruncateNVARCHAR22000; the other text
          // columns are written as they stand.
          paramMessage.Value = TruncateNVARCHAR22000(row["Message"]?.ToString());
          paramContextData.Value = row["ContextData"] ?? string.Empty;
          paramLocalizedMessage.Value = row["LocalizedMessage"] ?? string.Empty;
          paramItemDetails.Value = row["ItemDetails"] ?? string.Empty;
          paramExceptionMessage.Value = TruncateNVARCHAR22000(row["ExceptionMessage"]?.ToString());
          paramExceptionType.Value = row["ExceptionType"] ?? string.Empty;
          paramStatus.Value = row["Status"] ?? string.Empty;
          // There is one execution per row, and an exception on any row stops the loop.
          cmd.ExecuteNonQuery();
        }


      }, bulkLength);
    }

  }
}
