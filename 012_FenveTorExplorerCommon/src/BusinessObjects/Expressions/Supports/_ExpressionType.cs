using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports
{
    /// <summary>
    /// Type of operator.
    /// </summary>
    /// <remarks>
    /// It is internal enum not intended for external use.
    /// </remarks>
    internal enum TokenType
    {
        /// <summary>
        /// Member is a Token.Type.Operator type.
        /// </summary>
        TT_OPERATOR,

        /// <summary>
        /// Member is a Token.Type.Operand type.
        /// </summary>
        TT_OPERAND
    }

    /// <summary>
    /// Represents a token expression type.
    /// </summary>
    [Flags]
    public enum __ExpressionType
    {
        /// <summary>
        /// Arithmetic expression.
        /// </summary>
        ET_ARITHMETIC = 0x00000001,

        /// <summary>
        /// Compare expression.
        /// </summary>
        ET_COMPARISON = 0x00000002,

        /// <summary>
        /// Logical expression.
        /// </summary>
        ET_LOGICAL = 0x00000004
    }
}
