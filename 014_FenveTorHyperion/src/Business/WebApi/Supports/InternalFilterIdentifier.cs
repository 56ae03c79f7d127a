namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    using System;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;

    /// <summary>
    /// The filters the web client writes into a search expression that are not conditions on the
    /// searched items' own properties, as the DMS Explorer module (008, ExpressionUtilsDms) reads
    /// them too: the full-text search (a condition on the pseudo-property FULLTEXTSEARCHPROPERTY,
    /// or a Search condition, whose text the Explorer server takes as its full-text search key)
    /// and the tag name search (a condition on SPECIALPROPERTYTAGNAME, which becomes the same
    /// condition on the TAGNAME property: the tag filter). Only conditions joined by AND count; an
    /// OR keeps its branches as they are.
    /// </summary>
    public class InternalFilterIdentifier
    {
        /// <summary>The pseudo-property of the full-text search condition.</summary>
        public const string FullTextParameterName = "FULLTEXTSEARCHPROPERTY";

        /// <summary>The pseudo-property of the tag name search condition.</summary>
        public const string TagNameParameterName = "SPECIALPROPERTYTAGNAME";

        /// <summary>The text of the first full-text search condition; null when there is none.</summary>
        public string FullTextSearchKey { get; set; }

        /// <summary>The object tag conditions ANDed together, without their mark; null when there are none.</summary>
        public Expression TagFilter { get; set; }

        /// <summary>
        /// Adds the internal filters found in the expression to the identifier; the expression is
        /// left as it is. A null expression adds nothing.
        /// </summary>
        public static void ProcessExpression(BinaryExpression expression, ref InternalFilterIdentifier identifier)
        {
            if (expression == null)
                return;
            if (identifier == null)
                identifier = new InternalFilterIdentifier();

            if (expression.NodeType == ExpressionType.And)
            {
                ProcessExpression(expression.Left as BinaryExpression, ref identifier);
                ProcessExpression(expression.Right as BinaryExpression, ref identifier);
            }
            else if (IsFullTextCondition(expression))
            {
                if (identifier.FullTextSearchKey == null)
                    identifier.FullTextSearchKey = Convert.ToString(((ConstantExpression)expression.Right).Value);
            }
            else if (IsTagCondition(expression))
            {
                var condition = new BinaryExpression(expression.NodeType, Expression.Parameter(DtoProperty.TAGNAME), new ConstantExpression(((ConstantExpression)expression.Right).Value));
                identifier.TagFilter = identifier.TagFilter == null ? condition : Expression.And(identifier.TagFilter, condition);
            }
        }

        /// <summary>
        /// The expression without its internal filters (ANDed conditions only); null when nothing
        /// else is left.
        /// </summary>
        public static Expression RemoveInternalFilters(Expression expression)
        {
            var binary = expression as BinaryExpression;
            if (binary == null)
                return expression;
            if (binary.NodeType == ExpressionType.And)
            {
                var left = RemoveInternalFilters(binary.Left);
                var right = RemoveInternalFilters(binary.Right);
                if (left == null)
                    return right;
                if (right == null)
                    return left;
                return ReferenceEquals(left, binary.Left) && ReferenceEquals(right, binary.Right) ? binary : Expression.And(left, right);
            }
            return IsFullTextCondition(binary) || IsTagCondition(binary) ? null : binary;
        }

        private static bool IsFullTextCondition(BinaryExpression expression)
        {
            if (!(expression.Right is ConstantExpression))
                return false;
            var parameter = expression.Left as ParameterExpression;
            return expression.NodeType == ExpressionType.Search
                || (parameter != null && string.Equals(parameter.Name, FullTextParameterName, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsTagCondition(BinaryExpression expression)
        {
            var parameter = expression.Left as ParameterExpression;
            return parameter != null && expression.Right is ConstantExpression
                && string.Equals(parameter.Name, TagNameParameterName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
