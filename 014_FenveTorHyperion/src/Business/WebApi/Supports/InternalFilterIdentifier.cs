namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;

    /// <summary>
    /// What a grid filter holds besides plain property conditions: the full-text search key
    /// (the text of its Search condition).
    /// </summary>
    public class InternalFilterIdentifier
    {
        /// <summary>The text of the filter's Search condition; null when it has none.</summary>
        public string FullTextSearchKey { get; set; }

        /// <summary>
        /// Walks the filter (its And/Or tree) and records into identifier what it finds; the
        /// filter itself is not changed. A null filter leaves identifier as it is.
        /// </summary>
        public static void ProcessExpression(BinaryExpression expression, ref InternalFilterIdentifier identifier)
        {
            if (expression == null)
                return;
            if (identifier == null)
                identifier = new InternalFilterIdentifier();
            var constant = expression.Right as ConstantExpression;
            if (expression.NodeType == ExpressionType.Search && constant != null && constant.Value != null)
                identifier.FullTextSearchKey = constant.Value.ToString();
            ProcessExpression(expression.Left as BinaryExpression, ref identifier);
            ProcessExpression(expression.Right as BinaryExpression, ref identifier);
        }
    }
}
