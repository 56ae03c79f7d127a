using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// The operator symbol of an <see cref="ExpressionType"/> member in query strings, for example
    /// "=" or "!~". Members without a symbol carry an empty description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class OperatorDescriptionAttribute : Attribute
    {
        public OperatorDescriptionAttribute()
            : this(String.Empty)
        {
        }

        public OperatorDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
