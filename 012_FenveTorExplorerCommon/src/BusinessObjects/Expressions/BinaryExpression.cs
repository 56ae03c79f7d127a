using System;
using System.Text;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// An operator with a left and a right operand: a comparison of a parameter with a constant,
    /// or a logical join of two expressions.
    /// </summary>
    [Serializable]
    public class BinaryExpression : Expression
    {
        /// <summary>
        /// For serialization.
        /// </summary>
        public BinaryExpression()
        {
        }

        public BinaryExpression(ExpressionType nodeType, Expression left, Expression right)
            : base(nodeType)
        {
            Left = left;
            Right = right;
        }

        public Expression Left { get; set; }

        public Expression Right { get; set; }

        /// <summary>
        /// Writes "(left op right)", in the form the parser reads back.
        /// </summary>
        public override ExpressionType BuildString(StringBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            builder.Append("(");
            if (Left != null) Left.BuildString(builder);
            builder.Append(" ").Append(OperatorHelper.GetOperator(NodeType)).Append(" ");
            if (Right != null) Right.BuildString(builder);
            builder.Append(")");

            return NodeType;
        }
    }
}
