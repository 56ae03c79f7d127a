using System;
using System.Linq;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Core;

using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.ExplorerServer.Data.Sql.Supports
{
    /// <summary>
    /// Internal constants used core classes of data data-layer.
    /// </summary>
    internal class Constants
    {
        #region Constants Used in constructing Query

        /// <summary>
        /// A query snippet for "Contains" to be used in where clause
        /// </summary>
        public const string SqlFullTextContainsTemplate = @" CONTAINS( {0} , {1} ) ";


        #endregion

        #region Constants to used SQL Commands

        /// <summary>
        /// A SQL keyword for 'AND'
        /// </summary>
        public const string SqlAnd = " AND ";

        /// <summary>
        /// A SQL keyword for 'OR'
        /// </summary>
        public const string SqlOr = " OR ";

        /// <summary>
        /// A SQL keyword for 'Equal'
        /// </summary>
        public const string SqlEqual = " = ";

        /// <summary>
        /// A SQL keyword for 'Not Equal'
        /// </summary>
        public const string SqlNotEqual = " <> ";

        /// <summary>
        /// A SQL keyword for 'Greater Than'
        /// </summary>        
        public const string SqlGreaterThan = " > ";

        /// <summary>
        /// A SQL keyword for 'Greater Than or Equal'
        /// </summary>
        public const string SqlGreaterThanOrEqual = " >= ";

        /// <summary>
        /// A SQL keyword for 'Less Than'
        /// </summary>
        public const string SqlLessThan = " < ";

        /// <summary>
        /// A SQL keyword for 'Less Than or Equal'
        /// </summary>
        public const string SqlLessThanOrEqual = " <= ";

        /// <summary>
        /// A SQL keyword the LIKE based predicates
        /// </summary>
        public const string SqlLike = " LIKE ";

        /// <summary>
        /// A SQL keyword the NOT LIKE based predicates
        /// </summary>
        public const string SqlNotLike = " NOT LIKE ";


        /// <summary>
        /// A SQL keyword the Contains based predicates
        /// </summary>
        public const string SqlContains = " CONTAINS ";

        /// <summary>
        /// A SQL keyword the 'IN' based predicates
        /// </summary>
        public const string SqlContainsIn = " IN ";

        /// <summary>
        /// A SQL keyword the 'NOT IN' based predicates
        /// </summary>
        public const string SqlNotContainsIn = " NOT IN ";
        #endregion

        #region Clause format

        /// <summary>
        /// A format string to represent a 'From Clause'
        /// </summary>
        public const string SqlFromClause = " FROM ";

        /// <summary>
        /// A format string to represent a 'Select Clause'
        /// </summary>
        public const string SqlSelectClause = " SELECT ";

        /// <summary>
        /// A format string to represent a 'Where Clause'
        /// </summary>
        public const string SqlWhereClause = " WHERE ";

        #endregion

        #region Constants used in formatting SQL values

        /// <summary>
        /// A format string to represent a 'Starts With' space to format a string value.
        /// </summary>
        public const string SqlStartsWithValueFormat = "{0}%";

        /// <summary>
        /// A format string to represent a 'Ends With' space to format a string value.
        /// </summary>
        public const string SqlEndsWithValueFormat = "%{0}";

        /// <summary>
        /// A format string to represent a 'Contains' space to format a string value.
        /// </summary>
        public const string SqlContainsValueFormat = "%{0}%";
        #endregion

        #region Constants used in the Query construction

        /// <summary>
        /// A constant used to get the row count in a type in a select-query.
        /// </summary>
        public const string SqlRowCountProjectionQueryTemplate = "  COUNT(*) ";

        /// <summary>
        /// A constant used as an alias for the row-num in a query.
        /// </summary>
        public const string SqlRowAlias = " ROW ";

        /// <summary>
        /// A constant used as a query entity, name of the folder table.
        /// </summary>
        public const string SqlFolderTableName = " FolderView ";
        public const string SqlUpdateDocumentTypeCommandTextTemplate = " UPDATE DocumentType SET DisplayName = {0} WHERE (Name = {1}) ";
        public const string SqlUpdateObjectTagTypeCommandTextTemplate = " UPDATE ObjectTagType SET DisplayName = {0} WHERE (Name = {1}) ";
        #endregion

        #region Constants used to execute SQL queries

        /// <summary>
        /// Query to retrieve data version and update number 
        /// </summary>
        public const string SqlAllDataVersionsSelectCommandText = @"SELECT [DataVersionNumber], [UpdateNumber], [TimeStamp]  FROM [DataVersion]";
        public const string SqlAllImportSourceSelectCommandText = @"SELECT ID, [NAME], [SERVER], [STREAMROOT], [DETAILS],[WebAccessID],[WebAccessRoot]  FROM [IMPORTSOURCE]";
        public const string SqlCreateDocumentTypeCommandText = @"INSERT INTO DOCUMENTTYPE (NAME,DISPLAYNAME,DocumentTypeGroupID) VALUES ({0},{1},{2})";
        public const string SqlCreateObjectTagTypeCommandText = @"INSERT INTO OBJECTTAGTYPE (NAME,DISPLAYNAME, ObjectTagTypeGroupID) VALUES ({0},{1},{2})";
        public const string SqlDocumentTypeGroupCommandText = @"SELECT ID, NAME, DISPLAYNAME FROM DOCUMENTTYPEGROUP";
        public const string SqlDocumentTypeCommandText = @" SELECT DOCUMENTTYPE.ID, DOCUMENTTYPE.NAME, DOCUMENTTYPE.DISPLAYNAME, DOCUMENTTYPE.DOCUMENTTYPEGROUPID, DOCUMENTTYPEGROUP.NAME AS GROUPNAME FROM DOCUMENTTYPE INNER JOIN DOCUMENTTYPEGROUP ON DOCUMENTTYPEGROUP.ID = DOCUMENTTYPE.DOCUMENTTYPEGROUPID ";
        public const string SqlObjectTagTypeCommandText = @" SELECT OBJECTTAGTYPE.ID, OBJECTTAGTYPE.NAME, OBJECTTAGTYPE.DISPLAYNAME FROM OBJECTTAGTYPE  ";
        #endregion

        #region Constants used to execute SQL Query

        /// <summary>
        /// Constant query to check if the object tag group exists, before creation
        /// </summary>
        public const string SqlGetObjectTagGroupCommandTemplate = @"SELECT [ID] FROM [OBJECTTAGTYPEGROUP] WHERE [NAME] = {0}";

        /// <summary>
        /// Constant query to create a object tag group
        /// </summary>
        public const string SqlCreateObjectTagGroupCommandTemplate = @"INSERT INTO [OBJECTTAGTYPEGROUP] ([NAME],[DISPLAYNAME]) VALUES ({0},{1}); SELECT SCOPE_IDENTITY(); ";
        #endregion

        #region Meta-data schema management queries

        public const string SqlCreateCustomDocumentPropertyColumn = "ALTER TABLE DOCUMENTREVISIONCUSTOM ADD {0} {1} NULL";
        public const string SqlCreateCustomObjectTagPropertyColumn = "ALTER TABLE OBJECTTAGREVISIONCUSTOM ADD {0} {1} NULL";
        #endregion
        public class SqlColumns
        {
            public const string Col_DocumentObjectTagRelation_ObjectTagRevisionID = "DocumentObjectTagRelation.ObjectTagRevisionID";
            public const string Col_DocumentObjectTagRelation_DocumentRevisionID = "DocumentObjectTagRelation.DocumentRevisionID";
        }
    }

    /// <summary>
    /// Helpers that turn filter values into SQL LIKE patterns.
    /// </summary>
    internal static class SqlExtensionMethods
    {
        /// <summary>
        /// Static Utility Method to format the value appropriately based on the expression type.
        /// </summary>
        /// <param name="expressionType"> Expression type Enumeration Type</param>
        /// <param name="value">Interpreted Value of the Query </param>
        /// <returns>Formatted Value </returns>
        /// <remarks>
        /// Mapping of Type 
        ///     Starts with   - SqlStartsWithValueFormat
        ///     Ends with     - SqlEndsWithValueFormat
        ///     Contains      - SqlContainsValueFormat
        ///     Wildcard      - '*' and '?' replaced by the SQL wildcards '%' and '_'
        /// </remarks>
        public static object FormatValue(this ExpressionType expressionType, object value)
        {
            // Null values pass through unchanged, as do values of any type not listed below.
            if (value == null) return value;
            if (
                    (expressionType == ExpressionType.StartsWith) || 
                    (expressionType == ExpressionType.EndsWith) || 
                    (expressionType == ExpressionType.Contains) || 
                    (expressionType == ExpressionType.DoesNotStartWith) || 
                    (expressionType == ExpressionType.DoesNotEndWith) || 
                    (expressionType == ExpressionType.DoesNotContain) || (expressionType == ExpressionType.Wildcard) || (expressionType == ExpressionType.DoesNotMatchWildcard))
            {
                // Pattern types always return a string, whatever the input type was.
                string formattedValue = value.ToString();
                
                switch (expressionType)
                {
                    case ExpressionType.StartsWith:
                    case ExpressionType.DoesNotStartWith:
                        // Literal wildcard characters are escaped before the pattern ones are
                        // added; for example "5%_a" with StartsWith becomes "5[%][_]a%".
                        formattedValue = EscapeSqlWildcardChars(formattedValue);
                        formattedValue = string.Format("{0}%", formattedValue);
                        break;
                    case ExpressionType.EndsWith:
                    case ExpressionType.DoesNotEndWith:
                        formattedValue = EscapeSqlWildcardChars(formattedValue);
                        formattedValue = string.Format("%{0}", formattedValue);
                        break;
                    case ExpressionType.Contains:
                    case ExpressionType.DoesNotContain:
                        formattedValue = EscapeSqlWildcardChars(formattedValue);
                        formattedValue = string.Format("%{0}%", formattedValue);
                        break;
                    case ExpressionType.Wildcard:
                    case ExpressionType.DoesNotMatchWildcard:
                        // Escaping runs first so user-typed '%' and '_' stay literal, and only '*'
                        // and '?' become wildcards; for example "a_*" becomes "a[_]%".
                        formattedValue = EscapeSqlWildcardChars(formattedValue);
                        formattedValue = EscapeUserDefinedWildcardChars(formattedValue);
                        break;
                    default:
                        break;
                }

                return formattedValue;
            }

            return value;
        }
        private static string EscapeUserDefinedWildcardChars(string formattedValue)
        {
            formattedValue = formattedValue.Replace("*", "%"); // Replacing '*' with the appropriate SQL Wildcard '%'
            formattedValue = formattedValue.Replace("?", "_"); // Replacing '?' with the SQL single-character wildcard '_'
            return formattedValue;
        }

        /// <summary>
        /// '[' must be escaped first, otherwise the brackets added for '%' and '_' would be escaped
        /// again.
        /// </summary>
        private static string EscapeSqlWildcardChars(string formattedValue)
        {
            formattedValue = formattedValue.Replace("[", "[[]");
            formattedValue = formattedValue.Replace("%", "[%]");
            formattedValue = formattedValue.Replace("_", "[_]");

            return formattedValue;
        }
    }
}
