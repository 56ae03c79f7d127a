using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// The operator symbols of query strings: the regular expression that splits a query into
    /// tokens, and the symbol written for an expression node.
    /// </summary>
    internal static class OperatorHelper
    {
        /// <summary>
        /// Grouping parentheses.
        /// </summary>
        private static readonly string[] ArithmeticOperators = { "(", ")" };

        /// <summary>
        /// The comparison symbols that <see cref="ExpressionParsingHelper"/> accepts.
        /// </summary>
        private static readonly string[] ComparisonOperators =
            { "=", "!=", ">", "<", ">=", "<=", "~", "!~", "@", "!@", "$", "π", "!π", "ø", "!ø" };

        private static readonly string[] LogicalOperators = { "&&", "||" };

        /// <summary>
        /// Builds a pattern whose one capturing group matches any operator of the given kinds, so
        /// that Regex.Split keeps the operators as tokens. Longer symbols come first, so that "!="
        /// is not split into "!" and "=".
        /// </summary>
        internal static string GetOperatorsRegEx(__ExpressionType exType)
        {
            List<string> operators = new List<string>();
            if ((exType & __ExpressionType.ET_ARITHMETIC) != 0) operators.AddRange(ArithmeticOperators);
            if ((exType & __ExpressionType.ET_COMPARISON) != 0) operators.AddRange(ComparisonOperators);
            if ((exType & __ExpressionType.ET_LOGICAL) != 0) operators.AddRange(LogicalOperators);

            return "(" + string.Join("|", operators.OrderByDescending(p => p.Length).Select(Regex.Escape).ToArray()) + ")";
        }

        /// <summary>
        /// The symbol written for a node type: " AND " and " OR " for the logical joins, else the
        /// <see cref="OperatorDescriptionAttribute"/> of the member (the first one with a symbol
        /// when several names share the value), else the member name.
        /// </summary>
        internal static string GetOperator(ExpressionType nodeType)
        {
            if (nodeType == ExpressionType.And) return "AND";
            if (nodeType == ExpressionType.Or) return "OR";

            foreach (FieldInfo field in typeof(ExpressionType).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!nodeType.Equals(field.GetValue(null))) continue;

                OperatorDescriptionAttribute attribute = (OperatorDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(OperatorDescriptionAttribute));
                if (attribute != null && !string.IsNullOrEmpty(attribute.Description))
                {
                    return attribute.Description;
                }
            }

            return nodeType.ToString();
        }
    }
}
