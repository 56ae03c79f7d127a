/*
 * Maps the entity type R onto one database table described by TableDefinition<R>, and builds text
 * SQL for insert, merge-style upsert, update, delete and client-paged selects. Each public or
 * protected wrapper gets a scope, either from ExecuteCommandInScope or from
 * DbQueryScope.CreateConnectionWithTransaction, and hands it to the matching *Core method. The
 * *Core methods take a caller-supplied scope, so several operations can share one connection and
 * transaction. Entity values become command parameters through AddParameterWithValue, filters
 * become a parameterised WHERE clause through BuildFilterString, and every execution runs through
 * RetryPolicy.Execute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.Abstract
{
    /// <summary>
    /// 提供數據實體物件 (Entity) 的基本(一般性) 資料處理作業。
    /// </summary>
    public abstract class DbGenericDao<R> : DbBaseDao
        where R : new()
    {
        /// <summary>
        /// Gets TheTable.
        /// </summary>
        protected TableDefinition<R> TheTable { get; private set; }

        /// <summary>
        /// 初始化 DbGenericDao class 的新執行個體。
        /// </summary>
        protected DbGenericDao(DaoFacade facade, string tableName)
            : base(facade)
        {
            // All SQL built below takes its table name, column names and property-to-column
            // mapping from this definition; it is the only state this class itself keeps.
            TheTable = new TableDefinition<R>(tableName);
        }

        /// <summary>
        /// 依指定的實體物件內容, 新增一個對應的資料列。
        /// </summary>
        /// <param name="data">要新增的資料列 (實體物件內容)。</param>
        protected void Insert(R data)
        {
            // The scope comes from ExecuteCommandInScope. Call InsertCore directly when the insert
            // must share a scope with other operations.
            ExecuteCommandInScope((scope) => InsertCore(scope, data));
        }

        /// <summary>
        /// 依指定的實體物件內容, 新增一個對應的資料列。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="data">要新增的資料列 (實體物件內容)。</param>
        protected void InsertCore(DbQueryScope scope, R data)
        {
            using (IDbCommand command = scope.CreateCommand())
            {
                // The auto-ID columns are left out of the parameters. The same exclude list is
                // then passed to GetColumnNames, so the column list and the parameter names pair
                // up by position. For example, columns A,B and parameters for A,B give INSERT INTO
                // T (A,B) VALUES (a,b). This relies on GetColumnValues and GetColumnNames yielding
                // the columns in the same order.
                string[] paramNames = AddParameterWithValue(command, data, TheTable.GetAutoIDColumns());

                command.CommandType = CommandType.Text;
                command.CommandText = string.Format(
                    "INSERT INTO {0} ({1}) VALUES ({2})",
                    TheTable.TableName,
                    string.Join(",", TheTable.GetColumnNames(TheTable.GetAutoIDColumns())),
                    string.Join(",", paramNames));
                // The command text and parameters are complete before RetryPolicy.Execute runs, so
                // any repeated attempt sends the same statement.
                RetryPolicy.Execute(command.ExecuteNonQuery);
            }
        }

        /// <summary>
        /// 依指定的實體物件內容, 更新(或新增)一個對應的資料列。
        /// </summary>
        /// <param name="compareProperty">執行強制性插入或更新所依據的比較欄位。</param>
        /// <param name="data">要新增或更新的資料列 (實體物件內容)。</param>
        protected void Upsert(string compareProperty, R data)
        {
            // The compare property is resolved to its column name once, outside the lambda. That
            // single column is what the merge statement matches existing rows on.
            string compareColumnName = TheTable.GetColumnName(compareProperty);
            string[] compareColumnNames = new string[] { compareColumnName };

            ExecuteCommandInScope((scope) =>
            {
                using (IDbCommand command = scope.CreateCommand())
                {
                    string[] paramNames = AddParameterWithValue(command, data, TheTable.GetAutoIDColumns());

                    command.CommandType = CommandType.Text;
                    // Upsert builds the same ordered pairing of columns and parameter names as
                    // InsertCore. It passes that pairing to FormatMergeQuery together with the
                    // match column, so whether a row is inserted or updated is decided by the
                    // generated statement.
                    command.CommandText = FormatMergeQuery(
                        TheTable.TableName, 
                        TheTable.GetColumnNames(TheTable.GetAutoIDColumns()), 
                        paramNames,
                        compareColumnNames);
                    RetryPolicy.Execute(command.ExecuteNonQuery);
                }
            });
        }

        /// <summary>
        /// 刪除符合指定搜尋條件的資料列。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="filters">指定用以輔助刪除資料的搜尋條件。</param>
        protected void DeleteCore(DbQueryScope scope, PropertyFilter filters = null)
        {
            using (IDbCommand command = scope.CreateCommand(120))
            {
                // A null or empty filter deletes nothing at all; clearing the table must go
                // through DeleteAll.
                if (filters != null && filters.FilterItems.Count > 0)
                {
                    // The filter parameters are added to this same command, because its text
                    // refers to them by name.
                    string filterString = BuildFilterString(filters, command);
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("DELETE FROM {0} {1}", TheTable.TableName, filterString);
                    RetryPolicy.Execute(command.ExecuteNonQuery);
                }
            }
        }

        /// <summary>
        /// 產生符合指定搜尋條件之SQL Where子字串。
        /// </summary>
        private string BuildFilterString(PropertyFilter filters, IDbCommand command)
        {
            // When there are no filter items an empty string is returned, so callers can append
            // the result without getting a dangling WHERE.
            string filterString = string.Empty;
            if (filters.FilterItems.Count > 0)
            {
                // One counter is shared by every item and child item, so the parameter names CP1,
                // CP2, ... stay unique within the command. The lambdas capture it by reference and
                // advance it on each call. For example, an Equal filter followed by a GreaterThan
                // filter uses CP1 and then CP2.
                int prmIndex = 1;
                var filtersQuery = new List<string>();
                foreach (PropertyFilterItem filter in filters.FilterItems)
                {
                    var conditionBuilder = new System.Text.StringBuilder();
                    var cName = TheTable.GetColumnName(filter.PropertyName);

                    if (filter.OperatorKind == OperatorKind.In)
                    {
                        // An In filter works only when Value is an IEnumerable<int>. Its numbers
                        // are written straight into the SQL rather than bound as parameters, and
                        // they do not advance the counter. Given {3,5}, the result is "Col IN
                        // (3,5)". A null value, an empty list or any other type yields 1=0, which
                        // matches no row.
                        IEnumerable<int> inValues = filter.Value as IEnumerable<int>;
                        if (inValues == null || inValues.Count() == 0)
                        {
                            conditionBuilder.Append("1=0");
                        }
                        else
                        {
                            conditionBuilder.AppendFormat("{0} IN ({1})", cName, string.Join(",", inValues.ToArray()));
                        }
                        filtersQuery.Add(conditionBuilder.ToString());
                        continue;
                    }
                    // addParam is invoked only by operators that need a value, so IsNull and
                    // IsNotNull create no parameter and leave the counter unchanged. Contain and
                    // NotContain wrap the value as %value%, and a null Value makes that ToString
                    // call throw. StartWith and NotStartWith bind the value unchanged, so any
                    // wildcard must already be in it.
                    Func<string> addParam = () => AddParameterWithValue(command, string.Format("CP{0}", prmIndex++),
                        (filter.OperatorKind == OperatorKind.Contain || filter.OperatorKind == OperatorKind.NotContain) ?
                            string.Format("%{0}%", filter.Value.ToString()) : filter.Value);
                    // When an item has OR children, the item's own property and operator are not
                    // used. Its condition is made only from the children, joined with OR and
                    // wrapped in parentheses. For example, Name Contain "ab" and Code Equal 7 give
                    // " ( Name LIKE CP1 OR Code=CP2 ) ".
                    if (filter.ChildFilterWithOr != null && filter.ChildFilterWithOr.Count > 0)
                    {
                        var childConditionBuilder = new System.Text.StringBuilder();
                        foreach (PropertyFilterItem chItem in filter.ChildFilterWithOr)
                        {
                            Func<string> chAddParam = () => AddParameterWithValue(command, string.Format("CP{0}", prmIndex++),
                                (chItem.OperatorKind == OperatorKind.Contain || chItem.OperatorKind == OperatorKind.NotContain) ?
                                    string.Format("%{0}%", chItem.Value.ToString()) : chItem.Value);

                            // Each child may name a different property, so the column is looked up
                            // for each child.
                            var chColumn = TheTable.GetColumnName(chItem.PropertyName);

                            if (childConditionBuilder.Length > 0)
                            {
                                childConditionBuilder.Append(" OR ");
                            }
                            switch (chItem.OperatorKind)
                            {
                                case OperatorKind.Equal:
                                    childConditionBuilder.AppendFormat("{0}={1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.NotEqual:
                                    childConditionBuilder.AppendFormat("{0}<>{1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.Contain:
                                case OperatorKind.StartWith:
                                    childConditionBuilder.AppendFormat("{0} LIKE {1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.NotContain:
                                case OperatorKind.NotStartWith:
                                    childConditionBuilder.AppendFormat("NOT {0} LIKE {1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.IsNull:
                                    // IsNull also matches empty strings, and IsNotNull excludes
                                    // them, so these two are not plain SQL null tests.
                                    childConditionBuilder.AppendFormat("({0} IS NULL OR {0}='')", chColumn);
                                    break;
                                case OperatorKind.IsNotNull:
                                    childConditionBuilder.AppendFormat("({0} IS NOT NULL AND {0}<>'')", chColumn);
                                    break;
                                case OperatorKind.LessThan:
                                    childConditionBuilder.AppendFormat("{0}<{1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.LessThanOrEqual:
                                    childConditionBuilder.AppendFormat("{0}<={1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.GreaterThan:
                                    childConditionBuilder.AppendFormat("{0}>{1}", chColumn, chAddParam());
                                    break;
                                case OperatorKind.GreaterThanOrEqual:
                                    childConditionBuilder.AppendFormat("{0}>={1}", chColumn, chAddParam());
                                    break;
                                default:
                                    // Operators with no mapping here, including In inside a child
                                    // list, throw NotSupportedException and abort building the
                                    // whole statement.
                                    throw new NotSupportedException("ChildOperatorKind: " + chItem.OperatorKind);
                            }
                        }
                        if (childConditionBuilder.Length > 0)
                        {
                            if (conditionBuilder.Length > 0)
                            {
                                conditionBuilder.Append(" AND ");
                            }
                            conditionBuilder.Append(string.Format(" ( {0} ) ", childConditionBuilder.ToString()));
                        }
                    }
                    else
                    {
                        // This uses the same operator-to-SQL mapping as the child branch, applied
                        // to the item's own column.
                        switch (filter.OperatorKind)
                        {
                            case OperatorKind.Equal:
                                conditionBuilder.AppendFormat("{0}={1}", cName, addParam());
                                break;
                            case OperatorKind.NotEqual:
                                conditionBuilder.AppendFormat("{0}<>{1}", cName, addParam());
                                break;
                            case OperatorKind.Contain:
                            case OperatorKind.StartWith:
                                conditionBuilder.AppendFormat("{0} LIKE {1}", cName, addParam());
                                break;
                            case OperatorKind.NotContain:
                            case OperatorKind.NotStartWith:
                                conditionBuilder.AppendFormat("NOT {0} LIKE {1}", cName, addParam());
                                break;
                            case OperatorKind.IsNull:
                                conditionBuilder.AppendFormat("({0} IS NULL OR {0}='')", cName);
                                break;
                            case OperatorKind.IsNotNull:
                                conditionBuilder.AppendFormat("({0} IS NOT NULL AND {0}<>'')", cName);
                                break;
                            case OperatorKind.LessThan:
                                conditionBuilder.AppendFormat("{0}<{1}", cName, addParam());
                                break;
                            case OperatorKind.LessThanOrEqual:
                                conditionBuilder.AppendFormat("{0}<={1}", cName, addParam());
                                break;
                            case OperatorKind.GreaterThan:
                                conditionBuilder.AppendFormat("{0}>{1}", cName, addParam());
                                break;
                            case OperatorKind.GreaterThanOrEqual:
                                conditionBuilder.AppendFormat("{0}>={1}", cName, addParam());
                                break;
                            default:
                                throw new NotSupportedException("OperatorKind: " + filter.OperatorKind);
                        }
                    }
                    filtersQuery.Add(conditionBuilder.ToString());
                }
                // Top-level items are joined with AND. For example, items A=CP1 and (B IS NULL OR
                // B='') give "WHERE A=CP1 AND (B IS NULL OR B='')".
                filterString = string.Format("WHERE {0}", string.Join(" AND ", filtersQuery));
            }
            return filterString;
        }

        /// <summary>
        /// 刪除符合指定搜尋條件的資料列。
        /// </summary>
        /// <param name="filters">指定用以輔助刪除資料的搜尋條件。</param>
        protected void Delete(PropertyFilter filters)
        {
            ExecuteCommandInScope((scope) => DeleteCore(scope, filters));
        }

        /// <summary>
        /// 刪除此資料表(Table)之內容。
        /// </summary>
        protected void DeleteAll()
        {
            // DeleteAll opens its own connection and transaction instead of taking a scope. It has
            // no filter, so every row of the table is removed.
            using (DbQueryScope scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                using (IDbCommand command = scope.CreateCommand(120))
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = string.Format("DELETE FROM {0}", TheTable.TableName);
                    RetryPolicy.Execute(command.ExecuteNonQuery);
                }

                // The commit is reached only after the delete succeeds. If the delete throws, the
                // scope is disposed without a commit.
                RetryPolicy.Execute(scope.Transaction.Commit);
             }
        }

        /// <summary>
        /// 依指定的實體物件內容, 更新一個對應的資料列。
        /// </summary>
        /// <param name="data">依此實體物件內容 (Entity) 以更新其對應之資料記錄 (Entity Record)。</param>
        /// <param name="filters">指定其他用以輔助更新資料的搜尋條件。</param>
        protected void Update(R data, PropertyFilter filters = null)
        {
            ExecuteCommandInScope((scope) => UpdateCore(scope, data, filters));
        }

        /// <summary>
        /// 依指定的實體物件內容, 更新一個對應的資料列。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="data">依此實體物件內容 (Entity) 以更新其對應之資料記錄 (Entity Record)。</param>
        /// <param name="filters">指定其他用以輔助更新資料的搜尋條件。</param>
        protected void UpdateCore(DbQueryScope scope, R data, PropertyFilter filters = null)
        {
            // The primary-key conditions are added to the PropertyFilter object the caller passed
            // in. A filter object reused across calls therefore keeps the key conditions from
            // earlier calls.
            if (filters == null)
            {
                filters = new PropertyFilter();
            }
            // Each primary-key property adds an Equal condition taken from the entity, so the
            // update targets the entity's own row, further narrowed by any caller filters. With no
            // key properties and no filters the filter string is empty and the UPDATE has no
            // WHERE.
            foreach (string pKeyName in TheTable.GetPrimaryKeyPropertyNames())
            {
                object pKeyValue = TheTable.GetPropertyValue(data, pKeyName);
                filters.AddFilter(pKeyName, pKeyValue, OperatorKind.Equal);
            }
            using (IDbCommand command = scope.CreateCommand())
            {
                List<string> assignments = new List<string>();

                // The entity parameters are added before the filter parameters. The SET list pairs
                // columnNames[i] with refNames[i], which relies on the same ordering as
                // InsertCore. Primary-key columns are excluded only when they are auto-ID, so
                // otherwise they also appear in the SET list.
                string[] refNames = AddParameterWithValue(command, data, TheTable.GetAutoIDColumns());
                string filterString = BuildFilterString(filters, command);

                string[] columnNames = TheTable.GetColumnNames(TheTable.GetAutoIDColumns());
                for (int i = 0; i < columnNames.Length; i++)
                {
                    assignments.Add(string.Format("{0}={1}", columnNames[i], refNames[i]));
                }

                command.CommandType = CommandType.Text;
                command.CommandText = string.Format(
                    "UPDATE {0} SET {1} {2}",
                    TheTable.TableName,
                    string.Join(",", assignments.ToArray()),
                    filterString);
                RetryPolicy.Execute(command.ExecuteNonQuery);
            }
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容清單。
        /// </summary>
        /// <param name="pageIndex">分頁索引 (Index)。</param>
        /// <param name="pageSize">頁面大小。</param>
        /// <param name="totalCount">傳回符合搜尋條件之資料總筆數。</param>
        /// <param name="sorts">指定排序條件。</param>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        /// <returns>符合搜尋條件之實體物件內容 (Entity) 清單。</returns>
        protected List<R> Select(int pageIndex, int pageSize, out int totalCount, List<SortDefinition> sorts = null, PropertyFilter filters = null)
        {
            // The scope lives only for the read, and no commit is issued here.
            using (DbQueryScope scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                return SelectCore(scope, pageIndex, pageSize, out totalCount, sorts, filters);
            }
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容。
        /// </summary>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        /// <returns>符合搜尋條件之資料實體物件內容 (Entity)。</returns>
        protected R SelectSingle(PropertyFilter filters = null)
        {
            using (DbQueryScope scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                return SelectSingleCore(scope, filters);
            }
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        /// <returns>符合搜尋條件之資料實體物件內容 (Entity)。</returns>
        protected R SelectSingleCore(DbQueryScope scope, PropertyFilter filters = null)
        {
            // Only the first row is mapped, but totalCount counts every matching row. So more than
            // one match returns default(R), as zero matches do, rather than the first row.
            int totalCount = 0;
            List<R> result = SelectCore(scope, 0, 1, out totalCount, null, filters);
            if (totalCount != 1 || result.Count != 1)
            {
                return default(R);
            }
            return result[0];
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容清單。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="pageIndex">分頁索引 (Index)。</param>
        /// <param name="pageSize">頁面大小。</param>
        /// <param name="totalCount">傳回符合搜尋條件之資料總筆數。</param>
        /// <param name="sorts">指定排序條件。</param>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        protected List<R> SelectCore(DbQueryScope scope,
            int pageIndex,
            int pageSize,
            out int totalCount,
            List<SortDefinition> sorts = null,
            PropertyFilter filters = null
        )
        {
            if (filters == null)
            {
                filters = new PropertyFilter();
            }
            if (sorts == null)
            {
                sorts = new List<SortDefinition>();
            }
            List<R> records = new List<R>();
            totalCount = 0;

            // A negative pageSize means no limit. A pageSize of 0 maps no records but still counts
            // every matching row.
            if (pageSize < 0)
            {
                pageSize = int.MaxValue;
            }
            // Every mapped column is selected, and ReadRow later looks up each one by this same
            // name.
            List<string> columnNames = TheTable.GetColumnNames().ToList();

            using (IDbCommand command = scope.CreateCommand())
            {
                command.CommandType = CommandType.Text;


                string filterString = BuildFilterString(filters, command);
                string sortString = string.Empty;

                if (sorts.Count > 0)
                {
                    // Sort entries are applied in list order, each mapped from its property to its
                    // column name. For example, Name ascending and then Age descending give "
                    // ORDER BY Name ASC,Age DESC ".
                    string[] sortStringParts = sorts.Select(p => TheTable.GetColumn(p.PropertyName).Name + (p.Ascending ? " ASC" : " DESC")).ToArray();

                    sortString = string.Format(" ORDER BY {0} ", string.Join(",", sortStringParts));
                }
                // This produces, for example, "SELECT A,B FROM T WHERE A=CP1  ORDER BY B ASC ".
                // Paging is not part of the SQL.
                command.CommandText = string.Format(
                    "SELECT {0} FROM {1} {2} {3}",
                    string.Join(",", columnNames.ToArray()),
                    TheTable.TableName,
                    filterString,
                    sortString);

                // The whole read is retried as one unit; records is cleared at the start of each
                // attempt, so a retry after a partial read does not leave duplicates.
                totalCount = RetryPolicy.Execute(() =>
                {
                    var fetchRowCount = 0;
                    records.Clear();

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Paging is done client-side: every matching row is read and counted,
                            // but only rows in [pageIndex, pageIndex + pageSize) are mapped.
                            // pageIndex is a row offset, not a page number; for example, pageIndex
                            // 20 and pageSize 10 keep rows 20 to 29. The upper bound is checked as
                            // an offset from pageIndex so it does not overflow when pageSize is
                            // int.MaxValue.
                            if (fetchRowCount >= pageIndex && fetchRowCount - pageIndex < pageSize)
                            {
                                records.Add(ReadRow(reader));
                            }
                            fetchRowCount++;
                        }
                    }
                    // The count returned is every row the query produced, not the page size, and
                    // it becomes totalCount.
                    return fetchRowCount;
                });
            }
            return records;
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容清單。
        /// </summary>
        /// <param name="property">指定需取得唯一值(不重複)的屬性。</param>
        /// <param name="sortAscending">排序定義 - 遞增排序或遞減排序。</param>
        /// <param name="pageIndex">分頁索引 (Index)。</param>
        /// <param name="pageSize">頁面大小。</param>
        /// <param name="totalCount">傳回符合搜尋條件之資料總筆數。</param>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        /// <returns>符合搜尋條件之實體物件內容清單。</returns>
        public List<PropertyValue> LoadDistinctValues(string property, bool sortAscending, int pageIndex, int pageSize, out int totalCount, PropertyFilter filters = null)
        {
            using (DbQueryScope scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                return LoadDistinctValuesCore(scope, property, sortAscending, pageIndex, pageSize, out totalCount, filters);
            }
        }

        /// <summary>
        /// 取得符合指定搜尋條件之實體物件內容清單。
        /// </summary>
        /// <param name="scope">資料處理共用範圍(DBContext)。</param>
        /// <param name="property">指定需取得唯一值(不重複)的屬性。</param>
        /// <param name="sortAscending">排序定義 - 遞增排序或遞減排序。</param>
        /// <param name="pageIndex">分頁索引 (Index)。</param>
        /// <param name="pageSize">頁面大小。</param>
        /// <param name="totalCount">傳回符合搜尋條件之資料總筆數。</param>
        /// <param name="filters">指定其他用以輔助查詢資料的搜尋條件。</param>
        /// <returns>符合搜尋條件之實體物件內容清單。</returns>
        public List<PropertyValue> LoadDistinctValuesCore(DbQueryScope scope,
            string property,
            bool sortAscending,
            int pageIndex,
            int pageSize,
            out int totalCount,
            PropertyFilter filters = null)
        {
            if (filters == null)
            {
                filters = new PropertyFilter();
            }
            List<PropertyValue> values = new List<PropertyValue>();
            totalCount = 0;

            if (pageSize < 0)
            {
                pageSize = int.MaxValue;
            }
            // The reader is read at ordinal 0 because the DISTINCT expression is the only selected
            // column.
            Action<IDataReader> ReadValue = (reader) =>
            {
                values.Add(new PropertyValue(property, reader.GetValue(0)));
            };

            // Selecting only DISTINCT(column) makes each row one unique value, so totalCount is
            // the number of distinct values that match the filters.
            List<string> columnNames = new List<string>()
            {
                string.Format("DISTINCT({0})", TheTable.GetColumnName(property))
            };

            using (IDbCommand command = scope.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                string filterString = BuildFilterString(filters, command);
                // Distinct values are always sorted by the same column, ascending or descending as
                // chosen.
                string sortString = string.Format(" ORDER BY {0} {1} ", TheTable.GetColumn(property).Name, sortAscending ? " ASC" : " DESC");

                command.CommandText = string.Format(
                    "SELECT {0} FROM {1} {2} {3}",
                    string.Join(",", columnNames.ToArray()),
                    TheTable.TableName,
                    filterString,
                    sortString);

                // This uses the same client-side paging and retry as SelectCore. values is cleared
                // at the start of each attempt, so a retried read does not repeat entries.
                totalCount = RetryPolicy.Execute(() =>
                {
                    var fetchRowCount = 0;
                    values.Clear();

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // pageIndex is a row offset here too. For example, pageIndex 5 and
                            // pageSize 3 keep the sixth to eighth distinct values.
                            if (fetchRowCount >= pageIndex && fetchRowCount - pageIndex < pageSize)
                            {
                                ReadValue(reader);
                            }
                            fetchRowCount++;
                        }
                    }
                    return fetchRowCount;
                });
            }
            return values;
        }

        /// <summary>
        /// 依指定的讀取程式, 讀取一筆資料記錄 (Record), 並傳回以其值所填入之實體物件內容。
        /// </summary>
        /// <param name="reader">資料讀取程式。</param>
        /// <returns>以資料記錄 (Record) 之讀取值所填入 (Populated) 之實體物件內容 (Entity)。</returns>
        private R ReadRow(System.Data.IDataReader reader)
        {
            // A null reader returns default(R) without creating an entity.
            R obj = default(R);
            if (reader != null)
            {
                object[] buffers = new object[reader.FieldCount];
                reader.GetValues(buffers);

                obj = new R();

                // Columns are found by name, not by position, so the reader must contain every
                // column name TheTable lists, as SelectCore's column list ensures. Converting each
                // value to the property's type is left to SetObjectValue.
                foreach (string name in TheTable.GetColumnNames())
                {
                    var ordinal = reader.GetOrdinal(name);
                    var value = reader.GetValue(ordinal);
                    TheTable.SetObjectValue(obj, name, value);
                }
            }
            return obj;
        }

        /// <summary>
        /// 將一個物件實體內容 (Entity) 所有屬性值填入 Command 物件之參數材料 (Parameter) 清單, 並傳回參數名稱清單。
        /// </summary>
        /// <param name="command">欲操作之 Command 物件。</param>
        /// <param name="obj">欲放參數值之物件實體內容 (Entity)。</param>
        /// <param name="exclude">該物件排除填入數值的欄位。</param>
        /// <returns>參數在 Command 中所置放的參數名稱清單。</returns>
        protected string[] AddParameterWithValue(IDbCommand command, R obj, ColumnDefinition[] exclude)
        {
            // This adds one parameter per column returned by GetColumnValues, minus the excluded
            // columns. The names that the name/value overload returns are collected in the order
            // values.Keys enumerates them, and callers pair them with column names by that order.
            List<string> refNameContainer = new List<string>();
            Dictionary<string, object> values = TheTable.GetColumnValues(obj, exclude);
            foreach (string propertyName in values.Keys)
            {
                string parameterName = AddParameterWithValue(command, propertyName, values[propertyName]);
                refNameContainer.Add(parameterName);
            }
            return refNameContainer.ToArray();
        }
    }
}
