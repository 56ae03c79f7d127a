using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Items
{
    /// <summary>
    /// Represents a version information of a repository.
    /// </summary>
    [Serializable]
    public class RepositoryDataVersion : BusinessEntity
    {
        /// <summary>
        /// Gets or sets the data version number.
        /// </summary>
        /// <value>
        /// The data version number.
        /// </value>
        public int DataVersionNumber { get; set; }

        /// <summary>
        /// Gets or sets the update number.
        /// </summary>
        /// <value>
        /// The update number.
        /// </value>
        public int UpdateNumber { get; set; }

        /// <summary>
        /// Gets or sets the last date the database was updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        public DateTime LastUpdated { get; set; }
    }
}
