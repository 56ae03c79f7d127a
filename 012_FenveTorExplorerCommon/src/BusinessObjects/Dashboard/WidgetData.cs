using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Dashboard
{
    /// <summary>
    /// Data container for the values used in a widget.
    /// </summary>
    [Serializable]
    public class WidgetData
    {
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the widget ID.
        /// </summary>
        /// <value>
        /// The widget ID.
        /// </value>
        public int WidgetID { get; set; }

        /// <summary>
        /// Gets or sets the order of the data.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public double MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        public double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the X value.
        /// </summary>
        /// <value>
        /// The X value.
        /// </value>
        public double XValue { get; set; }

        /// <summary>
        /// Gets or sets the Y value.
        /// </summary>
        /// <value>
        /// The Y value.
        /// </value>
        public double YValue { get; set; }

        /// <summary>
        /// Gets or sets the HTML color code.
        /// </summary>
        /// <value>
        /// The HTML color code.
        /// </value>
        public string HtmlColorCode { get; set; }

        /// <summary>
        /// Gets or sets the icon path.
        /// </summary>
        /// <value>
        /// The icon path.
        /// </value>
        public string IconPath { get; set; }
    }
}
