/*
 * Provides the shared, provider-neutral data access for the BCPublishingQueue table, while
 * subclasses supply the provider-specific SQL text through the abstract members. The public
 * operations run their work inside ExecuteDataAccess and convert between QueueItem contracts and
 * the nested DbPubQueueRow, with queue status stored as four booleans. Search and
 * LoadDistinctValues first find the table's columns with GetQueueColumns: a fixed set of system
 * columns plus any extra columns found in the table schema. When JobName is involved, they swap
 * job display names for job codes using the configurations from DbPublishDao, then build a WHERE
 * clause whose values are command parameters. Each of the two runs one query for the page of data
 * and a second query, with the same filters, for the total count.
 */
namespace FenveTor.EnterpriseService.Data.Publishing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;

    /// <summary>
    /// DB to Publishing Queue DAO
    /// </summary>
    public abstract class DbPublishingQueueDao : DbBaseDao
    {
        /// <summary>
        /// Name of the column that stores job codes; every translation between job codes and their
        /// configured display names keys on it, always compared case-insensitively.
        /// </summary>
        private const string COL_JOB_NAME = "JobName";

        #region Abstracts

        /// <summary>
        /// Formats the load distinct count query.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="where">The where.</param>
        /// <returns>The command</returns>
        protected abstract string FormatLoadDistinctCountQuery(QueueColumn column, string where);

        /// <summary>
        /// Formats the load distinct query.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="where">The where.</param>
        /// <param name="st">The start row index.</param>
        /// <param name="numOfRec">The end row index.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>The command</returns>
        protected abstract string FormatLoadDistinctQuery(QueueColumn column, string where, int st, int numOfRec, QueueItemOrderDirection direction);

        /// <summary>
        /// Compose the query to search in specific database.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="projections">The projections.</param>
        /// <param name="where">The where param.</param>
        /// <param name="orderBy">The order by.</param>
        /// <returns>Query</returns>
        protected abstract string ComposeSearchCommand(int pageNumber, int pageSize, string projections, string where, string orderBy);

        /// <summary>
        /// Called when [add].
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>The duplicates</returns>
        protected abstract Dictionary<DbPubQueueRow, List<DbPubQueueRow>> OnAdd(IEnumerable<DbPubQueueRow> rows, BatchCommitKind mode);

        /// <summary>
        /// Called when [update].
        /// </summary>
        /// <param name="row">The row to be updated</param>
        protected abstract void OnUpdate(DbPubQueueRow row);

        /// <summary>
        /// Called when [append process log].
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="message">The log message.</param>
        protected abstract void OnAppendProcessLog(int id, string message);

        /// <summary>
        /// Called when [get by identifier command].
        /// </summary>
        /// <param name="customColumnNames">The custom column names.</param>
        /// <returns>The query</returns>
        protected abstract string OnGetByIdCommand(IEnumerable<string> customColumnNames);

        #endregion

        /// <summary>
        /// Gets the get process log by identifier query.
        /// </summary>
        /// <value>
        /// The get process log by identifier query.
        /// </value>
        public abstract string GetProcessLogByIdQuery
        {
            // Implementations return a format string whose {0} placeholder is replaced by the
            // parameter name that AddParameterWithValue returns in OnGetItemProcessLog; the first
            // column of the first row is read as the log text.
            get;
        }

        /// <summary>
        /// Called when [get items].
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="sourceSystemName">Name of the source system.</param>
        /// <param name="targetSystemName">Name of the target system.</param>
        /// <param name="processed">The processed.</param>
        /// <param name="published">The published.</param>
        /// <param name="canceled">The canceled.</param>
        /// <param name="obsolete">The obsolete.</param>
        /// <param name="requestUserName">Name of the request user.</param>
        /// <param name="startRequestDate">The start request date.</param>
        /// <param name="endRequestDate">The end request date.</param>
        /// <param name="sortDefinitions">The sort definitions.</param>
        /// <param name="customColumns">The custom columns.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns>The results</returns>
        protected abstract IList<DbPubQueueRow> OnGetItems(string jobName, string sourceSystemName, string targetSystemName, bool? processed, bool? published, bool? canceled, bool? obsolete, string requestUserName, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IDictionary<string, object> customColumns, int pageNumber, int pageSize, out int totalCount);

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DbPublishingQueueDao"/> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        protected DbPublishingQueueDao(DaoFacade facade)
            : base(facade)
        {
        }

        #endregion

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <returns>
        /// The columns
        /// </returns>
        public List<QueueColumn> GetQueueColumns()
        {
            // Fixed system columns of the queue table. Only JobName, DocumentPath, RequestUserName
            // and RequestDate are flagged Visible; the status booleans and comment columns set
            // PreventConfigChanges to true, and the date and retry columns set it to false.
            var columns = new List<QueueColumn>
                              {
                                    new QueueColumn { DataType = DataType.Integer, Name = "ID" },
                                    new QueueColumn { DataType = DataType.String, Name = COL_JOB_NAME, Visible = true },
                                    new QueueColumn { DataType = DataType.String, Name = "SourceSystemId" },
                                    new QueueColumn { DataType = DataType.String, Name = "TargetSystemId" },
                                    new QueueColumn { DataType = DataType.String, Name = "DocumentID" },
                                    new QueueColumn { DataType = DataType.String, Name = "DocumentPath", Visible = true },
                                    new QueueColumn { DataType = DataType.String, Name = "RevisionID" },
                                    new QueueColumn { DataType = DataType.String, Name = "Revision" },
                                    new QueueColumn { DataType = DataType.String, Name = "RequestUserName", Visible = true },
                                    new QueueColumn { DataType = DataType.DateTime, Name = "RequestDate", Visible = true },
                                    new QueueColumn { DataType = DataType.String, Name = "PublishOptions" },
                                    new QueueColumn { DataType = DataType.String, Name = "RenderOptions" },
                                    new QueueColumn { DataType = DataType.Boolean, Name = "Processed", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.DateTime, Name = "ProcessDate", PreventConfigChanges = false },
                                    new QueueColumn { DataType = DataType.String, Name = "ProcessComments", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.Boolean, Name = "Published", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.Boolean, Name = "Canceled", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.DateTime, Name = "CancelDate", PreventConfigChanges = false },
                                    new QueueColumn { DataType = DataType.String, Name = "CancelComments", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.Boolean, Name = "Obsolete", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.DateTime, Name = "ObsoleteDate", PreventConfigChanges = false },
                                    new QueueColumn { DataType = DataType.String, Name = "ObsoleteComments", PreventConfigChanges = true },
                                    new QueueColumn { DataType = DataType.DateTime, Name = "RetryDate", PreventConfigChanges = false },
                                    new QueueColumn { DataType = DataType.Integer, Name = "RetryCount", PreventConfigChanges = false },
                                };

            // System columns show their raw column name as their display name.
            columns.ForEach(col => col.DisplayName = col.Name);

            // Collects columns present in the table schema but absent from the fixed list above;
            // these are returned with IsCustom set.
            List<QueueColumn> customColumns = new List<QueueColumn>();

            // Don't re-order following code
            using (IDbConnection conn = this.CreateAndOpenDbConnection())
            {
                // Only the reader's schema table is used and Read is never called, so the filter
                // on ID only has to keep the query from returning real rows.
                using (IDbCommand cmd = this.CreateDbCommand(conn, "SELECT * FROM BCPublishingQueue WHERE ID <= -1", CommandType.Text))
                {
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        // Each schema row describes one result column; the standard ColumnName and
                        // DataType schema fields give its name and CLR type.
                        foreach (DataRow row in r.GetSchemaTable().Rows)
                        {
                            string columnName = row["ColumnName"].ToString();
                            object dataTypeObj = row["DataType"];

                            // The process log column is left out of the column list; its text is
                            // fetched on its own through GetItemProcessLog.
                            if (columnName.Equals("ProcessLog", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            // Both names are unwrapped and compared case-insensitively, so a
                            // provider's quoting or casing of a system column such as JobName does
                            // not make it appear a second time as a custom column.
                            if (!columns.Exists(m => this.UnWrapDBEntityName(m.Name).Equals(UnWrapDBEntityName(columnName), StringComparison.OrdinalIgnoreCase)))
                            {
                                // Maps the CLR type to a DataType: int and short become Integer,
                                // long becomes Long, float and double become Double, DateTime and
                                // bool map directly, and any other type, for example decimal or
                                // Guid, stays String.
                                DataType convertedDataType = DataType.String;

                                if (dataTypeObj.Equals(typeof(int)) || dataTypeObj.Equals(typeof(short)))
                                {
                                    convertedDataType = DataType.Integer;
                                }
                                else if (dataTypeObj.Equals(typeof(long)))
                                {
                                    convertedDataType = DataType.Long;
                                }
                                else if (dataTypeObj.Equals(typeof(float)) || dataTypeObj.Equals(typeof(double)))
                                {
                                    convertedDataType = DataType.Double;
                                }
                                else if (dataTypeObj.Equals(typeof(DateTime)))
                                {
                                    convertedDataType = DataType.DateTime;
                                }
                                else if (dataTypeObj.Equals(typeof(bool)))
                                {
                                    convertedDataType = DataType.Boolean;
                                }

                                // Custom columns keep the schema's column name as both Name and
                                // DisplayName.
                                customColumns.Add(new QueueColumn { DataType = convertedDataType, DisplayName = columnName, Name = columnName, IsCustom = true });
                            }
                        }
                    }
                }
            }

            // Sorting puts system columns (IsCustom false) before custom ones and sorts each group
            // by name, so the declaration order above is not kept; for example Canceled comes
            // before ID.
            return columns.Concat(customColumns).OrderBy(p => p.IsCustom).ThenBy(p => p.Name).ToList();
        }

        /// <summary>
        /// Data access.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>
        /// returns the duplicate
        /// </returns>
        public Dictionary<QueueItem, List<QueueItem>> Add(IEnumerable<QueueItem> items, BatchCommitKind mode)
        {
            // Only input items that OnAdd reports duplicates for get an entry; each maps to its
            // duplicates converted back into QueueItem objects.
            var result = new Dictionary<QueueItem, List<QueueItem>>();

            this.ExecuteDataAccess(() =>
            {
                var rows = new List<DbPubQueueRow>();

                // The input is materialized once, and the rows are built in the same order, so the
                // loop below can pair rows[index] with enumerable[index].
                var enumerable = items.ToList();
                enumerable.ForEach(i => rows.Add(this.ConvertToRow(i)));

                // OnAdd receives the same row objects held in rows, so any Id it assigns to them
                // is visible to the loop below, which copies it onto the caller's items.
                var duplicates = this.OnAdd(rows, mode);

                for (int index = 0; index < rows.Count; index++)
                {
                    var row = rows[index];
                    var item = enumerable[index];
                    // Every input item gets its Id overwritten with the row's Id after the insert,
                    // whether or not a duplicate was reported.
                    item.Id = row.Id;

                    List<DbPubQueueRow> dupRows;
                    // DbPubQueueRow does not override Equals or GetHashCode, so this lookup
                    // matches by reference; OnAdd must key its dictionary with the very row
                    // instances it was given.
                    if (duplicates.TryGetValue(row, out dupRows))
                    {
                        List<QueueItem> duplicateItems = new List<QueueItem>();
                        // The list is stored in the result before being filled; because it is the
                        // same reference, the entries added on the next line show up in the
                        // result.
                        result[item] = duplicateItems;
                        dupRows.ForEach(r => duplicateItems.Add(this.ConvertFromRow(r)));
                    }
                }
            });

            return result;
        }

        /// <summary>
        /// Data access for Updates.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Update(QueueItem item)
        {
            this.ExecuteDataAccess(() =>
            {
                // Conversion happens inside the data-access wrapper, so the ArgumentNullException
                // for a null item or the NotSupportedException for an unknown status is raised
                // within ExecuteDataAccess.
                this.OnUpdate(this.ConvertToRow(item));
            });
        }

        /// <summary>
        /// Gets the by enities by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="customColumnNames">The custom column names.</param>
        /// <returns>
        /// the queue item
        /// </returns>
        public QueueItem GetById(int id, IEnumerable<string> customColumnNames = null)
        {
            // Stays null when no row has the given ID.
            QueueItem result = null;

            this.ExecuteDataAccess(() =>
            {
                DbPubQueueRow row = null;

                // AddParameterWithValue returns the provider's parameter placeholder, which is
                // formatted into the {0} slot of the subclass query from OnGetByIdCommand.
                ExecuteCommand(command =>
                {
                    // Add the ID param
                    var idParam = AddParameterWithValue(command, "IDParam", id);

                    // GetById Command
                    command.CommandText = String.Format(OnGetByIdCommand(customColumnNames), idParam);

                    // Extract
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        // If the query yields several rows, each overwrites the last, so the final
                        // row read is the one returned.
                        while (reader.Read())
                        {
                            // Only custom columns whose names appear in customColumnNames are
                            // copied into the row's CustomColumns; the system columns are always
                            // read.
                            row = ExtractData(reader, customColumnNames);
                        }
                    }
                });

                // Conversion runs once, after the reader is closed, and only when a row was found.
                result = row != null ? this.ConvertFromRow(row) : null;
            });

            return result;
        }

        /// <summary>
        /// Appends the process log.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="message">The message.</param>
        public void AppendProcessLog(int id, string message)
        {
            // The message is passed straight to the subclass, which decides how it is appended to
            // the stored log.
            this.ExecuteDataAccess(() =>
            {
                this.OnAppendProcessLog(id, message);
            });
        }

        /// <summary>
        /// Decides whether job configurations must be loaded: true when JobName is among the given
        /// columns (callers pass the permitted columns) or is the name of any top-level filter.
        /// Child OR filters are not inspected.
        /// </summary>
        private bool JobCodeToDescriptionTranslationRequired(List<QueueFilterItem> filters, List<QueueColumn> columns)
        {
            // Check For Column Exists
            if (columns != null)
            {
                foreach (var c in columns)
                {
                    if (c.Name.Equals(COL_JOB_NAME, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            // Check For Filter exists
            if (filters != null)
            {
                foreach (var f in filters)
                {
                    if (string.Equals(f.Name, COL_JOB_NAME, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rewrites each JobName filter in place, turning the display-name text a user typed into
        /// OR-ed equality filters on job codes. The caller's QueueFilterItem objects are changed,
        /// not copied.
        /// </summary>
        private void TranslateFilters(List<QueueFilterItem> filters, List<PublishingConfiguration> allJobs)
        {
            if (filters != null)
            {
                foreach (var eachFilter in filters)
                {
                    if (string.Equals(eachFilter.Name, COL_JOB_NAME, StringComparison.OrdinalIgnoreCase))
                    {
                        List<string> filterValues = new List<string>();
                        List<string> translateValues = new List<string>();

                        // Check empty OR filters
                        if (!string.IsNullOrWhiteSpace(eachFilter.Value + string.Empty))
                        {
                            filterValues.Add(eachFilter.Value + string.Empty);
                        }

                        // Child OR values are collected alongside the parent value, but the
                        // parent's operator decides how all of them are matched below.
                        if (eachFilter.ChildFilterWithOr != null)
                        {
                            foreach (QueueFilterItem cf in eachFilter.ChildFilterWithOr)
                            {
                                if (!string.IsNullOrWhiteSpace(cf.Value + string.Empty))
                                {
                                    filterValues.Add(cf.Value + string.Empty);
                                }
                            }
                        }

                        // Values and display names are both lower-cased, so matching ignores case.
                        // With an Equal operator the display name must match exactly; any other
                        // operator matches when the display name contains the value.
                        foreach (string displayName in filterValues.Select(p => p.ToLowerInvariant()))
                        {
                            if (eachFilter.Operator == QueueFilterOperatorKind.Equal)
                            {
                                // Job names are upper-cased before they become filter values.
                                translateValues.AddRange((from p in allJobs where p.DisplayName.ToLowerInvariant().Equals(displayName) select p.Name.ToUpper()).ToList());
                            }
                            else
                            {
                                translateValues.AddRange((from p in allJobs where p.DisplayName.ToLowerInvariant().Contains(displayName) select p.Name.ToUpper()).ToList());
                            }
                        }

                        // When no job matches, the filter is left as it was and is later applied
                        // to the raw job codes.
                        if (translateValues.Count > 0)
                        {
                            // Example: a JobName Contains "week" filter with one job named "wk1"
                            // whose display name is "Weekly Report" becomes Value null with one
                            // child filter JobName Equal "WK1". The non-empty child list sends
                            // BuildWhereClause down its OR branch.
                            eachFilter.Value = null;
                            eachFilter.ChildFilterWithOr = new List<QueueFilterItem>();
                            // Distinct removes codes matched by more than one typed value, so each
                            // code yields a single OR term.
                            foreach (var v in translateValues.Distinct())
                            {
                                eachFilter.ChildFilterWithOr.Add(
                                    new QueueFilterItem
                                    {
                                        Name = COL_JOB_NAME,
                                        Operator = QueueFilterOperatorKind.Equal,
                                        Value = v
                                    }
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a distinct-value query on JobName and replaces each job code with its display
        /// name; codes with no matching configuration are kept as they are.
        /// </summary>
        private void TranslateDistinctResults(List<QueueItemProperty> results, QueueColumn column, List<PublishingConfiguration> allJobs)
        {
            if (results != null && column.Name.Equals(COL_JOB_NAME, StringComparison.OrdinalIgnoreCase) && allJobs != null)
            {
                foreach (var rValue in results)
                {
                    var found = allJobs.FirstOrDefault(p => p.Name.Equals(rValue.Value + string.Empty, StringComparison.OrdinalIgnoreCase));
                    rValue.Value = found != null ? found.DisplayName : rValue.Value;
                }
            }
        }

        /// <summary>
        /// The translation of CODE key values of the row to their DotNet Config displays.
        /// </summary>
        /// <param name="cells">The cells.</param>
        /// <param name="allJobs">All jobs.</param>
        private void TranslateRow(List<QueueItemProperty> cells, List<PublishingConfiguration> allJobs)
        {
            // Replaces JobName cell values in one search record with display names, matching codes
            // case-insensitively; other cells and unmatched codes stay unchanged.
            if (cells != null && allJobs != null)
            {
                foreach (var cell in cells)
                {
                    if (cell.Name.Equals(COL_JOB_NAME, StringComparison.OrdinalIgnoreCase))
                    {
                        var found = allJobs.FirstOrDefault(p => p.Name.Equals(cell.Value + string.Empty, StringComparison.OrdinalIgnoreCase));
                        cell.Value = found != null ? found.DisplayName : cell.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the distinct values.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="permittedColumns">The permitted columns.</param>
        /// <param name="filters">The filters.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns>The result</returns>
        public List<QueueItemProperty> LoadDistinctValues(QueueColumn column, List<QueueColumn> permittedColumns, List<QueueFilterItem> filters, QueueItemOrderDirection direction, int pageNumber, int pageSize, out int totalCount)
        {
            // Set first because an out parameter must be assigned before the method can throw
            // below.
            totalCount = 0;

            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            // With no filters given, a single ID <> -1 filter is used, so the query still gets a
            // WHERE condition.
            if (filters == null || filters.Count <= 0)
            {
                filters = new List<QueueFilterItem>
                              {
                                  new QueueFilterItem { Name = "ID", Value = -1, Operator = QueueFilterOperatorKind.NotEqual },
                              };
            }

            int localTc = 0;
            var allColumns = this.GetQueueColumns();

            // The caller's column is swapped for the matching entry from the schema-based list, so
            // the data type used for reading comes from the table rather than from the caller.
            column = allColumns.FirstOrDefault(c => c.Name.Equals(column.Name, StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                // A name that matches neither a system nor a custom column is rejected before any
                // SQL is built.
                throw new ArgumentException("column");
            }

            List<PublishingConfiguration> allJobs = null;

            // Lazy loading
            if (JobCodeToDescriptionTranslationRequired(filters, permittedColumns))
            {
                // Job configurations are loaded only when JobName is permitted or filtered;
                // otherwise allJobs stays null and every JobName translation step below is
                // skipped.
                allJobs = this.DaoFacade.GetDao<DbPublishDao>().GetAll(false);
                this.TranslateFilters(filters, allJobs);
            }

            var results = new List<QueueItemProperty>();
            this.ExecuteDataAccess(() =>
            {
                this.ExecuteCommand(command =>
                {
                    // BuildWhereClause adds its parameters to this command, which is why it is
                    // called again for the count command further down.
                    string where = this.BuildWhereClause(allJobs, allColumns, permittedColumns, filters, command);
                    // Example: pageNumber 2 and pageSize 25 give st 50 and numOfRec 75, so pages
                    // are counted from zero and the second value is an end position, not a count;
                    // the subclass query applies them.
                    int st = pageNumber * pageSize;
                    int numOfRec = st + pageSize;
                    command.CommandText = this.FormatLoadDistinctQuery(column, where, st, numOfRec, direction);

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row yields one property named after the unwrapped column.
                            results.Add(this.ExtractValue(reader, column.Name, column.DataType));
                        }
                    }
                });
            });

            // Codes are turned into display names before the sort below, so the page is ordered by
            // what the user sees.
            this.TranslateDistinctResults(results, column, allJobs);

            // Sorting here only reorders the rows already fetched for this page, comparing each
            // value's string form, so numbers order as text; for example 10 sorts before 9.
            if (direction == QueueItemOrderDirection.Ascending)
            {
                // order the items
                results = results.OrderBy(p => p.Value + string.Empty).ToList();
            }
            else
            {
                // order the items
                results = results.OrderByDescending(p => p.Value + string.Empty).ToList();
            }

            // here , I dont trim the number of records but the Concrete class do this
            this.ExecuteDataAccess(() =>
            {
                // A separate command and a rebuilt WHERE clause give the count query its own
                // parameters with the same filters.
                this.ExecuteCommand(command =>
                {
                    string where = this.BuildWhereClause(allJobs, allColumns, permittedColumns, filters, command);
                    command.CommandText = this.FormatLoadDistinctCountQuery(column, where);
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for the
                    // count, such as long or decimal.
                    localTc = Convert.ToInt32(command.ExecuteScalar());
                });
            });

            totalCount = localTc;

            return results;
        }

        /// <summary>
        /// Searches the specified permitted columns.
        /// </summary>
        /// <param name="permittedColumns">The permitted columns.</param>
        /// <param name="selectColumns">The select columns.</param>
        /// <param name="filters">The filters.</param>
        /// <param name="sortDefinitions">The sort definitions.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The count of records found.</param>
        /// <returns>Search results.</returns>
        public List<List<QueueItemProperty>> Search(List<QueueColumn> permittedColumns, List<QueueColumn> selectColumns, List<QueueFilterItem> filters, IEnumerable<QueueItemOrderDefinition> sortDefinitions, int pageNumber, int pageSize, out int totalCount)
        {
            // Set first because an out parameter must be assigned before the argument checks can
            // throw.
            totalCount = 0;

            if (permittedColumns == null)
            {
                throw new ArgumentNullException("permittedColumns");
            }

            if (selectColumns == null)
            {
                throw new ArgumentNullException("selectColumns");
            }

            // Reads the table schema again on each search, so custom columns added to the table
            // are picked up without a restart.
            var allColumns = this.GetQueueColumns();

            // Add up the system columns
            foreach (QueueColumn systemColumn in allColumns.Where(cus => !cus.IsCustom))
            {
                if (!selectColumns.Exists(col => col.Name.Equals(systemColumn.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    selectColumns.Add(systemColumn);
                }
            }

            // Link up selected columns with right references
            var ColumnReferences = new List<QueueColumn>();
            // Requested names are resolved to the schema-based column objects; names matching no
            // known column are dropped without error.
            foreach (QueueColumn askedColumn in selectColumns)
            {
                var reference = allColumns.FirstOrDefault(p => p.Name.Equals(askedColumn.Name, StringComparison.OrdinalIgnoreCase));
                if (reference != null)
                {
                    ColumnReferences.Add(reference);
                }
            }

            // Replace column list with references
            selectColumns = ColumnReferences;

            // Make sure sort definitions are provided
            if (sortDefinitions == null || sortDefinitions.Count() <= 0)
            {
                // Sorting is mandatory (CreateSearchCommandTexts throws without one), so ID
                // ascending is used when the caller gives none.
                sortDefinitions = new List<QueueItemOrderDefinition> { new QueueItemOrderDefinition { PropertyName = "ID", Direction = QueueItemOrderDirection.Ascending } };
            }

            // Fix filters
            if (filters == null || filters.Count <= 0)
            {
                // Same default as LoadDistinctValues: an ID <> -1 filter stands in when no filters
                // are given.
                filters = new List<QueueFilterItem>
                              {
                                  new QueueFilterItem { Name = "ID", Value = -1, Operator = QueueFilterOperatorKind.NotEqual },
                              };
            }

            List<PublishingConfiguration> allJobs = null;
            // As in LoadDistinctValues, this may rewrite the caller's JobName filters in place.
            if (this.JobCodeToDescriptionTranslationRequired(filters, permittedColumns))
            {
                allJobs = this.DaoFacade.GetDao<DbPublishDao>().GetAll(false);
                this.TranslateFilters(filters, allJobs);
            }

            List<List<QueueItemProperty>> records = new List<List<QueueItemProperty>>();

            this.ExecuteDataAccess(() =>
            {
                using (IDbConnection conn = this.CreateAndOpenDbConnection())
                {
                    using (IDbCommand cmd = this.CreateDbCommand(conn))
                    {
                        string projections = string.Empty;
                        string where = string.Empty;
                        string orderBy = string.Empty;

                        // Fills the three SQL fragments and adds the filter parameters to cmd; it
                        // must run before the command text is composed.
                        this.CreateSearchCommandTexts(allJobs, allColumns, permittedColumns, selectColumns, filters, sortDefinitions, cmd, out projections, out where, out orderBy);

                        // Build the command for running
                        cmd.CommandText = this.ComposeSearchCommand(pageNumber, pageSize, projections, where, orderBy);

                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                List<QueueItemProperty> record = new List<QueueItemProperty>();

                                // Values are read in the order of ColumnReferences, the same list
                                // now held by selectColumns, so each record's cells line up with
                                // the projection.
                                foreach (QueueColumn column in ColumnReferences)
                                {
                                    record.Add(this.ExtractValue(reader, column.Name, column.DataType));
                                }

                                // A scratch row used only to hold the four status flags found in
                                // the record so GetItemStatus can derive a single status.
                                var status = new DbPubQueueRow();

                                // Build the status
                                foreach (QueueItemProperty itemProperty in record)
                                {
                                    if (itemProperty.Name.Equals("Canceled", StringComparison.OrdinalIgnoreCase))
                                    {
                                        status.Canceled = (bool)itemProperty.Value;
                                    }

                                    if (itemProperty.Name.Equals("Obsolete", StringComparison.OrdinalIgnoreCase))
                                    {
                                        status.Obsolete = (bool)itemProperty.Value;
                                    }

                                    if (itemProperty.Name.Equals("Processed", StringComparison.OrdinalIgnoreCase))
                                    {
                                        status.Processed = (bool)itemProperty.Value;
                                    }

                                    if (itemProperty.Name.Equals("Published", StringComparison.OrdinalIgnoreCase))
                                    {
                                        status.Published = (bool)itemProperty.Value;
                                    }
                                }

                                // The derived status is appended as an extra Status cell after the
                                // selected columns.
                                record.Add(new QueueItemProperty { Name = "Status", Value = GetItemStatus(status) });

                                // Runs after the status is built, so only JobName cells are
                                // changed and the status flags are read from untranslated values.
                                this.TranslateRow(record, allJobs);

                                records.Add(record);
                            }
                        }
                    }
                }
            });

            // Overwritten by the count query; it stays -1 only if the assignment below never runs.
            int totalCountValue = -1;
            this.ExecuteDataAccess(() =>
            {
                using (IDbConnection conn = CreateAndOpenDbConnection())
                {
                    using (IDbCommand cmd = this.CreateDbCommand(conn))
                    {
                        string projections = string.Empty;
                        string where = string.Empty;
                        string orderBy = string.Empty;

                        // Rebuilt only so this new command receives the filter parameters; the
                        // projections and orderBy it returns are not used by the count query.
                        this.CreateSearchCommandTexts(allJobs, allColumns, permittedColumns, selectColumns, filters, sortDefinitions, cmd, out projections, out where, out orderBy);

                        // Build the command for running
                        cmd.CommandText = string.Format("  SELECT count(ID) FROM BCPublishingQueue WHERE {0}   ", where);

                        totalCountValue = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            });

            totalCount = totalCountValue;

            return records;
        }

        /// <summary>
        /// Reads one column by name into a QueueItemProperty, converting by the given DataType.
        /// </summary>
        private QueueItemProperty ExtractValue(IDataReader reader, string rawColumnName, DataType dt)
        {
            // The reader column is looked up by its unwrapped name, and that unwrapped name is
            // also what the property reports.
            string columnName = this.UnWrapDBEntityName(rawColumnName);

            int iOrdinal = reader.GetOrdinal(columnName);
            object val = null;

            // DBNull leaves the value null instead of using the typed defaults passed to the
            // helpers.
            if (!reader.IsDBNull(iOrdinal))
            {
                switch (dt)
                {
                    case DataType.Boolean:
                        val = this.GetBoolean(reader, iOrdinal, false);
                        break;
                    case DataType.DateTime:
                        // Search results show dates in local time, unlike the rows from
                        // ExtractData, which pass through ToUniversalTime.
                        val = this.GetDateTime(reader, iOrdinal, DateTime.Now).ToLocalTime();
                        break;
                    case DataType.Double:
                        val = this.GetDouble(reader, iOrdinal, 0.0);
                        break;
                    case DataType.Guid:
                        val = this.GetGuid(reader, iOrdinal, Guid.Empty);
                        break;
                    case DataType.Integer:
                        val = this.GetInt32(reader, iOrdinal, 0);
                        break;
                    case DataType.String:
                        val = this.GetString(reader, iOrdinal, string.Empty);
                        break;
                }
            }

            return new QueueItemProperty { Name = columnName, Value = val };
        }

        /// <summary>
        /// Builds the select list, WHERE clause and ORDER BY text for a search; filter values go
        /// into command parameters, while column names are written into the text in wrapped form.
        /// </summary>
        private void CreateSearchCommandTexts(
            List<PublishingConfiguration> allJobs,
            List<QueueColumn> allColumns,
            List<QueueColumn> adminConfiguredColumns,
            List<QueueColumn> columns,
            List<QueueFilterItem> filters,
            IEnumerable<QueueItemOrderDefinition> sortDefinitions,
            IDbCommand command,
            out string projections,
            out string where,
            out string orderBy)
        {
            // Select Clause
            var projBuilder = new StringBuilder();
            foreach (var column in columns)
            {
                if (projBuilder.Length > 0)
                {
                    projBuilder.Append(", ");
                }

                // Each projected name is wrapped for the provider; example: JobName and ID give "
                // JobName ,  ID " after wrapping.
                projBuilder.AppendFormat(" {0} ", this.WrapDBEntityName(column.Name));
            }

            projections = projBuilder.ToString();

            // Filter Clause
            where = this.BuildWhereClause(allJobs, allColumns, adminConfiguredColumns, filters, command);

            // Sort Clause
            var sortBuilder = new StringBuilder();

            // Sort names are checked against a fresh column list, which reads the table schema
            // once more.
            List<QueueColumn> all = this.GetQueueColumns();

            // Analyse sort definitions
            foreach (var sortItem in sortDefinitions)
            {
                // Sort property names are written straight into SQL text, so only names matching a
                // known column are accepted; unknown names are skipped without error.
                if (all.Any(c => c.Name.Equals(sortItem.PropertyName, StringComparison.OrdinalIgnoreCase)))
                {
                    if (sortBuilder.Length > 0)
                    {
                        sortBuilder.Append(", ");
                    }

                    // The direction is written as the enum member's name text after the wrapped
                    // column name.
                    sortBuilder.AppendFormat(" {0} {1} ", this.WrapDBEntityName(sortItem.PropertyName), sortItem.Direction.ToString());
                }
            }

            // Throws when every sort definition named an unknown column, even though callers
            // always supply at least one definition.
            if (sortBuilder.Length == 0)
            {
                throw new Exception("Sorting is required");
            }

            orderBy = sortBuilder.ToString();
        }

        /// <summary>
        /// Filter column names are written into SQL text, so any name that is null or not a known
        /// column makes the whole search fail with ArgumentException.
        /// </summary>
        private static void EnsureKnownColumn(List<QueueColumn> allColumns, string name)
        {
            if (name == null || !allColumns.Exists(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("Unknown filter column: " + name, "filters");
            }
        }

        /// <summary>
        /// Joins the filters with AND into one WHERE fragment and adds a command parameter for each
        /// value. Parameter names are built as "p", then the column name, then a running index. The
        /// index starts at 1 and is incremented before use, so a first filter on JobName gets
        /// "pJobName2".
        /// </summary>
        private string BuildWhereClause(List<PublishingConfiguration> allJobs, List<QueueColumn> allColumns, List<QueueColumn> adminConfiguredColumns, List<QueueFilterItem> filters, IDbCommand command)
        {
            StringBuilder whereBuilder = new StringBuilder();
            var index = 1;

            foreach (var filter in filters)
            {
                // A free-text filter searches every admin-configured column that has
                // IncludeInFreeText set, OR-ing the per-column conditions; a free-text filter with
                // a null value adds nothing.
                if (filter.IsFreeText)
                {
                    if (filter.Value != null)
                    {
                        StringBuilder freeTextBuilder = new StringBuilder();

                        foreach (var databaseColumn in allColumns)
                        {
                            // Only columns that appear in both the schema list and the
                            // admin-configured list take part; the admin entry supplies the
                            // IncludeInFreeText flag.
                            var adminConfiguredColumn = adminConfiguredColumns.FirstOrDefault(p => p.Name.Equals(databaseColumn.Name, StringComparison.OrdinalIgnoreCase));
                            if (adminConfiguredColumn != null && adminConfiguredColumn.IncludeInFreeText)
                            {
                                // Only Like Operator with text value
                                string qValue = filter.Value + string.Empty;

                                // Special Case for JobName
                                if (allJobs != null && adminConfiguredColumn.Name.Equals(COL_JOB_NAME, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Display names and qValue are both lower-cased here, so the
                                    // match ignores case.
                                    foreach (var v in allJobs.Where(p => p.DisplayName.ToLowerInvariant().Contains(qValue.ToLowerInvariant())).Select(p => p.Name))
                                    {
                                        // For JobName, the text is matched against display names
                                        // and each matching job becomes an equality on its code.
                                        // The continue below skips the generic LIKE, so when no
                                        // display name matches, JobName adds no condition at all.
                                        if (freeTextBuilder.Length > 0)
                                        {
                                            freeTextBuilder.Append(" OR ");
                                        }

                                        string paramValue = this.AddParameterWithValue(command, string.Format("p{0}{1}", databaseColumn.Name, ++index), v);
                                        freeTextBuilder.AppendFormat("{0} {1} {2} ", this.WrapDBEntityName(databaseColumn.Name), " = ", paramValue);
                                    }

                                    continue;
                                }

                                if (freeTextBuilder.Length > 0)
                                {
                                    freeTextBuilder.Append(" OR ");
                                }

                                // Every other included column is compared with LIKE against the
                                // text wrapped in percent signs, for example "abc" becomes
                                // "%abc%".
                                string valueParamName = this.AddParameterWithValue(command, string.Format("p{0}{1}", databaseColumn.Name, ++index), string.Format("%{0}%", qValue));
                                freeTextBuilder.AppendFormat("{0} {1} {2} ", this.WrapDBEntityName(databaseColumn.Name), "like", valueParamName);
                            }
                        }

                        // When nothing matched any included column, the free-text filter adds no
                        // condition instead of an empty group.
                        if (freeTextBuilder.Length > 0)
                        {
                            if (whereBuilder.Length > 0)
                            {
                                whereBuilder.Append(" AND ");
                            }

                            whereBuilder.Append(string.Format(" ( {0} ) ", freeTextBuilder.ToString()));
                        }
                    }
                }
                else if (filter.ChildFilterWithOr != null && filter.ChildFilterWithOr.Count > 0)
                {
                    // A filter with child filters is replaced entirely by its children OR-ed
                    // together in one parenthesized group; the parent's own name, value and
                    // operator are ignored in this branch.
                    StringBuilder childOrFilterBuildr = new StringBuilder();

                    foreach (var childFilter in filter.ChildFilterWithOr)
                    {
                        // Each child's column is validated individually, so one unknown name in
                        // the group fails the whole request.
                        EnsureKnownColumn(allColumns, childFilter.Name);

                        object value = childFilter.Value;
                        var opText = string.Empty;

                        switch (childFilter.Operator)
                        {
                            case QueueFilterOperatorKind.Equal:
                                opText = " = ";
                                break;
                            case QueueFilterOperatorKind.NotEqual:
                                opText = " <> ";
                                break;
                            case QueueFilterOperatorKind.LessThan:
                                opText = " < ";
                                break;
                            case QueueFilterOperatorKind.LessThanOrEqual:
                                opText = " <= ";
                                break;
                            case QueueFilterOperatorKind.GreaterThan:
                                opText = " > ";
                                break;
                            case QueueFilterOperatorKind.GreaterThanOrEqual:
                                opText = " >= ";
                                break;
                            case QueueFilterOperatorKind.Contains:
                                opText = " like ";
                                // Contains wraps the value in percent signs, while Like below
                                // passes the caller's value unchanged so they can place wildcards
                                // themselves.
                                value = string.Format("%{0}%", value);
                                break;
                            case QueueFilterOperatorKind.Like:
                                opText = " like ";
                                break;
                        }

                        if (childOrFilterBuildr.Length > 0)
                        {
                            childOrFilterBuildr.Append(" OR ");
                        }

                        string valueParamName = this.AddParameterWithValue(command, string.Format("p{0}{1}", childFilter.Name, ++index), value);
                        childOrFilterBuildr.AppendFormat("{0} {1} {2} ", this.WrapDBEntityName(childFilter.Name), opText, valueParamName);
                    }

                    if (childOrFilterBuildr.Length > 0)
                    {
                        if (whereBuilder.Length > 0)
                        {
                            whereBuilder.Append(" AND ");
                        }

                        whereBuilder.Append(string.Format(" ( {0} ) ", childOrFilterBuildr.ToString()));
                    }
                }
                else
                {
                    // A plain filter becomes one comparison, joined to the others with AND.
                    EnsureKnownColumn(allColumns, filter.Name);

                    object value = filter.Value;
                    var opText = string.Empty;

                    switch (filter.Operator)
                    {
                        case QueueFilterOperatorKind.Equal:
                            opText = " = ";
                            break;
                        case QueueFilterOperatorKind.NotEqual:
                            opText = " <> ";
                            break;
                        case QueueFilterOperatorKind.LessThan:
                            opText = " < ";
                            break;
                        case QueueFilterOperatorKind.LessThanOrEqual:
                            opText = " <= ";
                            break;
                        case QueueFilterOperatorKind.GreaterThan:
                            opText = " > ";
                            break;
                        case QueueFilterOperatorKind.GreaterThanOrEqual:
                            opText = " >= ";
                            break;
                        case QueueFilterOperatorKind.Contains:
                            opText = " like ";
                            // Example: Contains with value "report" becomes LIKE with parameter
                            // value "%report%".
                            value = string.Format("%{0}%", value);
                            break;
                    }

                    if (whereBuilder.Length > 0)
                    {
                        whereBuilder.Append(" AND ");
                    }

                    string valueParamName = this.AddParameterWithValue(command, string.Format("p{0}{1}", filter.Name, ++index), value);
                    whereBuilder.AppendFormat("{0} {1} {2} ", this.WrapDBEntityName(filter.Name), opText, valueParamName);
                }
            }

            string where = whereBuilder.ToString();
            // When every filter added nothing, for example free-text searches that matched no
            // column, ID <> -1 keeps the fragment non-empty for the queries that embed it.
            if (where.Length <= 0)
            {
                where = string.Format(" ID <> -1 ");
            }

            return where;
        }

        /// <summary>
        /// Gets the items from the queue.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="targetName">Name of the target.</param>
        /// <param name="status">The status.</param>
        /// <param name="requestUserName">Name of the request user.</param>
        /// <param name="startRequestDate">The start request date.</param>
        /// <param name="endRequestDate">The end request date.</param>
        /// <param name="sortDefinitions">The sort definitions.</param>
        /// <param name="customColumns">The custom columns.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns>
        /// The results
        /// </returns>
        public IList<QueueItem> GetItems(string jobName, string sourceName, string targetName, QueueItemStatus? status, string requestUserName, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IDictionary<string, object> customColumns, int pageNumber, int pageSize, out int totalCount)
        {
            // Translates an optional status into the four nullable flags that OnGetItems filters
            // on, and converts the returned rows into QueueItem objects.
            List<QueueItem> result = new List<QueueItem>();
            totalCount = 0;
            int totalRows = 0;

            this.ExecuteDataAccess(() =>
            {
                // All four flags stay null when status is null; each status value sets only the
                // flags that define it.
                bool? processed = null, published = null, canceled = null, obsolete = null;
                if (status.HasValue && status.HasValue)
                {
                    switch (status.Value)
                    {
                        // Success requires processed and published, neither canceled nor obsolete.
                        case QueueItemStatus.Success:
                            processed = true;
                            published = true;
                            canceled = false;
                            obsolete = false;
                            break;
                        // Canceled and Obsolete set only their own flag and leave the other three
                        // null.
                        case QueueItemStatus.Canceled:
                            canceled = true;
                            break;
                        case QueueItemStatus.Obsolete:
                            obsolete = true;
                            break;
                        case QueueItemStatus.AwaitingPublishing:
                            processed = true;
                            published = false;
                            canceled = false;
                            obsolete = false;
                            break;
                        case QueueItemStatus.AwaitingProcessing:
                            processed = false;
                            published = false;
                            canceled = false;
                            obsolete = false;
                            break;
                    }
                }

                // The subclass fills totalRows through the out parameter, which is copied to
                // totalCount once the wrapper returns.
                foreach (var row in this.OnGetItems(jobName, sourceName, targetName, processed, published, canceled, obsolete, requestUserName, startRequestDate, endRequestDate, sortDefinitions, customColumns, pageNumber, pageSize, out totalRows))
                {
                    result.Add(this.ConvertFromRow(row));
                }
            });

            totalCount = totalRows;

            return result;
        }

        /// <summary>
        /// Gets the item process log.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        /// Returns Item Process log
        /// </returns>
        public string GetItemProcessLog(int id)
        {
            string result = null;

            this.ExecuteDataAccess(() =>
            {
                // The query runs inside the data-access wrapper; the result defaults to null if
                // the assignment is never reached.
                result = this.OnGetItemProcessLog(id);
            });

            return result;
        }

        /// <summary>
        /// Called when [get item process log].
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The result</returns>
        protected string OnGetItemProcessLog(int id)
        {
            // Opens its own connection and formats the subclass's GetProcessLogByIdQuery with the
            // ID parameter placeholder.
            using (IDbConnection conn = this.CreateAndOpenDbConnection())
            {
                using (IDbCommand cmd = this.CreateDbCommand(conn))
                {
                    // Add the ID param
                    var idParam = this.AddParameterWithValue(cmd, "IDParam", id);

                    // GetById Command
                    cmd.CommandText = String.Format(this.GetProcessLogByIdQuery, idParam);

                    // Extract
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Returns the first column of the first row; string.Empty is passed as
                            // the default to GetString.
                            return this.GetString(r, 0, string.Empty);
                        }
                    }
                }
            }

            // An unknown ID yields an empty string, not null.
            return string.Empty;
        }

        /// <summary>
        /// Converts the given item to Row
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// The internal row
        /// </returns>
        /// <exception cref="ArgumentNullException">cannot be null.</exception>
        private DbPubQueueRow ConvertToRow(QueueItem item)
        {
            // Copies the item's fields one to one into a row and derives the four status flags
            // from the single Status value.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            var row = new DbPubQueueRow
            {
                Id = item.Id,
                JobName = item.JobName,
                SourceName = item.SourceName,
                TargetName = item.TargetName,
                ItemId = item.ItemId,
                DocumentPath = item.DocumentPath,
                RevisionId = item.RevisionId,
                Revision = item.Revision,
                RequestUserName = item.RequestUserName,
                RequestDate = item.RequestDate,
                PublishOptions = item.PublishOptions,
                RenderOptions = item.RenderOptions,
                ProcessDate = item.ProcessDate,
                ProcessComments = item.ProcessComments,
                CancelDate = item.CancelDate,
                CancelComments = item.CancelComments,
                ObsoleteDate = item.ObsoleteDate,
                ObsoleteComments = item.ObsoleteComments,
                RetryDate = item.RetryDate,
                RetryCount = item.RetryCount
            };

            // The row is new, so each flag not set here stays false. For example Canceled gives
            // Canceled true with Processed, Published and Obsolete all false, so earlier progress
            // flags are not kept.
            switch (item.Status)
            {
                case QueueItemStatus.AwaitingPublishing:
                    row.Processed = true;
                    row.Published = false;
                    break;
                case QueueItemStatus.AwaitingProcessing:
                    row.Processed = false;
                    row.Published = false;
                    row.Canceled = false;
                    row.Obsolete = false;
                    break;
                case QueueItemStatus.Success:
                    row.Processed = true;
                    row.Published = true;
                    break;
                case QueueItemStatus.Obsolete:
                    row.Obsolete = true;
                    break;
                case QueueItemStatus.Canceled:
                    row.Canceled = true;
                    break;
                default:
                    // Any status value not listed above stops the conversion with
                    // NotSupportedException.
                    throw new NotSupportedException(item.Status.ToString());
            }

            // Each item property becomes a custom column entry; a repeated property name keeps the
            // last value.
            foreach (QueueItemProperty property in item.Properties)
            {
                row.CustomColumns[property.Name] = property.Value;
            }

            return row;
        }

        /// <summary>
        /// Converts the row to queue item.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>The result</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        private QueueItem ConvertFromRow(DbPubQueueRow row)
        {
            // The reverse of ConvertToRow: copies the fields back and rebuilds Status from the
            // flags with GetItemStatus.
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            var item = new QueueItem
            {
                Id = row.Id,
                JobName = row.JobName,
                SourceName = row.SourceName,
                TargetName = row.TargetName,
                ItemId = row.ItemId,
                DocumentPath = row.DocumentPath,
                RevisionId = row.RevisionId,
                Revision = row.Revision,
                RequestUserName = row.RequestUserName,
                RequestDate = row.RequestDate,
                PublishOptions = row.PublishOptions,
                RenderOptions = row.RenderOptions,
                ProcessDate = row.ProcessDate,
                ProcessComments = row.ProcessComments,
                CancelDate = row.CancelDate,
                CancelComments = row.CancelComments,
                ObsoleteDate = row.ObsoleteDate,
                ObsoleteComments = row.ObsoleteComments,
                RetryDate = row.RetryDate,
                RetryCount = row.RetryCount,
                Status = GetItemStatus(row),
            };

            // Custom column values become item properties under the same keys; keys read by
            // ExtractData are upper-case.
            foreach (string key in row.CustomColumns.Keys)
            {
                var prop = new QueueItemProperty { Name = key, Value = row.CustomColumns[key] };
                item.Properties.Add(prop);
            }

            return item;
        }

        /// <summary>
        /// Derives one status from the four flags in fixed precedence: Canceled wins over Obsolete,
        /// and both win over processing progress. Example: Canceled and Obsolete both true gives
        /// Canceled; Processed false with Published true gives AwaitingProcessing.
        /// </summary>
        private static QueueItemStatus GetItemStatus(DbPubQueueRow row)
        {
            if (row.Canceled)
            {
                return QueueItemStatus.Canceled;
            }

            if (row.Obsolete)
            {
                return QueueItemStatus.Obsolete;
            }

            if (!row.Processed)
            {
                return QueueItemStatus.AwaitingProcessing;
            }

            // From here on Processed is true, so the Published flag alone separates
            // AwaitingPublishing from Success.
            if (row.Processed && !row.Published)
            {
                return QueueItemStatus.AwaitingPublishing;
            }

            if (row.Published && row.Processed)
            {
                return QueueItemStatus.Success;
            }

            throw new NotSupportedException(row.Id.ToString());
        }

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="customColumnNames">The custom column names.</param>
        /// <returns>
        /// The row
        /// </returns>
        protected DbPubQueueRow ExtractData(IDataReader reader, IEnumerable<string> customColumnNames)
        {
            // Builds a row from the current reader position, matching each column by its
            // upper-cased, unwrapped name against the known system columns.
            DbPubQueueRow row = new DbPubQueueRow();

            for (int i = 0; i < reader.FieldCount; i++)
            {
                // The name is upper-cased here, so the case labels below are written in upper case
                // and custom column keys end up upper-case.
                string fieldName = reader.GetName(i).ToUpper();
                switch (this.UnWrapDBEntityName(fieldName))
                {
                    case "ID":
                        row.Id = reader.GetInt32(i);
                        // Each known column ends with continue, so system columns are never also
                        // stored as custom columns.
                        continue;
                    case "JOBNAME":
                        // These system string columns are read without a DBNull check, while
                        // RevisionId, Revision, the option columns and the comment columns map
                        // DBNull to null.
                        row.JobName = reader.GetString(i).Trim();
                        continue;
                    case "SOURCESYSTEMID":
                        row.SourceName = reader.GetString(i).Trim();
                        continue;
                    case "TARGETSYSTEMID":
                        row.TargetName = reader.GetString(i).Trim();
                        continue;
                    case "DOCUMENTID":
                        row.ItemId = reader.GetString(i).Trim();
                        continue;
                    case "DOCUMENTPATH":
                        row.DocumentPath = reader.GetString(i).Trim();
                        continue;
                    case "REVISIONID":
                        row.RevisionId = (reader.IsDBNull(i)) ? null : reader.GetString(i).Trim();
                        continue;
                    case "REVISION":
                        row.Revision = (reader.IsDBNull(i)) ? null : reader.GetString(i).Trim();
                        continue;
                    case "REQUESTUSERNAME":
                        row.RequestUserName = reader.GetString(i).Trim();
                        continue;
                    case "REQUESTDATE":
                        // Dates from system columns pass through ToUniversalTime, unlike the
                        // ToLocalTime used by ExtractValue in searches.
                        row.RequestDate = ToUniversalTime(reader.GetDateTime(i));
                        continue;
                    case "PUBLISHOPTIONS":
                        row.PublishOptions = reader.IsDBNull(i) ? null : reader.GetString(i).Trim();
                        continue;
                    case "RENDEROPTIONS":
                        row.RenderOptions = reader.IsDBNull(i) ? null : reader.GetString(i).Trim();
                        continue;
                    case "PROCESSED":
                        // Boolean columns go through GetBooleanValue because their storage type
                        // depends on the database provider.
                        row.Processed = this.GetBooleanValue(reader, i);
                        continue;
                    case "PROCESSDATE":
                        row.ProcessDate = reader.IsDBNull(i) ? (DateTime?)null : ToUniversalTime(reader.GetDateTime(i));
                        continue;
                    case "PROCESSCOMMENTS":
                        row.ProcessComments = reader.IsDBNull(i) ? null : reader.GetString(i).Trim();
                        continue;
                    case "PUBLISHED":
                        row.Published = this.GetBooleanValue(reader, i);
                        continue;
                    case "CANCELED":
                        row.Canceled = this.GetBooleanValue(reader, i);
                        continue;
                    case "CANCELDATE":
                        row.CancelDate = reader.IsDBNull(i) ? (DateTime?)null : ToUniversalTime(reader.GetDateTime(i));
                        continue;
                    case "CANCELCOMMENTS":
                        row.CancelComments = reader.IsDBNull(i) ? null : reader.GetString(i).Trim();
                        continue;
                    case "OBSOLETE":
                        row.Obsolete = this.GetBooleanValue(reader, i);
                        continue;
                    case "OBSOLETEDATE":
                        row.ObsoleteDate = reader.IsDBNull(i) ? (DateTime?)null : ToUniversalTime(reader.GetDateTime(i));
                        continue;
                    case "OBSOLETECOMMENTS":
                        row.ObsoleteComments = reader.IsDBNull(i) ? null : reader.GetString(i).Trim();
                        continue;
                    case "RETRYDATE":
                        row.RetryDate = reader.IsDBNull(i) ? (DateTime?)null : ToUniversalTime(reader.GetDateTime(i));
                        continue;
                    case "RETRYCOUNT":
                        row.RetryCount = reader.GetInt32(i);
                        continue;
                }

                // Custom Column Extraction - Only If needed
                if (customColumnNames != null && customColumnNames.Contains(fieldName, StringComparer.OrdinalIgnoreCase))
                {
                    // The reader's field type picks the conversion: DBNull becomes null, dates go
                    // through ToUniversalTime, booleans go through GetBooleanValue, and anything
                    // else is stored as the raw value.
                    var dataType = reader.GetFieldType(i);
                    object v;

                    if (reader.IsDBNull(i))
                    {
                        v = null;
                    }
                    else if (dataType == typeof(DateTime))
                    {
                        v = ToUniversalTime(reader.GetDateTime(i));
                    }
                    else if (dataType == typeof(bool))
                    {
                        v = this.GetBooleanValue(reader, i);
                    }
                    else
                    {
                        v = reader.GetValue(i);
                    }

                    row.CustomColumns[fieldName] = v;
                }
            }

            return row;
        }

        /// <summary>
        /// For the OpenSource provider category booleans are read as Int32 and any nonzero value
        /// counts as true; for other providers the column is read with GetBoolean.
        /// </summary>
        private bool GetBooleanValue(IDataReader reader, int columnIndex)
        {
            if (DaoFacade.GetDbProviderCategory() == DbProviderCategory.OpenSource)
            {
                return reader.GetInt32(columnIndex) != 0;
            }
            else
            {
                return reader.GetBoolean(columnIndex);
            }
        }
        #region Bulk Delete  

        /// <summary>
        /// Executes the bulk delete query to delete the items from BCPublishingQueue table that are older than the threshold, based on the request date.
        /// </summary>
        public void BulkDelete(DataPurgeOptionsDto dataPurgeOptionsDto)
        {
            // Purges only when options are given, the frequency is Daily and the threshold is
            // positive; the threshold becomes the age in days, measured on RequestDate, passed to
            // the shared ExecuteBulkDelete helper, with no detail tables.
            if (dataPurgeOptionsDto != null && dataPurgeOptionsDto.FrquencyKind == PurgeFrequenceKind.Daily && dataPurgeOptionsDto.Threshold > 0)
            {
                ExecuteBulkDelete(new BulkDeleteConfig
                {
                    Days = dataPurgeOptionsDto.Threshold,
                    PrimaryTable = "BCPublishingQueue",
                    DateColumn = WrapDBEntityName("RequestDate"),
                    PrimaryKey = "ID",
                    DetailTables = new List<BulkDeleteDetailTable>()
                });
            }
        }

        #endregion

        /// <summary>
        /// Row Entity - allows database provider decapsulation
        /// </summary>
        protected class DbPubQueueRow
        {
            /// <summary>
            /// Carries one queue record between this class and the provider subclasses; its Equals
            /// is reference-based, which the duplicate lookup in Add depends on.
            /// </summary>
            public DbPubQueueRow()
            {
                // Created in the constructor and exposed with a private setter, so CustomColumns
                // is never null and callers only add to it.
                this.CustomColumns = new Dictionary<string, object>();
            }

            public int Id { get; set; }

            public string JobName { get; set; }

            public string SourceName { get; set; }

            public string TargetName { get; set; }

            public string ItemId { get; set; }

            public string DocumentPath { get; set; }

            public string RevisionId { get; set; }

            public string Revision { get; set; }

            public string RequestUserName { get; set; }

            /// <summary>
            /// Unlike the other dates, RequestDate is not nullable, so ExtractData reads it without
            /// a DBNull check.
            /// </summary>
            public DateTime RequestDate { get; set; }

            public string PublishOptions { get; set; }

            public string RenderOptions { get; set; }

            /// <summary>
            /// Processed, Published, Canceled and Obsolete together encode the queue status;
            /// GetItemStatus and ConvertToRow translate between these flags and QueueItemStatus.
            /// </summary>
            public bool Processed { get; set; }

            public DateTime? ProcessDate { get; set; }

            public string ProcessComments { get; set; }

            public bool Published { get; set; }

            public bool Canceled { get; set; }

            public DateTime? CancelDate { get; set; }

            public string CancelComments { get; set; }

            public bool Obsolete { get; set; }

            public DateTime? ObsoleteDate { get; set; }

            public string ObsoleteComments { get; set; }

            public DateTime? RetryDate { get; set; }

            public int RetryCount { get; set; }

            /// <summary>
            /// Keys are upper-case column names when filled by ExtractData and the property names
            /// as given when filled by ConvertToRow.
            /// </summary>
            public Dictionary<string, object> CustomColumns { get; private set; }
        }
    }
}
