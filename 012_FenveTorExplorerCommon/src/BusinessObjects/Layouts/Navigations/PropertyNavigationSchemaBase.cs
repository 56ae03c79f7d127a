using System;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Base of the navigation screens built on a list of properties: advanced search, property
    /// based navigation and property browsing.
    /// </summary>
    [Serializable]
    public abstract class PropertyNavigationSchemaBase : NavigationSchemaBase
    {
        protected PropertyNavigationSchemaBase()
            : base()
        {
            Properties = new List<PropertyFilterSchema>();
            RAW_ROWS = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>();
            RAW_GROUPS = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>();
        }

        /// <summary>
        /// The properties shown on the screen, in order.
        /// </summary>
        public List<PropertyFilterSchema> Properties { get; set; }

        /// <summary>
        /// Filter applied before the user selects anything.
        /// </summary>
        public Expression PreSelectionExpression { get; set; }

        /// <summary>
        /// Raw pre-selection text of the configuration client; nothing here keeps it in step with
        /// PreSelectionExpression.
        /// </summary>
        public string RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 { get; set; }

        public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY> RAW_ROWS { get; set; }

        public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP> RAW_GROUPS { get; set; }
    }
}
