using System;
using System.Collections;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// An enumerator of tokens.
    /// </summary>
    public class TokenEnumerator : IEnumerator
    {
        /// <summary>
        /// Holds a pointer to the Token interface of this enumerator.
        /// </summary>
        private Token m_Token;

        /// <summary>
        /// Holds the index of the enumerator.
        /// </summary>
        private int m_nIdx;

        /// <summary>
        /// Holds the array of tokens to be enumerated over.
        /// </summary>
        private string[] m_strarrTokens;

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenEnumerator"/> class.
        /// </summary>
        /// <param name="strarrTokens">The strarr tokens.</param>
        public TokenEnumerator(string[] strarrTokens)
        {
            m_strarrTokens = strarrTokens;
            // Current is null until the first MoveNext call.
            Reset();
        }

        #region IEnumerator Members
        /// <summary>
        /// Gets the current token in enumeration.
        /// </summary>
        public Object Current
        {
            get { return m_Token; }
        }

        /// <summary>
        /// Moves to next element in iteration.
        /// </summary>
        public bool MoveNext()
        {
            // Once past the end, MoveNext keeps returning false and Current keeps the last token.
            if (m_nIdx >= m_strarrTokens.Length) return false;

            // A new Token is made on every step, so a token taken earlier is not affected by later
            // steps.
            m_Token = new Token(m_strarrTokens[m_nIdx]);
            m_nIdx++;

            return true;
        }

        /// <summary>
        /// Resets the enumerator.
        /// </summary>
        public void Reset()
        {
            // Only the index is reset. Current still returns the old token until MoveNext is
            // called.
            m_nIdx = 0;
        }

        #endregion
    }
}
