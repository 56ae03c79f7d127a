using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Supports;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// Base of a filter expression tree. Leaves are parameters (property names) and constants;
    /// inner nodes are binary expressions whose <see cref="NodeType"/> tells the operator.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(BinaryExpression))]
    [XmlInclude(typeof(ParameterExpression))]
    [XmlInclude(typeof(ConstantExpression))]
    [XmlInclude(typeof(ConstantCollectionExpression))]
    [XmlInclude(typeof(DynamicConstantExpression))]
    [KnownType(typeof(BinaryExpression))]
    [KnownType(typeof(ParameterExpression))]
    [KnownType(typeof(ConstantExpression))]
    [KnownType(typeof(ConstantCollectionExpression))]
    [KnownType(typeof(DynamicConstantExpression))]
    public abstract class Expression
    {
        protected Expression()
        {
        }

        protected Expression(ExpressionType nodeType)
        {
            NodeType = nodeType;
        }

        /// <summary>
        /// Gets or sets the node type of this expression.
        /// </summary>
        public ExpressionType NodeType { get; set; }

        /// <summary>
        /// Writes this expression to the builder and returns its node type.
        /// </summary>
        public abstract ExpressionType BuildString(StringBuilder builder);

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            BuildString(builder);
            return builder.ToString();
        }

        #region Parsing

        /// <summary>
        /// Parses a query string such as "Name = »a b» AND FileSize > 10" into an expression.
        /// Returns false, with a null expression, when the text is empty or cannot be parsed.
        /// </summary>
        public static bool TryParse(string text, out Expression expression)
        {
            expression = null;
            try
            {
                expression = new ExpressionParsingHelper().Parse(text);
            }
            catch (Exception)
            {
                expression = null;
            }
            return expression != null;
        }

        /// <summary>
        /// Returns a deep copy of the expression tree; null gives null.
        /// </summary>
        public static Expression Clone(Expression expression)
        {
            if (expression == null) return null;

            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, expression);
                stream.Position = 0;
                return (Expression)formatter.Deserialize(stream);
            }
        }

        #endregion

        #region Leaves

        public static ParameterExpression Parameter(string name)
        {
            return new ParameterExpression(name);
        }

        public static ParameterExpression Parameter(SystemProperty property)
        {
            return new ParameterExpression(property.ToString());
        }

        public static ParameterExpression Parameter(DtoProperty property)
        {
            return new ParameterExpression(property.ToString());
        }

        public static ConstantExpression Constant(object value)
        {
            return new ConstantExpression(value);
        }

        #endregion

        #region Logical

        public static BinaryExpression And(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.And, left, right);
        }

        public static BinaryExpression Or(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.Or, left, right);
        }

        #endregion

        #region Comparison

        public static BinaryExpression Equal(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.Equal, left, right);
        }

        public static BinaryExpression Equal(string propertyName, object value)
        {
            return Equal(Parameter(propertyName), Constant(value));
        }

        public static BinaryExpression Equal(SystemProperty property, object value)
        {
            return Equal(Parameter(property), Constant(value));
        }

        public static BinaryExpression Equal(DtoProperty property, object value)
        {
            return Equal(Parameter(property), Constant(value));
        }

        public static BinaryExpression NotEqual(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.NotEqual, left, right);
        }

        public static BinaryExpression GreaterThan(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.GreaterThan, left, right);
        }

        public static BinaryExpression GreaterThanOrEqual(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.GreaterThanOrEqual, left, right);
        }

        public static BinaryExpression LessThan(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.LessThan, left, right);
        }

        public static BinaryExpression LessThanOrEqual(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.LessThanOrEqual, left, right);
        }

        public static BinaryExpression Contains(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.Contains, left, right);
        }

        public static BinaryExpression NotContains(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.NotContains, left, right);
        }

        public static BinaryExpression StartsWith(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.StartsWith, left, right);
        }

        public static BinaryExpression NotStartsWith(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.NotStartsWith, left, right);
        }

        /// <summary>
        /// The "ø" operator: an exact match in which '*' and '?' are wildcards, so the node is a
        /// <see cref="ExpressionType.Wildcard"/> node, which the SQL translation turns into LIKE.
        /// </summary>
        public static BinaryExpression ContainsExact(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.Wildcard, left, right);
        }

        /// <summary>
        /// The "!ø" operator, the negation of <see cref="ContainsExact"/>.
        /// </summary>
        public static BinaryExpression NotContainsExact(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.NotWildcard, left, right);
        }

        /// <summary>
        /// Value is in the given collection (SQL IN).
        /// </summary>
        public static BinaryExpression ContainsIn(Expression left, Expression right)
        {
            return new BinaryExpression(ExpressionType.ContainsIn, left, right);
        }

        /// <summary>
        /// The item lies in the area with the given ID or below it.
        /// </summary>
        public static BinaryExpression AreaAncestor(string propertyName, string areaID)
        {
            return new BinaryExpression(ExpressionType.AreaAncestor, Parameter(propertyName), Constant(areaID));
        }

        #endregion
    }
}
