using System;
using System.Data;

namespace FenveTor.Explorer.Common.BusinessObjects.DatabaseItems
{
    /// <summary>
    /// Result of a SQL Query executed via the system.
    /// </summary>
    [Serializable]
    public class QueryResult
    {
        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        /// <value>
        /// The table.
        /// </value>
        public DataTable Table { get; set; }

        /// <summary>
        /// Gets or sets the number of affected records.
        /// </summary>
        /// <value>
        /// The number of affected records.
        /// </value>
        public int AffectedRecords { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [skipped more rows].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [skipped more rows]; otherwise, <c>false</c>.
        /// </value>
        public bool SkippedMoreRows { get; set; }
    }
}
