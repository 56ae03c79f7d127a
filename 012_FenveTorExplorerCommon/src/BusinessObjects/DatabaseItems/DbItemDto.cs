using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.DatabaseItems
{
    /// <summary>
    /// Represents database item. This will serve as the DTO that will transfer data between the clint and the server.
    /// </summary>
    [Serializable]
    public class DbItemDto
    {
        /// <summary>
        /// Gets or sets the name of repository.
        /// </summary>
        /// <value>
        /// The name of the repository.
        /// </value>
        public string RepositoryName { get; set; }

        /// <summary>
        /// Gets or sets the database item category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the type of the database.
        /// </summary>
        /// <value>
        /// The type of the db.
        /// </value>
        public DbObjectType Type { get; set; }
    }
}
