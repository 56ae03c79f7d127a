using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Dashboard
{
    /// <summary>
    /// Subset of possible widget to be used in the client dashboard.
    /// </summary>
    [Serializable]
    public enum WidgetType
    {
        /// <summary>
        /// Table widget.
        /// </summary>
        Table,

        /// <summary>
        /// Gauge widget.
        /// </summary>
        Gauge,

        /// <summary>
        /// Chart widget.
        /// </summary>
        Chart,

        /// <summary>
        /// Pie graph widget.
        /// </summary>
        Pie
    }
}
