using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    /// <summary>
    /// Formats constants of filter expressions for Oracle. Strings are upper-cased like the
    /// members of IN lists, so that they meet the UPPER(column) indexes. Pattern operators get
    /// their LIKE wildcards; literal '%' and '_' are escaped with '\', which the ESCAPE clause
    /// returned in valType declares.
    /// </summary>
    internal static class OracleExtensionMethods
    {
        private const string LikeEscapeClause = " ESCAPE '\\' ";

        public static object FormatValue(ExpressionType expressionType, object value, out string valType)
        {
            valType = string.Empty;
            if (value == null)
            {
                return null;
            }

            if (!(value is string) && !IsPattern(expressionType))
            {
                return value;
            }

            string formatted = value.ToString().ToUpperInvariant();
            if (!IsPattern(expressionType))
            {
                return formatted;
            }

            formatted = formatted.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            switch (expressionType)
            {
                case ExpressionType.StartsWith:
                case ExpressionType.DoesNotStartWith:
                    formatted = formatted + "%";
                    break;
                case ExpressionType.EndsWith:
                case ExpressionType.DoesNotEndWith:
                    formatted = "%" + formatted;
                    break;
                case ExpressionType.Contains:
                case ExpressionType.DoesNotContain:
                    formatted = "%" + formatted + "%";
                    break;
                default:
                    // Wildcards typed by the user: '*' for any text, '?' for one character.
                    formatted = formatted.Replace('*', '%').Replace('?', '_');
                    break;
            }

            valType = LikeEscapeClause;
            return formatted;
        }

        private static bool IsPattern(ExpressionType expressionType)
        {
            return expressionType == ExpressionType.StartsWith || expressionType == ExpressionType.EndsWith
                || expressionType == ExpressionType.Contains || expressionType == ExpressionType.DoesNotStartWith
                || expressionType == ExpressionType.DoesNotEndWith || expressionType == ExpressionType.DoesNotContain
                || expressionType == ExpressionType.Wildcard || expressionType == ExpressionType.DoesNotMatchWildcard;
        }
    }
}
