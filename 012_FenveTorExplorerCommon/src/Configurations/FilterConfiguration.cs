namespace FenveTor.Explorer.Common.Configurations
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;

    /// <summary>
    /// Represents a container for the various types of filters available for a given taskflow.
    /// </summary>
    [Serializable]
    public class FilterConfiguration
    {
        /// <summary>
        /// Gets or sets the document filters.
        /// </summary>
        public List<DocumentQueryDefinition> DocumentFilters { get; set; }

        /// <summary>
        /// Gets or sets the object tag filters.
        /// </summary>
        public List<ObjectTagQueryDefinition> ObjectTagFilters { get; set; }

        /// <summary>
        /// Gets or sets the project filters.
        /// </summary>
        public List<AreaQueryDefinition> ProjectFilters { get; set; }
    }
}
