using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Represents sort direction.
    /// </summary>
    [Serializable]
    public enum SortOrder
    {
        /// <summary>
        /// No sort direction is specified.
        /// </summary>
        Unspecified = -1,

        /// <summary>
        /// Order by ascending sort direction.
        /// </summary>
        Ascending = 0,

        /// <summary>
        /// Order by descending sort direction.
        /// </summary>
        Descending = 1,
        // Names the Explorer server (013) uses.
        Asc = Ascending,
        // Name the web application's grid data (014 ExplorerData) uses.
        Unknown = Unspecified,
    }
}
