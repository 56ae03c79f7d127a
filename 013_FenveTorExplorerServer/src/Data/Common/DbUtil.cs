using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.ExplorerServer.Data.Core;
using System.Data;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Explorer.Common;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Security;
using FenveTor.ExplorerServer.Properties;
using FenveTor.ExplorerServer.Data.Supports;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Data.Common
{
    public abstract partial class DbUtil
    {
        #region Fields

        /// <summary>
        /// Factory handed in by the derived class. TransactionManager reads it, and that manager in
        /// turn yields the ambient connection, the repository name and the repository
        /// configuration.
        /// </summary>
        private DaoFactory _factory;

        #endregion Fields

        protected DbUtil(DaoFactory factory)
        {
            _factory = factory;
        }


        #region Parameters
        /// <summary>
        /// Non-virtual wrapper over CreateDbParametersCore.
        /// LoadDistinctPropertyValuesForSingleValuedProperty calls it once for the data query and
        /// again for the count query. Each collection holds only the parameters that
        /// CreateWhereCommand adds for the statement it goes with.
        /// </summary>
        public DbParameterCollection CreateDbParameters()
        {
            return CreateDbParametersCore();
        }

        /// <summary>
        /// Creates database parameter colleciton.
        /// </summary>
        /// <returns>The new database parameter collection.</returns>
        protected abstract DbParameterCollection CreateDbParametersCore();

        #endregion Parameters

        #region Command Related


        /// <summary>
        /// Creates database command.
        /// </summary>
        /// <returns>The new database command object.</returns>
        public IDbCommand CreateCommand()
        {
            // Passes -1 as the timeout. What -1 means is decided by CreateCommandCore in the
            // derived class.
            return CreateCommand(-1);
        }

        /// <summary>
        /// Creates database command.
        /// </summary>
        /// <returns>The new database command object.</returns>
        public IDbCommand CreateCommand(int commandTimeOut)
        {
            //Get connection
            DbWrappedConnectionBase connection = this.TransactionManager.AmbientTransactionProperties;
            // The connection wrapper comes from the ambient transaction properties. All commands
            // created while the same ambient transaction is current therefore share its
            // connection.
            IDbCommand cmd = CreateCommandCore(commandTimeOut);
            // The connection is opened before its Connection object is read, so the command
            // receives the wrapper's live connection and can be executed straight away.
            connection.OpenConnection();
            cmd.Connection = connection.Connection;

            // When the ambient wrapper is a configurable transaction, the command is also enlisted
            // in it. ADO.NET providers such as SqlClient refuse to run a command on a connection
            // with an open transaction unless Transaction is set to that transaction.
            if (connection is DbConfigurableTransaction)
            {
                cmd.Transaction = ((DbConfigurableTransaction)connection).Transaction;
            }

            return cmd;
        }

        /// <summary>
        /// Creates database command.
        /// </summary>
        /// <returns>The new database command object.</returns>
        protected abstract IDbCommand CreateCommandCore(int commandTimeOut);

        #endregion Command Related

        #region Commmon Queries

        /// <summary>
        /// Table descriptor of the dialect. It is used here for the Document, ObjectTag,
        /// DocumentRevision, ObjectTagRevision and Area table definitions, and for
        /// GetUsedTableCollection, which picks the tables to outer-join.
        /// </summary>
        public abstract DbTableDescriptor Tables { get; }
        public abstract string CreateMaxLengthProjectionCommand(string columnName);
        public abstract string FormatDistinctCount(string columnName, DataType dataType);
        public abstract string CreateFullTextSearchConditionForColumn(
            DbParameterCollection parameters, string columnName, string searchKey);
        public abstract string CreateFullTextSearchConditionForWindowsSearchResult(
            DbParameterCollection parameters, object drList);
        public abstract string CreateFromCommand(string sourceTables);
        /// <summary>
        /// Wraps the finished SELECT, ORDER BY, WHERE and FROM fragments into a paged folder query.
        /// BuildFolderCommandText passes the output of CreateFromCommand in the parameter named
        /// sourceTables.
        /// </summary>
        protected abstract string BuildFolderCommandTextCore(
            string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText,
            string sourceTables, int pageIndex, int pageSize);
        /// <summary>
        /// Row-count counterpart of the folder builder. BuildFolderRowCountCommandText calls it
        /// with a projection built by CreateRowCountProjectionCommand.
        /// </summary>
        protected abstract string BuildFolderRowCountCommandTextCore(
            string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText,
            string fromClauseCommandText, int pageIndex, int pageSize);

        #endregion Commmon Queries

        #region Queries Related to FenveTor.ExplorerServer.Data.DllUtilBase
        /// <summary>
        /// SELECT list for row-count queries, built from property names. Both the folder and area
        /// row-count builders use it in place of the full column projection.
        /// </summary>
        public abstract string CreateRowCountProjectionCommand(List<string> propertyNames);
        #endregion Queries Related to FenveTor.ExplorerServer.Data.DllUtilBase

        #region Database Queries

        public abstract string Alias { get; }

        /// <summary>
        /// Creates the condition where the values in the columns are either NULL or empty.
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        public abstract string ColumnsIsNullOrEmpty(string columnName);

        /// <summary>
        /// Creates the condition where the values in the columns do not equal NULL and empty.
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        public abstract string ColumnsIsNotNullOrEmpty(string columnName);

        public abstract string CreateColumnDefinition(PropertyDefinition propertyDefinition, int minimalStringLength);

        /// <summary>
        /// Formats the word into a full text search single word.
        /// </summary>
        protected abstract string FormatFullTextSingleWord(string word);

        /// <summary>
        /// Formats the word into a full text search phrase.
        /// </summary>
        protected abstract string FormatFullTextPhrase(string word);


        #endregion Database Queries

        #region Utility Methods

        /// <summary>
        /// Generates escaped column name.
        /// </summary>
        public abstract string Col(string str);

        /// <summary>
        /// Generates escaped variable name.
        /// </summary>
        public abstract string Var(string str);

        /// <summary>
        /// Read from the ambient transaction properties on every access, so the value reflects
        /// whichever transaction is current at call time rather than one fixed at construction.
        /// </summary>
        public string RepositoryName
        {
            get
            {
                return this.TransactionManager.AmbientTransactionProperties.RepositoryName;
            }
        }

        /// <summary>
        /// Like RepositoryName, this is read from the current ambient transaction on every access.
        /// </summary>
        public RepositoryDescriptor RepositoryConfig
        {
            get
            {
                return this.TransactionManager.AmbientTransactionProperties.RepositoryConfig;
            }
        }

        /// <summary>
        /// Delegates to the factory on every access. CreateCommand, RepositoryName and
        /// RepositoryConfig all go through it.
        /// </summary>
        public DbTransactionCoordinator TransactionManager
        {
            get
            {
                return _factory.TransactionManager;
            }
        }

        /// <summary>
        /// Writes a large text value through a prepared command. SetClob passes a 'WHERE ID=n'
        /// clause and forwards its isCustomProperty flag as checkType.
        /// </summary>
        protected abstract void SetClobCore(IDbCommand cmd, string tablename, string shortColumnName,
            string clobData, string whereClause, bool checkType = true);


        #endregion Utility Methods


        /// <summary>
        /// Concatenation operator of the dialect. BuildPropertyFTISelect writes it between every
        /// column and the separator literal.
        /// </summary>
        protected abstract string DbConCatString { get; }

        /// <summary>
        /// SQL literal that BuildPropertyFTISelect puts inside COALESCE, so a NULL column adds this
        /// text instead of making the whole concatenation NULL.
        /// </summary>
        protected abstract string GetEmptyDbString(DbPropertyDefinition pd);

        /// <summary>
        /// Separator that BuildPropertyFTISelect writes between single quotes as-is, so the
        /// returned text must not contain a single quote.
        /// </summary>
        protected abstract string GetFTISeparator();

        /// <summary>
        /// Maps an expression node type to its SQL operator. ConvertBinaryExpressionToSqlCommand
        /// calls it for every binary node, and GenerateRelationalSqlExpression may replace the
        /// result with IS or IS NOT.
        /// </summary>
        protected abstract string ConvertNodeTypeToSql(ExpressionType expressionType);

        protected abstract string GenerateParamName(DbParameterCollection parameters);

        /// <summary>
        /// Writes the SQL for a constant on the right of a relational comparison into commandBuffer
        /// and adds any parameters it needs to the collection.
        /// </summary>
        protected abstract void GenerateConstantCommandString(ConstantExpression ce, ExpressionType expressionType,
            StringBuilder commandBuffer, DbParameterCollection parameters, DbPropertyDefinitionCollection propertyDefinitions);

        /// <summary>
        /// Column text written for a property leaf when GenerateParameters reaches a
        /// ParameterExpression.
        /// </summary>
        protected abstract string FormatColumnName(DbPropertyDefinition propDef);

        /// <summary>
        /// Condition for a BelongsTo comparison. GenerateRelationalSqlExpression appends it as the
        /// right-hand side.
        /// </summary>
        protected abstract StringBuilder FormatAncestorCondition(ParameterExpression pe, ConstantExpression ce);

        /// <summary>
        /// Row-limit prefix. BuildTotalCountQueryCommand passes its maxRows, which defaults to -1,
        /// and puts the result directly after the inner SELECT keyword.
        /// </summary>
        public abstract string GetTopRecords(int lastRow);

        /// <summary>
        /// Wraps the 'FROM SecRoleAssignment ... WHERE ...' text built by
        /// GetWhereClauseForProfileListQuery into a condition. BuildDistinctCommandTextCore appends
        /// that condition to a WHERE clause.
        /// </summary>
        protected abstract string FormatProfileListQuery(string innerFromCmd);

        public abstract List<string> GetDocumentRevisionCustomTables();

        public abstract List<string> GetObjectTagRevisionCustomTables();

        public abstract List<string> GetAreaCustomTables();

        public abstract string CreateFunctionCall(string functionName, params string[] parameterNames);

        public abstract List<string> GetAllCustomTables(BusinessObjectCategory category);

        /// <summary>
        /// Create temp table in repository
        /// </summary>
        /// <param name="tableName">name of table</param>
        /// <param name="columnList">definition of columns (column name, data type)</param>
        /// <returns></returns>
        public abstract string CreateTempTable(string tableName, List<Tuple<string, DataType>> columnList);

        /// <summary>
        /// Drop table in repository
        /// </summary>
        /// <param name="tableName">name of table</param>
        public abstract void DropTable(string tableName);

        /// <summary>
        /// Insert rows into a target table using data from source combined using not matched condition
        /// </summary>
        /// <param name="targetTable">name of target table</param>
        /// <param name="source">source of data</param>
        /// <param name="onCondition">condition to use while joining</param>
        /// <param name="whenNotMatchedInsert">the clause inserting the non matched rows</param>
        public abstract void InsertRowsUsingMerge(string targetTable, string source, string onCondition, string whenNotMatchedInsert);

        /// <summary>
        /// Update rows in a target table using the data from the source combined using matched condition
        /// </summary>
        /// <param name="targetTable">name of the target table</param>
        /// <param name="source">source of data</param>
        /// <param name="onCondition">condition to use while joining</param>
        /// <param name="whenMatchedUpdate">the clause updating the matched rows</param>
        public abstract void UpdateRowsUsingMerge(string targetTable, string source, string onCondition, string whenMatchedUpdate);

        #region Common Queries using mixed use queries from other files.

        /// <summary>
        /// Creates the select database command object.
        /// </summary>
        /// <param name="propertyNames">Name of properties to create select command for.</param>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <returns>Select database command object.</returns>
        public virtual string CreateProjectionCommand(List<string> propertyNames, DbPropertyDefinitionCollection propertyDefinitions)
        {
            // Passes throwaway lists for the used, excluded-keyword and excluded-memo properties.
            // Because excludeMemoProperties is false here, memo properties are projected like any
            // other column.
            return CreateProjectionCommand(propertyNames, propertyDefinitions,
                new List<DbPropertyDefinition>(), new List<DbPropertyDefinition>(),
                false, new List<DbPropertyDefinition>());
        }


        public string CreateProjectionCommand(List<SystemProperty> properties, DbPropertyDefinitionCollection propertyDefinitions)
        {
            // Each SystemProperty is turned into its name with ToString. The name is then looked
            // up in the definition collection like any other property name.
            List<string> strNames = properties.Select(p => p.ToString()).ToList();
            return CreateProjectionCommand(strNames, propertyDefinitions);
        }


        /// <summary>
        /// Creates the select database command object and returns the properties must be included in query.
        /// </summary>
        /// <param name="propertyNames">Name of properties to create select command for.</param>
        /// <param name="allPropertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <param name="propertiesUsedInSelect">Properties are used in the query.</param>
        /// <param name="excludedKeywordPropertiesFromQuery">Excluded keyword properties from query.</param>
        /// <param name="excludeMemoProperties">Whether to exclude memo properties.</param>
        /// <param name="excludedMemoPropertiesFromQuery">Excluded memo properties from query.</param>
        /// <returns>Select database command object.</returns>
        public string CreateProjectionCommand(List<string> propertyNames, DbPropertyDefinitionCollection allPropertyDefinitions,
            List<DbPropertyDefinition> propertiesUsedInSelect,
            List<DbPropertyDefinition> excludedKeywordPropertiesFromQuery,
            bool excludeMemoProperties, List<DbPropertyDefinition> excludedMemoPropertiesFromQuery = null)
        {
            // Starts from every system property listed in NamesHelper.DtoPropertyNames. Those
            // columns are therefore always selected, whatever propertyNames contains.
            List<DbPropertyDefinition> propertyDefinitions = allPropertyDefinitions.Where(prop => IsDtoProperty(prop)).ToList();

            // A null propertyNames list leaves only the DTO properties in the projection.
            if (propertyNames != null)
            {
                foreach (var propertyName in propertyNames)
                {
                    // The lookup uses the full collection rather than the DTO subset, so custom
                    // and global custom properties can be added too.
                    DbPropertyDefinition pd = allPropertyDefinitions.GetPropertyDefinition(propertyName);

                    // if the property named ‘Keywords’ is in the SELECT Expression, do not append the column named KeywordsAlias to the SELECT.
                    if (pd.DataType == DataType.MultiValuedProperty)
                    {
                        // A multi-valued property has no single column in this query. It is
                        // recorded in the caller's list and left out of the SELECT list.
                        excludedKeywordPropertiesFromQuery.Add(pd);
                    }
                    else if (excludeMemoProperties && pd.DataType == DataType.MemoProperty)
                    {
                        // if the user does not have keyword permission, do not include Memo property in the search result.
                        excludedMemoPropertiesFromQuery.Add(pd);
                    }
                    else
                    {
                        // Contains prevents a duplicate column when a requested property is
                        // already a DTO property or is named twice in propertyNames.
                        if (!propertyDefinitions.Contains(pd))
                        {
                            propertyDefinitions.Add(pd);
                        }
                    }
                }
            }

            // For customer properties the SELECT Expression returns empty and crashes DA. it has automatic runtime test result to detect. 
            propertyDefinitions.ForEach(p => propertiesUsedInSelect.Add(p));

            // The caller's used-properties list was filled just before this check, so the ID
            // column added here is not reported to the caller. Without it an empty list would give
            // an empty SELECT.
            if (propertyDefinitions.Count == 0)
            {
                propertyDefinitions.Add(allPropertyDefinitions.GetPropertyDefinition(DtoProperty.ID.ToString()));
            }

            // Each entry becomes 'column AS alias', joined by commas. Two properties give 'C1 AS
            // A1,C2 AS A2'. GetPropertyValue and GetSystemPropertyOrdinal later read the columns
            // by these aliases.
            return string.Join(",",
                propertyDefinitions.Select(p => string.Format("{0} AS {1}", p.ColumnName, p.ColumnAlias)).ToArray());
        }

        /// <summary>
        /// Creates the order by database command object. 
        /// </summary>
        /// <param name="sortDefinition">Sort modes.</param>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <returns>Order by database command object.</returns>
        public virtual string CreateOrderByCommand(SortDefinition sortDefinition, DbPropertyDefinitionCollection propertyDefinitions)
        {
            // Builds the clause and discards the list of properties used in ORDER BY.
            return CreateOrderByCommand(sortDefinition, propertyDefinitions, new List<DbPropertyDefinition>());
        }


        /// <summary>
        /// Creates the where database command object.
        /// </summary>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <param name="filter">The filter expression.</param>
        /// <param name="parameters">The collection of database parameters.</param>
        /// <returns>Where database command object.</returns>
        public string CreateWhereCommand(DbPropertyDefinitionCollection propertyDefinitions, Expression filter,
            DbParameterCollection parameters)
        {
            // A null filter gives an empty string and adds no parameters.
            if (filter == null)
                return string.Empty; // if no where clause, return empty.

            // Multi-valued and boolean rewrites run first, then dynamic constants and date
            // equality are resolved, and only after that is SQL generated. The parameter values
            // therefore come from the final constants.
            filter = PreProcessPropertiesInFilter(propertyDefinitions, filter);
            filter = ProcessSpecialConstantValuesInFilter(propertyDefinitions, filter); //Create before stuffing data into query.

            StringBuilder whereCommand = new StringBuilder();
            // Appends the SQL for the whole tree and adds its parameters to the caller's
            // collection. The result is padded with a space on each side so callers can
            // concatenate it directly.
            GenerateParameters(filter, whereCommand, parameters, propertyDefinitions);

            return string.Format(" {0} ", whereCommand.ToString());
        }

        #region PreProcessingWhereClause
        /// <summary>
        /// Handle the following cases: 
        /// 1) In/NotIn condition on a property containing multiple values (i.e. keywords). 
        /// 2) Equal/NotEqual condition on a property containing multiple values, or on a boolean property compared with a string.
        /// 
        /// Multi-valued properties are matched through a subquery.
        /// </summary>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <param name="expression">Search criteria for values of property.</param>
        /// <returns>Return the new filter expression.</returns>
        private Expression PreProcessPropertiesInFilter(DbPropertyDefinitionCollection propertyDefinitions, Expression expression)
        {
            // Only binary nodes are examined. Leaves come back unchanged, and any binary node that
            // is not rewritten is rebuilt with processed children, so nested And/Or trees are
            // reached.
            if (expression is BinaryExpression)
            {
                var left = expression as BinaryExpression;
                // Matches 'property In (values)' and 'property NotIn (values)' where the left side
                // is a plain property and the right side is a constant collection.
                if (left.Right is ConstantCollectionExpression && left.Left is ParameterExpression &&
                    (expression.NodeType == ExpressionType.In || expression.NodeType == ExpressionType.NotIn))
                {
                    var property = left.Left as ParameterExpression;
                    var constantCollection = left.Right as ConstantCollectionExpression;

                    var pdef = propertyDefinitions.GetPropertyDefinition(property.Name);
                    DbPropertyDefinition subProperty = null;
                    // Area properties join the subquery through the area ID. All other categories
                    // join through RevisionParentDocumentID.
                    if (pdef.PropertyItemType == BusinessObjectCategory.Area)
                    {
                        subProperty = propertyDefinitions.GetPropertyDefinition(DtoProperty.ID.ToString());
                    }
                    else
                    {
                        subProperty = propertyDefinitions.GetPropertyDefinition(DtoProperty.RevisionParentDocumentID.ToString());
                    }


                    // Only multi-valued properties are rewritten, into 'subProperty column
                    // In/NotIn (subquery over the values)'. Other In/NotIn nodes fall through to
                    // the generic rebuild below.
                    if (pdef.DataType == DataType.MultiValuedProperty)
                    {
                        return new BinaryExpression(expression.NodeType, new DbParameterExpression(subProperty.ColumnName),
                             new DbMultiValuedPropertiesSubQueryExpression(constantCollection, pdef));
                    }
                }
                else if (left.Right is ConstantExpression && left.Left is ParameterExpression &&
                    (expression.NodeType == ExpressionType.Equal || expression.NodeType == ExpressionType.NotEqual))
                {
                    var property = left.Left as ParameterExpression;
                    var constant = left.Right as ConstantExpression;
                    // Wraps the single value into a one-item collection so the same subquery
                    // expression can serve Equal and NotEqual.
                    var valueCollection = new ConstantCollectionExpression(new object[] { constant.Value });

                    var pdef = propertyDefinitions.GetPropertyDefinition(property.Name);
                    if (pdef.DataType == DataType.MultiValuedProperty)
                    {
                        DbPropertyDefinition subProperty = null;
                        if (pdef.PropertyItemType == BusinessObjectCategory.Area)
                        {
                            subProperty = propertyDefinitions.GetPropertyDefinition(DtoProperty.ID.ToString());
                        }
                        else
                        {
                            subProperty = propertyDefinitions.GetPropertyDefinition(DtoProperty.RevisionParentDocumentID.ToString());
                        }

                        // Equal becomes In and NotEqual becomes NotIn. For example, a multi-valued
                        // property equal to 'x' becomes the parent-ID column In a subquery over
                        // ['x'].
                        return new BinaryExpression(
                            expression.NodeType == ExpressionType.Equal ? ExpressionType.In : ExpressionType.NotIn,
                            new DbParameterExpression(subProperty.ColumnName),
                             new DbMultiValuedPropertiesSubQueryExpression(valueCollection, pdef));
                    }
                    else if (pdef.DataType == DataType.Boolean)
                    {
                        if (constant.Value is string) // odbc Connections for "A is b" return nothing. SQL server reject (bit is not allowed to compare with char)
                        {
                            // TryParse accepts 'true' or 'false' in any case and otherwise leaves
                            // b false. A string such as 'yes' is therefore compared as false.
                            bool b = false;
                            Boolean.TryParse((string)constant.Value, out b);
                            return new BinaryExpression(expression.NodeType, left.Left, new ConstantExpression(b));
                        }
                    }
                }

                // Generic case: rebuilds the node with both children processed recursively and
                // keeps the node type.
                return new BinaryExpression(expression.NodeType,
                    this.PreProcessPropertiesInFilter(propertyDefinitions, left.Left),
                    this.PreProcessPropertiesInFilter(propertyDefinitions, left.Right));
            }
            return expression;
        }

        /// <summary>
        /// propertyDefinitions is passed down the recursion unchanged. Dynamic constants and date
        /// equality are resolved here before SQL is generated.
        /// </summary>
        private Expression ProcessSpecialConstantValuesInFilter(DbPropertyDefinitionCollection propertyDefinitions, Expression expression)
        {
            if (expression is BinaryExpression)
            {
                var left = expression as BinaryExpression;
                // A dynamic constant on the right is resolved and returned without recursing.
                // ConvertDynamicExpression sets Right on the existing node, so the caller's filter
                // object is changed as well.
                if (left.Right is DynamicConstantExpression)
                {
                    return ConvertDynamicExpression(left);
                }
                else if (left.Left is ParameterExpression && left.Right is ConstantExpression &&
                    (left.Right as ConstantExpression).Value is DateTime)
                {
                    // Only Equal and NotEqual on a DateTime are widened to a day range. Other
                    // comparisons keep the exact instant.
                    if (expression.NodeType == ExpressionType.Equal || expression.NodeType == ExpressionType.NotEqual)
                    {
                        return ConvertDateToDayForEqualCondition(left);
                    }
                }

                return new BinaryExpression(expression.NodeType,
                    this.ProcessSpecialConstantValuesInFilter(propertyDefinitions, left.Left),
                    this.ProcessSpecialConstantValuesInFilter(propertyDefinitions, left.Right));
            }
            return expression;
        }

        /// <summary>
        /// Converts the value to UTC first: a Local or Unspecified DateTime is shifted by the
        /// machine offset, and a Utc one is kept. The range starts at that instant, time of day
        /// included, not at midnight.
        /// </summary>
        private BinaryExpression ConvertDateToDayForEqualCondition(BinaryExpression binExpression)
        {
            var property = binExpression.Left as ParameterExpression;
            if (binExpression.NodeType == ExpressionType.Equal)
            {
                DateTime currentDay = (DateTime)((binExpression.Right as ConstantExpression).Value);
                currentDay = currentDay.ToUniversalTime();

                DateTime nextDay = currentDay.AddDays(1);
                // Equal becomes 'property >= D AND property < D + 1 day'.
                binExpression = Expression.And(
                    Expression.GreaterThanOrEqual(property, new ConstantExpression(currentDay)),
                    Expression.LessThan(property, new ConstantExpression(nextDay))
                );
            }
            else
            {
                DateTime currentDay = (DateTime)((binExpression.Right as ConstantExpression).Value);
                currentDay = currentDay.ToUniversalTime();

                DateTime nextDay = currentDay.AddDays(1);
                // NotEqual becomes 'property < D OR property >= D + 1 day', which is the exact
                // complement of the Equal range.
                binExpression = Expression.Or(
                    Expression.LessThan(property, new ConstantExpression(currentDay)),
                    Expression.GreaterThanOrEqual(property, new ConstantExpression(nextDay))
                );
            }
            return binExpression;
        }

        /// <summary>
        /// Replaces the dynamic constant with a concrete value computed from the current UTC clock
        /// and Offset. Any kind not listed in the switch keeps the expression's own Value.
        /// </summary>
        private BinaryExpression ConvertDynamicExpression(BinaryExpression binExpression)
        {
            var val = (binExpression.Right as DynamicConstantExpression).GetDynamicValue();

            var offset = (binExpression.Right as DynamicConstantExpression).Offset;
            var newValue = (binExpression.Right as DynamicConstantExpression).Value;
            switch (val)
            {
                case DynamicConstantExpression.DynamicValue.TODAY:
                    // Offset counts days from now. For example, -1 gives this time yesterday, time
                    // of day included.
                    newValue = DateTime.UtcNow.AddDays(offset);
                    break; ;

                case DynamicConstantExpression.DynamicValue.THIS_WEEK:
                    // Offset counts weeks, and subtracting DayOfWeek, where Sunday is 0, moves
                    // back to Sunday. On a Wednesday (3) with offset -1, addedDays = -7 - 3 = -10.
                    // The time of day is kept.
                    int addedDays = (offset * 7) - ((int)DateTime.UtcNow.DayOfWeek);
                    newValue = DateTime.UtcNow.AddDays(addedDays);
                    break;

                case DynamicConstantExpression.DynamicValue.THIS_MONTH:
                    // First day of the current month at midnight, shifted by Offset months. Its
                    // Kind is Unspecified, so a later ToUniversalTime in
                    // ConvertDateToDayForEqualCondition treats it as local time.
                    newValue = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1).AddMonths(offset);
                    break;

                case DynamicConstantExpression.DynamicValue.THIS_YEAR:
                    // First day of the current year at midnight, shifted by Offset years. Its Kind
                    // is Unspecified, as in the month case.
                    newValue = new DateTime(DateTime.UtcNow.Year, 1, 1).AddYears(offset);
                    break;

                case DynamicConstantExpression.DynamicValue.USERNAME:
                    // Resolves to the name of the user in the current ExplorerContext.
                    newValue = ExplorerContext.Current.User.Name;
                    break;
                default:
                    break;
            }
            // Overwrites Right on the node passed in rather than building a new node.
            binExpression.Right = new ConstantExpression(newValue);
            return binExpression;
        }

        #endregion PreProcessingWhereClause

        /// <summary>
        /// Creates the order by database command object.
        /// </summary>
        /// <param name="sortDefinition">Sort mode.</param>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <param name="propertiesUsedInOrderBy">Properties in the order by command.</param>
        /// <returns>Order by database command object.</returns>
        public string CreateOrderByCommand(SortDefinition sortDefinition, DbPropertyDefinitionCollection propertyDefinitions,
            List<DbPropertyDefinition> propertiesUsedInOrderBy)
        {
            // A null sort definition or one with no items gives an empty string, and nothing is
            // added to propertiesUsedInOrderBy.
            if (sortDefinition == null || sortDefinition.SortItems.Count <= 0)
                return string.Empty; // if no order by clause, return empty.

            StringBuilder orderBy = new StringBuilder();

            foreach (SortItem item in sortDefinition.SortItems)
            {
                DbPropertyDefinition propertyDefinition = propertyDefinitions.GetPropertyDefinition(item.PropertyName);

                // The first item opens the clause and later items are comma-separated. Two items
                // give 'ORDER BY C1 ASC,C2 DESC'.
                if (orderBy.Length == 0)
                {
                    orderBy.Append("ORDER BY ");
                }
                else
                {
                    orderBy.Append(",");
                }

                orderBy.Append(propertyDefinition.ColumnName);

                // Any order other than Descending, Unspecified included, writes ASC.
                if (item.Order == SortOrder.Descending)
                {
                    orderBy.AppendFormat(" DESC");
                }
                else
                {
                    orderBy.AppendFormat(" ASC");
                }

                // Each sorted property is reported to the caller, and BuildPagingQueryCommand
                // later adds these columns to its GROUP BY.
                propertiesUsedInOrderBy.Add(propertyDefinition);
            }

            return orderBy.ToString();
        }

        /// <summary>
        /// Creates the db command object for outer joint.
        /// </summary>
        /// <param name="outerJoinTables">Options should be included in outer join. They can be left outer join with revision table, inner join data base table such as, user, global property template <BR/>
        /// Names of new tables added to query to include new properties.</param>
        /// <param name="innerJoinTables">Options should be included in inner join.</param>
        /// <param name="excludeTable">Exclude outer join for this table.</param>
        /// <returns>Database command text for outer join cluase.</returns>
        public string CreateJoin(List<DbTableDefinition> outerJoinTables,
                                                        List<DbTableDefinition> innerJoinTables,
                                                        DbTableDefinition excludeTable)
        {
            // excludeTable is compared by TableName, ignoring case, so the table already in FROM
            // is not joined again. UnderlyingName is the text actually written.
            StringBuilder joins = new StringBuilder();

            // outerJoinTables is iterated without a null check, while innerJoinTables may be null.
            foreach (DbTableDefinition table in outerJoinTables)
            {
                if (!table.TableName.Equals(excludeTable.TableName, StringComparison.OrdinalIgnoreCase))
                {
                    /// Support customer db objects, such as, customer table and views.
                    joins.AppendFormat(" LEFT OUTER JOIN {0} ON {1} ", table.UnderlyingName, table.Relation);
                    // Ends each join with a line break so joins are easy to read in logged SQL.
                    joins.AppendLine(string.Empty);
                }
            }

            if (innerJoinTables != null)
            {
                foreach (DbTableDefinition table in innerJoinTables)
                {
                    if (!table.TableName.Equals(excludeTable.TableName, StringComparison.OrdinalIgnoreCase))
                    {
                        /// Support customer db objects, such as, customer table and views.
                        joins.AppendFormat(" INNER JOIN {0} ON {1} ", table.UnderlyingName, table.Relation);
                        joins.AppendLine(string.Empty);
                    }
                }
            }

            return joins.ToString();
        }

        /// <summary>
        /// Builds command text for getting distinct values. This is used for drop down style list.
        /// </summary>
        /// <param name="revisionTable">Name of revision table in database.</param>
        /// <param name="includeTables">Tables options should be included in query.</param>
        /// <param name="propertyDefinitions">A collection of data transfer objects for property definitions in database.</param>
        /// <param name="propertyName">Name of property to be searched for distinct values.</param>
        /// <param name="globalPermission">Acl value.</param>
        /// <param name="sortOrder">Order for sorting the query.</param>
        /// <param name="selectQueryCommandText">The part of query text for columns in the select query.</param>
        /// <param name="whereClauseCommandText">The part of query text for columns in the where query.</param>
        /// <param name="propertiesUsedIntoSelect">Properties used in the select query.</param>
        /// <param name="propertiesUsedIntoWhere">Properties used in the where query.</param>
        /// <param name="pageIndex">Index for paging</param>
        /// <param name="pageSize">Size of paging. Must be greater than 0. Paged query only. </param>
        /// <param name="category">Category specifies the type of object (Document, Folder, Area) involved in query.</param>
        /// <param name="isDistinctRowCountQuery">Whether the command text is intended for distinct row count query.</param>
        /// <returns>Command text for getting distinct values.</returns>
        protected string BuildDistinctCommandTextCore(DbTableDefinition revisionTable,
            List<DbTableDefinition> includeTables,
            DbPropertyDefinitionCollection propertyDefinitions,
            string propertyName, bool globalPermission, SortOrder sortOrder,
            string selectQueryCommandText, string whereClauseCommandText,
            List<DbPropertyDefinition> propertiesUsedIntoSelect,
            List<DbPropertyDefinition> propertiesUsedIntoWhere,
            int pageIndex, int pageSize, BusinessObjectCategory category, bool isDistinctRowCountQuery)
        {

            // the property definitions for properties used in select, where and union command.
            List<DbTableDefinition> outerJoinTables = Tables.GetUsedTableCollection(propertiesUsedIntoSelect,
                new List<DbPropertyDefinition>(), propertiesUsedIntoWhere, includeTables);

            // FROM is the revision table followed by LEFT OUTER JOINs for the tables used by the
            // select, where and include lists. No inner joins are added here.
            string fromClauseCommandText = string.Format(" {0} {1} ",
                revisionTable.UnderlyingName, CreateJoin(outerJoinTables, null, revisionTable));

            string whereClause = whereClauseCommandText;
            // Without global permission the profile-list condition is appended. An empty WHERE is
            // first set to '1=1 ' so the appended text follows a condition.
            if (!globalPermission)
            {
                if (string.IsNullOrWhiteSpace(whereClause))
                {
                    whereClause = "1=1 ";
                }
                whereClause += GetWhereClauseForProfileList(category, string.Empty);
            }

            // Paged only when not counting, pageIndex >= 0 and pageSize > 0. pageIndex is a row
            // offset, so pageIndex 20 with pageSize 10 gives RW BETWEEN 21 AND 30.
            if (!isDistinctRowCountQuery && pageIndex > -1 && pageSize > 0)
            {
                // ROW_NUMBER orders by the column alias because the outer SELECT reads from
                // TEMP_DATATABLE, where only the alias exists.
                string distinctColumn = propertyDefinitions.GetPropertyDefinition(propertyName).ColumnAlias;
                string direction = sortOrder == SortOrder.Descending ? "DESC" : "ASC";
                string over = string.Format(" ORDER BY {0} {1} ", distinctColumn, direction);
                string distinctRow = string.Format(" ROW_NUMBER() OVER ({0}) RW ", over);

                string inner = string.Format("SELECT {0} FROM {1} WHERE {2} ",
                    selectQueryCommandText,
                    fromClauseCommandText,
                    string.IsNullOrWhiteSpace(whereClause) ? "1=1" : whereClause);

                // The inner query goes into a common table expression. Its rows are numbered in a
                // derived table, and the outer WHERE keeps the page's range.
                string query = string.Format(" WITH TEMP_DATATABLE AS ( {0} ) \r\n" +
                    "    SELECT * FROM ( SELECT {1},{2} FROM TEMP_DATATABLE ) TEMP_DATATABLE_ROW_NUM \r\n" +
                    "    WHERE RW BETWEEN {3} AND {4} ", inner, distinctColumn, distinctRow, pageIndex + 1, pageIndex + pageSize);

                return query;
            }
            else
            {
                string orderBy = string.Empty;
                // An unspecified sort order means no ORDER BY; the max-length query passes it.
                if (!isDistinctRowCountQuery && sortOrder != SortOrder.Unspecified)
                {
                    // sort definition.
                    SortDefinition sortDefinition = new SortDefinition();
                    sortDefinition.SortItems.Add(new SortItem { PropertyName = propertyName, Order = sortOrder });
                    // Uses the default ORDER BY overload, which orders by the column name of
                    // propertyName.
                    orderBy = CreateOrderByCommand(sortDefinition, propertyDefinitions);
                }

                // Unpaged form. For count queries, and when the order is Unspecified, no ORDER BY
                // is appended.
                return string.Format("SELECT {0} FROM {1} WHERE {2} {3}",
                    selectQueryCommandText, fromClauseCommandText, whereClause, orderBy);
            }
        }

        /// <summary>
        /// Builds each fragment separately and lets BuildFolderCommandTextCore assemble them. The
        /// WHERE fragment adds parameters to the caller's collection, and the command must be run
        /// with that collection.
        /// </summary>
        public string BuildFolderCommandText(DbPropertyDefinitionCollection propertyDefinitions, List<string> propertyNames,
            Expression filter, DbParameterCollection parameters, SortDefinition sortDefinition, string sourceTableNames, int pageIndex, int pageSize)
        {
            // Projects the requested properties plus every DTO property, with ID added if the list
            // would be empty.
            string selectQueryCommandText = CreateProjectionCommand(propertyNames, propertyDefinitions);

            // ORDER BY text is built only when sort items exist, and an empty string is passed
            // otherwise.
            string orderByCommandText = string.Empty;
            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
            {
                orderByCommandText = CreateOrderByCommand(sortDefinition, propertyDefinitions);
            }

            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);
            string fromClauseCommandText = CreateFromCommand(sourceTableNames);

            return this.BuildFolderCommandTextCore(
                selectQueryCommandText, orderByCommandText, whereClauseCommandText, fromClauseCommandText, pageIndex, pageSize);
        }

        public string BuildFolderRowCountCommandText(DbPropertyDefinitionCollection propertyDefinitions, List<string> properties,
            Expression filter, DbParameterCollection parameters, SortDefinition sortDefinition, string sourceTableNames, int pageIndex, int pageSize)
        {
            /// Affect performance: FMethodException with system.out_of_memory is happened when executing sql query.
            List<string> propertyNames = properties.Select(p => p.ToString()).ToList();
            // The row-count projection replaces the full column list. propertyNames is a copy made
            // with ToString on each entry of properties.
            string selectQueryCommandText = CreateRowCountProjectionCommand(propertyNames);

            // Built without a guard because CreateOrderByCommand itself returns an empty string
            // for a null or empty sort.
            string orderByCommandText = CreateOrderByCommand(sortDefinition, propertyDefinitions);

            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);
            string fromClauseCommandText = CreateFromCommand(sourceTableNames);

            return this.BuildFolderRowCountCommandTextCore(
                selectQueryCommandText, orderByCommandText, whereClauseCommandText, fromClauseCommandText, pageIndex, pageSize);
        }

        /// <summary>
        /// Loads the property values for the specified property where said property is a 
        /// single-value property.
        /// </summary>
        /// <param name="dao">Relational database access object.</param>
        /// <param name="category">The category of this business object which determines the type of table and the relation to it.</param>
        /// <param name="revisionTable">The database table the property belongs to.</param>
        /// <param name="filter">The filter expression that determines which properties to retrieve.</param>
        /// <param name="propertyDefinition">The property for which distinct values (DISTINCT propertyvalue) are to be loaded.</param>
        /// <param name="globalPermission">Acl value.</param>
        /// <param name="sortOrder">Order for sorting the query.</param>
        /// <param name="pageIndex">Index for paging</param>
        /// <param name="pageSize">Size of paging. Must be greater than 0. Paged query only. </param>
        /// <param name="propertyDefinitions">A collection of data transfer objects for all property definitions in database.</param>
        /// <param name="calculateRowCount">Whether to get total row count of the query.</param>
        /// <returns>The list of property values.</returns>
        public PropertyValueCollection LoadDistinctPropertyValuesForSingleValuedProperty(Core.RelationalBaseDao dao,
            BusinessObjectCategory category, DbTableDefinition revisionTable, Expression filter,
            PropertyDefinition propertyDefinition, bool globalPermission, SortOrder sortOrder, 
            int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions)
        {
            // A negative pageSize means no limit and becomes int.MaxValue. A pageSize of 0 skips
            // the data query and leaves an empty collection.
            pageSize = pageSize >= 0 ? pageSize : int.MaxValue;

            string queryCommand = null;
            PropertyValueCollection queryResults = null;
            // Uses the given definition directly when it already is a database definition.
            // Otherwise it is looked up by name.
            DbPropertyDefinition dbPropertyDefinition = propertyDefinition as DbPropertyDefinition;
            if (null == dbPropertyDefinition)
                dbPropertyDefinition = propertyDefinitions.GetPropertyDefinition(propertyDefinition.Name);

            bool isPaddingResult;
            if (pageSize > 0)
            {
                // Each query gets its own parameter collection, because CreateWhereCommand adds
                // the filter's parameters every time it runs.
                var dbParameters = CreateDbParameters();
                queryCommand = BuildDistinctQueryCommandText(revisionTable,
                    propertyDefinitions, propertyDefinition.Name, filter,
                    dbParameters, globalPermission, sortOrder, new List<DbTableDefinition>(), pageIndex, pageSize, false, category);

                // Runs the DISTINCT query and reads its values using the database definition of
                // the property.
                queryResults = PropertyValueExtractor.ReadPropertyValues(dao, queryCommand, dbParameters, dbPropertyDefinition);
            }
            else
            {
                queryResults = new PropertyValueCollection();
            }

            // A count is needed only when the page might not hold everything. With pageIndex 0,
            // pageSize 50 and 12 rows back, ActualRowCount is 12 without a second query. With
            // pageSize 0, 0 < 0 is false, so the count still runs if requested.
            isPaddingResult = !(pageIndex == 0 && queryResults.Items.Count < pageSize);
            if (calculateRowCount && isPaddingResult)
            {
                var dbParameters = CreateDbParameters();
                string queryCommandForRowCount = BuildDistinctQueryCommandText(revisionTable, propertyDefinitions,
                    propertyDefinition.Name, filter, dbParameters, globalPermission, sortOrder, new List<DbTableDefinition>(), pageIndex, pageSize,
                    true, category);

                // The count query is built with countDistinct true, so it returns a single
                // COUNT(DISTINCT column) value.
                queryResults.ActualRowCount = Convert.ToInt32(dao.ExecuteScalar(CommandType.Text,
                    queryCommandForRowCount, dbParameters));
            }
            else
            {
                queryResults.ActualRowCount = queryResults.Items.Count;
            }

            return queryResults;
        }

        private string BuildDistinctQueryCommandText(DbTableDefinition ownerTable,
            DbPropertyDefinitionCollection propertyDefinitions, string propertyName, Expression filter,
            DbParameterCollection parameters, bool globalPermission, SortOrder sortOrder, 
            List<DbTableDefinition> includeTables, int pageIndex, int pageSize, bool countDistinct, BusinessObjectCategory category)
        {
            SortDefinition sortDefinition = new SortDefinition();
            sortDefinition.SortItems.Add(new SortItem { PropertyName = propertyName, Order = sortOrder });

            // the property definitions for properties used in distinct.
            DbPropertyDefinition propertyDefinition = propertyDefinitions.GetPropertyDefinition(propertyName);

            string selectQueryCommandText = string.Empty;
            // Count mode selects COUNT(DISTINCT column). Otherwise the query selects 'DISTINCT
            // column AS alias', and both the paged wrapper and the value reader rely on that
            // alias.
            if (countDistinct)
            {
                selectQueryCommandText = string.Format(" COUNT(DISTINCT {0}) ", propertyDefinition.ColumnName);
            }
            else
            {
                selectQueryCommandText = string.Format(" DISTINCT {0} AS {1} ",
                    propertyDefinition.ColumnName, propertyDefinition.ColumnAlias);
            }

            // where clause
            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);

            // When the caller passes a list, the table added below goes into that same list.
            includeTables = includeTables == null ? new List<DbTableDefinition>() : includeTables;

            // Document and ObjectTag queries add their category's main table to the tables that
            // may be joined. Area adds none.
            if (category == BusinessObjectCategory.Document)
            {
                includeTables.Add(Tables.Document);
            }

            if (category == BusinessObjectCategory.ObjectTag)
            {
                includeTables.Add(Tables.ObjectTag);
            }

            // the property definitions for properties used in select and where query.
            List<DbPropertyDefinition> propertiesUsedIntoSelect = 
                new List<DbPropertyDefinition> { propertyDefinitions.GetPropertyDefinition(propertyName) }; // used in select query.
            // Every property referenced in the filter is collected so GetUsedTableCollection can
            // join the tables it lives in.
            List<DbPropertyDefinition> propertiesUsedIntoWhere = GetAllPropertyDefinitionsFromExpression(
                propertyDefinitions, filter).ToList(); // used in where query.

            return BuildDistinctCommandTextCore(ownerTable, includeTables, propertyDefinitions, propertyName, globalPermission, sortOrder,
              selectQueryCommandText, whereClauseCommandText, propertiesUsedIntoSelect, propertiesUsedIntoWhere, pageIndex, pageSize, category, countDistinct);
        }

        /// <summary>
        /// Picks the base table by category and throws NotSupportedException for any category other
        /// than Document, ObjectTag and Area. Documents and object tags are queried through their
        /// revision tables.
        /// </summary>
        public string BuildMaxLengthQueryCommandText(BusinessObjectCategory mode,
            DbPropertyDefinitionCollection propertyDefinitions, string propertyName, Expression filter, DbParameterCollection parameters)
        {
            DbTableDefinition revisionTable;
            switch (mode)
            {
                case BusinessObjectCategory.Document:
                    revisionTable = Tables.DocumentRevision;
                    break;
                case BusinessObjectCategory.ObjectTag:
                    revisionTable = Tables.ObjectTagRevision;
                    break;
                case BusinessObjectCategory.Area:
                    revisionTable = Tables.Area;
                    break;
                default:
                    throw new NotSupportedException();
            }

            DbPropertyDefinition propertyDefinition = propertyDefinitions.GetPropertyDefinition(propertyName);

            string selectQueryCommandText = CreateMaxLengthProjectionCommand(propertyDefinition.ColumnName);

            // where clause
            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);

            // the property definitions for properties used in select and where query.
            List<DbPropertyDefinition> propertiesUsedIntoSelect = new List<DbPropertyDefinition> { propertyDefinitions.GetPropertyDefinition(propertyName) }; // used in select query.
            List<DbPropertyDefinition> propertiesUsedIntoWhere = GetAllPropertyDefinitionsFromExpression(
                propertyDefinitions, filter).ToList(); // used in where query.

            var includeTables = new List<DbTableDefinition>();
            if (mode == BusinessObjectCategory.Document)
            {
                includeTables.Add(Tables.Document);
            }
            if (mode == BusinessObjectCategory.ObjectTag)
            {
                includeTables.Add(Tables.ObjectTag);
            }

            // Passes global permission true, so no profile-list condition is added. Unspecified
            // order means no ORDER BY, and page 0 with size 0 takes the unpaged branch.
            return BuildDistinctCommandTextCore(revisionTable, includeTables, propertyDefinitions, propertyName,
              true, SortOrder.Unspecified,
              selectQueryCommandText, whereClauseCommandText, propertiesUsedIntoSelect, propertiesUsedIntoWhere, 0, 0,
                mode, false);
        }

        /// <summary>
        /// Returns a statement that selects only IDs, as RESCOL, for one page, numbering rows with
        /// ROW_NUMBER. A non-empty unionPart adds a second branch with its own join, combined by
        /// UNION.
        /// </summary>
        public StringBuilder BuildPagingQueryCommand(
            List<DbPropertyDefinition> propertiesUsedInOrderBy,
            DbPropertyDefinition idProperty, string orderBy, string where, string unionPart, string join, string joinUnionPart,
            int pageIndex, int pageSize,
            bool usingWindowsSearchIntegration = false
            )
        {
            var sql = new StringBuilder();
            var idColumnName = idProperty.ColumnName;
            var idTableName = idProperty.OwnerTable.UnderlyingName;

            int startRow = 0, lastRow = 0;
            // Paged only for pageIndex >= 0 and pageSize > 0, with pageIndex used as a row offset.
            // pageIndex 0 with pageSize 25 gives rows 1 to 25, and pageIndex 25 gives rows 26 to
            // 50.
            bool isPaged = pageIndex > -1 && pageSize > 0;
            startRow = pageIndex + 1; // row 1 to end
            lastRow = startRow + pageSize - 1;

            if (usingWindowsSearchIntegration)
            {
                // orderBy is split on single spaces and recognised only in the form 'ORDER BY
                // column ASC|DESC'. A two-item clause 'ORDER BY C1 ASC,C2 DESC' fails because
                // token 3 is 'ASC,C2', and any unrecognised text sorts by
                // DOCUMENTREVISION.Filename ascending.
                var orderByTokens = orderBy.Split(' ');
                bool hasOrderByClause = (orderByTokens.Length >= 4
                                         && orderByTokens[0].Equals("ORDER", StringComparison.OrdinalIgnoreCase)
                                         && orderByTokens[1].Equals("BY", StringComparison.OrdinalIgnoreCase)
                                         && (orderByTokens[3].Equals("ASC", StringComparison.OrdinalIgnoreCase)
                                             || orderByTokens[3].Equals("DESC", StringComparison.OrdinalIgnoreCase)));

                var sortcol = hasOrderByClause ? orderByTokens[2] : "DOCUMENTREVISION.Filename";
                var sortdir = hasOrderByClause ? orderByTokens.ElementAt(3) : "ASC";

                // Fix for Full Text Search with Review Queue in search result returning an error
                sql.AppendLine("SELECT RESCOL FROM (");
                // Both branches select the ID and the sort column. UNION removes duplicate pairs,
                // and GROUP BY SortCol,RESCOL collapses repeats before rows are numbered by the
                // sort column.
                sql.AppendFormat("SELECT RESCOL, ROW_NUMBER() OVER(ORDER BY SortCol {0}) AS RW FROM (", sortdir);
                sql.AppendFormat("SELECT {0} AS RESCOL, {1} as SortCol FROM {2} {3} WHERE {4}", idColumnName, sortcol, idTableName, join, where);
                sql.AppendLine(" UNION ");
                sql.AppendFormat("SELECT {0} AS RESCOL, {1} as SortCol FROM {2} {3} WHERE {4} ", idColumnName, sortcol, idTableName, joinUnionPart, unionPart);
                sql.AppendLine(") UniRes GROUP BY SortCol,RESCOL");
            }
            else
            {
                // GROUP BY lists every ORDER BY column plus the ID, with duplicates removed. Each
                // ID then appears once per combination of sort values, and the ORDER BY inside
                // OVER refers only to grouped columns.
                string groupByCols = "";
                List<string> groupColList = new List<string>();
                groupColList.AddRange(propertiesUsedInOrderBy.Select(p => p.ColumnName));
                groupColList.Add(idColumnName);

                groupByCols = string.Join(",", groupColList.Distinct().ToArray());
                sql.AppendLine("SELECT RESCOL FROM (");
                // orderBy is placed inside OVER(), so it must be a complete 'ORDER BY ...' clause
                // such as one from CreateOrderByCommand.
                sql.AppendFormat(@"SELECT {0} AS RESCOL, ROW_NUMBER() OVER ({1}) AS RW FROM {2} {3} WHERE {4} GROUP BY {5} ",
                    idColumnName, orderBy,
                    idTableName, join, where, groupByCols);
                // Each UNION branch numbers its own rows from 1, and UNION then merges the two
                // numbered sets.
                if (!string.IsNullOrEmpty(unionPart))
                {
                    sql.AppendLine(" UNION ");
                    sql.AppendFormat(@"SELECT {0} AS RESCOL, ROW_NUMBER() OVER ({1}) AS RW FROM {2} {3} WHERE {4} GROUP BY {5} ",
                        idColumnName, orderBy,
                        idTableName, joinUnionPart, unionPart, groupByCols);
                }
            }

            // Closes the derived table that was opened with 'SELECT RESCOL FROM ('.
            sql.AppendLine(") WithRN ");
            if (isPaged)
            {
                // Keeps the page's rows by their RW number, both ends inclusive.
                sql.AppendFormat("WHERE  RW >= {0} AND RW <= {1}  ", startRow, lastRow);
            }
            else
            {
                // RW >= 0 holds for every row, so the unpaged query returns all IDs.
                sql.Append("WHERE  RW >= 0 ");
            }

            return sql;
        }

        public string BuildTotalCountQueryCommand(DbPropertyDefinition idProperty, string where, string unionPart, string join, string joinUnionPart, int maxRows = -1)
        {
            var sql = new StringBuilder();
            var idColumnName = idProperty.ColumnName;
            var idTableName = idProperty.OwnerTable.UnderlyingName;

            // With one branch, the query counts distinct IDs, and the row-limit prefix from
            // GetTopRecords(maxRows) sits inside the inner SELECT.
            if (string.IsNullOrEmpty(unionPart))
            {
                sql.AppendFormat("SELECT Count(DISTINCT(RC)) FROM (SELECT {4} {0} RC FROM {1} {2} WHERE {3}) QQ", idColumnName, idTableName, join, where, this.GetTopRecords(maxRows));
            }
            else
            {
                // With a union branch, UNION removes duplicate IDs, so COUNT(*) counts distinct
                // ones. maxRows is not applied in this form.
                sql.Append("SELECT COUNT(*) FROM (");
                sql.AppendFormat("SELECT {0} OC FROM {1} {2} WHERE {3}", idColumnName, idTableName, join, where);
                sql.AppendLine(" UNION ");
                sql.AppendFormat("SELECT {0} OC FROM {1} {2} WHERE {3}", idColumnName, idTableName, joinUnionPart, unionPart);
                sql.Append(") QQ");
            }

            return sql.ToString();
        }

        public IEnumerator<string> GetParameterNameGenerator()
        {
            // Each read of Current on the returned enumerator yields the next name, p0, p1, p2 and
            // so on, without calling MoveNext.
            return new DynamicParameterNameGenerator(this.GetParameterNameGeneratorCore());
        }

        /// <summary>
        /// Converts a value into what a parameter for this property should hold. Any exception
        /// raised inside is logged and the value becomes DBNull, whether from the date check, the
        /// type conversion or the string check.
        /// </summary>
        public virtual object FormatParameterValue(PropertyDefinition pdef, object paramValue, ILogger log)
        {
            try
            {
                // DateTime properties are handled before the general null check, because
                // FormatParameterDateTimeValue deals with null itself.
                if (pdef.DataType == DataType.DateTime)
                {
                    return this.FormatParameterDateTimeValue(paramValue, pdef.Name, log);
                }

                DataType dataType = pdef.DataType;

                if (paramValue == null || paramValue == DBNull.Value)
                    return DBNull.Value;

                // dataType.Convert does the type conversion, and a null or DBNull result also
                // becomes DBNull.
                object formattedValue = dataType.Convert(paramValue);

                if (formattedValue == null || formattedValue == DBNull.Value)
                    return DBNull.Value;

                // For strings, the original value rather than the converted one is trimmed and cut
                // to pdef.Length. With length 10, '  abcdefghijkl ' trims to 12 characters and is
                // stored as 'abcdefghij', and the full text is logged.
                if (dataType == DataType.String)
                {
                    string sValue = paramValue as string;

                    if (sValue != null)
                    {
                        sValue = sValue.Trim();
                        if (sValue.Length > pdef.Length)
                        {
                            string error = string.Format(Properties.ExplorerServer.MSG_TruncateString, pdef.Length) + Environment.NewLine + sValue;
                            log.WriteLog(error, LogCategory.General, LogPriority.High);
                            sValue = sValue.Substring(0, pdef.Length);
                        }
                        return sValue;
                    }
                    else
                    {
                        // A non-string input for a string property throws here. The catch below
                        // handles it, so it too ends as DBNull.
                        throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_PropertyFormat, pdef.Name, paramValue.GetType().ToString()));
                    }
                }

                return formattedValue;
            }
            catch (Exception)
            {
                // Errors from logging are swallowed, so the DBNull fallback is returned even when
                // the log write fails.
                try
                {
                    log.WriteLog(string.Format(FenveTor.ExplorerServer.Properties.ExplorerServer.ERR_PropertySetToNULL, paramValue == null ? "" : paramValue.ToString(), pdef.Name), LogCategory.General, LogPriority.Medium);
                }
                catch (Exception)
                {
                }

                return DBNull.Value;
            }
        }

        /// <summary>
        /// Only DateTime values within SqlDateTime.MinValue and SqlDateTime.MaxValue pass.
        /// DateTime.MinValue lies below that range and raises ArgumentOutOfRangeException, which
        /// FormatParameterValue turns into DBNull.
        /// </summary>
        public virtual object FormatParameterDateTimeValue(object paramValue, string propertyName, ILogger log)
        {
            if (paramValue == null || paramValue == DBNull.Value)
                return DBNull.Value;

            if (!(paramValue is DateTime))
                throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_DateTimeFormating, propertyName));

            DateTime dateTime = (DateTime)paramValue;
            if (dateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value || dateTime > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException(string.Format(Properties.ExplorerServer.ERR_DateTimeFormatingRange, propertyName));

            return dateTime;
        }

        public string FormatFullTextSearchKey(string searchText)
        {
            return FormatFullTextSearchKeyCore(searchText);
        }

        /// <summary>
        /// Turns user search text into a boolean full-text expression. Quoted phrases stay
        /// together, AND or OR between terms chooses the connector, and terms without an operator
        /// are joined with or.
        /// </summary>
        protected virtual string FormatFullTextSearchKeyCore(string searchText)
        {
            // Null, empty or all-space text returns null, not an empty string.
            string val = String.IsNullOrEmpty(searchText) ? string.Empty : searchText.Trim();
            if (String.IsNullOrEmpty(val))
                return null;

            // Captures the text between each pair of double quotes as the InQuote group.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                "\"(?<InQuote>[^\"]*)\"");

            //take note of space between quotation marks
            var match = regex.Match(searchText);
            // Matching runs on the untrimmed input, while replacing happens in the trimmed copy.
            // Each quoted text has its spaces turned into '||||' wherever it occurs in val, so 'a
            // "b c"' becomes 'a "b||||c"' and the split keeps the phrase as one token.
            while (match.Success)
            {
                string strInQuote = match.Groups["InQuote"].Value;

                if (!string.IsNullOrEmpty(strInQuote))
                    val = val.Replace(strInQuote, strInQuote.Replace(" ", "||||"));

                match = match.NextMatch();
            }

            // take note to remove empty space after exclamation point (trim)
            val = val.Replace("\"", " ");

            // Quotes are spaces by now, so splitting on spaces yields words and placeholder-joined
            // phrases. Empty entries from repeated spaces are dropped.
            var strWords = val.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            // link holds the connector to write before the next term. It starts as 'or' and is
            // cleared after each term, so AND or OR counts as an operator only right after a term.
            string link = "or";

            foreach (var token in strWords)
            {
                var strParsed = token;
                strParsed = strParsed.Replace("||||", " ");
                strParsed = strParsed.Trim();
                if (strParsed.Length == 0)
                    continue;

                // 'cat AND dog OR' gives cat and dog, with the trailing OR consumed. 'AND cat'
                // searches for the word AND or cat, because link is still set at the first token.
                bool isOp = strParsed.Equals("AND", StringComparison.OrdinalIgnoreCase) || strParsed.Equals("OR", StringComparison.OrdinalIgnoreCase);
                if (String.IsNullOrEmpty(link) && isOp)
                {
                    if (strParsed.Equals("AND", StringComparison.OrdinalIgnoreCase))
                        link = "and";
                    else
                        link = "or";

                    // this token procceesed.
                    continue;
                }
                else
                {
                    // set default value for operator
                    if (String.IsNullOrEmpty(link))
                        link = "or";
                }

                // A token that still contains a space came from quotes and is formatted as a
                // phrase. Any other token is formatted as a single word.
                if (strParsed.Contains(' '))
                {
                    strParsed = this.FormatFullTextPhrase(strParsed);
                }
                else
                {
                    strParsed = this.FormatFullTextSingleWord(strParsed);
                }

                // The connector goes only between terms, never before the first one.
                if (sb.Length > 0)
                    sb.AppendFormat(" {0} ", link);

                sb.Append(strParsed);
                link = String.Empty;
            }

            return sb.ToString();
        }

        #region Clob Related


        public void SetClob(string tablename, string shortColumnName, string clobData,
            int rowID, bool isCustomProperty)
        {
            // Creates a command bound to the ambient connection and transaction, writes the text
            // with a 'WHERE ID=rowID' clause, and disposes the command when done.
            using (IDbCommand cmd = CreateCommand())
            {
                SetClobCore(cmd, tablename, shortColumnName, clobData, string.Format("WHERE ID={0}", rowID), isCustomProperty);
            }
        }

        #endregion

        #endregion Database Queries

        /// <summary>
        /// Memo and multi-valued properties are never indexable here. Every other type is, unless a
        /// derived class overrides this method.
        /// </summary>
        public virtual bool PropertyCanBeIndexed(PropertyDefinition pd)
        {
            if (pd.DataType == DataType.MemoProperty || pd.DataType == DataType.MultiValuedProperty) return false;

            return true;
        }

        private IEnumerator<string> GetParameterNameGeneratorCore()
        {
            // Yields p0, p1 and so on, up to int.MaxValue names, so the sequence does not run out
            // in practice.
            foreach (int i in Enumerable.Range(0, int.MaxValue))
                yield return string.Format("p{0}", i);
        }


        /// <summary>
        /// Collects the definition of every property named in the tree, left side first, skipping
        /// right-side entries whose name is already present. Constants and other nodes add nothing.
        /// </summary>
        public virtual DbPropertyDefinitionCollection GetAllPropertyDefinitionsFromExpression(DbPropertyDefinitionCollection properties, Expression expression)
        {
            if (expression is ParameterExpression)
            {
                DbPropertyDefinitionCollection res = new DbPropertyDefinitionCollection();

                DbPropertyDefinition pd = properties.GetPropertyDefinition((expression as ParameterExpression).Name);
                res.Add(pd);

                return res;
            }
            else if (expression is BinaryExpression)
            {
                DbPropertyDefinitionCollection leftList =
                    this.GetAllPropertyDefinitionsFromExpression(properties, (expression as BinaryExpression).Left);

                // An ObjectType BelongsTo comparison also needs FolderTagParentFolderTagID. This
                // matches GenerateParameters, which rewrites the left side of such a node to that
                // property.
                if ((expression as BinaryExpression).Left is ParameterExpression)
                {
                    if (((expression as BinaryExpression).Left as ParameterExpression).Name.Equals
                        (DtoProperty.ObjectType.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if ((expression as BinaryExpression).NodeType == ExpressionType.BelongsTo)
                        {
                            DbPropertyDefinition def =
                                properties.GetPropertyDefinition(SystemProperty.FolderTagParentFolderTagID);
                            if (!leftList.ContainsProperty(def))
                            {
                                leftList.Add(def);
                            }
                        }
                    }
                }
                var rightList = this.GetAllPropertyDefinitionsFromExpression(properties, (expression as BinaryExpression).Right);
                foreach (var pd in rightList)
                {
                    // Entries from the right are deduplicated by name, so a property used on both
                    // sides appears once.
                    if (!leftList.ContainsProperty(pd.Name))
                    {
                        leftList.Add(pd);
                    }
                }

                return leftList;
            }
            else
            {
                return new DbPropertyDefinitionCollection();
            }
        }


        /// <summary>
        /// Unlike the definition variant, this keeps duplicates and order. 'A = 1 And A = 2' gives
        /// [A, A].
        /// </summary>
        public virtual List<string> GetAllPropertyNamesFromExpression(Expression expression)
        {
            if (expression is ParameterExpression)
            {
                return new List<string> { (expression as ParameterExpression).Name };
            }
            else if (expression is BinaryExpression)
            {
                List<string> l = GetAllPropertyNamesFromExpression((expression as BinaryExpression).Left);
                List<string> r = GetAllPropertyNamesFromExpression((expression as BinaryExpression).Right);

                return l.Concat(r).ToList();
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets the value of the specific property definition from the reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="propertyDef">The property definition.</param>
        /// <returns>Return the value of the property.</returns>
        public virtual Property GetPropertyValue(IDataReader reader, DbPropertyDefinition propertyDef)
        {
            Property p = new Property { Name = propertyDef.Name, Value = null };

            // A definition without a column alias comes back with a null Value, and the reader is
            // not touched.
            if (string.IsNullOrEmpty(propertyDef.ColumnAlias))
            {
                return p;
            }

            // Looks the column up by alias, matching the 'column AS alias' form built by
            // CreateProjectionCommand.
            int ordinal = reader.GetOrdinal(propertyDef.ColumnAlias);
            if (reader.IsDBNull(ordinal))
                return p;

            switch (propertyDef.DataType)
            {
                case DataType.Boolean:
                    // Reads booleans through GetBoolean, so a numeric 0 or 1 column also works.
                    p.Value = GetBoolean(reader, ordinal, false);
                    break;

                case DataType.DateTime:
                    // Dates come back as DateTime with Kind set to Utc.
                    p.Value = GetDateTimeValue(reader, ordinal);
                    break;

                case DataType.String:
                case DataType.MemoProperty:
                    // Strings and memo text are trimmed, so padded fixed-length values come back
                    // without trailing spaces.
                    p.Value = GetString(reader, ordinal).Trim();
                    break;

                default:
                    // Any other type is returned as the provider's own .NET value.
                    p.Value = reader.GetValue(ordinal);
                    break;
            }

            return p;
        }

        /// <summary>
        /// Gets the value in a datareader for the given String. 
        /// Default value is returned if the value in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns> The String value in the database.</returns>
        public virtual string GetString(IDataReader reader, int index, string defaultValue = "")
        {
            if (!reader.IsDBNull(index))
            {
                return reader.GetString(index);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the value in a datareader for the given Double. 
        /// Default value is returned if the value in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns> The Double value in the database.</returns>
        public virtual double GetDouble(IDataReader reader, int index, double defaultValue)
        {
            if (!reader.IsDBNull(index))
            {
                return reader.GetDouble(index);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the value in a datareader for the given Long. 
        /// Default value is returned if the value in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns> The Long value in the database.</returns>
        public virtual long GetLong(IDataReader reader, int index, long defaultValue = 0)
        {
            if (!reader.IsDBNull(index))
            {
                // Convert.ToInt64 accepts any numeric column type that fits, unlike a typed
                // GetInt64 call.
                return Convert.ToInt64(reader.GetValue(index));
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the value in a datareader for the given Int. 
        /// Default value is returned if the value in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns> The Int value in the database.</returns>
        public virtual int GetInt32(IDataReader reader, int index, int defaultValue)
        {
            if (!reader.IsDBNull(index))
            {
                return reader.GetInt32(index);
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// NULL boolean will be false when converting.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool GetBoolean(IDataReader reader, int index)
        {
            return GetBoolean(reader, index, false);
        }

        /// <summary>
        /// Gets the value in a datareader for the given Boolean. 
        /// Default value is returned if the value in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns> The Boolean value in the database.</returns>
        public virtual bool GetBoolean(IDataReader reader, int index, bool defaultValue)
        {
            if (reader.IsDBNull(index))
                return defaultValue;

            // Convert.ToBoolean accepts bit and numeric values, where non-zero is true, and the
            // strings 'True' and 'False'. Any other string throws.
            return Convert.ToBoolean(reader.GetValue(index));
        }

        /// <summary>
        /// Gets the value in a datareader for EType. 
        /// Default value is returned if the value in the database is not a valid EType.
        /// </summary>
        /// <typeparam name="EType"></typeparam>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public virtual EType GetEnumValue<EType>(IDataReader reader, int index, EType defaultValue)
        {
            if (reader.IsDBNull(index))
                return defaultValue;

            string enumValue = reader.GetValue(index).ToString();
            try
            {
                // Parses the text form ignoring case. Enum.Parse also accepts numeric text, so '2'
                // maps to the value 2 even if no member has it, while unparsable text falls back
                // to defaultValue.
                return (EType)Enum.Parse(typeof(EType), enumValue, true);
            }
            catch (Exception)
            { }

            return defaultValue;
        }

        public virtual DateTime GetDateTime(IDataReader reader, int index, DateTime defaultValue)
        {
            if (reader.IsDBNull(index))
                return defaultValue;

            // SpecifyKind marks the stored value as UTC without shifting the clock time.
            return DateTime.SpecifyKind(reader.GetDateTime(index), DateTimeKind.Utc);
        }

        public virtual DateTime? GetNullableDateTime(IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            return DateTime.SpecifyKind(reader.GetDateTime(index), DateTimeKind.Utc);
        }

        /// <summary>
        /// Gets the value in a datareader for DateTime or null if the values in the database is null.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual object GetDateTimeValue(IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
                return null;

            // Returns object so the caller gets null for a database NULL instead of
            // DateTime.MinValue.
            return this.GetDateTime(reader, index, DateTime.MinValue);
        }

        public virtual string GetIDAsString(IDataReader reader, int index)
        {
            if (reader.IsDBNull(index))
                return String.Empty;

            // IDs are read as 32-bit integers, and a NULL gives an empty string.
            return reader.GetInt32(index).ToString();
        }

        /// <summary>
        /// Trims each value and drops empty ones and repeats that differ only in case, keeping the
        /// first spelling in input order. A null input gives an empty list, and values over 255
        /// characters are logged and cut to 255.
        /// </summary>
        public List<string> RemoveDuplicateAndEmptyKeywordValues(System.Collections.IEnumerable allValues, ILogger log)
        {
            List<string> retValue = new List<string>();
            List<string> sawIt = new List<string>();
            if (allValues == null) return retValue;
            foreach (var item in allValues)
            {
                string val = item == null ? string.Empty : item.ToString().Trim();
                if (val.Length <= 0) continue;
                // The duplicate check compares lowercase text, using ToLower with the current
                // culture.
                if (sawIt.Contains(val.ToLower())) continue;

                if (val.Length > 255)
                {
                    string error = string.Format(Properties.ExplorerServer.MSG_TruncateKeyword, 255, val);
                    log.WriteLog(error, LogCategory.General, LogPriority.High);
                    val = val.Substring(0, 255);
                }

                sawIt.Add(val.ToLower());
                retValue.Add(val);
            }
            return retValue;
        }

        public string SafeJoinWhereClauses(string first, string second)
        {
            // Always starts with '1=1', so the result is a valid condition even when both parts
            // are empty. ('A=1', null) gives ' 1=1  AND A=1 '.
            StringBuilder sb = new StringBuilder(" 1=1 ");
            string c1 = string.IsNullOrEmpty(first) ? string.Empty : first.Trim();
            string c2 = string.IsNullOrEmpty(second) ? string.Empty : second.Trim();
            if (!string.IsNullOrEmpty(c1))
            {
                sb.AppendFormat(" AND {0} ", c1);
            }
            if (!string.IsNullOrEmpty(c2))
            {
                sb.AppendFormat(" AND {0} ", c2);
            }
            return sb.ToString();
        }

        #region Private Methods

        /// <summary>
        /// Builds one concatenated text expression from fixedColumns and each property that is both
        /// in the full-text index and text-searchable. A separator follows every part, and NULL
        /// columns are replaced by the dialect's empty string.
        /// </summary>
        public string BuildPropertyFTISelect(string fixedColumns,
            List<DbPropertyDefinition> properties)
        {
            string strSeparator = this.GetFTISeparator();
            StringBuilder sb = new StringBuilder();

            //This separator character is needed to be known between each column.
            sb.AppendFormat("{0} {1} '{2}'", fixedColumns, this.DbConCatString, strSeparator);

            foreach (DbPropertyDefinition pd in properties)
            {
                if (pd.IncludeInFullTextIndex && PropertyDefinition.SupportsTextSearch(pd))
                {
                    // sb already holds fixedColumns, so the operator precedes each property. With
                    // fixedColumns F, operator OP, separator S and one property C, the result is
                    // "F OP 'S' OP COALESCE(C,E) OP 'S'".
                    if (sb.Length > 0)
                        sb.AppendFormat(" {0}", this.DbConCatString);

                    string inval = this.GetEmptyDbString(pd);
                    sb.AppendFormat(" COALESCE({0},{1}) {2} '{3}'", pd.ShortColumnName, inval, this.DbConCatString, strSeparator);
                }
            }

            return sb.ToString();
        }

        public static bool IsDtoProperty(DbPropertyDefinition property)
        {
            // A DTO property must be a system property and must also be named in
            // NamesHelper.DtoPropertyNames.
            if (property.PropertyType != PropertyType.System) return false;

            return NamesHelper.DtoPropertyNames.ContainsKey(property.Name);
        }

        public static bool HasSystemProperty(List<string> propertyNames)
        {
            // Returns true as soon as one name is a system property name. The three overloads
            // differ only in the input collection type.
            foreach (string p in propertyNames)
            {
                if (DbUtil.IsSystemPropertyName(p))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasSystemProperty(System.Collections.ObjectModel.Collection<Property> properties)
        {
            foreach (Property p in properties)
            {
                if (DbUtil.IsSystemPropertyName(p.Name))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasSystemProperty(List<Property> properties)
        {
            foreach (Property p in properties)
            {
                if (DbUtil.IsSystemPropertyName(p.Name))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsSystemPropertyName(string propertyName)
        {
            if (NamesHelper.AllSystemPropertyNames.ContainsKey(propertyName))
            {
                return true;
            }
            return false;
        }

        public static bool IsSystemProperty(DbPropertyDefinition property)
        {
            return property.PropertyType == PropertyType.System;
        }

        public static bool SupportedForSelectQuery(DbPropertyDefinition property)
        {
            // Custom and global custom properties are always selectable. System properties are
            // too, except FileName, FileSize, Version and URL.
            if (property.PropertyType == PropertyType.Custom ||
                property.PropertyType == PropertyType.GlobalCustom)
                return true;

            return SupportedForSelectQuery(property.Name);
        }

        public static bool SupportedForSelectQuery(string propertyName)
        {
            return !(propertyName.Equals(SystemProperty.FileName.ToString(), StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals(SystemProperty.FileSize.ToString(), StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals(SystemProperty.Version.ToString(), StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals(SystemProperty.URL.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        public static bool SupportedForPropertyHierarchy(DbPropertyDefinition property)
        {
            // Only string properties can qualify. Global custom and DTO properties never do, and a
            // system string qualifies only when it is one of the listed date names.
            if (property.PropertyType == PropertyType.GlobalCustom)
                return false;

            if (property.DataType == DataType.String)
            {
                if (IsDtoProperty(property))
                    return false;

                if (IsSystemProperty(property))
                {
                    if (property.Name.Equals(SystemProperty.AccessExpirationDate.ToString(), StringComparison.OrdinalIgnoreCase)
                        || property.Name.Equals(SystemProperty.DocumentStoredDate.ToString(), StringComparison.OrdinalIgnoreCase)
                         || property.Name.Equals(SystemProperty.RetentionDate.ToString(), StringComparison.OrdinalIgnoreCase)
                         || property.Name.Equals(SystemProperty.FinalDispositionDate.ToString(), StringComparison.OrdinalIgnoreCase)
                         || property.Name.Equals(SystemProperty.LastVersionDateTimeCreated.ToString(), StringComparison.OrdinalIgnoreCase)
                         || property.Name.Equals(SystemProperty.DateTimeModified.ToString(), StringComparison.OrdinalIgnoreCase)
                         || property.Name.Equals(SystemProperty.PostmarkDate.ToString(), StringComparison.OrdinalIgnoreCase))
                        return true;

                    // other string system properties are not supported as property hierarchy.
                    return false;
                }
                else
                {
                    // non dto properties are allowed as property hierarchy.
                    return true;
                }
            }

            // for all others, there are not handled as property hierarchy.
            return false;
        }

        public static bool IsRelationalOperator(ExpressionType expressionType)
        {
            // Relational nodes compare a property with a constant, and
            // ConvertBinaryExpressionToSqlCommand requires their right side to be a
            // ConstantExpression. Any node type not listed is handled by recursing into both
            // sides.
            return
                expressionType == ExpressionType.Contains ||
                expressionType == ExpressionType.NotContains ||
                expressionType == ExpressionType.ContainsAll ||
                expressionType == ExpressionType.NotContainsAll ||
                expressionType == ExpressionType.In ||
                expressionType == ExpressionType.NotIn ||
                expressionType == ExpressionType.Equal ||
                expressionType == ExpressionType.NotEqual ||
                expressionType == ExpressionType.BeginWith ||
                expressionType == ExpressionType.NotBeginWith ||
                expressionType == ExpressionType.EndWith ||
                expressionType == ExpressionType.NotEndWith ||
                expressionType == ExpressionType.GreaterThan ||
                expressionType == ExpressionType.GreaterThanOrEqual ||
                expressionType == ExpressionType.LessThan ||
                expressionType == ExpressionType.LessThanOrEqual ||
                expressionType == ExpressionType.BelongsTo;

        }

        private string GenerateRelationalSqlExpression(DbParameterCollection parameters,
            DbPropertyDefinitionCollection propertyDefinitions, BinaryExpression binExpression, string oper,
            System.Text.StringBuilder rightCommandBuffer)
        {
            // Returns the operator to use, which may differ from oper, and writes the right-hand
            // SQL into rightCommandBuffer.
            var constant = binExpression.Right as ConstantExpression;
            // Comparing with null becomes IS NULL or IS NOT NULL, because '= NULL' is never true
            // in SQL.
            if (constant.Value == null && (binExpression.NodeType == ExpressionType.Equal || binExpression.NodeType == ExpressionType.NotEqual))
            {
                oper = binExpression.NodeType == ExpressionType.Equal ? " IS " : " IS NOT ";
                rightCommandBuffer.Append("NULL");
            }
            else if (binExpression.NodeType == ExpressionType.BelongsTo)
            {
                // BelongsTo writes the dialect's ancestor condition for the property and the
                // constant.
                StringBuilder condition = FormatAncestorCondition(binExpression.Left as ParameterExpression, constant);
                rightCommandBuffer.Append(condition);
            }
            else
            {
                // Every other relational operator lets the dialect write the constant, which
                // usually adds a parameter.
                GenerateConstantCommandString(constant, binExpression.NodeType, rightCommandBuffer, parameters, propertyDefinitions);
            }
            return oper;
        }


        protected void GenerateParameters(Expression filter, StringBuilder commandBuffer, DbParameterCollection parameters,
            DbPropertyDefinitionCollection propertyDefinitions)
        {
            // Property leaves write the dialect's column text, and DbParameterExpression writes
            // its raw name, which is the subquery column from the multi-valued rewrite. Binary
            // nodes recurse, and any other node, a bare constant included, throws
            // NotSupportedException.
            if (filter is ParameterExpression)
            {
                var pe = filter as ParameterExpression;
                var column = propertyDefinitions.GetPropertyDefinition(pe.Name);
                // PreProcessPropertiesInFilter rewrites In, NotIn, Equal and NotEqual on
                // multi-valued properties. A multi-valued property that reaches this point throws.
                if (column.DataType == DataType.MultiValuedProperty)
                    throw new InvalidOperationException(string.Format("Incorrect use of multi-valued property {0}", column.Name));

                var colName = FormatColumnName(column);
                commandBuffer.Append(colName);
                return;
            }
            else if (filter is DbParameterExpression)
            {
                var pe = filter as DbParameterExpression;
                var colName = pe.Name;
                commandBuffer.Append(colName);
                return;
            }
            else if (filter is BinaryExpression)
            {
                var be = filter as BinaryExpression;

                if (be.Left is ParameterExpression && be.Right is ConstantExpression && be.NodeType == ExpressionType.BelongsTo)
                {
                    // BelongsTo with a property on the left is always evaluated on
                    // FolderTagParentFolderTagID, whichever property the filter named. The node is
                    // changed in place.
                    be.Left = Expression.Parameter(SystemProperty.FolderTagParentFolderTagID);
                }

                ConvertBinaryExpressionToSqlCommand(commandBuffer, parameters, propertyDefinitions, be);
                return;
            }
            else
            {
                throw new NotSupportedException("Invalid Expression");
            }
        }

        private void ConvertBinaryExpressionToSqlCommand(StringBuilder commandBuffer, DbParameterCollection parameters,
            DbPropertyDefinitionCollection propertyDefinitions, BinaryExpression binExpression)
        {
            var oper = ConvertNodeTypeToSql(binExpression.NodeType);

            var leftCommandBuffer = new StringBuilder();
            // The left side is generated first so its text can be reused in the IS NULL check
            // below.
            GenerateParameters(binExpression.Left, leftCommandBuffer, parameters, propertyDefinitions);

            var rightCommandBuffer = new StringBuilder();

            if (DbUtil.IsRelationalOperator(binExpression.NodeType))
            {
                // Throws InvalidExpressionException when a relational node has anything other than
                // a constant on the right.
                if (!(binExpression.Right is ConstantExpression))
                    throw new InvalidExpressionException("Expression is invalid, can not be translated to query.");

                oper = this.GenerateRelationalSqlExpression(parameters, propertyDefinitions, binExpression, oper, rightCommandBuffer);

                var constant = binExpression.Right as ConstantExpression;

                // Negative comparisons against a non-null value also match NULL columns, because
                // SQL comparisons with NULL are unknown. 'C NotEqual x' becomes ' ( C <> p0 OR C
                // IS NULL ) '.
                if ((binExpression.NodeType == ExpressionType.NotEqual ||
                    binExpression.NodeType == ExpressionType.NotContains ||
                    binExpression.NodeType == ExpressionType.NotIn ||
                    binExpression.NodeType == ExpressionType.NotEndWith ||
                    binExpression.NodeType == ExpressionType.NotBeginWith) &&
                    constant.Value != null)
                {
                    rightCommandBuffer.AppendFormat(" OR {0} IS NULL", leftCommandBuffer.ToString());
                }
            }
            else
            {
                // Non-relational nodes such as And and Or generate their right side as another
                // expression.
                GenerateParameters(binExpression.Right, rightCommandBuffer, parameters, propertyDefinitions);
            }

            // Every node is wrapped in parentheses, so the tree's grouping survives without
            // relying on SQL operator precedence.
            commandBuffer.AppendFormat(" ( {0} {1} {2} ) ", leftCommandBuffer.ToString(), oper, rightCommandBuffer.ToString());
        }

        /// <summary>
        /// Same assembly as BuildFolderCommandText, but it takes SystemProperty names and hands the
        /// fragments to BuildAreaCommandTextCore.
        /// </summary>
        public string BuildAreaCommandText(DbPropertyDefinitionCollection propertyDefinitions, List<SystemProperty> propertyNames,
            Expression filter, DbParameterCollection parameters, SortDefinition sortDefinition, string sourceTableNames, int pageIndex, int pageSize)
        {
            string selectQueryCommandText = CreateProjectionCommand(propertyNames, propertyDefinitions);

            string orderByCommandText = string.Empty;
            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
            {
                orderByCommandText = CreateOrderByCommand(sortDefinition, propertyDefinitions);
            }

            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);
            string fromClauseCommandText = CreateFromCommand(sourceTableNames);

            return this.BuildAreaCommandTextCore(
                selectQueryCommandText, orderByCommandText, whereClauseCommandText, fromClauseCommandText, pageIndex, pageSize);
        }

        public string BuildAreaRowCountCommandText(DbPropertyDefinitionCollection propertyDefinitions, List<string> propertyNames,
            Expression filter, DbParameterCollection parameters, SortDefinition sortDefinition, string sourceTableNames, int pageIndex, int pageSize)
        {
            /// Affect performance: FMethodException with system.out_of_memory is happened when executing sql query.
            string selectQueryCommandText = CreateRowCountProjectionCommand(propertyNames);

            string orderByCommandText = CreateOrderByCommand(sortDefinition, propertyDefinitions);

            string whereClauseCommandText = CreateWhereCommand(propertyDefinitions, filter, parameters);
            string fromClauseCommandText = CreateFromCommand(sourceTableNames); /// 6583 Using long file directory causes error

            return this.BuildAreaRowCountCommandTextCore(
                selectQueryCommandText, orderByCommandText, whereClauseCommandText, fromClauseCommandText, pageIndex, pageSize);
        }

        #endregion

        #region Data Reader related

        public int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions,
            SystemProperty systemProperty, IDataReader dataReader)
        {
            DbPropertyDefinition propDef = propertyDefinitions.GetPropertyDefinition(systemProperty);
            // Resolves the column position by the alias used in the projection.
            // IDataReader.GetOrdinal throws IndexOutOfRangeException if that column was not
            // selected.
            return dataReader.GetOrdinal(propDef.ColumnAlias);
        }

        public int GetSystemPropertyOrdinal(DbPropertyDefinitionCollection propertyDefinitions,
            DtoProperty systemProperty, IDataReader dataReader)
        {
            DbPropertyDefinition propDef = propertyDefinitions.GetPropertyDefinition(systemProperty.ToString());
            return dataReader.GetOrdinal(propDef.ColumnAlias);
        }

        #endregion

        #region Private Methods

        #region Get Where Clause For Limited User Visibility

        /// <summary>
        /// Returns an empty string when the current user has the category's global list permission.
        /// Otherwise the condition keeps only rows in areas where the user, one of the user's
        /// groups, or Everyone holds a role with the list right.
        /// </summary>
        public string GetWhereClauseForProfileList(BusinessObjectCategory category, string itemTableAlias)
        {
            var permission = ItemListPermission(category);
            if (ExplorerContext.Current.HasGlobalPermission(permission))
                return string.Empty;

            return GetWhereClauseForProfileListQuery(category,
                ExplorerContext.Current.Groups.Select(g => g.ID).ToList(),
                ExplorerContext.Current.ExplorerUserID, itemTableAlias);
        }

        private static ItemPermission ItemListPermission(BusinessObjectCategory category)
        {
            // Maps each category to the permission that lets a user see all items. Any other
            // category throws NotSupportedException.
            switch (category)
            {
                case BusinessObjectCategory.Document:
                    return ItemPermission.ListDocumentAssignedAreas;
                case BusinessObjectCategory.ObjectTag:
                    return ItemPermission.ListFolderAssignedAreas;
                case BusinessObjectCategory.Area:
                    return ItemPermission.ListAreaAssignedProfile;
                default:
                    throw new NotSupportedException(category.ToString());
            }
        }

        private string GetWhereClauseForProfileListQuery(BusinessObjectCategory category, List<int> groupIDs,
            int userID, string itemTableAlias)
        {
            string permissionVal = string.Empty;
            string groupCondition = string.Empty;
            string areaAlias = string.Empty;
            string tableAlias = itemTableAlias;

            switch (category)
            {
                case BusinessObjectCategory.Document:
                    permissionVal = "ListDocument=1";

                    // Without an alias, the category name is used as the table name, so Document
                    // gives 'Document.AreaID'.
                    tableAlias = string.IsNullOrEmpty(tableAlias) ? category.ToString() : tableAlias;
                    areaAlias = string.Format("{0}.AreaID", tableAlias);
                    break;

                case BusinessObjectCategory.ObjectTag:
                    permissionVal = "ListObjectTag=1";

                    tableAlias = string.IsNullOrEmpty(tableAlias) ? category.ToString() : tableAlias;
                    areaAlias = string.Format("{0}.AreaID", tableAlias);
                    break;

                case BusinessObjectCategory.Area:

                    // Area queries accept no alias and always use the Area table.
                    if (!string.IsNullOrEmpty(itemTableAlias))
                    {
                        throw new NotSupportedException();
                    }

                    tableAlias = "Area";
                    permissionVal = "ListArea=1";

                    areaAlias = "Area.ID";
                    break;

                default:
                    throw new NotSupportedException(category.ToString());
            }

            if (groupIDs.Count > 0)
            {
                // Group IDs are joined into an IN list, so [3,7] gives 'UA.GroupID IN (3,7) OR '.
                // With no groups, only the user and Everyone are checked.
                groupCondition = string.Format("UA.GroupID IN ({0}) OR ", string.Join(",", groupIDs.ToArray()));
            }

            // Fills the slots with the area column, group condition, user ID, item table and
            // permission flag. The IDs are written inline as numbers rather than as parameters.
            string whereClause = string.Format(
                "FROM SecRoleAssignment RA JOIN SecUserAssignment UA ON UA.SecCategoryID=RA.SecCategoryID WHERE ({1} UA.UserID={2} OR UA.Everyone=1) \r\n" +
                "AND UA.AreaID={0} AND RA.SecProfileID={3}.SecProfileID AND RA.SecRoleID IN (SELECT ID FROM SecRole WHERE {4})",
                areaAlias, groupCondition, userID, tableAlias, permissionVal);

            return FormatProfileListQuery(whereClause);
        }


        #endregion

        #endregion

        #region Dynamic Parameter Name Generator

        /// <summary>
        /// Its Current property advances the inner sequence on every read, so each read gives a new
        /// name, while MoveNext always returns true and does not advance. It is also its own
        /// enumerable, so foreach gets this same instance.
        /// </summary>
        private class DynamicParameterNameGenerator : IEnumerator<string>, IEnumerable<string>
        {
            #region Fields

            private IEnumerator<string> _actualEnumerator;

            #endregion Fields

            #region Constructor

            public DynamicParameterNameGenerator(IEnumerator<string> actualEnumerator)
            {
                _actualEnumerator = actualEnumerator;
            }

            #endregion Constructor

            #region IEnumerator<string> Members

            string IEnumerator<string>.Current
            {
                get
                {
                    // Each read moves first, so two reads of Current in one iteration return two
                    // different names.
                    _actualEnumerator.MoveNext();
                    return _actualEnumerator.Current;
                }
            }

            #endregion IEnumerator<string> Members

            #region IDisposable Members

            /// <summary>
            /// Disposes the inner iterator when one was supplied.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (_actualEnumerator != null)
                    _actualEnumerator.Dispose();
            }

            #endregion IDisposable Members

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return ((IEnumerator<string>)this).Current;
                }
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return true;
            }

            void System.Collections.IEnumerator.Reset()
            {
                // C# iterator methods throw NotSupportedException from Reset, so this throws for
                // the sequence built by GetParameterNameGeneratorCore.
                _actualEnumerator.Reset();
            }

            #endregion IEnumerator Members

            #region IEnumerable<string> Members

            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                return this;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this;
            }

            #endregion IEnumerable<string> Members
        }

        #endregion Dynamic Parameter Name Generator
    }
}
