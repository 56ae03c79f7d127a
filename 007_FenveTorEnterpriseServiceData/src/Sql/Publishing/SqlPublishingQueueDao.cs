/*
 * Stores and reads publishing-queue rows in the SQL Server table BCPublishingQueue, on behalf of
 * the DbPublishingQueueDao base class. Each operation opens its own connection from
 * ConnectionString. OnAdd inserts a batch inside one transaction, optionally checks each row for
 * duplicates, and then commits or rolls back according to BatchCommitKind. OnUpdate and
 * OnAppendProcessLog change single rows by ID. OnGetItems runs a filtered, sorted, optionally
 * paged select and a matching count query, both built by GetSelectCommand; AddParameters binds
 * every row field and expands $(CustomColumns) tokens, and QuoteIdentifier brackets
 * caller-supplied column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Publishing;
namespace FenveTor.EnterpriseService.Data.Sql.Publishing
{
    /// <summary>
    /// Microsoft SQL Server based publishing queue repository.
    /// </summary>
    public sealed class SqlPublishingQueueDao : DbPublishingQueueDao
    {
        #region Constructors & Finalizers

        /// <summary>
        /// Initializes a new instance of the SqlPublishingQueueDao class.
        /// </summary>
        /// <param name="facade">Parent DAO responsible for object creation for use in repository code.</param>
        public SqlPublishingQueueDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a map from each incoming row that matched existing queue rows to those matches;
        /// rows absent from the map were inserted, and their Id is set from the new identity value,
        /// unless the batch is later rolled back. A null or empty input returns an empty map
        /// without opening a connection.
        /// </summary>
        protected override Dictionary<DbPubQueueRow, List<DbPubQueueRow>> OnAdd(IEnumerable<DbPubQueueRow> rows, BatchCommitKind mode)
        {
            var result = new Dictionary<DbPubQueueRow, List<DbPubQueueRow>>();// Collection of DbPubQueueRow elements that live too as key for the dictionary
            if (null == rows || !rows.Any())
            {
                return result;
            }

            // Every duplicate check and insert in the batch runs on this one connection and
            // transaction, so the commit-or-rollback decision below covers the whole batch.
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                // Declared outside the try so the catch block can see whether a transaction was
                // ever started; if Open or BeginTransaction throws, it stays null and no rollback
                // is attempted.
                SqlTransaction trans = null;
                try
                {
                    connection.Open();
                    trans = connection.BeginTransaction();

                    foreach (var curRow in rows)
                    {
                        // Empty for every row in Always mode, so that mode goes straight to the
                        // insert below.
                        List<DbPubQueueRow> rList = new List<DbPubQueueRow>();
                        if (mode != BatchCommitKind.Always)// Verify if any of the desired rows exist
                        {
                            // AnyOther uses this inline query, which matches the same job, source,
                            // target and document in either of two states: not yet processed, or
                            // processed but not published, canceled or obsolete. Every other
                            // checking mode calls the stored procedure sp_BCSelectDuplInPubQueue
                            // instead. Because both run inside the open transaction, a later row
                            // in the same batch can match a row this batch has just inserted.
                            string cmdText = mode == BatchCommitKind.AnyOther ? @"SELECT
	[ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], 
	[Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], 
	[ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], 
	[Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]
	FROM[BCPublishingQueue] 
WHERE
(
	JobName = @JobName AND [SourceSystemId] = @SourceSystemId AND [TargetSystemId] = @TargetSystemId AND 
	[DocumentID] = @DocumentID
) AND
(
	([Processed] = 0 AND [Published] = 0 AND [Canceled] = 0 AND [Obsolete] = 0) OR
	([Processed] = 1 AND [Published] = 0 AND [Canceled] = 0 AND [Obsolete] = 0)
)" : "sp_BCSelectDuplInPubQueue";

                            // The command type has to follow the text choice: Text for the inline
                            // query and StoredProcedure for the procedure name.
                            SqlCommand command = new SqlCommand(cmdText, connection, trans)
                            {
                                CommandType = mode == BatchCommitKind.AnyOther ? CommandType.Text : CommandType.StoredProcedure
                            };
                            using (command)
                            {
                                // The full row parameter set is bound for both forms. Neither
                                // check text contains $(CustomColumns), so no custom column
                                // parameters are added here.
                                AddParameters(command, curRow);                            
                                using (SqlDataReader reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // Custom column names are passed as null, so only the
                                        // fixed columns are read into the matched rows.
                                        DbPubQueueRow x = ExtractData(reader, null);
                                        rList.Add(x);
                                    }
                                }

                            }

                            if (rList.Any())// There is at least one row that could be identical to one already on the queue
                            {
                                result[curRow] = rList;
                            }
                        }

                        if (!rList.Any())// Add the new row to the queue
                        {
                            // The $(CustomColumns) and $(CustomColumnValues) tokens are replaced
                            // by AddParameters before execution. The trailing SELECT returns the
                            // identity generated by this insert in the current scope, cast to int
                            // for the assignment below.
                            using (SqlCommand insertCommand = new SqlCommand(@"INSERT INTO [BCPublishingQueue] 
(
	[JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], 
	[RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], 
	[Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], 
	[CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]
$(CustomColumns)) VALUES (
	@JobName, @SourceSystemId, @TargetSystemId, @DocumentID, @DocumentPath, 
	@RevisionID, @Revision, @RequestUserName, @RequestDate, @PublishOptions, @RenderOptions, 
	@Processed, @ProcessDate, @ProcessComments, @Published, @Canceled, @CancelDate, 
	@CancelComments, @Obsolete, @ObsoleteDate, @ObsoleteComments, @RetryDate, @RetryCount
$(CustomColumnValues)
);
SELECT CAST(SCOPE_IDENTITY() AS int);", connection, trans))
                            {
                                insertCommand.CommandType = CommandType.Text;
                                AddParameters(insertCommand, curRow);
                                // The Id is written onto the caller's own row object. It is
                                // cleared again only on the rollback branch below.
                                curRow.Id = (int)insertCommand.ExecuteScalar();
                            }
                        }
                    }

                    // Decides the batch outcome. Always, AnyUnique and AnyOther always commit,
                    // keeping any unique rows. AllUnique commits only when no duplicates were
                    // found. Any other case rolls back, including AllUnique with one or more
                    // duplicates or a mode not named here. For example, AllUnique with three rows,
                    // one of them a duplicate, inserts the other two and then undoes both inserts.
                    if (mode == BatchCommitKind.Always || (mode == BatchCommitKind.AllUnique && !result.Any()) || mode == BatchCommitKind.AnyUnique || mode == BatchCommitKind.AnyOther)
                    {
                        trans.Commit();
                    }
                    else
                    {
                        trans.Rollback();
                        foreach (DbPubQueueRow r in rows)// Reset the ids for all the rows that were not inserted
                        {
                            // Every row gets an Id of 0 on rollback, including rows that were
                            // never inserted because they were duplicates. The returned map still
                            // reports which rows caused the rejection.
                            r.Id = 0;
                        }
                    }

                    return result;
                }
                catch
                {
                    // Any failure after the transaction started undoes all inserts from this batch
                    // before the exception is rethrown unchanged.
                    if (null != trans)
                    {
                        trans.Rollback();
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Overwrites every fixed column of the row whose ID matches row.Id, without a transaction.
        /// </summary>
        protected override void OnUpdate(DbPubQueueRow row)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();

                // The statement has no $(CustomColumns) token, so AddParameters binds no custom
                // columns and their stored values are left as they are. @ID comes from row.Id in
                // AddParameters.
                using (SqlCommand command = new SqlCommand(@"UPDATE [BCPublishingQueue] SET 
	[JobName] = @JobName, [SourceSystemId] = @SourceSystemId, [TargetSystemId] = @TargetSystemId, 
	[DocumentID] = @DocumentID, [DocumentPath] = @DocumentPath, 
	[RevisionID] = @RevisionID, [Revision] = @Revision, 
	[RequestUserName] = @RequestUserName, [RequestDate] = @RequestDate,
	[PublishOptions] = @PublishOptions, [RenderOptions] = @RenderOptions, [Processed] = @Processed, 
	[ProcessDate] = @ProcessDate, [ProcessComments] = @ProcessComments, [Published] = @Published, 
	[Canceled] = @Canceled, [CancelDate] = @CancelDate, [CancelComments] = @CancelComments, 
	[Obsolete] = @Obsolete, [ObsoleteDate] = @ObsoleteDate, [ObsoleteComments] = @ObsoleteComments, 
	[RetryDate] = @RetryDate, [RetryCount] = @RetryCount 
WHERE [ID] = @ID", connection))
                {
                    command.CommandType = CommandType.Text;
                    AddParameters(command, row);

                    // Zero affected rows means no row has this ID, which is reported as an
                    // exception rather than ignored.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        throw new InvalidOperationException(String.Format("Failed to update row: ID = {0}", row.Id));
                    }
                }
            }
        }

        /// <summary>
        /// Adds message to the end of the ProcessLog column of one row.
        /// </summary>
        protected override void OnAppendProcessLog(int id, string message)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();

                // IsNull turns a NULL log into an empty string before concatenation, so the first
                // append stores the message itself. For example, with 'a' stored and 'b' appended,
                // the log becomes 'ab', with no separator added.
                using (SqlCommand command = new SqlCommand("UPDATE [BCPublishingQueue] SET [ProcessLog] = (SELECT IsNull([ProcessLog], '') FROM [BCPublishingQueue] WHERE [ID] = @ID) + @ProcessLog WHERE [ID] = @ID", connection))
                {
                    command.Parameters.AddWithValue("@ID", id);
                    command.Parameters.AddWithValue("@ProcessLog", message);

                    // A missing ID affects zero rows and is raised as an error, as in OnUpdate.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        throw new InvalidOperationException(String.Format("Failed to update row: ID = {0}", id));
                    }
                }
            }
        }

        /// <summary>
        /// Returns SELECT text in which {0} is left as a composite-format placeholder for the ID.
        /// The caller must format the ID into the text before running it.
        /// </summary>
        protected override string OnGetByIdCommand(IEnumerable<string> customColumnNames)
        {
            List<string> customColumns = new List<string>();
            if (null != customColumnNames)
            {
                foreach (string name in customColumnNames)
                {
                    customColumns.Add(QuoteIdentifier(name));
                }
            }
            // For example, names Region and Owner produce ", [Region], [Owner] ", placed just
            // before FROM. With no names, the token is removed.
            string customColumnsString = customColumns.Count == 0 ? String.Empty : ", " + String.Join(", ", customColumns.ToArray()) + " ";
            // The regex pattern escapes $ and the parentheses so the token is matched literally.
            // IgnoreCase also accepts other casings of the token.
            return Regex.Replace(@"SELECT [ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]$(CustomColumns) FROM [BCPublishingQueue] WHERE [ID] = {0}", @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Fills result with matching rows and sets totalCount. totalCount is the full match count
        /// only when paging is active; otherwise it is the number of rows returned.
        /// </summary>
        protected override IList<DbPubQueueRow> OnGetItems(string jobName, string sourceSystemName, string targetSystemName, bool? processed, bool? published, bool? canceled, bool? obsolete, string requestUserName, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IDictionary<string, object> customColumns, int pageNumber, int pageSize, out int totalCount)
        {
            List<DbPubQueueRow> result = new List<DbPubQueueRow>();
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                DbCommand countCommand = null;
                try
                {
                    // GetSelectCommand creates both commands without a connection, so each one is
                    // attached to this open connection before it runs.
                    using (SqlCommand selectCommand = GetSelectCommand(jobName, sourceSystemName, targetSystemName, processed, published, canceled, obsolete, requestUserName, startRequestDate, endRequestDate, sortDefinitions, customColumns, pageNumber, pageSize, out countCommand))
                    {
                        selectCommand.Connection = conn;
                        using (SqlDataReader reader = selectCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Passing the custom column keys makes ExtractData also read those
                                // extra projected columns into each row.
                                DbPubQueueRow row = ExtractData(reader, customColumns != null ? customColumns.Keys : null);
                                result.Add(row);
                            }
                        }
                    }

                    // When paging is active, the page holds at most pageSize rows, so a separate
                    // COUNT(*) over the same filter supplies the total.
                    if (pageSize > 0 && pageNumber > 0 && null != countCommand)// Set total count for a search under a paging context
                    {
                        countCommand.Connection = conn;
                        totalCount = Convert.ToInt32(countCommand.ExecuteScalar());
                    }
                    else// Set total count for a general search
                    {
                        totalCount = result.Count;
                    }
                }
                finally
                {
                    // The count command is always created by GetSelectCommand, even without
                    // paging, so it is disposed here in every case.
                    if (null != countCommand)
                    {
                        countCommand.Dispose();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps a row-numbered select in parentheses for use as a derived table; projections,
        /// where and orderBy are inserted verbatim. The row window is rn &gt; pageNumber and rn
        /// &lt;= pageNumber + pageSize. For example, pageNumber 20 and pageSize 10 give rn 21
        /// through 30.
        /// </summary>
        protected override string ComposeSearchCommand(int pageNumber, int pageSize, string projections, string where, string orderBy)
        {
            return String.Format("( SELECT * FROM ( SELECT ROW_NUMBER() OVER ( ORDER BY {0} ) rn, {1} FROM BCPublishingQueue WHERE {2} ) as BCPQ WHERE rn > {3} AND rn <= {4} )", orderBy, projections, where, pageNumber, pageSize + pageNumber);
        }

        /// <summary>
        /// Builds two commands that share one WHERE string: the data select, and the COUNT(*) query
        /// returned through countCommand. Each filter value is added to both parameter collections
        /// under the same name, so the shared filter text resolves in either command.
        /// </summary>
        private SqlCommand GetSelectCommand(string jobName, string sourceSystemName, string targetSystemName, bool? processed, bool? published, bool? canceled, bool? obsolete, string requestUserName, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IDictionary<string, object> customColumns, int pageNumber, int pageSize, out DbCommand countCommand)
        {
            SqlCommand command = new SqlCommand();
            command.CommandType = CommandType.Text;
            SqlCommand countFilterCommand = new SqlCommand();
            countFilterCommand.CommandType = CommandType.Text;
            countCommand = countFilterCommand;
            // Holds one predicate per supplied criterion, later joined with AND. Null or empty
            // strings and null booleans add no predicate, so leaving every argument unset selects
            // the whole table.
            List<string> filters = new List<string>();

            if (!String.IsNullOrEmpty(jobName))
            {
                filters.Add("[JobName] = @JobName");
                command.Parameters.AddWithValue("@JobName", jobName);
                countFilterCommand.Parameters.AddWithValue("@JobName", jobName);
            }

            if (!String.IsNullOrEmpty(sourceSystemName))
            {
                filters.Add("[SourceSystemId] = @SourceSystemId");
                command.Parameters.AddWithValue("@SourceSystemId", sourceSystemName);
                countFilterCommand.Parameters.AddWithValue("@SourceSystemId", sourceSystemName);
            }

            if (!String.IsNullOrEmpty(targetSystemName))
            {
                filters.Add("[TargetSystemId] = @TargetSystemId");
                command.Parameters.AddWithValue("@TargetSystemId", targetSystemName);
                countFilterCommand.Parameters.AddWithValue("@TargetSystemId", targetSystemName);
            }

            if (processed.HasValue)
            {
                filters.Add("[Processed] = @Processed");
                command.Parameters.AddWithValue("@Processed", processed.Value);
                countFilterCommand.Parameters.AddWithValue("@Processed", processed.Value);
            }

            if (published.HasValue)
            {
                filters.Add("[Published] = @Published");
                command.Parameters.AddWithValue("@Published", published.Value);
                countFilterCommand.Parameters.AddWithValue("@Published", published.Value);
            }

            if (obsolete.HasValue)
            {
                filters.Add("[Obsolete] = @Obsolete");
                command.Parameters.AddWithValue("@Obsolete", obsolete.Value);
                countFilterCommand.Parameters.AddWithValue("@Obsolete", obsolete.Value);
            }

            if (canceled.HasValue)
            {
                filters.Add("[Canceled] = @Canceled");
                command.Parameters.AddWithValue("@Canceled", canceled.Value);
                countFilterCommand.Parameters.AddWithValue("@Canceled", canceled.Value);
            }

            if (!String.IsNullOrEmpty(requestUserName))
            {
                filters.Add("[RequestUserName] = @RequestUserName");
                command.Parameters.AddWithValue("@RequestUserName", requestUserName);
                countFilterCommand.Parameters.AddWithValue("@RequestUserName", requestUserName);
            }

            // Both bounds give an inclusive BETWEEN; a single bound gives an inclusive one-sided
            // comparison. Dates pass through ToUniversalTime, the same conversion AddParameters
            // applies when rows are stored.
            if (startRequestDate.HasValue && endRequestDate.HasValue)
            {
                filters.Add("[RequestDate] BETWEEN @StartRequestDate AND @EndRequestDate");
                command.Parameters.AddWithValue("@StartRequestDate", ToUniversalTime(startRequestDate.Value));
                command.Parameters.AddWithValue("@EndRequestDate", ToUniversalTime(endRequestDate.Value));
                countFilterCommand.Parameters.AddWithValue("@StartRequestDate", ToUniversalTime(startRequestDate.Value));
                countFilterCommand.Parameters.AddWithValue("@EndRequestDate", ToUniversalTime(endRequestDate.Value));
            }
            else if (startRequestDate.HasValue)
            {
                filters.Add("[RequestDate] >= @StartRequestDate");
                command.Parameters.AddWithValue("@StartRequestDate", ToUniversalTime(startRequestDate.Value));
                countFilterCommand.Parameters.AddWithValue("@StartRequestDate", ToUniversalTime(startRequestDate.Value));
            }
            else if (endRequestDate.HasValue)
            {
                filters.Add("[RequestDate] <= @EndRequestDate");
                command.Parameters.AddWithValue("@EndRequestDate", ToUniversalTime(endRequestDate.Value));
                countFilterCommand.Parameters.AddWithValue("@EndRequestDate", ToUniversalTime(endRequestDate.Value));
            }

            // Every custom key becomes a projected column. Only keys with a non-null value also
            // become equality filters.
            List<string> customColumnNames = new List<string>();
            if (customColumns != null)
            {
                int customIndex = 0;
                foreach (string name in customColumns.Keys)
                {
                    object value = customColumns[name];
                    string columnName = QuoteIdentifier(name);
                    customColumnNames.Add(columnName);
                    if (null != value)
                    {
                        // The index advances only for non-null values, so parameter names stay
                        // consecutive. For example, {A: null, B: 5} projects ", [A], [B] " and
                        // filters on "[B] = @CustomColumn0".
                        string paramName = String.Format("@CustomColumn{0}", customIndex++);
                        filters.Add(String.Format("{0} = {1}", columnName, paramName));
                        command.Parameters.AddWithValue(paramName, value);
                        countFilterCommand.Parameters.AddWithValue(paramName, value);
                    }
                }
            }

            // This one string is reused unchanged for the data select and for the count query.
            string filterString = filters.Count > 0 ? String.Join(" AND ", filters.ToArray()) : String.Empty;

            List<string> orderByDefs = new List<string>();
            if (null != sortDefinitions)
            {
                foreach (QueueItemOrderDefinition sortDef in sortDefinitions)
                {
                    // Property names are bracket-quoted, and FormatSortDirection turns the
                    // direction into either ASC or DESC.
                    orderByDefs.Add(String.Format("{0} {1}", QuoteIdentifier(sortDef.PropertyName), FormatSortDirection(sortDef.Direction)));
                }
            }
            // With no sort definitions, rows are ordered by [RequestDate] ascending. The
            // ROW_NUMBER paging below needs an ORDER BY, so this default keeps the paged query
            // valid.
            string orderByString = orderByDefs.Count > 0 ? String.Join(", ", orderByDefs.ToArray()) : "[RequestDate]";

            string customColumnsString = customColumnNames.Count == 0 ? String.Empty : ", " + String.Join(", ", customColumnNames.ToArray()) + " ";

            // Paging needs both values to be positive; zero or a negative value in either one
            // returns all matching rows.
            if (pageSize > 0 && pageNumber > 0)// Search for a specific page
            {
                // ROW_NUMBER numbers the filtered rows in the requested order inside the CTE, and
                // the outer query keeps one page. For example, page 3 with size 10 keeps RowNum 21
                // through 30. RowNum is also returned as an extra column.
                string cmdText = @"WITH BCPublishingQueueRN AS (SELECT ROW_NUMBER() OVER(ORDER BY {1}) AS RowNum, [ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]$(CustomColumns) FROM [BCPublishingQueue] {0}) SELECT * FROM BCPublishingQueueRN WHERE RowNum BETWEEN ((@PageNumber - 1) * @PageSize + 1) AND @PageNumber * @PageSize";

                cmdText = Regex.Replace(cmdText, @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);

                command.Parameters.AddWithValue("@PageNumber", pageNumber);
                command.Parameters.AddWithValue("@PageSize", pageSize);

                // {0} receives the optional WHERE clause and {1} receives the ORDER BY list. The
                // custom-column token is replaced first, so the text passed to string.Format
                // already holds the final column list.
                command.CommandText = string.Format(cmdText, !string.IsNullOrEmpty(filterString) ? " WHERE " + filterString : string.Empty, orderByString);
            }
            else// Search all the rows
            {
                string cmdText = @"SELECT [ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]$(CustomColumns) FROM [BCPublishingQueue] {0} ORDER BY {1}";

                cmdText = Regex.Replace(cmdText, @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);

                command.CommandText = string.Format(cmdText, !string.IsNullOrEmpty(filterString) ? " WHERE " + filterString : string.Empty, orderByString);
            }

            // The count text uses only the filter, with no ordering or paging, so it counts every
            // matching row.
            string selectFrom = "SELECT COUNT(*) FROM [BCPublishingQueue]";
            countFilterCommand.CommandText = string.Format("{0}{1}", selectFrom, !string.IsNullOrEmpty(filterString) ? " WHERE " + filterString : string.Empty);

            return command;
        }

        /// <summary>
        /// Binds every fixed column of row as a parameter, in the same form for insert, update and
        /// duplicate checks. If the command is Text and contains $(CustomColumns), it first
        /// rewrites the SQL to include the row's custom columns.
        /// </summary>
        private static void AddParameters(SqlCommand command, DbPubQueueRow row)
        {
            // Stored procedures and texts without the token skip this block. row.CustomColumns is
            // read only inside it.
            if (command.CommandType == CommandType.Text && command.CommandText.IndexOf("$(CustomColumns)", StringComparison.OrdinalIgnoreCase) != -1)// Construct the sql with custom columns
            {
                List<string> customColumns = new List<string>();
                List<string> customColumnValues = new List<string>();
                int customIndex = 0;
                // Names and parameters are built in the same key order, so the n-th quoted column
                // lines up with @CustomColumn n in the VALUES list.
                foreach (string name in row.CustomColumns.Keys)
                {
                    string paramName = String.Format("@CustomColumn{0}", customIndex++);
                    customColumns.Add(QuoteIdentifier(name));
                    customColumnValues.Add(paramName);
                    command.Parameters.AddWithValue(paramName, row.CustomColumns[name]);
                }
                string customColumnsString = customColumns.Count == 0 ? String.Empty : ", " + String.Join(", ", customColumns.ToArray()) + " ";
                string customColumnValuesString = customColumnValues.Count == 0 ? String.Empty : ", " + String.Join(", ", customColumnValues.ToArray()) + " ";

                command.CommandText = Regex.Replace(command.CommandText, @"\$\(CustomColumns\)", customColumnsString, RegexOptions.IgnoreCase);
                // The values token is replaced separately; in texts that lack it, such as a
                // select, this replacement changes nothing.
                command.CommandText = Regex.Replace(command.CommandText, @"\$\(CustomColumnValues\)", customColumnValuesString, RegexOptions.IgnoreCase);
            }

            command.Parameters.AddWithValue("@ID", row.Id);
            command.Parameters.AddWithValue("@JobName", row.JobName);
            command.Parameters.AddWithValue("@SourceSystemId", row.SourceName);
            command.Parameters.AddWithValue("@TargetSystemId", row.TargetName);
            command.Parameters.AddWithValue("@DocumentID", row.ItemId);
            command.Parameters.AddWithValue("@DocumentPath", row.DocumentPath);
            // Optional string columns store NULL for both null and empty strings, so an empty
            // revision is saved as NULL rather than ''.
            command.Parameters.AddWithValue("@RevisionID", string.IsNullOrEmpty(row.RevisionId) ? (object)DBNull.Value : (object)row.RevisionId);
            command.Parameters.AddWithValue("@Revision", string.IsNullOrEmpty(row.Revision) ? (object)DBNull.Value : (object)row.Revision);
            command.Parameters.AddWithValue("@RequestUserName", row.RequestUserName);
            // All dates are stored through ToUniversalTime. A nullable date with no value is
            // stored as DBNull.
            command.Parameters.AddWithValue("@RequestDate", ToUniversalTime(row.RequestDate));
            command.Parameters.AddWithValue("@PublishOptions", string.IsNullOrEmpty(row.PublishOptions) ? (object)DBNull.Value : (object)row.PublishOptions);
            command.Parameters.AddWithValue("@RenderOptions", string.IsNullOrEmpty(row.RenderOptions) ? (object)DBNull.Value : (object)row.RenderOptions);
            command.Parameters.AddWithValue("@Processed", row.Processed);
            command.Parameters.AddWithValue("@ProcessDate", row.ProcessDate.HasValue ? (object)ToUniversalTime(row.ProcessDate.Value) : DBNull.Value);
            command.Parameters.AddWithValue("@ProcessComments", string.IsNullOrEmpty(row.ProcessComments) ? (object)DBNull.Value : (object)row.ProcessComments);
            command.Parameters.AddWithValue("@Published", row.Published);
            command.Parameters.AddWithValue("@Canceled", row.Canceled);
            command.Parameters.AddWithValue("@CancelDate", row.CancelDate.HasValue ? (object)ToUniversalTime(row.CancelDate.Value) : DBNull.Value);
            command.Parameters.AddWithValue("@CancelComments", string.IsNullOrEmpty(row.CancelComments) ? (object)DBNull.Value : (object)row.CancelComments);
            command.Parameters.AddWithValue("@Obsolete", row.Obsolete);
            command.Parameters.AddWithValue("@ObsoleteDate", row.ObsoleteDate.HasValue ? (object)ToUniversalTime(row.ObsoleteDate.Value) : DBNull.Value);
            command.Parameters.AddWithValue("@ObsoleteComments", string.IsNullOrEmpty(row.ObsoleteComments) ? (object)DBNull.Value : (object)row.ObsoleteComments);
            command.Parameters.AddWithValue("@RetryDate", row.RetryDate.HasValue ? (object)ToUniversalTime(row.RetryDate.Value) : DBNull.Value);
            command.Parameters.AddWithValue("@RetryCount", row.RetryCount);
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any ] inside it, so the name stays one
        /// identifier. For example, a]b becomes [a]]b], and a null name becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return String.Format("[{0}]", name?.Replace("]", "]]"));
        }

        /// <summary>
        /// Any direction whose text, once trimmed, starts with DESC in any casing becomes DESC, for
        /// example Descending. Everything else, including null, becomes ASC.
        /// </summary>
        private static string FormatSortDirection(object direction)
        {
            string text = Convert.ToString(direction);
            return text != null && text.Trim().StartsWith("DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
        }

        #endregion

        #region Properties

        /// <summary>
        /// {0} is a composite-format placeholder for the row ID. The property returns text only and
        /// does not run it.
        /// </summary>
        public override string GetProcessLogByIdQuery => "SELECT [ProcessLog] FROM BCPublishingQueue WHERE ID = {0}";

        #endregion

        /// <summary>
        /// Counts the distinct values of one column. The where argument is inserted verbatim after
        /// WHERE and must be a complete predicate, because an empty string leaves a bare WHERE.
        /// </summary>
        protected override string FormatLoadDistinctCountQuery(QueueColumn column, string where)
        {
            return $" select  count ( DISTINCT {string.Format("[{0}]", column.Name?.Replace("]", "]]"))}) from BCPublishingQueue WHERE {where} ";
        }

        /// <summary>
        /// Lists one page of the distinct values of a column, numbered in ascending or descending
        /// order. The window is ROWNUM &gt; st and ROWNUM &lt;= numOfRec. For example, st 10 and
        /// numOfRec 20 return rows 11 through 20.
        /// </summary>
        protected override string FormatLoadDistinctQuery(QueueColumn column, string where, int st, int numOfRec, QueueItemOrderDirection direction)
        {
            string columnName = string.Format("[{0}]", column.Name?.Replace("]", "]]"));
            // The innermost select removes duplicate values before ROW_NUMBER runs, so each value
            // is numbered once. SQL Server requires an alias on each derived table, which is why S
            // and PERSON appear.
            return $@" SELECT {columnName}, ROWNUM FROM (
 SELECT {columnName}, ROW_NUMBER() OVER(ORDER BY {columnName}{(direction == QueueItemOrderDirection.Descending ? " DESC" : string.Empty)}) AS ROWNUM
 FROM (
    SELECT DISTINCT {columnName} FROM BCPUBLISHINGQUEUE WHERE {where} 
 ) S
 ) AS PERSON 
 WHERE ROWNUM > {st} AND ROWNUM <= {numOfRec};";
        }
    }
}
