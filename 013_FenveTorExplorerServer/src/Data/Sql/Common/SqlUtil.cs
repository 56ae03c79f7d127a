/*
 * Supplies the SQL Server dialect for the shared DbUtil query builder by overriding its hooks.
 * Most members return T-SQL fragments: operators, paging wrappers, column types, full-text
 * CONTAINS conditions and keyword subqueries. A few run statements directly, such as temp-table
 * creation, MERGE updates and custom-table discovery. Fragment builders receive a shared
 * DbParameterCollection. Values go into it as parameters named from the collection's current
 * count, and the SQL text uses the name the collection reports back, so text and collection must
 * stay together until execution. Executing methods get commands from CreateCommand and dispose
 * each command and reader before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Sql.Core;
using FenveTor.ExplorerServer.Data.Sql.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.ExplorerServer.Data.Sql.Common
{
    /// <summary>
    /// Apart from the cached table descriptor, query-building calls keep no state here; each works
    /// only on the arguments and parameter collection it is given.
    /// </summary>
    public class SqlUtil : DbUtil
    {
        #region Members
        /// <summary>
        /// Cache behind the Tables property; it stays null until the first read and is then reused
        /// for the life of this instance.
        /// </summary>
        private SqlTableDescriptor _sqlTableDescriptor;
        #endregion

        #region Constructors
        public SqlUtil(DaoFactory factory)
            : base(factory)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the tables.
        /// </summary>
        /// <value>The tables.</value>
        public override DbTableDescriptor Tables
        {
            get
            {
                // The descriptor is built on first access with this instance; later reads return
                // the same object.
                if (null == _sqlTableDescriptor)
                {
                    _sqlTableDescriptor = new SqlTableDescriptor(this);
                }
                return _sqlTableDescriptor;
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Yields a projection such as ' MAX(LEN(Title)) '; LEN counts characters without trailing
        /// spaces, so the result is the longest trimmed length.
        /// </summary>
        public override string CreateMaxLengthProjectionCommand(string columnName)
        {
            return String.Format(" MAX(LEN({0})) ", columnName);
        }

        #region FCI Command

        /// <summary>
        /// Turns one search word into a full-text prefix term: pump becomes "pump*", which CONTAINS
        /// matches against pump, pumps, pumping and so on.
        /// </summary>
        protected override string FormatFullTextSingleWord(string word)
        {
            return String.Format("\"{0}*\"", word);
        }

        /// <summary>
        /// Wraps several words in double quotes so CONTAINS matches them as one exact phrase,
        /// without the prefix wildcard used for single words.
        /// </summary>
        protected override string FormatFullTextPhrase(string phrase)
        {
            return String.Format("\"{0}\"", phrase);
        }

        private void CreateFullTextSearchParameter(DbParameterCollection parameters, string searchKey)
        {
            if (!String.IsNullOrEmpty(searchKey))
            {
                var fullTextSearchParameter = parameters.FirstOrDefault(p => p.ParameterName.Equals("@searchKey"));
                if (fullTextSearchParameter == null)
                {
                    parameters.AddWithValue("searchKey", searchKey);
                }
            }
        }

        public override string CreateFullTextSearchConditionForColumn(DbParameterCollection parameters, string columnName , string searchKey)
        {
            CreateFullTextSearchParameter(parameters,searchKey);
            return String.Format(" CONTAINS( {0} , {1} ) ", columnName , "@searchKey");
        }
        /// <summary>
        /// Joins the query to a table-valued parameter of global IDs, so only rows listed in drList
        /// remain. The fragment names IMPORTDOCUMENTREVISION, so the surrounding FROM clause must
        /// include that table.
        /// </summary>
        public override string CreateFullTextSearchConditionForWindowsSearchResult(DbParameterCollection parameters, object drList)
        {
            var globalids = parameters.FirstOrDefault(p => p.ParameterName.Equals("@tvpGlobalIDs"));
            // Only the first call per collection creates the parameter; later calls reuse it, and
            // their drList is ignored.
            if (globalids == null)
            {
                // A structured parameter needs both SqlDbType.Structured and the server-side table
                // type name; the join below reads that type's GlobalID column. The cast throws
                // unless the collection returns a SqlClient parameter.
                var sqlParameter = (System.Data.SqlClient.SqlParameter)parameters.Add("@tvpGlobalIDs", System.Data.SqlDbType.Structured);
                sqlParameter.SqlDbType = System.Data.SqlDbType.Structured;
                sqlParameter.Value = drList;
                sqlParameter.TypeName = "dbo.GlobalIDTableType";
            }

            return " INNER JOIN @tvpGlobalIDs AS igil ON IMPORTDOCUMENTREVISION.GlobalID = igil.GlobalID ";
        }

        #endregion

        /// <summary>
        /// Returns the bare column name, without the table prefix or the bracket quoting that Col
        /// adds.
        /// </summary>
        protected override string FormatColumnName(DbPropertyDefinition propDef)
        {
            return propDef.ColumnName;
        }
        /// <summary>
        /// Builds the folder command text core
        /// </summary>
        /// <param name="selectQueryCommandText">The select query command text.</param>
        /// <param name="orderByCommandText">The order by command text.</param>
        /// <param name="whereClauseCommandText">The where clause command text.</param>
        /// <param name="fromClauseCommandText">From clause command text.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page number.</param>
        /// <returns>The return build folder command text core</returns>
        protected override string BuildFolderCommandTextCore(string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText, string fromClauseCommandText, int pageIndex, int pageSize)
        {
            // Paging applies only when pageIndex is zero or more and pageSize is positive;
            // otherwise the plain SELECT ending in ORDER BY is returned. pageIndex works as a
            // zero-based row offset: pageIndex 20 with pageSize 10 gives startIndex 21 and
            // endIndex 30, so rows 21 through 30 are kept.
            if (pageIndex > -1 && pageSize > 0)
            {
                int startIndex = pageIndex + 1;
                int endIndex = startIndex + pageSize - 1;
                // ROW_NUMBER is computed inside a derived table because a WHERE clause cannot
                // refer to a window function in the same SELECT. orderByCommandText must therefore
                // be a complete ORDER BY clause.
                string rowNum = String.Format(" ROW_NUMBER() OVER ({0}) AS ROW ", orderByCommandText);
                string innerCommand = String.Format("SELECT {0}, {1} {2} WHERE {3}", selectQueryCommandText, rowNum, fromClauseCommandText, whereClauseCommandText);

                // Both bounds are inclusive, and because of SELECT * the extra ROW column is
                // returned with the selected columns.
                string finalQueryCommand = String.Format("SELECT * FROM ( {0} )AS WithRowNumbers WHERE  Row >= {1} AND Row <= {2}", innerCommand, startIndex, endIndex);
                return finalQueryCommand;
            }

            // Unpaged form. WHERE is always emitted, so whereClauseCommandText must not be empty.
            return String.Format("{0} {1} {2} WHERE {3} {4}", " SELECT ", selectQueryCommandText, fromClauseCommandText, whereClauseCommandText, orderByCommandText);

        }

        /// <summary>
        /// Builds the area command text core
        /// </summary>
        /// <param name="selectQueryCommandText">The select query command text.</param>
        /// <param name="orderByCommandText">The order by command text.</param>
        /// <param name="whereClauseCommandText">The where clause command text.</param>
        /// <param name="sourceTables">The source tables.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page number.</param>
        /// <returns>The return build area command textcore</returns>
        protected override string BuildAreaCommandTextCore(string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText, string sourceTables, int pageIndex, int pageSize)
        {
            // Areas share the folder query shape, so the paging and WHERE rules of
            // BuildFolderCommandTextCore apply unchanged.
            return this.BuildFolderCommandTextCore(selectQueryCommandText, orderByCommandText, whereClauseCommandText, sourceTables, pageIndex, pageSize);
        }

        /// <summary>
        /// Generates the constant command string
        /// </summary>
        /// <param name="ce">The ce.</param>
        /// <param name="expressionType">The expression type</param>
        /// <param name="commandBuffer">The command buffer.</param>
        /// <param name="parameters">The paramenters.</param>
        /// <param name="propertyDefinitions">The property definitions.</param>
        protected override void GenerateConstantCommandString(FenveTor.Explorer.Common.BusinessObjects.Expressions.ConstantExpression ce, ExpressionType expressionType, StringBuilder commandBuffer, DbParameterCollection parameters, DbPropertyDefinitionCollection propertyDefinitions)
        {
            #region Multivalue-subquery
            // Tested first, so a multi-valued property condition becomes a keyword subquery
            // instead of an inline value list.
            if (ce is DbMultiValuedPropertiesSubQueryExpression)
            {
                this.GenerateMultiValuedPropertySubQuery(ce, commandBuffer, parameters);
                return;
            }
            #endregion Multivalue-subquery

            #region If constant collection
            // Each element becomes its own parameter, and the names are comma-joined in
            // parentheses as an IN list. With two parameters already present and values 5 and 7,
            // names p2 and p3 are generated and the text becomes ' ( p2,p3 ) ', using the names
            // the collection reports. Elements are added as they are, without the FormatValue step
            // used for single values; an empty collection gives empty parentheses.
            if (ce is ConstantCollectionExpression)
            {
                StringBuilder sbInValues = new StringBuilder();
                foreach (object val in (ce as ConstantCollectionExpression).Values)
                {
                    // The name comes from the current count, so each value must be added before
                    // the next name is generated, or two values would get the same name.
                    string paramName = this.GenerateParamName(parameters);
                    object paramVal = val;

                    string sqlParamName = parameters.AddWithValue(paramName, paramVal).ParameterName;
                    if (sbInValues.Length > 0)
                    {
                        sbInValues.Append(",");
                    }

                    sbInValues.Append(sqlParamName);
                }

                commandBuffer.AppendFormat(" ( {0} ) ", sbInValues.ToString());

                return;
            }
            #endregion If constant collection

            // A single constant goes through expressionType.FormatValue and is then parameterized;
            // only the parameter name reaches the SQL text.
            string pName = this.GenerateParamName(parameters);
            object pValue = expressionType.FormatValue(ce.Value);
            string pNameInDb = parameters.AddWithValue(pName, pValue).ParameterName;
            commandBuffer.Append(pNameInDb);
        }

        /// <summary>
        /// Appends a parenthesized subquery that returns IDs of document revisions, object tag
        /// revisions or areas, chosen by the property's item type. A lone null value selects items
        /// with no keyword for that property. Otherwise it selects items linked to a keyword of
        /// that property whose VALUE is in the list. Any other item type throws
        /// NotSupportedException.
        /// </summary>
        private void GenerateMultiValuedPropertySubQuery(ConstantExpression ce, StringBuilder commandBuffer, DbParameterCollection parameters)
        {
            var multivaluedContantExpression = ce as DbMultiValuedPropertiesSubQueryExpression;

            StringBuilder sbInValues = new StringBuilder();
            // Every value becomes a parameter first, including a lone null. With two values on an
            // empty collection the names are p0 and p1, and the property ID added next gets p2.
            foreach (object val in multivaluedContantExpression.Values)
            {
                string paramName = this.GenerateParamName(parameters);
                object paramVal = val;
                
                string sqlParamName = parameters.AddWithValue(paramName, paramVal).ParameterName;
                if (sbInValues.Length > 0)
                {
                    sbInValues.Append(",");
                }
                sbInValues.Append(sqlParamName);
            }

            // Add Multivalued property defintion id
            var propertyDefinitionID = parameters.AddWithValue(this.GenerateParamName(parameters), multivaluedContantExpression.MultiValuedPropertyDefinition.ID).ParameterName;
            
            StringBuilder sbInternalQuery = new StringBuilder();
            var propertyType = multivaluedContantExpression.MultiValuedPropertyDefinition.PropertyItemType;

            // Only exactly one null value counts as 'no value'. A null mixed with other values
            // takes the IN branch, where it matches nothing because VALUE IN (NULL) is never true.
            if (multivaluedContantExpression.Values.Count == 1 && multivaluedContantExpression.Values[0] == null)
            {
                if (propertyType == BusinessObjectCategory.Document)
                {
                    // Keeps revisions whose ID is missing from the set linked to any keyword of
                    // this property, meaning the property is empty for them.
                    sbInternalQuery.Append(" SELECT DOCUMENTREVISION.ID FROM DOCUMENTREVISION ");
                    sbInternalQuery.Append(" WHERE DOCUMENTREVISION.ID NOT IN ( ");
                    sbInternalQuery.Append(" SELECT LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID FROM LNKKEYWORDDOCUMENTREVISION,  DOCUMENTKEYWORD ");
                    sbInternalQuery.AppendFormat(" WHERE LNKKEYWORDDOCUMENTREVISION.KEYWORDID=DOCUMENTKEYWORD.ID AND DOCUMENTKEYWORD.DOCUMENTPROPERTYID={0}) ", propertyDefinitionID);
                }
                else if(propertyType == BusinessObjectCategory.ObjectTag)
                {
                    sbInternalQuery.Append(" SELECT OBJECTTAGREVISION.ID FROM OBJECTTAGREVISION ");
                    sbInternalQuery.Append(" WHERE OBJECTTAGREVISION.ID NOT IN ( ");
                    sbInternalQuery.Append(" SELECT LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID FROM LNKKEYWORDOBJECTTAGREVISION,  OBJECTTAGKEYWORD ");
                    sbInternalQuery.AppendFormat(" WHERE LNKKEYWORDOBJECTTAGREVISION.KEYWORDID=OBJECTTAGKEYWORD.ID AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID={0}) ", propertyDefinitionID);
                }
                else if(propertyType == BusinessObjectCategory.Area)
                {
                    sbInternalQuery.Append(" SELECT AREA.ID FROM AREA");
                    sbInternalQuery.Append(" WHERE AREA.ID NOT IN ( ");
                    sbInternalQuery.Append(" SELECT LNKKEYWORDAREA.AREAID FROM LNKKEYWORDAREA,  AREAKEYWORD ");
                    sbInternalQuery.AppendFormat(" WHERE LNKKEYWORDAREA.KEYWORDID=AREAKEYWORD.ID AND AREAKEYWORD.AREAPROPERTYID={0})  ", propertyDefinitionID);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            else
            {
                if (propertyType == BusinessObjectCategory.Document)
                {                    
                    
                    // Joins keyword, link, property and revision tables; a revision linked to
                    // several matching keywords is returned once per match.
                    sbInternalQuery.Append(" SELECT DOCUMENTREVISION.ID ");
                    sbInternalQuery.Append(" FROM  DOCUMENTKEYWORD INNER JOIN  LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID ");
                    sbInternalQuery.Append(" INNER JOIN  DOCUMENTPROPERTY ON DOCUMENTKEYWORD.DOCUMENTPROPERTYID = DOCUMENTPROPERTY.ID ");
                    sbInternalQuery.Append(" INNER JOIN  DOCUMENTREVISION ON LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID ");
                    // The property ID filter stops keywords of other properties that have the same
                    // value from matching.
                    sbInternalQuery.AppendFormat(" WHERE VALUE IN ( {0} ) AND DOCUMENTPROPERTYID = {1}  ", sbInValues.ToString(), propertyDefinitionID);
                }
                else if (propertyType == BusinessObjectCategory.ObjectTag)
                {
                    sbInternalQuery.Append(" SELECT OBJECTTAGREVISION.ID ");
                    sbInternalQuery.Append(" FROM  OBJECTTAGKEYWORD INNER JOIN  LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID ");
                    sbInternalQuery.Append(" INNER JOIN  OBJECTTAGPROPERTY ON OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = OBJECTTAGPROPERTY.ID ");
                    sbInternalQuery.Append(" INNER JOIN  OBJECTTAGREVISION ON LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID ");
                    sbInternalQuery.AppendFormat(" WHERE VALUE IN ( {0} ) AND OBJECTTAGPROPERTYID = {1}  ", sbInValues.ToString(), propertyDefinitionID);
                }
                else if (propertyType == BusinessObjectCategory.Area)
                {
                    sbInternalQuery.Append(" SELECT AREA.ID ");
                    sbInternalQuery.Append(" FROM  AREAKEYWORD INNER JOIN  LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID ");
                    sbInternalQuery.Append(" INNER JOIN  AREAPROPERTY ON AREAKEYWORD.AREAPROPERTYID = AREAPROPERTY.ID ");
                    sbInternalQuery.Append(" INNER JOIN  AREA ON LNKKEYWORDAREA.AREAID = AREA.ID ");
                    sbInternalQuery.AppendFormat(" WHERE VALUE IN ( {0} ) AND AREAPROPERTYID = {1}  ", sbInValues.ToString(), propertyDefinitionID);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }

            // The parentheses let the subquery stand as a single operand, for example after IN.
            commandBuffer.AppendFormat(" ( {0} ) ", sbInternalQuery.ToString());            
        }

        /// <summary>
        /// Generates the param name
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The return generated param name</returns>
        protected override string GenerateParamName(DbParameterCollection parameters)
        {
            // Names follow the collection's size: an empty collection yields p0, and one holding
            // three parameters yields p3. Names stay unique only while each generated name is
            // added before the next is requested and no parameter is removed.
            return string.Format("p{0}", parameters.Count);
        }
        /// <summary>
        /// Creates the from command
        /// </summary>
        /// <param name="sourceTables">The source tables.</param>
        /// <returns>The return create from command</returns>
        public override string CreateFromCommand(string sourceTables)
        {
            // Pads ' FROM ' and the source list with spaces so the result can follow a projection
            // directly.
            return String.Format(" {0} {1} " , " FROM " , sourceTables);
        }
        /// <summary>
        /// Builds the folder row count command text core
        /// </summary>
        /// <param name="selectQueryCommandText">The select query command text.</param>
        /// <param name="orderByCommandText">The order by command text.</param>
        /// <param name="whereClauseCommandText">The where clause command text.</param>
        /// <param name="fromClauseCommandText">From clause command text.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page number.</param>
        /// <returns>The return build folder row count command text core</returns>
        protected override  string BuildFolderRowCountCommandTextCore(string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText, string fromClauseCommandText, int pageIndex, int pageSize)
        {
            // Same shape as the unpaged folder query but without ORDER BY. orderByCommandText,
            // pageIndex and pageSize are ignored, so the count covers every row that matches the
            // WHERE clause.
            return String.Format("{0} {1} {2} WHERE {3} " , " SELECT " ,selectQueryCommandText , fromClauseCommandText ,  whereClauseCommandText);
        }

        /// <summary>
        /// Create row count projection command
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        /// <returns>The return create row count projection command</returns>
        public override string CreateRowCountProjectionCommand(List<string> propertyNames)
        {
            // propertyNames is ignored; every row is counted regardless of NULLs in any column.
            return "  COUNT(*) ";
        }

        /// <summary>
        /// Gets the alias
        /// </summary>
        /// <value></value>
        /// <value>The alias.</value>
        public override string Alias
        {
            // Keyword written between an expression and its alias.
            get { return "AS"; }
        }
        /// <summary>
        /// Creates the column definition
        /// </summary>
        /// <param name="propertyDefinition">The property definition.</param>
        /// <param name="minimalStringLength">The minimal string length.</param>
        /// <returns>The return create column definition</returns>
        public override string CreateColumnDefinition(PropertyDefinition propertyDefinition, int minimalStringLength)
        {
            string columnDef = string.Empty;

            // Maps a property's logical type to a SQL Server column type. Integer and Int32 both
            // become int. Keyword and every unlisted type throw NotSupportedException.
            switch (propertyDefinition.DataType)
            {
                case DataType.Clob:
                    columnDef = "[nvarchar](max)";
                    break;

                case DataType.String:
                    // A string length must be 1 to 2000 inclusive; zero, negative and larger
                    // values throw ArgumentException before any width is chosen.
                    if (propertyDefinition.Length < 1 || propertyDefinition.Length > 2000)
                    {
                        throw new ArgumentException(String.Format("Property Length {0} is too long.", propertyDefinition.Length));
                    }
                    // The width is the larger of the declared length and minimalStringLength.
                    // Length 50 with minimum 100 gives nvarchar(100), and length 200 with minimum
                    // 100 gives nvarchar(200). The initial 10 is always overwritten, and
                    // minimalStringLength itself is not range-checked.
                    int stringLength = 10;
                    if (minimalStringLength < propertyDefinition.Length)
                    {
                        stringLength = propertyDefinition.Length;
                    }
                    else
                    {
                        stringLength = minimalStringLength;
                    }
                    columnDef = String.Format("[nvarchar]({0})", stringLength.ToString());
                    break;

                case DataType.Integer:
                    columnDef = "[int]";
                    break;

                case DataType.Int64:
                    columnDef = "[bigint]";
                    break;

                case DataType.Money:
                    columnDef = "[money]";
                    break;

                case DataType.Datetime:
                    columnDef = "[datetime]";
                    break;

                case DataType.Boolean:
                    columnDef = "[bit]";
                    break;

                // LOV values are stored as text of fixed width 64, whatever the property's Length.
                case DataType.LOV:
                    columnDef = "[nvarchar](64)";
                    break;

                case DataType.Float:
                    columnDef = "[float]";
                    break;

                case DataType.Keyword:
                    throw new NotSupportedException(string.Format("Keyword data types do not require columns hence not supported here."));

                case DataType.Int32:
                    columnDef = "[int]";
                    break;

                default:
                    throw new NotSupportedException(string.Format("Data type {0} is not supported", propertyDefinition.DataType));
            }

            return columnDef;
        }
        /// <summary>
        /// Cols the specified STR.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <returns></returns>
        public override string Col(string str)
        {
            // Quotes an identifier in square brackets, so Title becomes [Title] and reserved words
            // or names with spaces work as column names.
            return "[" + str + "]";
        }
        /// <summary>
        /// Vars the specified STR.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <returns></returns>
        public override string Var(string str)
        {
            // Adds the @ prefix that SQL Server uses for parameter and variable names.
            return "@" + str;
        }

        /// <summary>
        /// Sets the CLOB core.
        /// </summary>
        /// <param name="dbCmd">The database command.</param>
        /// <param name="tablename">The tablename.</param>
        /// <param name="shortColumnName">Short name of the column.</param>
        /// <param name="clobData">The CLOB data.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="checkType">Type of the check.</param>
        protected override void SetClobCore(System.Data.IDbCommand dbCmd, string tablename, string shortColumnName, string clobData, string whereClause, bool checkType)
        {
            // Casts to SqlCommand, so any other IDbCommand throws InvalidCastException. Null and
            // empty text are both written as SQL NULL, so an empty CLOB is never stored as an
            // empty string. whereClause is appended verbatim and must include its own WHERE
            // keyword; checkType is not used. The statement runs at once on the given command.
            var cmd = (System.Data.SqlClient.SqlCommand)dbCmd;
            if (string.IsNullOrEmpty(clobData))
            {
                cmd.CommandText = string.Format("UPDATE {0} SET {1} = NULL {2}", tablename, shortColumnName, whereClause);
            }
            else
            {
                // The text goes in as a parameter, so quotes and length in the data never change
                // the statement text.
                cmd.Parameters.AddWithValue("@blob", clobData);

                cmd.CommandText = string.Format("UPDATE {0} SET {1} = @blob {2}", tablename, shortColumnName, whereClause);
            }

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Formats the distinct count.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public override string FormatDistinctCount(string columnName, DataType dataType)
        {
            // NULLs become 0 before counting, so the values 0, NULL and 5 count as 2 distinct
            // values; dataType is not used.
            return string.Format("COUNT(DISTINCT ISNULL({0}, 0))", columnName);
        }

        /// <summary>
        /// Gets the Database specific concat regex.
        /// </summary>
        protected override string DbConCatString
        {
            // T-SQL joins strings with +, and under default settings any NULL operand makes the
            // whole result NULL.
            get { return "+"; }
        }

        /// <summary>
        /// Gets the empty database string with appropriate type casting.
        /// </summary>
        /// <param name="pd">The pd.</param>
        /// <returns></returns>
        protected override string GetEmptyDbString(DbPropertyDefinition pd)
        {
            // Returns the same literal for every property; pd is not used.
            return "''";
        }

        /// <summary>
        /// Gets the FTI separator.
        /// </summary>
        /// <returns></returns>
        protected override string GetFTISeparator()
        {
            return "|";
        }

        /// <summary>
        /// Converts the node type to SQL.
        /// </summary>
        /// <param name="expressionType">The expression type.</param>
        /// <returns></returns>
        /// <exception cref="System.Data.InvalidExpressionException">Invalid Expression type encountered.</exception>
        protected override string ConvertNodeTypeToSql(ExpressionType expressionType)
        {
            // Maps an expression node to its T-SQL operator, padded with spaces. Every pattern
            // test maps only to LIKE or NOT LIKE; the % wildcards for begins-with, ends-with and
            // contains are not added here. Any unlisted type throws InvalidExpressionException.
            switch (expressionType)
            {
                case ExpressionType.And:
                    return " AND ";

                case ExpressionType.Or:
                    return " OR ";

                case ExpressionType.Equal:
                    return " = ";

                case ExpressionType.NotEqual:
                    return " <> ";

                case ExpressionType.In:
                    return " IN ";

                case ExpressionType.NotIn:
                    return " NOT IN ";

                case ExpressionType.GreaterThan:
                    return " > ";

                case ExpressionType.LessThan:
                    return " < ";

                case ExpressionType.GreaterEqual:
                    return " >= ";

                case ExpressionType.LessEqual:
                    return " <= ";

                case ExpressionType.BeginWith:
                case ExpressionType.EndWith:
                case ExpressionType.Contain:
                case ExpressionType.Like:
                // IsMemberOf is also written as a LIKE test.
                case ExpressionType.IsMemberOf:
                    return " LIKE ";

                case ExpressionType.NotBeginWith:
                case ExpressionType.NotEndWith:
                case ExpressionType.NotContain:
                case ExpressionType.NotLike:
                    return " NOT LIKE ";

                default:
                    throw new System.Data.InvalidExpressionException("Invalid Expression type encountered.");
            }
        }

        /// <summary>
        /// Gets the top records.
        /// </summary>
        /// <param name="lastRow">The last row.</param>
        /// <returns></returns>
        public override string GetTopRecords(int lastRow)
        {
            // Zero or a negative value means no limit and returns an empty string; 50 returns '
            // TOP 50', whose leading space lets it follow SELECT directly.
            return lastRow <= 0 ? string.Empty : string.Format(" TOP {0}", lastRow);
        }

        /// <summary>
        /// Creates the database parameters core.
        /// </summary>
        /// <returns></returns>
        protected override DbParameterCollection CreateDbParametersCore()
        {
            // Supplies the SQL Server parameter collection type.
            return new SqlParameterCollection();
        }

        /// <summary>
        /// Creates the command core.
        /// </summary>
        /// <param name="commandTimeOut">The command time out. If -1 default timeout is taken.</param>
        /// <returns></returns>
        protected override System.Data.IDbCommand CreateCommandCore(int commandTimeOut)
        {
            var cmd = new System.Data.SqlClient.SqlCommand();
            // Zero and positive values are used as given, and in SqlClient a timeout of 0 means
            // waiting without limit; any negative value restores the provider default.
            if (commandTimeOut >= 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            else
            {
                cmd.ResetCommandTimeout();
            }

            return cmd;
        }
        /// <summary>
        /// Formats the ancestor condition.
        /// </summary>
        /// <param name="pe">The pe.</param>
        /// <param name="ce">The ce.</param>
        /// <returns></returns>
        protected override StringBuilder FormatAncestorCondition(ParameterExpression pe, ConstantExpression ce)
        {
            StringBuilder builder = new StringBuilder();

            string id = string.Empty;
            // Returns an empty builder when the constant is null or its text is empty, so no
            // condition is produced. Otherwise it returns a scalar subquery that gives the area's
            // AreaPath followed by %, a LIKE pattern matching any path that starts with it. The ID
            // is embedded as a literal with single quotes doubled, so a'b becomes N'a''b'.
            if (ce.Value != null)
            {
                id = ce.Value.ToString();
            }
            if (string.IsNullOrEmpty(id))
            {
                return builder;
            }

            builder.AppendFormat("(SELECT AreaPath + N'%' FROM AREA WHERE ID=N'{0}')", id.Replace("'", "''"));

            return builder;
        }

        public override DateTime GetDateTime(System.Data.IDataReader reader, int index, DateTime defaultValue)
        {
            // SQL Server datetime cannot hold values below SqlDateTime.MinValue, so that stored
            // minimum is read back as DateTime.MinValue; all other values pass through unchanged.
            DateTime dt = base.GetDateTime(reader, index, defaultValue);
            if (dt == System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                return DateTime.MinValue;
            }
            return dt;
        }

        /// <summary>
        /// Lists tables in the current database whose names start with DocumentRevisionCustom, read
        /// from sys.tables; an empty list means none exist.
        /// </summary>
        public override List<string> GetDocumentRevisionCustomTables()
        {
            const string selectCmd = "select name from sys.tables where name like 'DocumentRevisionCustom%'";

            List<string> documentRevisionCustomTables = new List<string>();

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = selectCmd;

                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        documentRevisionCustomTables.Add(this.GetString(dr, 0, string.Empty));
                    }
                }
            }

            return documentRevisionCustomTables;
        }


        /// <summary>
        /// Works like GetDocumentRevisionCustomTables, but for names starting with
        /// ObjectTagRevisionCustom.
        /// </summary>
        public override List<string> GetObjectTagRevisionCustomTables()
        {
            const string selectCmd = "select name from sys.tables where name like 'ObjectTagRevisionCustom%'";

            List<string> objectTagRevisionCustomTables = new List<string>();

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = selectCmd;

                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        objectTagRevisionCustomTables.Add(this.GetString(dr, 0, string.Empty));
                    }
                }
            }

            return objectTagRevisionCustomTables;
        }
        /// <summary>
        /// Works like GetDocumentRevisionCustomTables, but for names starting with AreaCustom.
        /// </summary>
        public override List<string> GetAreaCustomTables()
        {
            const string selectCmd = "select name from sys.tables where name like 'AreaCustom%'";

            List<string> areaCustomTables = new List<string>();

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = selectCmd;

                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        areaCustomTables.Add(this.GetString(dr, 0, string.Empty));
                    }
                }
            }

            return areaCustomTables;
        }
        public override string CreateFunctionCall(string functionName, params string[] parameterNames)
        {
            var scparams = string.Empty;
            if (parameterNames.Count() > 0)
            {
                scparams = string.Join(",", parameterNames);
            }

            return string.Format("SELECT dbo.{0}({1})", functionName, scparams);
        }
        protected override string FormatProfileListQuery(string innerFromCmd)
        {
            // innerFromCmd must begin with FROM and carry its own filter. The result starts with
            // AND so it can be appended to an existing WHERE clause, and SELECT NULL is enough
            // because EXISTS only tests whether a row exists.
            return string.Format(" AND EXISTS(SELECT NULL {0} )", innerFromCmd);
        }

        /// <summary>
        /// Reads the distinct table aliases of properties with PropertyType 1 for the category; an
        /// unsupported category throws before any query runs.
        /// </summary>
        public override List<string> GetAllCustomTables(BusinessObjectCategory category)
        {
            List<string> lstCustomTableAlias = new List<string>();

            string selectCmd = string.Empty;
            if (category == BusinessObjectCategory.Document)
            {
                selectCmd = "SELECT DISTINCT TABLEALIAS FROM DocumentProperty WHERE PropertyType=1 and TableAlias IS NOT NULL ";
            }
            else if (category == BusinessObjectCategory.ObjectTag)
            {
                selectCmd = "SELECT DISTINCT TABLEALIAS FROM ObjectTagProperty WHERE PropertyType=1 and TableAlias IS NOT NULL";
            }
            else if (category == BusinessObjectCategory.Area)
            {
                selectCmd = "SELECT DISTINCT TABLEALIAS FROM AreaProperty WHERE PropertyType=1 and TableAlias IS NOT NULL";
            }
            else
            {
                throw new System.NotSupportedException(category.ToString());
            }

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandText = selectCmd;
                cmd.CommandType = System.Data.CommandType.Text;

                using (System.Data.IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        lstCustomTableAlias.Add(this.GetString(dr, 0, string.Empty));
                    }
                }
            }

            // When no alias is found, Document and ObjectTag fall back to a default custom table
            // name, while Area returns an empty list.
            if (lstCustomTableAlias.Count == 0)
            {
                if (category == BusinessObjectCategory.Document)
                {
                    lstCustomTableAlias.Add("DocumentRevisionCustom");
                }
                else if (category == BusinessObjectCategory.ObjectTag)
                {
                    lstCustomTableAlias.Add("ObjectTagRevisionCustom");
                }
            }

            return lstCustomTableAlias;
        }
        /// <summary>
        /// Turns a name into a session-local temp table name. '#', '.', spaces and brackets are
        /// trimmed from both ends and one '#' is added, so [Work], #Work and ##Work all become
        /// #Work.
        /// </summary>
        private string GetTempTableName(string name)
        {
            const string TableSchema = "#";
            return TableSchema + name.Trim("#. []".ToCharArray());
        }
        public override string CreateTempTable(string name, List<Tuple<string, DataType>> columnList)
        {
            string databaseCollation;
            // Reads the current database's collation and applies it to string columns, because
            // temp tables otherwise take tempdb's collation, and comparisons with this database's
            // columns could then fail with a collation conflict.
            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "SELECT DATABASEPROPERTYEX(DB_NAME(), 'Collation')";
                databaseCollation = cmd.ExecuteScalar()?.ToString();
            }

            // Any existing table with the normalized name is dropped first. Callers must use the
            // returned name, which can differ from name.
            var tableName = this.GetTempTableName(name);
            this.DropTable(tableName);

            // Columns are nullable, Integer becomes int and String becomes nvarchar(255), and
            // names are inserted as given. ToList runs before CREATE TABLE, so an unsupported type
            // throws after the old table is dropped but before a new one exists.
            var columns = columnList.Select(c =>
            {
                if (c.Item2 == DataType.Integer)
                    return " " + c.Item1 + " int NULL";
                else if (c.Item2 == DataType.String)
                    return " " + c.Item1 + " nvarchar(255) COLLATE " + databaseCollation + " NULL";
                else
                    throw new NotSupportedException();
            }).ToList();

            var command = "CREATE TABLE " + tableName + " (" + String.Join(",", columns) + ");";

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = command;
                cmd.ExecuteNonQuery();
            }

            return tableName;
        }
        public override void DropTable(string tempTableName)
        {
            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // Existence is checked in tempdb, so only temporary tables are found, and the
                // '#'-prefixed name is expected; a missing table makes this a no-op.
                cmd.CommandText = "IF OBJECT_ID('tempdb.." + tempTableName + "') IS NOT NULL " +
                    " BEGIN " +
                        "  TRUNCATE TABLE " + tempTableName + "; " +
                        "  DROP TABLE " + tempTableName + "; " +
                    " END";
                cmd.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Updates target rows that match the source on onCondition; unmatched rows are neither
        /// inserted nor deleted. source is a query wrapped in parentheses, and the aliases target
        /// and source can be used in onCondition and whenMatchedUpdate. SQL Server requires a MERGE
        /// statement to end with a semicolon.
        /// </summary>
        public override void UpdateRowsUsingMerge(string targetTable, string source, string onCondition, string whenMatchedUpdate)
        {
            var cmdtext = "MERGE " + targetTable + " AS target " +
                " USING (" + source + ") As source ON " + onCondition +
                " WHEN MATCHED THEN UPDATE SET " + whenMatchedUpdate + ";";

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = cmdtext;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Inserts source rows that have no match in the target and leaves matched rows unchanged;
        /// whenNotMatchedInsert must supply the column list and VALUES part that follow INSERT.
        /// </summary>
        public override void InsertRowsUsingMerge(string targetTable, string source, string onCondition, string whenNotMatchedInsert)
        {
            var cmdtext = "MERGE " + targetTable + " target " +
                " USING (" + source + ") source ON " + onCondition +
                " WHEN NOT MATCHED THEN INSERT " + whenNotMatchedInsert + ";";

            using (System.Data.IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = cmdtext;
                cmd.ExecuteNonQuery();
            }
        }

        public override string ColumnsIsNullOrEmpty(string columnName)
        {
            // True for NULL and for the empty string. SQL Server ignores trailing spaces in =
            // comparisons, so a value made only of spaces also counts as empty.
            return "ISNULL(" + columnName + ", N'') = N''";
        }

        public override string ColumnsIsNotNullOrEmpty(string columnName)
        {
            // Exact negation of ColumnsIsNullOrEmpty: NULL, empty and all-space values all fail
            // it.
            return "ISNULL(" + columnName + ", N'') <> N''";
        }
        #endregion
    }
}
