using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Items.Properties
{
    /// <summary>
    /// Defines a visual representation of a property.
    /// </summary>
    [Serializable]
    public class PropertyFormat
    {
        /// <summary>
        /// Gets or sets the property definition.
        /// </summary>
        /// <value>
        /// The property definition.
        /// </value>
        public PropertyDefinition PropertyDefinition { get; set; }

        /// <summary>
        /// Gets or sets the type of the property control.
        /// </summary>
        /// <value>
        /// The type of the property control.
        /// </value>
        public PropertyValueType PropertyControlType { get; set; }
    }
}
