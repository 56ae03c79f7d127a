using System.Collections;
using System.Text.RegularExpressions;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Split a given string using regular expression.
    /// </summary>
    public class Tokenizer : IEnumerable
    {
        /// <summary>
        /// Holds the flags used for splitting the expression.
        /// </summary>
        private __ExpressionType m_exType;

        /// <summary>
        /// Holds the expression.
        /// </summary>
        private string m_szExpression;

        /// <summary>
        /// Holds the array of tokens split using the regex.
        /// </summary>
        private string[] m_strarrTokens;

        /// <summary>
        /// Holds the Tokenizer's regular expression class instance.
        /// </summary>
        private Regex m_RegEx;

        /// <summary>
        /// Initializes a new instance of the Tokenizer class.
        /// </summary>
        /// <param name="szExpression">Expression to split.</param>
        public Tokenizer(string szExpression)
            : this(szExpression, __ExpressionType.ET_ARITHMETIC | __ExpressionType.ET_COMPARISON | __ExpressionType.ET_LOGICAL)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Tokenizer class.
        /// </summary>
        /// <param name="szExpression">Expression to split.</param>
        /// <param name="exType">Expression type</param>
        public Tokenizer(string szExpression, __ExpressionType exType)
        {
            m_szExpression = szExpression;
            m_exType = exType;
            // The pattern is built once per instance from the flags. The one-argument constructor
            // enables all three expression kinds.
            m_RegEx = new Regex(OperatorHelper.GetOperatorsRegEx(m_exType));
            // The split happens once, in the constructor. Every enumeration walks the same array.
            m_strarrTokens = SplitExpression(szExpression);
        }

        /// <summary>
        /// Return an enumerator of split expression entities.
        /// </summary>
        /// <returns>An enumerable array of split expression entities.</returns>
        public IEnumerator GetEnumerator()
        {
            return new TokenEnumerator(m_strarrTokens);
        }

        /// <summary>
        /// Split the expression over associated regular expression.
        /// </summary>
        /// <param name="szExpression">Expression to split.</param>
        /// <returns>Split string array.</returns>
        public string[] SplitExpression(string szExpression)
        {
            // Regex.Split includes the text of captured groups in the result and returns empty
            // strings between adjacent matches and at either end. Callers must filter these out.
            return m_RegEx.Split(szExpression);
        }
    }
}
