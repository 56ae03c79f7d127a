namespace FenveTor.Explorer.Common.Configurations
{
    using System;

    /// <summary>
    /// Represents a simple tuple of two strings putting a
    /// UserRole name into relation with a PermissionLevel name.
    /// </summary>
    [Serializable]
    public class RoleAssignment
    {
        /// <summary>
        /// Required for serialization.
        /// </summary>
        public RoleAssignment() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:RoleAssignment"/> class.
        /// </summary>
        /// <param name="userRoleName">Name of the user role.</param>
        /// <param name="permissionLevelName">Name of the permission level.</param>
        public RoleAssignment(string userRoleName, string permissionLevelName)
        {
            // Both values are stored as given, with no check that the role or level name exists or
            // is non-null.
            UserRoleName        = userRoleName;
            PermissionLevelName = permissionLevelName;
        }

        /// <summary>
        /// Gets the name of the user role.
        /// </summary>
        public string UserRoleName { get; set; }

        /// <summary>
        /// Gets the name of the permission level.
        /// </summary>
        public string PermissionLevelName { get; set; }
    }
}
