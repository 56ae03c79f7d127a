namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Represents a logical operator value or key.
    /// </summary>
    internal class LogicalOperator : Operator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalOperator" /> class.
        /// </summary>
        /// <param name="cOperator">The operator.</param>
        internal LogicalOperator(char cOperator)
            : base(cOperator)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalOperator" /> class.
        /// </summary>
        /// <param name="szOperator">The operator.</param>
        internal LogicalOperator(string szOperator)
            : base(szOperator)
        {
        }
    }
}
