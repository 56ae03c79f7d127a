using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Dashboard
{
    /// <summary>
    /// Data container for client dashboard widgets.
    /// </summary>
    [Serializable]
    public class Widget
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Widget"/> class.
        /// </summary>
        public Widget()
        {
            // Data starts as an empty list, so items can be added without a null check. The public
            // setter can still replace it, including with null.
            Data = new List<WidgetData>();
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the type of the widget.
        /// </summary>
        /// <value>
        /// The type of the widget.
        /// </value>
        public WidgetType WidgetType { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the dashboard section name.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        public string Section { get; set; }

        /// <summary>
        /// Gets or sets the ID of the widget.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the last time the widget and its settings is updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the custom settings used in the widget.
        /// </summary>
        /// <value>
        /// The custom settings.
        /// </value>
        public string CustomSettings { get; set; }

        /// <summary>
        /// Gets or sets the widget data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public List<WidgetData> Data { get; set; }
    }
}
