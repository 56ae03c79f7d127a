using System;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Base of a screen element where the user enters or picks a value for one property.
    /// </summary>
    [Serializable]
    public abstract class ValueInputSchemaBase : NavigationSchemaBase
    {
        /// <summary>
        /// Name of the property the value is for.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Label shown for the property.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Operator preselected for the comparison.
        /// </summary>
        public ExpressionType DefaultExpression { get; set; }
    }
}
