namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Represents an operator value or key.
    /// </summary>
    /// <remarks>
    /// It is internal class not intended for external use.
    /// </remarks>
    /// <seealso cref="ExpressionType"/>
    internal abstract class Operator
    {
        /// <summary>
        /// Holds value of the operator.
        /// </summary>
        protected string m_szOperator = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="Operator" /> class.
        /// </summary>
        /// <param name="cOperator">The operator.</param>
        internal Operator(char cOperator)
        {
            // Holds a one-character string built from the char.
            m_szOperator = new string(cOperator, 1);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Operator" /> class.
        /// </summary>
        /// <param name="szOperator">The operator.</param>
        internal Operator(string szOperator)
        {
            // Stored unchanged. The parser compares Value by exact string equality, so "&&" and "
            // &&" are different operators.
            m_szOperator = szOperator;
        }

        /// <summary>
        /// Gets or sets the operator value.
        /// </summary>
        internal string Value
        {
            get { return m_szOperator; }
            // The value can be changed after construction. GetExpression and GetLogicalExpression
            // read it each time they run.
            set { m_szOperator = value; }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> equivalent value of the operator.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents the operator in string format.</returns>
        public override string ToString()
        {
            return m_szOperator;
        }
    }

}
