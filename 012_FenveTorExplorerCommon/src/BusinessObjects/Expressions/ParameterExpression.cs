using System;
using System.Text;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// A property, named by <see cref="Name"/>, that a filter compares.
    /// </summary>
    [Serializable]
    public class ParameterExpression : Expression
    {
        /// <summary>
        /// For serialization.
        /// </summary>
        public ParameterExpression()
            : this(String.Empty)
        {
        }

        public ParameterExpression(string name)
            : base(ExpressionType.Parameter)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        public string Name { get; set; }

        public override ExpressionType BuildString(StringBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            builder.Append(Name);
            return NodeType;
        }
    }
}
