namespace FenveTor.EnterpriseService.Data.Packages
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;
    using FenveTor.Logging;
    using Polly;

    /// <summary>
    /// Import package dao
    /// </summary>
    public abstract class DbImportProfilePermissionDao : DbGenericDao<ImportProfilePermissionLink>
    {
        #region Policies

        /// <summary>
        /// Retry policy
        /// </summary>
        protected override ISyncPolicy RetryPolicy
        {
            // Statements of this DAO are retried on transient database errors through the shared
            // policy.
            get { return SqlPolicyBuilder.Default.TransientErrorsPolicy; }
        }

        #endregion Policies

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="facade">dao facade</param>
        protected DbImportProfilePermissionDao(DaoFacade facade) : base(facade, "QualeRexProfilePermission")
        {
            // ProfileID and GroupID together form the key; PermissionValue is stored in the
            // Permission column.
            this.TheTable.AddColumn("ProfileID", "ProfileID", false, true, false);
            this.TheTable.AddColumn("GroupID", "GroupID", false, true, false);
            this.TheTable.AddColumn("PermissionValue", "Permission", false, false, false);
        }

        #endregion Ctor

        /// <summary>
        /// Get permissions for profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile ID</param>
        /// <returns>pemrission links</returns>
        public List<ImportProfilePermissionLink> GetPermissionsForProfileCore(DbQueryScope scope, int profileID)
        {
            var tc = 0;
            // All links of the profile are read in one page; sorting by ProfileID gives no defined
            // order among them.
            return this.SelectCore(scope, 0, int.MaxValue, out tc, new List<SortDefinition>() { new SortDefinition("ProfileID", true) }, new PropertyFilter("ProfileID", profileID, OperatorKind.Equal));
        }

        /// <summary>
        /// Get profile IDs for user
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="groupIds">group IDs</param>
        /// <param name="permission">permission</param>
        /// <returns>list of profile IDs</returns>
        public List<int> GetProfileIDsForUserCore(DbQueryScope scope, List<int> groupIds, ImportProfilePermission permission)
        {
            var tc = 0;
            // Only links with exactly the given permission value count; a group holding another
            // value does not grant this one.
            var filter = new PropertyFilter("GroupID", groupIds, OperatorKind.In);
            filter.AddFilter("PermissionValue", (int)permission, OperatorKind.Equal);

            var permissions = this.SelectCore(scope, 0, int.MaxValue, out tc, new List<SortDefinition>() { new SortDefinition("ProfileID", true) }, filter);

            // A profile reachable through several of the groups appears once per link, so the list
            // can hold duplicates.
            return permissions.Select(p => p.ProfileID).ToList();
        }

        /// <summary>
        /// Delete permissions for profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile ID</param>
        public void DeletePermissionsForProfileCore(DbQueryScope scope, int profileID)
        {
            this.DeleteCore(scope, new PropertyFilter("ProfileID", profileID, OperatorKind.Equal));
        }

        /// <summary>
        /// Replace all permissions for a given profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile</param>
        /// <param name="permissions">permission links</param>
        public void ReplaceAllForProfileCore(DbQueryScope scope, int profileID, List<ImportProfilePermissionLink> permissions)
        {
            // Existing links are deleted first, so a null list leaves the profile with no
            // permissions.
            this.DeletePermissionsForProfileCore(scope, profileID);

            if (permissions == null)
                return;

            foreach (var p in permissions)
            {
                // Each link is forced onto this profile before insert, and the caller's objects
                // are changed in place.
                p.ProfileID = profileID;
                this.InsertCore(scope, p);
            }
        }
    }
}
