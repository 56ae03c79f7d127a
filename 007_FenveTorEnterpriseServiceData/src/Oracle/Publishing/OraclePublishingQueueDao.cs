/*
 * Stores and queries publishing-queue rows in the Oracle table BCPublishingQueue, overriding hooks
 * of DbPublishingQueueDao with Oracle SQL. OnAdd inserts a batch inside one transaction and can
 * first look for matching pending rows, committing or rolling back by BatchCommitKind. Update, log
 * append and the several query builders all bind values as parameters through
 * AddParameterWithValue and splice the names it returns into the SQL text. Custom columns travel
 * as the $(CustomColumns) and $(CustomColumnValues) placeholders, which are replaced with
 * double-quoted column names and parameter lists. Because AddParameters rewrites those
 * placeholders, a command's text must be set before its parameters are added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.OracleClient;
using System.Linq;
using System.Text.RegularExpressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Publishing;

namespace FenveTor.EnterpriseService.Data.Oracle.Publishing
{
    /// <summary>
    /// Oracle variant of the queue DAO; connections, commands and parameter helpers come from the
    /// base class and the facade passed in.
    /// </summary>
    public class OraclePublishingQueueDao : DbPublishingQueueDao
    {
        #region Constructor

        public OraclePublishingQueueDao(OracleDaoFacade facade)
            : base(facade)
        {
        }

        #endregion

        #region Add

        /// <summary>
        /// Returns a map from each input row to the existing rows that block it; rows left out of
        /// the map were inserted and had their Id filled, unless the batch was rolled back.
        /// </summary>
        protected override Dictionary<DbPubQueueRow, List<DbPubQueueRow>> OnAdd(
            IEnumerable<DbPubQueueRow> rows, BatchCommitKind mode)
        {
            var result = new Dictionary<DbPubQueueRow, List<DbPubQueueRow>>();

            // An empty or null batch opens no connection and reports no conflicts.
            if (rows == null || !rows.Any()) { return result; }

            using (var connection = this.CreateAndOpenDbConnection())
            {
                // Kept outside the try so the catch block can roll back only when BeginTransaction
                // has already succeeded.
                IDbTransaction transaction = null;
                try
                {
                    transaction = connection.BeginTransaction();

                    foreach (var row in rows)
                    {
                        var similarRows = new List<DbPubQueueRow>();
                        // Always skips the duplicate lookup entirely, so every row is inserted;
                        // the other modes query first.
                        if (mode != BatchCommitKind.Always)
                        {
                            using (var existsCommand = this.CreateDbCommand(connection, transaction,
                                -1))
                            {
                                // A row counts as a duplicate when source, target, document, job
                                // and user match, revision and both option columns match or are
                                // both NULL, and the existing row is either untouched or processed
                                // but not yet published, canceled or obsolete.
                                existsCommand.CommandText = @"SELECT 
		""ID"", ""JobName"", ""SourceSystemId"", ""TargetSystemId"", ""DocumentID"", ""DocumentPath"", ""RevisionID"", 
		""Revision"", ""RequestUserName"", ""RequestDate"", ""PublishOptions"", ""RenderOptions"", ""Processed"", 
		""ProcessDate"", ""ProcessComments"", ""Published"", ""Canceled"", ""CancelDate"", ""CancelComments"", 
		""Obsolete"", ""ObsoleteDate"", ""ObsoleteComments"", ""RetryDate"", ""RetryCount"" 
	FROM BCPublishingQueue WHERE 
		(""SourceSystemId"" = :pSourceSystemId AND ""TargetSystemId"" = :pTargetSystemId AND ""DocumentID"" = :pDocumentID AND 
		(""RevisionID"" = :pRevisionID OR ""RevisionID"" IS NULL AND :pRevisionID IS NULL) AND 
		(""RenderOptions"" = :pRenderOptions OR ""RenderOptions"" IS NULL AND :pRenderOptions IS NULL) AND 
		(""PublishOptions"" = :pPublishOptions OR ""PublishOptions"" IS NULL AND :pPublishOptions IS NULL) AND 
		""JobName"" = :pJobName AND ""RequestUserName"" = :pRequestUserName) AND 
		((""Processed"" = 0 AND ""Published"" = 0 AND ""Canceled"" = 0 AND ""Obsolete"" = 0) OR 
		(""Processed"" = 1 AND ""Published"" = 0 AND ""Canceled"" = 0 AND ""Obsolete"" = 0))";

                                // Empty revision and option strings are bound as DBNull, so they
                                // match the NULL branch of the comparisons above.
                                this.AddParametersCheckQuery(existsCommand, row);
                                using (var reader = existsCommand.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        var item = this.ExtractData(reader, null);

                                        similarRows.Add(item);
                                    }
                                }
                            }

                            // Only rows with at least one match enter the result, so an empty
                            // result means every row was unique.
                            if (similarRows.Any())
                            {
                                result[row] = similarRows;
                            }
                        }

                        // A row with matches is not inserted in any mode; under AnyUnique the
                        // other rows still go in.
                        if (!similarRows.Any())
                        {
                            using (var insertCommand = this.CreateDbCommand(connection, transaction,
                                -1))
                            {
                                // Output parameter that receives the new ID from the RETURNING ...
                                // INTO clause; it is added before AddParameters, which is why that
                                // call skips its own :pid.
                                var transactionIdParam = insertCommand.CreateParameter();
                                transactionIdParam.ParameterName = ":pid";
                                transactionIdParam.DbType = DbType.Int32;
                                transactionIdParam.Direction = ParameterDirection.ReturnValue;
                                insertCommand.Parameters.Add(transactionIdParam);

                                // The $(CustomColumns) and $(CustomColumnValues) placeholders must
                                // be in the text before AddParameters runs, because it rewrites
                                // them into the extra column and parameter lists.
                                insertCommand.CommandText = @" INSERT
                INTO BCPublishingQueue
                (
                ""JobName""         ,
                ""SourceSystemId""  ,
                ""TargetSystemId""  ,
                ""DocumentID""      ,
                ""DocumentPath""    ,
                ""RevisionID""      ,
                ""Revision""        ,
                ""RequestUserName"" ,
                ""RequestDate""     ,
                ""PublishOptions""  ,
                ""RenderOptions""   ,
                ""Processed""       ,
                ""ProcessDate""     ,
                ""ProcessComments"" ,
                ""Published""       ,
                ""Canceled""        ,
                ""CancelDate""      ,
                ""CancelComments""  ,
                ""Obsolete""        ,
                ""ObsoleteDate""    ,
                ""ObsoleteComments"",
                ""RetryDate""       ,
                ""RetryCount""						
                $(CustomColumns))
                VALUES
                (
                :pJobName         ,
                :pSourceSystemId  ,
                :pTargetSystemId  ,
                :pDocumentID      ,
                :pDocumentPath    ,
                :pRevisionID      ,
                :pRevision        ,
                :pRequestUserName ,
                :pRequestDate     ,
                :pPublishOptions  ,
                :pRenderOptions   ,
                :pProcessed       ,
                :pProcessDate     ,
                :pProcessComments ,
                :pPublished       ,
                :pCanceled        ,
                :pCancelDate      ,
                :pCancelComments  ,
                :pObsolete        ,
                :pObsoleteDate    ,
                :pObsoleteComments,
                :pRetryDate       ,
                :pRetryCount					
                $(CustomColumnValues))
            RETURNING ID
                INTO :pid";

                                this.AddParameters(insertCommand, row, false);

                                // The returned scalar is ignored; the generated key arrives
                                // through the :pid parameter.
                                insertCommand.ExecuteScalar();

                                row.Id = (int)transactionIdParam.Value;
                            }
                        }
                    }

                    // AllUnique commits only if no row had a match, AnyUnique commits whatever was
                    // inserted, and any other mode or case falls through to rollback.
                    if (mode == BatchCommitKind.Always ||
                        mode == BatchCommitKind.AllUnique && !result.Any() ||
                        mode == BatchCommitKind.AnyUnique)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        // After rollback no inserted ID survives, so every row's Id is reset to 0,
                        // including rows that were inserted earlier in this loop.
                        transaction.Rollback();

                        foreach (var row in rows)
                        {
                            row.Id = 0;
                        }
                    }

                    // The conflict map is returned even when the batch was rolled back, so callers
                    // can see which rows caused it.
                    return result;
                }
                catch
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }

                    // Rethrows the original exception after rolling back; the using block then
                    // disposes the connection.
                    throw;
                }
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Overwrites every standard column of the row identified by row.Id. The text has no
        /// $(CustomColumns) placeholder, so AddParameters binds no custom column values here.
        /// </summary>
        protected override void OnUpdate(DbPubQueueRow row)
        {
            this.ExecuteCommand(command =>
            {
                command.CommandText = @" UPDATE BCPublishingQueue
        SET   ""JobName""          = :pJobName         ,
              ""SourceSystemId""   = :pSourceSystemId  ,
              ""TargetSystemId""   = :pTargetSystemId  ,
              ""DocumentID""       = :pDocumentID      ,
              ""DocumentPath""     = :pDocumentPath    ,
              ""RevisionID""       = :pRevisionID      ,
              ""Revision""         = :pRevision        ,
              ""RequestUserName""  = :pRequestUserName ,
              ""RequestDate""      = :pRequestDate     ,
              ""PublishOptions""   = :pPublishOptions  ,
              ""RenderOptions""    = :pRenderOptions   ,
              ""Processed""        = :pProcessed       ,
              ""ProcessDate""      = :pProcessDate     ,
              ""ProcessComments""  = :pProcessComments ,
              ""Published""        = :pPublished       ,
              ""Canceled""         = :pCanceled        ,
              ""CancelDate""       = :pCancelDate      ,
              ""CancelComments""   = :pCancelComments  ,
              ""Obsolete""         = :pObsolete        ,
              ""ObsoleteDate""     = :pObsoleteDate    ,
              ""ObsoleteComments"" = :pObsoleteComments,
              ""RetryDate""        = :pRetryDate       ,
              ""RetryCount""       = :pRetryCount
              WHERE ""ID""         = :pid";

                // Binds :pid from row.Id together with all column values.
                this.AddParameters(command, row);

                // Zero affected rows means no row has that ID; this is reported as an exception
                // rather than ignored.
                if (command.ExecuteNonQuery() == 0)
                {
                    throw new InvalidOperationException(string.Format("Failed to update row: ID = {0}", row.Id));
                }
            }, -1);
        }

        #endregion

        #region Append Process Log

        /// <summary>
        /// Appends message to the existing ProcessLog of row id inside a transaction, treating a
        /// NULL log as empty.
        /// </summary>
        protected override void OnAppendProcessLog(int id, string message)
        {
            this.ExecuteCommandInTransaction(command =>
            {
                // The {0} and {1} slots receive the parameter names returned by
                // AddParameterWithValue, so the values are bound, not inlined.
                command.CommandText =
                    string.Format(@" UPDATE BCPublishingQueue
             SET BCPublishingQueue.""ProcessLog"" = NVL(BCPublishingQueue.""ProcessLog"", '')
                || {0}
                WHERE ID = {1}",
                        this.AddParameterWithValue(command, "ProcessLogParam", message),
                        this.AddParameterWithValue(command, "IDParam", id));

                ((OracleParameter)command.Parameters[":ProcessLogParam"]).OracleType = OracleType.NClob;

                // Fails when no row carries the given id.
                if (command.ExecuteNonQuery() == 0)
                {
                    throw new InvalidOperationException(string.Format("Failed to update row: ID = {0}", id));
                }
            }, -1);
        }

        #endregion

        #region Get By Id

        /// <summary>
        /// Builds the select-by-ID text for the base class; the {0} slot is left for the caller to
        /// fill with the id.
        /// </summary>
        protected override string OnGetByIdCommand(IEnumerable<string> customColumnNames)
        {
            var customColumnList = new List<string>();
            if (customColumnNames != null)
            {
                foreach (var customColumnName in customColumnNames)
                {
                    // Each name is wrapped in double quotes with embedded quotes doubled, so
                    // my"col becomes "my""col".
                    customColumnList.Add(string.Format("\"{0}\"", (customColumnName ?? string.Empty).Replace("\"", "\"\"")));
                }
            }
            // With no custom columns the placeholder disappears; otherwise it yields a leading
            // comma list such as , "Region", "Owner".
            var customColumns = customColumnList.Count == 0
                ? string.Empty
                : ", " + string.Join(", ", customColumnList.ToArray()) + " ";

            return Regex.Replace(@"SELECT ""ID"", ""JobName"", ""SourceSystemId"", ""TargetSystemId"", ""DocumentID"", ""DocumentPath"", ""RevisionID"", ""Revision"", ""RequestUserName"", ""RequestDate"", ""PublishOptions"", ""RenderOptions"", ""Processed"", ""ProcessDate"", ""ProcessComments"", ""Published"", ""Canceled"", ""CancelDate"", ""CancelComments"", ""Obsolete"", ""ObsoleteDate"", ""ObsoleteComments"", ""RetryDate"", ""RetryCount""$(CustomColumns) FROM BCPublishingQueue WHERE ID = {0}", @"\$\(CustomColumns\)", customColumns, RegexOptions.IgnoreCase);
        }

        #endregion

        #region Get Items

        /// <summary>
        /// Loads queue rows matching the optional filters, paged when both pageNumber and pageSize
        /// are positive, and reports the total match count through totalCount.
        /// </summary>
        protected override IList<DbPubQueueRow> OnGetItems(string jobName, string sourceSystemName,
            string targetSystemName, bool? processed, bool? published, bool? canceled, bool? obsolete,
            string requestUserName, DateTime? startRequestDate, DateTime? endRequestDate,
            IEnumerable<QueueItemOrderDefinition> sortDefinitions, IDictionary<string, object> customColumns,
            int pageNumber, int pageSize, out int totalCount)
        {
            var result = new List<DbPubQueueRow>();

            using (var connection = this.CreateAndOpenDbConnection())
            using (var countCommand = this.CreateDbCommand(connection, null, CommandType.Text, null, -1))
            {
                using (var command = this.CreateDbCommand(connection, null, CommandType.Text, null, -1))
                {
                    // Fills both commands with the same WHERE clause and parameters; command gets
                    // the select or paged text, countCommand the COUNT(*) text.
                    this.GetSelectCommand(jobName, sourceSystemName, targetSystemName, processed, published, canceled, obsolete, requestUserName, startRequestDate, endRequestDate, sortDefinitions, customColumns, pageNumber, pageSize, countCommand, command);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Custom column names are passed on so ExtractData can read those
                            // extra projected columns.
                            var item = this.ExtractData(reader, customColumns != null ? customColumns.Keys : null);

                            result.Add(item);
                        }
                    }
                }

                // With paging the total comes from a separate COUNT(*) over all matches; without
                // paging every match was already read, so the list length is the total.
                if (pageSize > 0 && pageNumber > 0 && countCommand != null)
                {
                    countCommand.Connection = connection;
                    totalCount = Convert.ToInt32(countCommand.ExecuteScalar());
                }
                else
                {
                    totalCount = result.Count;
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps the given projections and filter in a ROW_NUMBER query and keeps rows with rn
        /// above pageNumber and up to pageNumber plus pageSize; for example pageNumber 40 and
        /// pageSize 20 keep rn 41 through 60, so pageNumber acts as a row offset here.
        /// </summary>
        protected override string ComposeSearchCommand(Int32 pageNumber, Int32 pageSize, String projections, String where, String orderBy)
        {
            return String.Format("SELECT * FROM ( SELECT {1}, ROW_NUMBER() OVER( order by {0} ) rn from BCPublishingQueue WHERE {2} ) where rn > {3} and rn <= {4}", orderBy, projections, where, pageNumber, pageSize + pageNumber);
        }

        /// <summary>
        /// Builds matching WHERE clauses for the data and count commands, adding each filter
        /// parameter to both because the count text reuses the same filter string.
        /// </summary>
        private IDbCommand GetSelectCommand(string jobName, string sourceSystemName, string targetSystemName,
            bool? processed, bool? published, bool? canceled, bool? obsolete, string requestUserName,
            DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions,
            IDictionary<string, object> customColumns, int pageNumber, int pageSize, IDbCommand countCommand,
            IDbCommand command
            )
        {
            // Each entry is one equality or range condition; they are joined with AND.
            var filters = new List<string>();
            if (!string.IsNullOrEmpty(jobName))
            {
                this.AddParameterAndCreateStatement("JobName", jobName, countCommand, command, filters);
            }

            if (!string.IsNullOrEmpty(sourceSystemName))
            {
                this.AddParameterAndCreateStatement("SourceSystemId", sourceSystemName, countCommand, command, filters);
            }

            if (!string.IsNullOrEmpty(targetSystemName))
            {
                this.AddParameterAndCreateStatement("TargetSystemId", targetSystemName, countCommand, command, filters);
            }

            if (processed.HasValue)
            {
                this.AddParameterAndCreateStatement("Processed", processed.Value, countCommand, command, filters);
            }

            if (published.HasValue)
            {
                this.AddParameterAndCreateStatement("Published", published.Value, countCommand, command, filters);
            }

            if (obsolete.HasValue)
            {
                this.AddParameterAndCreateStatement("Obsolete", obsolete.Value, countCommand, command, filters);
            }

            if (canceled.HasValue)
            {
                this.AddParameterAndCreateStatement("Canceled", canceled.Value, countCommand, command, filters);
            }

            if (!string.IsNullOrEmpty(requestUserName))
            {
                this.AddParameterAndCreateStatement("RequestUserName", requestUserName, countCommand, command, filters);
            }

            // Dates are converted with DbBaseDao.ToUniversalTime before binding. Both bounds give
            // an inclusive BETWEEN, and a single bound gives >= or <=.
            if (startRequestDate.HasValue && endRequestDate.HasValue)
            {
                var paramStart = this.AddParameterWithValue(command, "StartRequestDate", DbBaseDao.ToUniversalTime(startRequestDate.Value));
                var paramEnd = this.AddParameterWithValue(command, "EndRequestDate", DbBaseDao.ToUniversalTime(endRequestDate.Value));
                filters.Add(string.Format("\"RequestDate\" BETWEEN {0} AND {1}", paramStart, paramEnd));

                this.AddParameterWithValue(countCommand, "StartRequestDate", DbBaseDao.ToUniversalTime(startRequestDate.Value));
                this.AddParameterWithValue(countCommand, "EndRequestDate", DbBaseDao.ToUniversalTime(endRequestDate.Value));
            }
            else if (startRequestDate.HasValue)
            {
                var paramDate = this.AddParameterWithValue(command, "StartRequestDate", DbBaseDao.ToUniversalTime(startRequestDate.Value));
                this.AddParameterWithValue(countCommand, "StartRequestDate", DbBaseDao.ToUniversalTime(startRequestDate.Value));
                filters.Add(string.Format("\"RequestDate\" >= {0}", paramDate));
            }
            else if (endRequestDate.HasValue)
            {
                var paramDate = this.AddParameterWithValue(command, "EndRequestDate", DbBaseDao.ToUniversalTime(endRequestDate.Value));
                filters.Add(string.Format("\"RequestDate\" <= {0}", paramDate));

                this.AddParameterWithValue(countCommand, "EndRequestDate", DbBaseDao.ToUniversalTime(endRequestDate.Value));
            }

            // Every custom column key is added to the projection, but only keys with a non-null
            // value become equality filters.
            var customColumnList = new List<string>();

            if (customColumns != null)
            {
                var customParamIndex = 0;
                foreach (var customColumnName in customColumns.Keys)
                {
                    var entryValue = customColumns[customColumnName];
                    var quotedColumnName = string.Format("\"{0}\"", (customColumnName ?? string.Empty).Replace("\"", "\"\""));

                    customColumnList.Add(quotedColumnName);

                    if (entryValue != null)
                    {
                        // The index counts only filtered columns, so values Region=EU, Owner=null,
                        // Site=X yield CustomColumnParam0 and CustomColumnParam1.
                        var columnParamName = "CustomColumnParam" + customParamIndex;
                        customParamIndex++;

                        var columnParam = this.AddParameterWithValue(command, columnParamName, entryValue);
                        this.AddParameterWithValue(countCommand, columnParamName, entryValue);

                        filters.Add(string.Format("{0} = {1}", quotedColumnName, columnParam));
                    }
                }
            }

            var filter = filters.Count > 0 ? string.Join(" AND ", filters.ToArray()) : string.Empty;

            var orderByList = new List<string>();
            if (sortDefinitions != null)
            {
                foreach (var sortDefinition in sortDefinitions)
                {
                    // Each sort entry is a quoted property name followed by the Direction value
                    // formatted as-is; entries are joined in the order given.
                    orderByList.Add(string.Format("\"{0}\" {1}", (sortDefinition.PropertyName ?? string.Empty).Replace("\"", "\"\""), sortDefinition.Direction));
                }
            }

            // Without sort definitions rows are ordered by RequestDate.
            var orderBy = orderByList.Count > 0 ? string.Join(", ", orderByList.ToArray()) : "\"RequestDate\"";

            var customColumnsString = customColumnList.Count == 0
                ? string.Empty
                : ", " + string.Join(", ", customColumnList.ToArray()) + " ";

            if (pageSize > 0 && pageNumber > 0)
            {
                // The inner query numbers the filtered rows by the ORDER BY, and the outer query
                // keeps rn in the half-open range between :MinRow and :MaxRow.
                var pageCommand = Regex.Replace("select \"ID\", \"JobName\", \"SourceSystemId\", \"TargetSystemId\", \"DocumentID\", \"DocumentPath\", \"RevisionID\", \"Revision\", \"RequestUserName\", \"RequestDate\", \"PublishOptions\", \"RenderOptions\", \"Processed\", \"ProcessDate\", \"ProcessComments\", \"Published\", \"Canceled\", \"CancelDate\", \"CancelComments\", \"Obsolete\", \"ObsoleteDate\", \"ObsoleteComments\", \"RetryDate\", \"RetryCount\"$(CustomColumns) from ( select \"ID\", \"JobName\", \"SourceSystemId\", \"TargetSystemId\", \"DocumentID\", \"DocumentPath\", \"RevisionID\", \"Revision\", \"RequestUserName\", \"RequestDate\", \"PublishOptions\", \"RenderOptions\", \"Processed\", \"ProcessDate\", \"ProcessComments\", \"Published\", \"Canceled\", \"CancelDate\", \"CancelComments\", \"Obsolete\", \"ObsoleteDate\", \"ObsoleteComments\", \"RetryDate\", \"RetryCount\"$(CustomColumns), ROW_NUMBER() OVER( order by {0} ) rn from BCPublishingQueue {1} ) where rn > :MinRow and rn <= :MaxRow", @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);

                // Page numbers start at 1; for page 3 with size 20, minRow is 40 and maxRow is 60,
                // selecting rows 41 to 60.
                var minRow = ((pageNumber - 1) * pageSize);
                var maxRow = Math.Max(0, (pageNumber * pageSize));

                // These paging parameters go only on the data command; the count text does not
                // reference them.
                command.Parameters.Add(new OracleParameter(":MinRow", minRow));
                command.Parameters.Add(new OracleParameter(":MaxRow", maxRow));

                // {0} receives the ORDER BY list and {1} the optional WHERE clause.
                command.CommandText = string.Format(pageCommand, orderBy, !string.IsNullOrEmpty(filter) ? " WHERE " + filter : string.Empty);
            }
            else
            {
                var selectCommand = Regex.Replace(@"SELECT ""ID"", ""JobName"", ""SourceSystemId"", ""TargetSystemId"", ""DocumentID"", ""DocumentPath"", ""RevisionID"", ""Revision"", ""RequestUserName"", ""RequestDate"", ""PublishOptions"", ""RenderOptions"", ""Processed"", ""ProcessDate"", ""ProcessComments"", ""Published"", ""Canceled"", ""CancelDate"", ""CancelComments"", ""Obsolete"", ""ObsoleteDate"", ""ObsoleteComments"", ""RetryDate"", ""RetryCount""$(CustomColumns) FROM BCPublishingQueue {0} ORDER BY {1}", @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);
                command.CommandText = string.Format(selectCommand, !string.IsNullOrEmpty(filter) ? " WHERE " + filter : string.Empty, orderBy);
            }

            // Counts every match regardless of paging, sharing the filter and parameters built
            // above.
            countCommand.CommandText = string.Format("{0}{1}", @"SELECT COUNT(*) FROM BCPublishingQueue",
                !string.IsNullOrEmpty(filter) ? " WHERE " + filter : string.Empty);

            return command;
        }

        /// <summary>
        /// Binds one equality filter as a parameter named column plus Param on both commands and
        /// records the condition using the name returned for the data command.
        /// </summary>
        private void AddParameterAndCreateStatement(string columnName, object value, IDbCommand countCommand, IDbCommand command, List<string> filterList)
        {
            var columnNameParam = columnName + "Param";

            this.AddParameterWithValue(countCommand, columnNameParam, value);

            var columnParam = this.AddParameterWithValue(command, columnNameParam, value);
            filterList.Add(string.Format("\"{0}\" = {1}", columnName, columnParam));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Binds the parameters the duplicate check compares on; AddParameters reuses it so the
        /// insert and update statements get the same values and null handling.
        /// </summary>
        private void AddParametersCheckQuery(IDbCommand command, DbPubQueueRow row)
        {
            this.AddParameterWithValue(command, "pJobName", row.JobName);
            this.AddParameterWithValue(command, "pSourceSystemId", row.SourceName);
            this.AddParameterWithValue(command, "pTargetSystemId", row.TargetName);
            this.AddParameterWithValue(command, "pDocumentID", row.ItemId);
            this.AddParameterWithValue(command, "pRevisionID",
                string.IsNullOrEmpty(row.RevisionId) ? (object)DBNull.Value : row.RevisionId);
            this.AddParameterWithValue(command, "pRequestUserName", row.RequestUserName);
            this.AddParameterWithValue(command, "pPublishOptions",
                string.IsNullOrEmpty(row.PublishOptions) ? (object)DBNull.Value : row.PublishOptions);
            this.AddParameterWithValue(command, "pRenderOptions",
                string.IsNullOrEmpty(row.RenderOptions) ? (object)DBNull.Value : row.RenderOptions);
        }

        /// <summary>
        /// Binds every column parameter of the row. If the text holds the $(CustomColumns)
        /// placeholder it first adds one parameter per custom column and rewrites both
        /// placeholders; addIdParam is false for inserts, where :pid is an output.
        /// </summary>
        private void AddParameters(IDbCommand command, DbPubQueueRow row, bool addIdParam = true)
        {
            // The placeholder is matched case-insensitively, the same way Regex.Replace below
            // finds it.
            if (command.CommandType == CommandType.Text && command.CommandText.IndexOf("$(CustomColumns)", StringComparison.OrdinalIgnoreCase) != -1)
            {
                var customColumnList = new List<string>();
                var customColumnParamList = new List<string>();

                foreach (var customColumnName in row.CustomColumns.Keys)
                {
                    var columnName = string.Format(@"""{0}""", (customColumnName ?? string.Empty).Replace("\"", "\"\""));
                    // Parameters are numbered in key order, pCustomColumn0, pCustomColumn1 and so
                    // on, so the column list and value list line up position by position.
                    var columnParam = this.AddParameterWithValue(command, "pCustomColumn" + customColumnParamList.Count,
                        row.CustomColumns[customColumnName]);

                    customColumnList.Add(columnName);
                    customColumnParamList.Add(columnParam);
                }

                // Two custom columns Region and Owner give , "Region", "Owner" for the column slot
                // and the two returned parameter names, comma separated, for the values slot.
                var customColumnsString = customColumnList.Count == 0
                    ? string.Empty
                    : ", " + string.Join(", ", customColumnList.ToArray()) + " ";

                var customColumnValuesString = customColumnParamList.Count == 0
                    ? string.Empty
                    : ", " + string.Join(", ", customColumnParamList.ToArray()) + " ";

                command.CommandText = Regex.Replace(command.CommandText, @"\$\(CustomColumns\)", customColumnsString,
                    RegexOptions.IgnoreCase);

                command.CommandText = Regex.Replace(command.CommandText, @"\$\(CustomColumnValues\)", customColumnValuesString,
                    RegexOptions.IgnoreCase);
            }

            if (addIdParam)
            {
                this.AddParameterWithValue(command, "pid", row.Id);
            }

            this.AddParametersCheckQuery(command, row);

            this.AddParameterWithValue(command, "pDocumentPath", row.DocumentPath);
            this.AddParameterWithValue(command, "pRevision",
                string.IsNullOrEmpty(row.Revision) ? (object)DBNull.Value : row.Revision);
            // All date columns are converted with DbBaseDao.ToUniversalTime; nullable dates
            // without a value are bound as DBNull.
            this.AddParameterWithValue(command, "pRequestDate", DbBaseDao.ToUniversalTime(row.RequestDate));
            this.AddParameterWithValue(command, "pProcessed", row.Processed);
            this.AddParameterWithValue(command, "pProcessDate",
                row.ProcessDate != null ? (object)DbBaseDao.ToUniversalTime(row.ProcessDate.Value) : DBNull.Value);
            this.AddParameterWithValue(command, "pProcessComments",
                string.IsNullOrEmpty(row.ProcessComments) ? (object)DBNull.Value : row.ProcessComments);
            this.AddParameterWithValue(command, "pPublished", row.Published);
            this.AddParameterWithValue(command, "pCanceled", row.Canceled);
            this.AddParameterWithValue(command, "pCancelDate",
                row.CancelDate != null ? (object)DbBaseDao.ToUniversalTime(row.CancelDate.Value) : DBNull.Value);
            this.AddParameterWithValue(command, "pCancelComments",
                string.IsNullOrEmpty(row.CancelComments) ? (object)DBNull.Value : row.CancelComments);
            this.AddParameterWithValue(command, "pObsolete", row.Obsolete);
            this.AddParameterWithValue(command, "pObsoleteDate",
                row.ObsoleteDate != null ? (object)DbBaseDao.ToUniversalTime(row.ObsoleteDate.Value) : DBNull.Value);
            this.AddParameterWithValue(command, "pObsoleteComments",
                string.IsNullOrEmpty(row.ObsoleteComments) ? (object)DBNull.Value : row.ObsoleteComments);
            this.AddParameterWithValue(command, "pRetryDate",
                row.RetryDate != null ? (object)DbBaseDao.ToUniversalTime(row.RetryDate.Value) : DBNull.Value);
            this.AddParameterWithValue(command, "pRetryCount", row.RetryCount);
        }

        #endregion

        #region Queries

        /// <summary>
        /// Template for reading one row's process log; {0} is filled with the id by the caller.
        /// </summary>
        public override string GetProcessLogByIdQuery
        {
            get
            {
                return @"SELECT ""ProcessLog"" FROM BCPublishingQueue WHERE ID = {0}";
            }
        }

        #endregion

        #region Load distinct values

        /// <summary>
        /// Counts distinct values of the quoted column; the caller must supply a where condition,
        /// since WHERE is always emitted.
        /// </summary>
        protected override String FormatLoadDistinctCountQuery(QueueColumn column, String where)
        {
            return string.Format(" select  count ( DISTINCT {0}) from BCPublishingQueue WHERE {1} ", string.Format("\"{0}\"", (column.Name ?? string.Empty).Replace("\"", "\"\"")), where);
        }

        /// <summary>
        /// Numbers the distinct values of the column in ascending or descending order and keeps
        /// ranks above st and up to numOfRec; st 10 and numOfRec 20 return ranks 11 through 20, so
        /// numOfRec is an upper rank rather than a count.
        /// </summary>
        protected override String FormatLoadDistinctQuery(QueueColumn column, String where, Int32 st, Int32 numOfRec, QueueItemOrderDirection direction)
        {
            return string.Format(@"SELECT {0}, ROWNUM FROM  (
    SELECT {0}, ROW_NUMBER() OVER(ORDER BY {0}{4}) RN FROM 
        (SELECT DISTINCT {0} FROM BCPUBLISHINGQUEUE WHERE {1}) S
    ) PERSON 
    WHERE RN > {2} AND RN <= {3}", string.Format("\"{0}\"", (column.Name ?? string.Empty).Replace("\"", "\"\"")), where, st, numOfRec, direction == QueueItemOrderDirection.Descending ? " DESC" : string.Empty);
        }

        #endregion
    }
}
