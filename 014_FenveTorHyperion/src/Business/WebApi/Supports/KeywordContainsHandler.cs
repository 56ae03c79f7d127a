namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;

    /// <summary>
    /// Distinct values of a keyword collection under a "contains" filter on that property. The
    /// server returns every keyword of the items that match, not only the keywords that contain
    /// the text; so the values are loaded unpaged, narrowed to those containing the text
    /// (ignoring case), and paged afterwards.
    /// </summary>
    public class KeywordContainsHandler
    {
        private readonly string text;
        private readonly int start;
        private readonly int limit;

        private KeywordContainsHandler(string text, int start, int limit)
        {
            this.text = text;
            this.start = start;
            this.limit = limit;
        }

        /// <summary>
        /// For a keyword collection that the expression filters with "contains": keeps the text
        /// and the requested page, and asks for all values (start 0, limit -1). Otherwise null,
        /// and start and limit stay.
        /// </summary>
        public static KeywordContainsHandler PreProcess(PropertyDefinition pd, Expression expression, ref int start, ref int limit)
        {
            if (pd == null || pd.DataType != DataType.KeywordCollection)
                return null;
            var text = FindContainsText(expression as BinaryExpression, pd.Name);
            if (text == null)
                return null;
            var handler = new KeywordContainsHandler(text, start, limit);
            start = 0;
            limit = -1;
            return handler;
        }

        /// <summary>
        /// The values to return: without a handler all of result's values; with one, the
        /// values containing its text, one page of them (the requested start and limit; a
        /// limit below 1 takes the rest), and result's ActualRowCount becomes their number.
        /// </summary>
        public static IEnumerable<object> PostProcess(KeywordContainsHandler handler, PropertyValueCollection result)
        {
            if (handler == null)
                return result.Items;
            var matching = result.Items
                .Where(v => v != null && v.ToString().IndexOf(handler.text, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList();
            result.ActualRowCount = matching.Count;
            var page = matching.Skip(Math.Max(handler.start, 0));
            return handler.limit > 0 ? page.Take(handler.limit).ToList() : page.ToList();
        }

        private static string FindContainsText(BinaryExpression node, string propertyName)
        {
            if (node == null)
                return null;
            var parameter = node.Left as ParameterExpression;
            var constant = node.Right as ConstantExpression;
            if (node.NodeType == ExpressionType.Contains && parameter != null && constant != null && constant.Value != null
                && propertyName.Equals(parameter.Name, StringComparison.OrdinalIgnoreCase))
                return constant.Value.ToString();
            return FindContainsText(node.Left as BinaryExpression, propertyName) ?? FindContainsText(node.Right as BinaryExpression, propertyName);
        }
    }
}
