namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Represents a comparison operator value or key, such as "=" or "!~".
    /// </summary>
    internal class ComparisonOperator : Operator
    {
        internal ComparisonOperator(char cOperator)
            : base(cOperator)
        {
        }

        internal ComparisonOperator(string szOperator)
            : base(szOperator)
        {
        }
    }
}
