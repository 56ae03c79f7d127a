using System;
using System.Collections;
using System.Text;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// A list of constant values, the right side of an IN comparison.
    /// </summary>
    [Serializable]
    public class ConstantCollectionExpression : ConstantExpression
    {
        /// <summary>
        /// For serialization.
        /// </summary>
        public ConstantCollectionExpression()
        {
            Values = new ArrayList();
        }

        public ConstantCollectionExpression(IList values)
        {
            Values = values == null ? new ArrayList() : new ArrayList(values);
        }

        /// <summary>
        /// Gets or sets the values. A concrete list, so that the XML serializer can write it.
        /// </summary>
        public ArrayList Values { get; set; }

        public override ExpressionType BuildString(StringBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            builder.Append("(");
            for (int i = 0; i < Values.Count; i++)
            {
                if (i > 0) builder.Append(", ");
                builder.Append(Values[i]);
            }
            builder.Append(")");
            return NodeType;
        }
    }
}
