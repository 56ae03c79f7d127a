// Configuration archive classes that ConfigurationExportTask writes and ConfigurationImportTask reads
// (SecurityConfiguration.xml, MetaDataConfiguration.xml); the namespace is the one beside FilterConfiguration.
namespace FenveTor.Explorer.Common.Configurations
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Security;

    /// <summary>
    /// The metadata section of the archive. Its property definitions and types are grouped by what
    /// they apply to: documents, object tags and projects. None of the lists is initialized, so an
    /// absent section stays null and a reader must check for it.
    /// </summary>
    [Serializable]
    public class MetaDataConfiguration
    {
        public List<PropertyDefinition> DocumentProperties { get; set; }

        public List<PropertyDefinition> ObjectTagProperties { get; set; }

        public List<PropertyDefinition> ProjectProperties { get; set; }

        public List<DocumentType> DocumentTypes { get; set; }

        public List<ObjectTagType> ObjectTagTypes { get; set; }

        public List<AreaType> ProjectTypes { get; set; }

        public List<DocumentReferenceType> DocumentReferenceTypes { get; set; }

        public List<ObjectTagReferenceType> ObjectTagReferenceTypes { get; set; }
    }

    /// <summary>
    /// The security section of the archive. Like MetaDataConfiguration, every list is null until it
    /// is assigned.
    /// </summary>
    [Serializable]
    public class SecurityConfiguration
    {
        public List<GlobalPermissions> GlobalPermissions { get; set; }

        public List<UserRole> UserRoles { get; set; }

        public List<PermissionLevel> PermissionLevels { get; set; }

        public List<MembershipAssignment> Membership { get; set; }

        public List<string> DocumentHierarchyLevels { get; set; }

        public List<string> ObjectTagHierarchyLevels { get; set; }

        public List<SecurityDescriptor> DocumentHierarchyNodes { get; set; }

        public List<SecurityDescriptor> ObjectTagHierarchyNodes { get; set; }

        public List<RoleAssignment> ProjectProfiles { get; set; }
    }

    [Serializable]
    public class GlobalPermissions
    {
        /// <summary>
        /// Starts with an empty list, so Permissions is not null after default construction.
        /// </summary>
        public GlobalPermissions() { Permissions = new List<ItemPermission>(); }

        public GlobalPermissions(string groupName, List<ItemPermission> permissions)
        {
            GroupName   = groupName;
            // Copies the list, so later changes to the caller's list do not affect this object;
            // passing null throws ArgumentNullException.
            Permissions = new List<ItemPermission>(permissions);
        }

        public string GroupName { get; set; }

        public List<ItemPermission> Permissions { get; set; }
    }

    [Serializable]
    public class UserRole
    {
        public UserRole() { }

        public UserRole(string name, string description)
        {
            Name        = name;
            Description = description;
        }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Refers to the group, the user and the role by name only, so these names must match the
    /// entries elsewhere in the archive.
    /// </summary>
    [Serializable]
    public class MembershipAssignment
    {
        public string GroupName { get; set; }

        public string UserName { get; set; }

        public string UserRoleName { get; set; }
    }

    /// <summary>A hierarchy node, by its level values, with the role assignments of its profile.</summary>
    [Serializable]
    public class SecurityDescriptor
    {
        /// <summary>
        /// Both lists start empty rather than null, unlike the lists of the two section classes.
        /// </summary>
        public SecurityDescriptor()
        {
            LevelValues = new List<string>();
            Assignments = new List<RoleAssignment>();
        }

        public List<string> LevelValues { get; set; }

        public List<RoleAssignment> Assignments { get; set; }
    }
}
