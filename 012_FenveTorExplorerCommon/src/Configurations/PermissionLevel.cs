namespace FenveTor.Explorer.Common.Configurations
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects.Security;

    /// <summary>
    /// Represents a reusable permission scheme.
    /// </summary>
    [Serializable]
    public class PermissionLevel
    {
        /// <summary>
        /// Required for serialization.
        /// </summary>
        public PermissionLevel() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PermissionLevel"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="permissions">Collection of permissions.</param>
        public PermissionLevel(string name, string description, List<ItemPermission> permissions)
        {
            // The permissions list is copied, so later changes to the caller's list do not affect
            // this level; a null list throws ArgumentNullException.
            Name        = name;
            Description = description;
            // Empty input yields an empty scheme rather than a shared reference.
            Permissions = new List<ItemPermission>(permissions);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the permission scheme.
        /// </summary>
        public List<ItemPermission> Permissions { get; set; }
    }
}
