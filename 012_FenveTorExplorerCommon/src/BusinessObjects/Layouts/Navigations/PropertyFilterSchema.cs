using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// One property of a navigation or search screen, with the properties nested under it.
    /// </summary>
    [Serializable]
    public class PropertyFilterSchema : ValueInputSchemaBase
    {
        /// <summary>
        /// Whether the distinct values of the property are listed for picking.
        /// </summary>
        public bool ShowValues { get; set; }

        /// <summary>
        /// Whether the property is part of the screen from the start.
        /// </summary>
        public bool AddAsDefault { get; set; }

        /// <summary>
        /// Properties nested under this one; null or empty when there are none.
        /// </summary>
        public List<PropertyFilterSchema> Childs { get; set; }

        /// <summary>
        /// Data type name of the property, filled in for the configuration client.
        /// </summary>
        public string RAW_DATATYPE_USED_BY_CONFIG_CLIENT_ONLY { get; set; }
    }
}
