using System;
namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Generic token entry.
    /// </summary>
    internal class Token
    {
        /// <summary>
        /// Holds value of the token.
        /// </summary>
        private string m_szValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="Token"/> class.
        /// </summary>
        /// <param name="szValue">The value.</param>
        internal Token(string szValue)
        {
            // Stored exactly as split, including any surrounding whitespace. The parser trims
            // later.
            m_szValue = szValue;
        }

        /// <summary>
        /// Get value of the token.
        /// </summary>
        internal String Value
        {
            get { return m_szValue; }
        }
    }
}
