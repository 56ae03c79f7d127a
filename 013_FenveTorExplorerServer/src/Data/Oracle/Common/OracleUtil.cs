/*
 * Supplies the Oracle-specific parts of a SQL-building helper. It turns expression constants into
 * bind parameters named :p0, :p1 and so on, maps expression node types to SQL operators, and wraps
 * queries in ROW_NUMBER paging. It also builds keyword subqueries for multi-valued properties,
 * escapes search text for Oracle CONTAINS, and runs temp-table, drop, CLOB-update and MERGE
 * statements through commands from CreateCommand. Parameter names come from the current count of
 * the shared DbParameterCollection, so each parameter must be added before the next name is
 * generated. Commands bind by name, so a placeholder can appear several times in one statement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using Microsoft.SqlServer.Server;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Oracle.Core;
using Oracle.DataAccess.Client;
using FenveTor.Afx;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    /// <summary>
    /// Utility class for common ECM services on Oracle
    /// </summary>
    public sealed partial class OracleUtil : DbUtil
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleUtil"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public OracleUtil(DaoFactory factory)
            : base(factory)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets table object for good names
        /// </summary>
        /// <value>The tables.</value>
        public override DbTableDescriptor Tables
        {
            get
            {
                // A new descriptor bound to this instance is built on every read, so callers get a
                // fresh object each time.
                return new OracleTableDescriptor(this);
            }
        }

        #endregion

        #region CreateMaxLengthProjectionCommand

        /// <summary>
        /// finds out the maximum length so that we can set the width of 
        /// a header column accordingly in a resultset returned.
        /// </summary>
        /// <param name="columnName"> Path </param>
        /// <returns> Returns MAX(LENGTH(columnName)) </returns>
        /// <remarks>
        /// <para>
        /// Used in conjunction with UnionSelect statements.
        /// </para>
        /// </remarks>
        public override string CreateMaxLengthProjectionCommand(string columnName)
        {
            // The column text is inserted as given, with no quoting; for example "Path" yields "
            // MAX(LENGTH(Path)) ".
            var commandText = string.Format(" MAX(LENGTH({0})) ", columnName);
            return commandText;
        }

        #endregion

        #region CreateFullTextSearchCondition

        protected override string FormatFullTextSingleWord(string word)
        {
            // The word is wrapped in double quotes with a trailing %, so "report" becomes
            // "\"report%\"" and matches any term starting with it.
            return string.Format("\"{0}%\"", word);
        }

        protected override string FormatFullTextPhrase(string word)
        {
            // Phrases get the same treatment as single words: the whole text is quoted and
            // followed by %.
            return string.Format("\"{0}%\"", word);
        }

        /// <summary>
        /// Adds :searchKey at most once per collection, and only when a non-empty key is given. A
        /// later call with a different key keeps the first value, so every column condition in one
        /// command searches the same key.
        /// </summary>
        private void CreateFullTextSearchParameter(DbParameterCollection parameters, string searchKey)
        {
            if (!string.IsNullOrEmpty(searchKey))
            {
                var p = parameters.FirstOrDefault(p1 => p1.ParameterName.Equals(":searchKey"));
                if (p == null)
                {
                    parameters.AddWithValue(":searchKey", searchKey);
                }
            }
        }

        public override string CreateFullTextSearchConditionForColumn(DbParameterCollection parameters, string columnName, string searchKey)
        {
            CreateFullTextSearchParameter(parameters, searchKey);
            // The key is read back from a scalar subquery on DUAL, and "> 0" keeps only rows with
            // a non-zero CONTAINS score.
            return string.Format(" CONTAINS( {0} ,  (select {1} from dual)) > 0 ", columnName, ":searchKey");
        }

        /// <summary>
        /// drList must be a sequence of SqlDataRecord whose first column is a string, or the cast
        /// throws InvalidCastException. The IDs are bound once as an array parameter of the UDT
        /// GLOBALIDTABLETYPE. Later calls on the same collection reuse that parameter and ignore
        /// their own drList.
        /// </summary>
        public override string CreateFullTextSearchConditionForWindowsSearchResult(DbParameterCollection parameters, object drList)
        {
            if (parameters.FirstOrDefault(p => p.ParameterName.Equals(":tvpGlobalIDs")) == null)
            {
                // The parameter is created with DbType.Byte only to get an OracleParameter, and
                // its type is then overridden to OracleDbType.Array.
                var p = ((OracleParameter)parameters.Add(":tvpGlobalIDs", DbType.Byte));
                p.OracleDbType = OracleDbType.Array;
                p.Direction = ParameterDirection.Input;
                p.UdtTypeName = "GLOBALIDTABLETYPE";

                // Column 0 of each record is read as a string, and the sequence is enumerated once
                // here into an array.
                var arr = ((IEnumerable<SqlDataRecord>)drList).Select(p1 => p1.GetString(0)).ToArray();
                p.Value = arr;
            }

            // Joining on TABLE(:tvpGlobalIDs) keeps only IMPORTDOCUMENTREVISION rows whose
            // GlobalID is in the bound array; COLUMN_VALUE is Oracle's name for the element of a
            // scalar collection.
            return string.Format(" INNER JOIN TABLE(:tvpGlobalIDs) t ON IMPORTDOCUMENTREVISION.GlobalID = t.COLUMN_VALUE ");
        }

        #endregion

        /// <summary>
        /// Keyword and Text columns are wrapped in Upper so they compare case-insensitively against
        /// the upper-cased string values that the collection and multi-valued branches bind.
        /// </summary>
        protected override string FormatColumnName(DbPropertyDefinition propDef)
        {
            if(propDef.DataType == DataType.Keyword || propDef.DataType == DataType.Text)
            {
                return string.Format("Upper({0})", propDef.ColumnName);
            }
            return propDef.ColumnName;
        }

        protected override string BuildFolderCommandTextCore(string selectQueryCommandText,
                                                             string orderByCommandText,
                                                             string whereClauseCommandText,
                                                             string fromClauseCommandText,
                                                             int pageIndex,
                                                             int pageSize)
        {
            // Paging applies only when pageIndex is 0 or more and pageSize is positive; otherwise
            // the plain query below is returned with its ORDER BY at the end.
            if (pageIndex > -1 && pageSize > 0)
            {
                // orderByCommandText must be a full "ORDER BY ..." clause, because it is placed
                // inside OVER() here and appended as-is in the unpaged branch.
                var rowNumber = string.Format(" ROW_NUMBER() OVER ({0}) AS RW ", orderByCommandText);

                // fromClauseCommandText is expected to carry its own FROM keyword, as produced by
                // CreateFromCommand, and the row number is added to the caller's select list as
                // column RW.
                var origQry = string.Format("SELECT {0}, {1} {2} WHERE {3}", selectQueryCommandText, rowNumber, fromClauseCommandText, whereClauseCommandText);

                // pageIndex is used as a zero-based row offset, not a page number. For example,
                // pageIndex 20 and pageSize 10 give firstRow 21 and lastRow 30, so rows 21 through
                // 30 are returned.
                var firstRow = pageIndex + 1;
                var lastRow = firstRow + pageSize - 1;

                return string.Format("SELECT * FROM ( {0} ) WithRowNumbers WHERE  RW >= {1} AND RW <= {2}", origQry, firstRow, lastRow);
            }

            return string.Format("{0} {1} {2} WHERE {3} {4}", " SELECT ", selectQueryCommandText, fromClauseCommandText, whereClauseCommandText, orderByCommandText);
        }

        /// <summary>
        /// ce must be a DbMultiValuedPropertiesSubQueryExpression; the only caller checks this
        /// first. The method appends a parenthesised subquery that returns the IDs of items whose
        /// keyword values for the property match.
        /// </summary>
        private void GenerateMultiValuedPropertySubQuery(ConstantExpression ce, StringBuilder commandBuffer, DbParameterCollection parameters)
        {
            DbMultiValuedPropertiesSubQueryExpression multValuedPropSubQueryExpr = ce as DbMultiValuedPropertiesSubQueryExpression;

            var paramValueStr = new StringBuilder();
            foreach (var value in multValuedPropSubQueryExpr.Values)
            {
                // Each value must be a string or null, because the cast throws for other types.
                // Null and empty values bind no parameter.
                if (!string.IsNullOrEmpty((string)value))
                {
                    // The name comes from the current parameter count, so it must be added right
                    // away before the next name is generated.
                    string objParamName = GenerateParamName(parameters);
                    var paramValue = value.ToString().ToUpper();
                    var pName = parameters.AddWithValue(objParamName, paramValue).ParameterName; 
                    
                    if (paramValueStr.Length > 0)
                    {
                        paramValueStr.Append(",");
                    }

                    paramValueStr.Append(pName);
                }
            }

            // With no usable value the list becomes "IN ( NULL )", which matches no row, since a
            // comparison with NULL is never true.
            if (paramValueStr.Length == 0)
            {
                paramValueStr.Append("NULL");
            }

            // The property ID is bound after the values. With two values and one existing
            // parameter, the values become :p1 and :p2 and the ID becomes :p3.
            var multValuedPropDefIDParamName = parameters.AddWithValue(GenerateParamName(parameters), multValuedPropSubQueryExpr.MultiValuedPropertyDefinition.ID).ParameterName;

            var sb = new StringBuilder();

            // A single null value means "has no keyword for this property": the query returns IDs
            // that are not in the link table for this property ID. A list such as [null, "x"] goes
            // to the else branch, where the null is skipped.
            if (multValuedPropSubQueryExpr.Values.Count == 1 && multValuedPropSubQueryExpr.Values[0] == null)
            {
                var busType = multValuedPropSubQueryExpr.MultiValuedPropertyDefinition.PropertyItemType;

                // Only Document, ObjectTag and Area items are supported, and any other category
                // throws NotSupportedException in both branches.
                if (busType == BusinessObjectCategory.Document)
                {
                    sb.Append(" SELECT DOCUMENTREVISION.ID FROM DOCUMENTREVISION ");
                    sb.Append(" WHERE DOCUMENTREVISION.ID NOT IN ( ");
                    sb.Append(" SELECT LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID FROM LNKKEYWORDDOCUMENTREVISION,  DOCUMENTKEYWORD ");
                    sb.AppendFormat(" WHERE LNKKEYWORDDOCUMENTREVISION.KEYWORDID=DOCUMENTKEYWORD.ID AND DOCUMENTKEYWORD.DOCUMENTPROPERTYID={0}) ", multValuedPropDefIDParamName);
                }
                else if (busType == BusinessObjectCategory.ObjectTag)
                {
                    sb.Append(" SELECT OBJECTTAGREVISION.ID FROM OBJECTTAGREVISION ");
                    sb.Append(" WHERE OBJECTTAGREVISION.ID NOT IN ( ");
                    sb.Append(" SELECT LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID FROM LNKKEYWORDOBJECTTAGREVISION,  OBJECTTAGKEYWORD ");
                    sb.AppendFormat(" WHERE LNKKEYWORDOBJECTTAGREVISION.KEYWORDID=OBJECTTAGKEYWORD.ID AND OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID={0}) ", multValuedPropDefIDParamName);
                }
                else if (busType == BusinessObjectCategory.Area)
                {
                    sb.Append(" SELECT AREA.ID FROM AREA");
                    sb.Append(" WHERE AREA.ID NOT IN ( ");
                    sb.Append(" SELECT LNKKEYWORDAREA.AREAID FROM LNKKEYWORDAREA,  AREAKEYWORD ");
                    sb.AppendFormat(" WHERE LNKKEYWORDAREA.KEYWORDID=AREAKEYWORD.ID AND AREAKEYWORD.AREAPROPERTYID={0})  ", multValuedPropDefIDParamName);
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
            else
            {
                // Matching is case-insensitive: UPPER(VALUE) is compared with the upper-cased
                // parameters bound above, and the property ID restricts matches to this one
                // property.
                var busType = multValuedPropSubQueryExpr.MultiValuedPropertyDefinition.PropertyItemType;

                if (busType == BusinessObjectCategory.Document)
                {
                    sb.Append(" SELECT DOCUMENTREVISION.ID ");
                    sb.Append(" FROM  DOCUMENTKEYWORD INNER JOIN  LNKKEYWORDDOCUMENTREVISION ON DOCUMENTKEYWORD.ID = LNKKEYWORDDOCUMENTREVISION.KEYWORDID ");
                    sb.Append(" INNER JOIN  DOCUMENTPROPERTY ON DOCUMENTKEYWORD.DOCUMENTPROPERTYID = DOCUMENTPROPERTY.ID ");
                    sb.Append(" INNER JOIN  DOCUMENTREVISION ON LNKKEYWORDDOCUMENTREVISION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID ");
                    sb.AppendFormat(" WHERE UPPER(VALUE) IN ( {0} ) AND DOCUMENTPROPERTYID = {1}  ", paramValueStr.ToString(), multValuedPropDefIDParamName);
                }
                else if (busType == BusinessObjectCategory.ObjectTag)
                {
                    sb.Append(" SELECT OBJECTTAGREVISION.ID ");
                    sb.Append(" FROM  OBJECTTAGKEYWORD INNER JOIN  LNKKEYWORDOBJECTTAGREVISION ON OBJECTTAGKEYWORD.ID = LNKKEYWORDOBJECTTAGREVISION.KEYWORDID ");
                    sb.Append(" INNER JOIN  OBJECTTAGPROPERTY ON OBJECTTAGKEYWORD.OBJECTTAGPROPERTYID = OBJECTTAGPROPERTY.ID ");
                    sb.Append(" INNER JOIN  OBJECTTAGREVISION ON LNKKEYWORDOBJECTTAGREVISION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID ");
                    sb.AppendFormat(" WHERE UPPER(VALUE) IN ( {0} ) AND OBJECTTAGPROPERTYID = {1}  ", paramValueStr.ToString(), multValuedPropDefIDParamName);
                }
                else if (busType == BusinessObjectCategory.Area)
                {
                    sb.Append(" SELECT AREA.ID ");
                    sb.Append(" FROM  AREAKEYWORD INNER JOIN  LNKKEYWORDAREA ON AREAKEYWORD.ID = LNKKEYWORDAREA.KEYWORDID ");
                    sb.Append(" INNER JOIN  AREAPROPERTY ON AREAKEYWORD.AREAPROPERTYID = AREAPROPERTY.ID ");
                    sb.Append(" INNER JOIN  AREA ON LNKKEYWORDAREA.AREAID = AREA.ID ");
                    sb.AppendFormat(" WHERE UPPER(VALUE) IN ( {0} ) AND AREAPROPERTYID = {1}  ", paramValueStr.ToString(), multValuedPropDefIDParamName);
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }

            // The subquery is wrapped in parentheses so the caller can place IN or NOT IN directly
            // before it.
            commandBuffer.AppendFormat(" ( {0} ) ", sb.ToString());
        }

        protected override string BuildFolderRowCountCommandTextCore(string selectQueryCommandText,string orderByCommandText, string whereClauseCommandText,string fromClauseCommandText, int pageIndex, int pageSize)
        {
            // The ordering and paging arguments are ignored, so the count covers all matching
            // rows. The projection is expected to come from CreateRowCountProjectionCommand.
            return string.Format("{0} {1} {2} WHERE {3} ", " SELECT ", selectQueryCommandText, fromClauseCommandText, whereClauseCommandText);
        }

        /// <summary>
        /// Creates the from clause
        /// </summary>
        /// <param name="sourceTables">The source tables</param>
        /// <returns>Well formed From clause</returns>
        public override string CreateFromCommand(string sourceTables)
        {
            // Produces text such as "  FROM  DOCUMENTREVISION ", which the command builders append
            // after their select list.
            return string.Format(" {0} {1} ", " FROM ", sourceTables);
        }

        /// <summary>
        /// Covers all row count
        /// </summary>
        /// <param name="propertyNames">Contains property names used in the query</param>
        /// <returns>Sql string command</returns>
        public override string CreateRowCountProjectionCommand(List<string> propertyNames)
        {
            // The property names are ignored, and every row is counted.
            return " COUNT(*) ";
        }

        /// <summary>
        /// No alias text is used on Oracle.
        /// </summary>
        public override  string Alias {  get { return ""; } }


        /// <summary>
        /// Generates well formed command string for a condition
        /// </summary>
        /// <param name="ce"> Holds the constant expression </param>
        /// <param name="expressionType"> Holds the node type </param> 
        /// <param name="commandBuffer"> Holds our generated portion </param>
        /// <param name="parameters"> Object parameters </param>
        /// <param name="propertyDefinitions"> Property definitions </param>
        /// <remarks>
        /// <para>
        /// This routine generates a parameter holding the value passed to it.
        /// </para>
        /// </remarks>
        protected override void GenerateConstantCommandString(ConstantExpression ce, ExpressionType expressionType, StringBuilder commandBuffer, DbParameterCollection parameters, DbPropertyDefinitionCollection propertyDefinitions)
        {
            // Multi-valued subquery expressions are tested before plain collections, and
            // everything else becomes a single scalar parameter.
            if (ce is DbMultiValuedPropertiesSubQueryExpression)
            {
                GenerateMultiValuedPropertySubQuery(ce, commandBuffer, parameters);
            }
            else if (ce is ConstantCollectionExpression)
            {
                ConstantCollectionExpression ce1 = ce as ConstantCollectionExpression;
                StringBuilder paramValueStr = new StringBuilder();
                // Each element becomes its own parameter, and only strings are upper-cased. With
                // two existing parameters, the values 107, 105 and 111 yield " ( :p2,:p3,:p4 ) ".
                foreach (object value in ce1.Values)
                {
                    string pname = GenerateParamName(parameters);
                    object v = value;
                    if (v is string)
                    {
                        v = v.ToString().ToUpper();
                    }
                    string paramName = parameters.AddWithValue(pname, v).ParameterName;

                    // Now formulate the SQL string i.e. (107, 105, 111) and we need to append.
                    if (paramValueStr.Length > 0)
                    {
                        paramValueStr.Append(",");
                    }

                    paramValueStr.Append(paramName);
                }

                commandBuffer.AppendFormat(" ( {0} ) ", paramValueStr.ToString());
            }
            else
            {
                // This generates a parameter <:p?>
                string objParamName = GenerateParamName(parameters);
                string valType;

                // FormatValue returns the value to bind and a valType text, which is appended
                // right after the placeholder in the command.
                object paramValue = OracleExtensionMethods.FormatValue(expressionType, ce.Value, out valType);

                string paramName = parameters.AddWithValue(objParamName, paramValue).ParameterName;
                commandBuffer.Append(string.Format(" {0} {1} ", paramName, valType));
            }
        }

        /// <summary>
        /// Generates parameter name
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected override string GenerateParamName(DbParameterCollection parameters)
        {
            // The name is ":p" followed by the current count, so a collection holding three
            // parameters gets ":p3". Names stay unique only while parameters are added one at a
            // time and none are removed.
            return string.Format(":p{0}", parameters.Count);
        }

        /// <summary>
        /// Creates the definition for a new database column.
        /// </summary>
        /// <param name="propertyDefinition">Property Definition object to get datatype</param>
        /// <param name="minimalStringLength">Minimal lenght of the string to have set</param>
        /// <returns>Column Definition</returns>
        public override string CreateColumnDefinition(PropertyDefinition propertyDefinition, int minimalStringLength)
        {
            // Maps a property data type to Oracle column DDL. Keyword and Boolean types get sized
            // columns, Keywords and unknown types throw, and the rest map to fixed type names.
            string colDef = string.Empty;

            switch (propertyDefinition.DataType)
            {
                case DataType.Text:
                    colDef = "NCLOB";
                    break;
                case DataType.Keyword:
                    // A Keyword length must lie between 1 and 2000, and anything else throws
                    // ArgumentException.
                    if ((propertyDefinition.Length < 1) || (propertyDefinition.Length > 2000))
                    {
                        throw new ArgumentException(string.Format("Property length is too long", propertyDefinition.Length));
                    }
                    // The width is the larger of the property length and minimalStringLength. For
                    // example, length 100 with a minimum of 255 gives nvarchar2(255). Only the
                    // property length is range-checked, so the minimum alone can push the width
                    // past 2000.
                    int maxKeywordLength = ((minimalStringLength < propertyDefinition.Length) ? propertyDefinition.Length : minimalStringLength);
                    colDef = string.Format("nvarchar2({0})", maxKeywordLength.ToString());
                    break;
                case DataType.Integer:
                    colDef = "INTEGER";
                    break;
                case DataType.Large:
                    colDef = "INTEGER";
                    break;
                case DataType.Double:
                    colDef = "NUMBER";
                    break;
                case DataType.Date:
                    colDef = "TIMESTAMP";
                    break;
                case DataType.Boolean:
                    colDef = "NUMBER(1)";
                    break;
                case DataType.Guid:
                    colDef = "nvarchar2(64)";
                    break;
                case DataType.DecimalKeyword:
                    colDef = "NUMBER";
                    break;
                case DataType.Keywords:
                    // Multi-valued keywords live in separate keyword and link tables, so they have
                    // no single column type.
                    throw new NotSupportedException("Keyword data type is not supported here.");
                case DataType.CurrencyKeyword:
                    colDef = "int";
                    break;
                default:
                    throw new NotSupportedException("Data type not supported.");
            }
            return colDef;
        }

        /// <summary>
        /// Creates a column expression for passed column name.
        /// </summary>
        /// <param name="str">Column name.</param>
        /// <returns>Column Name e.g. "str"</returns>
        public override string Col(string str)
        {
            // Double quotes make Oracle treat the name as a case-sensitive identifier; Col("Name")
            // gives "\"Name\"".
            return "\"" + str + "\"";
        }

        /// <summary>
        /// Creates variable expression for passed column name.
        /// </summary>
        /// <param name="str">Variable name.</param>
        /// <returns>Variable Name e.g. :str</returns>
        public override string Var(string str)
        {
            // Var("id") gives ":id", matching the colon style used for every bind parameter here.
            return ":" + str;
        }

        /// <summary>
        /// Formats the value being passed as parameter to the same format as the original property value of the item.
        /// </summary>
        /// <param name="pdef">The property definition for the searched item.</param>
        /// <param name="paramValue">The original search parameter value.</param>
        /// <param name="log">The real ILogger instance.</param>
        /// <returns>an object containing the formated value of the parameter.</returns>
        public override object FormatParameterValue(FenveTor.Explorer.Common.BusinessObjects.PropertyDefinition pdef, object paramValue, ILogger log)
        {
            // No Oracle-specific conversion is done; the base behaviour is kept.
            return base.FormatParameterValue(pdef, paramValue, log);
        }

        public override object FormatParameterDateTimeValue(object paramValue, string propertyName, ILogger log)
        {
            object value;
            DateTime? result = null;
            // Null and DBNull both become DBNull.Value, and a DateTime is returned unchanged. Any
            // other type throws, with propertyName in the message.
            if (paramValue != null)
            {
                if (!(paramValue == DBNull.Value))
                {
                    if (!(paramValue is DateTime))
                    {
                        throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_DateTimeFormating, propertyName));
                    }
                    result = (DateTime)paramValue;
                    return result;
                }
                value = DBNull.Value;
            }
            else
            {
                value = DBNull.Value;
            }
            return value;
        }

        public override bool GetBoolean(IDataReader reader, int index, bool defaultValue)
        {
            // Booleans are stored as NUMBER(1), so any non-zero value reads as true. The default
            // maps false to 0 and true to 1 before the integer read.
            int intValue = GetInt32(reader, index, (defaultValue == false)?0:1 );
            if (intValue != 0) return true;
            else return false;
        }

        protected override void SetClobCore(IDbCommand dbCmd, string tablename, string shortColumnName, string clobData, string whereClause, bool checkType = true)
        {
            // One command is reused: first for the type lookup, then for the update. whereClause
            // must include its own WHERE keyword.
            OracleCommand cmd = (OracleCommand)dbCmd;
            bool isnclob = true;
            if (checkType)
            {
                // Looks up the column type in user_tab_cols, which covers the current schema only.
                // If the column is not found, ExecuteScalar returns null and the ToString call
                // throws.
                cmd.CommandText = string.Format("select data_type from user_tab_cols where table_name = UPPER('{0}') and column_name = UPPER('{1}') ", tablename, shortColumnName);
                isnclob = cmd.ExecuteScalar().ToString() == "NCLOB";
            }

            if (isnclob)
            {
                // A null string is stored as DBNull in both branches. A non-null string is bound
                // with the NClob type only when the column is NCLOB.
                if (clobData == null)
                {
                    OracleExtensions.AddWithValue(cmd.Parameters, ":blob", DBNull.Value);
                }
                else
                {
                    var obj = OracleExtensions.AddWithValue(cmd.Parameters, ":blob", clobData);
                    obj.OracleDbType = OracleDbType.NClob;
                }
            }
            else
            {
                if (clobData == null)
                {
                    OracleExtensions.AddWithValue(cmd.Parameters, ":blob", DBNull.Value);
                }
                else
                {
                    // Non-NCLOB columns get at most 1998 characters. A 1998-character string is
                    // kept whole, while a 1999- or 2500-character string is cut to its first 1998
                    // characters.
                    OracleExtensions.AddWithValue(cmd.Parameters, ":blob", (clobData.Length < 1999) ? clobData : clobData.Substring(0, 1998));
                }
            }

            cmd.CommandText = string.Format(" Update {0} set {1} = :blob {2} ", tablename, shortColumnName, whereClause);
            cmd.ExecuteNonQuery();
        }

        public override string FormatDistinctCount(string columnName, DataType dataType)
        {
            // NVL turns NULL into a default so that NULLs count as one distinct value. Dates use
            // 0001/01/01 as that default.
            var defaultValue = "0";

            if (dataType == DataType.Date)
            {
                defaultValue = "to_date('0001/01/01', 'yyyy/mm/dd')";
            }
            else if (dataType == DataType.Keyword)
            {
                // Keyword values are upper-cased so case variants count once. For example, 'a',
                // 'A' and NULL give 2 distinct values: 'A' and the default.
                columnName = "UPPER(" + columnName + ")";
            }

            return string.Format("COUNT(DISTINCT nvl({0}, {1}))", columnName, defaultValue);
        }

        protected override string DbConCatString
        {
            // Oracle joins strings with ||.
            get { return "||"; }
        }

        protected override string GetEmptyDbString(DbPropertyDefinition pd)
        {
            if (pd.DataType == DataType.Text)
            {
                // Text columns are NCLOB, so their empty value is built with to_nclob. Other
                // strings use N''; Oracle treats an empty string as NULL.
                return @"to_nclob ('')";
            }

            return @"N''";
        }

        protected override string GetFTISeparator()
        {
            // Full-text terms are separated by a space, matching how FormatFullTextSearchKeyCore
            // joins words.
            return " ";
        }

        protected override string ConvertNodeTypeToSql(ExpressionType expressionType)
        {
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
                case ExpressionType.GreaterThanOrEqual:
                    return " >= ";
                case ExpressionType.LessThanOrEqual:
                    return " <= ";
                // All pattern-style node types map to LIKE or NOT LIKE, so the wildcards must
                // already be in the bound value or pattern.
                case ExpressionType.Begins:
                case ExpressionType.Contains:
                case ExpressionType.Ends:
                case ExpressionType.AncestorPath:
                case ExpressionType.Search:
                    return " LIKE ";
                case ExpressionType.NotBegins:
                case ExpressionType.NotContains:
                case ExpressionType.NotEnds:
                case ExpressionType.NotAncestor:
                    return " NOT LIKE ";
                default:
                    // Any node type not listed above throws, with the type in the message.
                    throw new InvalidOperationException(string.Format("Invalid {0} expression type detected.", expressionType));
            }
        }

        public override string GetTopRecords(int lastRow)
        {
            // Oracle has no TOP prefix here, so row limiting is done by the ROW_NUMBER wrapper in
            // BuildFolderCommandTextCore.
            return string.Empty;
        }

        protected override DbParameterCollection CreateDbParametersCore()
        {
            // Every command built here uses the Oracle parameter collection from the Core
            // namespace, which GenerateParamName and the search helpers depend on.
            return new Core.OracleParameterCollection();
        }

        protected override IDbCommand CreateCommandCore(int commandTimeOut)
        {
            var cmd = new OracleCommand();
            // A negative timeout becomes 0, which in ADO.NET means the command waits without
            // limit.
            if (commandTimeOut >= 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            else
            {
                cmd.CommandTimeout = 0;
            }

            // ODP.NET binds by position unless BindByName is set. With it set, parameters match
            // placeholders by name, so a name such as :searchKey can be used more than once.
            cmd.BindByName = true;

            return cmd;
        }

        protected override StringBuilder FormatAncestorCondition(ParameterExpression pe, ConstantExpression ce)
        {
            StringBuilder nodeConditionSql = new StringBuilder();

            string rootAreaIDStr = string.Empty;
            // A null or empty value returns an empty builder, so no ancestor condition is
            // produced.
            if (ce.Value != null)
            {
                rootAreaIDStr = ce.Value.ToString();
            }
            if (string.IsNullOrEmpty(rootAreaIDStr))
            {
                return nodeConditionSql;
            }

            // Single quotes are doubled before the ID is embedded as a literal. An ID of 42 yields
            // (SELECT AreaPath || '%' FROM AREA WHERE ID='42'), a LIKE pattern for everything
            // under that area's path.
            nodeConditionSql.AppendFormat("(SELECT AreaPath || '%' FROM AREA WHERE ID='{0}')", rootAreaIDStr.Replace("'", "''"));

            return nodeConditionSql;
        }

        /// <summary>
        /// Turns user text into a CONTAINS query string and returns null for blank input. For
        /// example, "a*b c?" becomes "a%b c_", and "a-b" becomes "a\-b". Escaped "\*" and "\?"
        /// survive as literal "\*" and "\?".
        /// </summary>
        protected override string FormatFullTextSearchKeyCore(string searchTxt)
        {
            var userKeyWord = string.IsNullOrEmpty(searchTxt) ? String.Empty : searchTxt.Trim();
            if (string.IsNullOrEmpty(userKeyWord))
            {
                return null;
            }

            
            // Words equal to one of these operator words, ignoring case, are wrapped in braces, so
            // "near" becomes "{near}".
            var reservedWords = new List<string>()
            {"ABOUT", "ACCUM", "BT", "BTG", "BTI", "BTP", "EQUIV", "FUZZY", "HASPATH",
"INPATH", "MDATA", "MINUS", "NEAR", "NT", "NTG", "NTI", "NTP", "PT", "RT",
"SQE", "SYN", "TR", "TRSYN", "TT", "WITHIN"};
            
            //Oracle reservered words are braces ({}), parenthesis (()) <> ! & -, brackets ([]), percent (%), question (~) and semicolon (;).  
            //we need to escape these words by enclosing the in braces ({}) ****
            var reservedCharacters = new List<string>()
            {"_", ",", "&", "=", ">", "[", "]", "$", "!", "|", "-", "{", "}", "(", ")", "%", "~", ";"};

            //Oracle does not support star and questions in like clause, to make sure that these characters work, 
            //we need to first replace \\* and \\? with a temporary string, to avoid these ones get replaced.
            userKeyWord = userKeyWord.Replace("\\*", "\u0001");
            // Escaped stars and question marks are parked as placeholders first, so the backslash
            // doubling and wildcard steps below do not touch them.
            userKeyWord = userKeyWord.Replace("\\?", "\u0002");

            // Existing backslashes are doubled before escape backslashes are added, so the added
            // ones are not doubled again.
            userKeyWord = userKeyWord.Replace("\\", "\\\\");
            foreach (var item in reservedCharacters)
            {
                userKeyWord = userKeyWord.Replace(item, "\\" + item);

            }

            // Unescaped stars become a placeholder, so the "akz:" handling can still find them.
            // Question marks become "_" only after the reserved characters are escaped, so this
            // "_" stays an unescaped single-character wildcard, while a typed "_" becomes "\_".
            userKeyWord = userKeyWord.Replace("*", "\u0003");
            userKeyWord = userKeyWord.Replace("?", "_");

            //Bring back the replaced items.
            userKeyWord = userKeyWord.Replace("\u0001", "\\*");
            // The parked escaped stars and question marks are restored in their escaped form.
            userKeyWord = userKeyWord.Replace("\u0002", "\\?");


            //https://msdn.microsoft.com/en-us/library/aa936493(v=office.12).aspx
            var words = userKeyWord.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (var item in words)
            {
                var word = item.Trim();
                if (word.Length == 0)
                {
                    continue;
                }

                // The loop keeps running after a match, but the braced word no longer equals any
                // entry, so it is wrapped at most once.
                foreach (var reserved in reservedWords)
                {
                    if(word.Equals(reserved, StringComparison.OrdinalIgnoreCase))
                    {
                        word = "{" + word + "}";
                    }
                }

                // The "akz:" prefix is checked after the escaping above has run. Unescaped user
                // stars are still held as a placeholder here and become '%' afterwards.
                if (word.StartsWith("akz:", StringComparison.OrdinalIgnoreCase))
                {
                    // Searching for a text containing anode id.
                    word = CreateAKZCondition(word.Substring("akz:".Length));
                }

                // Any star placeholders still left, including those CreateAKZCondition did not
                // split on, become the % wildcard.
                word = word.Replace("\u0003", "%");

                // Words are joined with single spaces, in their input order.
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }

                sb.Append(word);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Expands each star that has text on both sides into two choices, nothing or a space, and
        /// joins every combination with " or ". With stars in "12*34*56", the result is "123456 or
        /// 1234 56 or 12 3456 or 12 34 56". Without such stars, the word is returned unchanged.
        /// </summary>
        private string CreateAKZCondition(string word)
        {
            var stringList = new List<string>();
            var starIndices = new List<int>();
            // Collects the positions of unescaped stars (held as a placeholder) that have text on
            // both sides. A star at index 0 or at
            // the last index ends the loop, so a leading star yields no positions, and so does a
            // trailing star when it is the first one found.
            for (int i = word.IndexOf("\u0003"); i > 0 && i < word.Length - 1; i = word.IndexOf("\u0003", i + 1))
            {
                starIndices.Add(i);
            }

            if (starIndices.Count > 0)
            {
                // Each split point doubles the list: every earlier prefix is kept once with and
                // once without a trailing space.
                var subword = word.Substring(0, starIndices[0]);
                stringList.Add(string.Format("{0}", subword));
                stringList.Add(string.Format("{0} ", subword));

                int startIndex = starIndices[0] + 1;
                for (int i = 1; i < starIndices.Count; i++)
                {
                    int endIndex = starIndices[i];
                    var tmpList = stringList;
                    stringList = new List<string>();
                    foreach (var item in tmpList)
                    {
                        subword = word.Substring(startIndex, endIndex - startIndex);
                        stringList.Add(string.Format("{0}{1}", item, subword));
                        stringList.Add(string.Format("{0}{1} ", item, subword));
                    }

                    // The next segment starts just past the current star, so the star itself is
                    // dropped from every combination.
                    startIndex = endIndex + 1;
                }

                var tmpList1 = stringList;
                stringList = new List<string>();
                foreach (var item in tmpList1)
                {
                    // The tail after the last split star is appended without a trailing space. Any
                    // star left in it stays as a placeholder, so "1*2*" yields "12%" and "1 2%"
                    // after the caller's replacement.
                    subword = word.Substring(startIndex);
                    stringList.Add(string.Format("{0}{1}", item, subword));
                }

                return string.Join(" or ", stringList.ToArray());
            }
            else
            {
                return word;
            }
        }

        #region Function Creation Functions

        /// <summary>
        /// CreateFunctionCall("F", ":a", ":b") gives "SELECT F(:a,:b) FROM DUAL", and no parameters
        /// give "SELECT F() FROM DUAL".
        /// </summary>
        public override string CreateFunctionCall(string functionName, params string[] parameterNames)
        {
            var parameterList = string.Empty;
            if(parameterNames.Count() > 0)
            {
                parameterList = string.Join(",", parameterNames);
            }

            return string.Format("SELECT {0}({1}) FROM DUAL", functionName, parameterList);
        }

        #endregion Function Creation Functions

        #region Profile

        protected override string FormatProfileListQuery(string innerFromCmd)
        {
            // innerFromCmd must start with its own FROM clause; the result is " AND EXISTS(SELECT
            // 1 FROM ...)".
            return string.Format(" AND EXISTS(SELECT 1 {0})", innerFromCmd);        
        }

        #endregion

        public override List<string> GetAllCustomTables(BusinessObjectCategory category)
        {
            // No custom tables are reported on Oracle, whatever the category.
            return new List<string>();
        }

        public override string CreateTempTable(string name, List<Tuple<string, DataType>> columnList)
        {
            // Spaces, '#', '.', '[' and ']' are trimmed from both ends, so "#tmp" becomes "tmp".
            var tableName = name.Trim(" #.[]".ToCharArray()) ?? "";
            // DropTable ignores any failure, so if the drop does not happen, the block below
            // truncates the existing table instead of creating it.
            DropTable(tableName);

            // Only Integer and Keyword columns are supported. Other types throw
            // NotSupportedException at ToList, after the drop has already run.
            var cols = columnList.Select(c => 
                            {
                                if (c.Item2 == DataType.Integer)
                                {
                                    return " " + c.Item1 + " INTEGER NULL";
                                }

                                if(c.Item2 == DataType.Keyword)
                                {
                                    return " " + c.Item1 + " nvarchar2(255) NULL";
                                }

                                throw new NotSupportedException();
                            }).ToList();

            // A global temporary table declared with ON COMMIT DELETE ROWS loses its rows at each
            // commit, so it must be filled and read within one transaction.
            string sqlCmd = "declare ifexists int; begin "
            + " select count(*) into ifexists from user_tables where upper(table_name) = upper('" + tableName + "'); "
            + "if ifexists = 0 then "
            + " execute immediate 'CREATE GLOBAL TEMPORARY TABLE " + tableName + " (" + string.Join(",", cols) + ") ON COMMIT DELETE ROWS'; else "
            + " execute immediate 'TRUNCATE TABLE " + tableName + "'; end if; end;";


            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = sqlCmd;

                cmd.ExecuteNonQuery();
            }

            return tableName;
        }

        public override void DropTable(string tableName)
        {
            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // WHEN OTHERS THEN NULL swallows every error, so dropping a table that does not
                // exist does nothing.
                cmd.CommandText = 
                   @"
BEGIN
 EXECUTE IMMEDIATE 'DROP TABLE " + tableName + @"';
 EXCEPTION WHEN OTHERS THEN NULL;
END;";

                cmd.ExecuteNonQuery();
            }
        }

        public override void UpdateRowsUsingMerge(string targetTable, string source, string onCondition, string whenMatchedUpdate)
        {
            // The target and source are aliased as target and source, so onCondition and
            // whenMatchedUpdate must use those names, for example "target.ID = source.ID". The ON
            // condition is wrapped in parentheses here.
            var sqlCmd = "MERGE INTO " + targetTable 
            + " target  USING (" + source + ") source ON (" + onCondition + ") "
            + "WHEN MATCHED THEN UPDATE SET " + whenMatchedUpdate;
            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = sqlCmd;

                cmd.ExecuteNonQuery();
            }
        }

        public override void InsertRowsUsingMerge(string targetTable, string source, string onCondition, string whenNotMatchedInsert)
        {
            // whenNotMatchedInsert must give the column list and VALUES text that follows INSERT,
            // using the target and source aliases.
            var sqlCmd = "MERGE INTO " + targetTable
            + " target  USING (" + source + ") source ON (" + onCondition + ") "
            + "WHEN NOT MATCHED THEN INSERT " + whenNotMatchedInsert;
            using (IDbCommand cmd = CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = sqlCmd;

                cmd.ExecuteNonQuery();
            }
        }

        public override string ColumnsIsNullOrEmpty(string columnName)
        {
            // Oracle stores empty strings as NULL, and LENGTH(NULL) is NULL, so NVL maps both
            // cases to 0 and this test matches either one.
            return "NVL(LENGTH(" + columnName + "),0) = 0";
        }

        public override string ColumnsIsNotNullOrEmpty(string columnName)
        {
            // The inverse test is true only when the value has at least one character.
            return "NVL(LENGTH(" + columnName + "),0) > 0";
        }
    }

}
