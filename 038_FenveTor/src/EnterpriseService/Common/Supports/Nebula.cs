/*
 * Holds deployment settings read from application configuration. Default supplies a fresh instance
 * when no configuration exists, and Custom chooses between the configured one and Default.
 * IsSystemAccount matches names against the configured service and admin accounts, but only in
 * hosted mode. HasAccessToScope checks a user and their groups against per-view name lists from
 * ViewUserGroups; that list is static, shared by all instances, and reread from configuration when
 * it is more than ten seconds old.
 */
using FenveTor.Afx.Extensions.AppConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace FenveTor.EnterpriseService.Common.Supports
{
    [Serializable()]
    public class Nebula
    {
        /// <summary>
        /// _vugUpdated starts at type initialization and _vug starts null, so the first
        /// ViewUserGroups read always loads from configuration.
        /// </summary>
        private static DateTime _vugUpdated = DateTime.Now;

        private static List<UsersAndGroups> _vug;

        public static Nebula Default
        {
            get
            {
                // A new object is built on every access, so callers can change its lists without
                // affecting others. Properties not set here keep their type defaults, e.g. batch
                // sizes of 0 and null account names.
                return new Nebula()
                {
                    IsHosted = false,
                    AnalyticsDomain = "https://analytics.cloud-service.example",
                    SystemGroups = new List<string>(),
                    SystemUsers = new List<string>(),
                    PublishingQueueAdministratorGroups = new List<string>(),
                    PortalGroupId2ExplorerGroupNameMap = new Dictionary<string, string>(),
                    SystemGroupsSecurityAssignments = new List<MeridianSecurityAssignment>(),
                    DontAddPropertiesInProfiles = new List<string>(),
                    AutoRender = false
                };
            }
        }

        public static Nebula Custom
        {
            get
            {
                // The configuration is checked and read on every access; no instance is kept here.
                return AppConfigManager.HasConfiguration<Nebula>() ? AppConfigManager.GetConfiguration<Nebula>() : Default;
            }
        }

        #region IsHosted

        public bool IsSystemAccount(IIdentity identity)
        {
            if (identity == null)
            {
                return false;
            }

            // Delegates to the string overload, so identity.Name must equal a configured account
            // name exactly apart from case. A non-match is logged at information level.
            if (IsSystemAccount(identity.Name))
            {
                return true;
            }

            LogFacade.WriteInformation("'" + identity.Name + "' is not a Nebula system account.");

            return false;
        }

        /// <summary>
        /// Is the passed in username the system account for this instance?!
        /// </summary>
        /// <param name="userName">username</param>
        /// <returns>true if user name is the system account from config else false</returns>
        public bool IsSystemAccount(string userName)
        {
            // Outside hosted mode, no account counts as a system account. Names are compared
            // whole, so e.g. "CORP\svc" matches only if the configured name includes the same
            // domain.
            if (userName == null || !IsHosted)
            {
                return false;
            }

            return userName.Equals(ServiceAccountName, StringComparison.OrdinalIgnoreCase) || 
                   userName.Equals(AdminAccountName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gates the string IsSystemAccount check.
        /// </summary>
        public bool IsHosted { get; set; }

        #endregion IsHosted

        public bool DisablePrintFromViewer { get; set; }

        public string TenantId { get; set; }

        public string MachineName { get; set; }

        public string AnalyticsDomain { get; set; }

        public string ServiceAccountName { get; set; }

        public string AdminAccountName { get; set; }

        public bool UseAzureStreamService { get; set; }

        public List<string> SystemGroups { get; set; }

        public List<string> PublishingQueueAdministratorGroups { get; set; }
        
        public List<string> SystemUsers { get; set; }

        public string WalkMeScriptUrl { get; set; }

        public bool DisableProjectTypeSync { get; set; }

        public string ThumbnailToolPath { get; set; }

        public bool UseExternalViewSecurity { get; set; }

        public bool UseExternalViewConfiguration { get; set; }

        public bool UseCustomPortalProperties { get; set; }

        public Dictionary<string, string> PortalGroupId2ExplorerGroupNameMap { get; set; }

        public List<MeridianSecurityAssignment> SystemGroupsSecurityAssignments { get; set; }

        public bool EnableCpf { get; set; }

        public bool Audit2Portal { get; set; }

        public bool EnableDocumentCloudSync { get; set; }

        public bool EnableAssetCloudSync { get; set; }

        public bool PhaseOutAssets { get; set; }

        public int DocumentCloudSyncBatchSize { get; set; }

        public int AssetCloudSyncBatchSize { get; set; }


        public bool HasAccessToScope(string viewId, EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser user, List<EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup> groups)
        {
            // An empty or unknown view id throws rather than denying access. Access is then
            // granted by, in order: an empty name list, the user's name, the "*" wildcard, or any
            // of the group names. View ids match ignoring case; user and group names match
            // case-sensitively through List.Contains.
            if (String.IsNullOrWhiteSpace(viewId)) { throw new Exception("Invalid scope view id."); }
            var v = ViewUserGroups.FirstOrDefault(v1 => v1.ViewId.Equals(viewId, StringComparison.InvariantCultureIgnoreCase));
            if (v == null) { throw new Exception($"Invalid scope view id '{viewId}'."); }
            // An empty list grants access to everyone, but a null list makes every check below
            // false and so denies access.
            if (v.UserGroupNames?.Count == 0) { return true; }
            if ((v.UserGroupNames?.Contains(user.Name) ?? false) || (v.UserGroupNames?.Contains("*") ?? false)) { return true; }
            foreach (var userGroup in groups) { if (v.UserGroupNames?.Contains(userGroup.Name) ?? false) { return true; } }
            return false;
        }

        public List<string> DontAddPropertiesInProfiles { get; set; }

        public bool ImportScopeFromPath { get; set; }

        public bool ImportByDocumentType { get; set; }

        public string ImportRevisionSeparator { get; set; }

        public bool AutoRender { get; set; }

        public string PlatformWebApiUrl { get; set; }

        public static List<UsersAndGroups> ViewUserGroups
        {
            get
            {
                // The cache is refreshed when unset or more than ten seconds old. A missing
                // NebulaViews configuration gives an empty list, so every HasAccessToScope call
                // then throws for an unknown view id.
                if (_vug == null || DateTime.Now.Subtract(_vugUpdated).TotalSeconds > 10)
                {
                    _vug = AppConfigManager.HasConfiguration<NebulaViews>() ? AppConfigManager.GetConfiguration<NebulaViews>().ViewUserGroups : new List<UsersAndGroups>();
                    _vugUpdated = DateTime.Now;
                }
                return _vug;
            }
        }
    }

    [Serializable()]
    public class UsersAndGroups
    {
        public string ViewId { get; set; }
        public List<string> UserGroupNames { get; set; }
    }

    [Serializable()]
    public class NebulaViews
    {
        public List<UsersAndGroups> ViewUserGroups { get; set; }
    }

    [Serializable]
    public class MeridianSecurityAssignment
    {
        public string Name { get; set; }
        public string RoleCode { get; set; }
    }
}
