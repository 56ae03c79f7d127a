using System;
using System.Text;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// A constant value compared with a parameter.
    /// </summary>
    [Serializable]
    public class ConstantExpression : Expression
    {
        /// <summary>
        /// For serialization.
        /// </summary>
        public ConstantExpression()
            : base(ExpressionType.Constant)
        {
        }

        public ConstantExpression(object value)
            : base(ExpressionType.Constant)
        {
            Value = value;
        }

        /// <summary>
        /// Gets or sets the value; null compares as IS NULL.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Strings are written between '»' quotes, as the parser expects them.
        /// </summary>
        public override ExpressionType BuildString(StringBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            if (Value is string)
            {
                builder.Append('»').Append(Value).Append('»');
            }
            else
            {
                builder.Append(Value);
            }
            return NodeType;
        }
    }
}
