namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.Hyperion.Business;
    using FenveTor.Hyperion.LocalDtos.Security;

    public static partial class SecurityUtils
    {
        /// <summary>
        /// The site's security roles, each the list of the user groups that hold that enterprise permission.
        /// </summary>
        public static SiteSecuritySpecDto LoadSiteSecuritySpecifications()
        {
            var spec = new SiteSecuritySpecDto();
            // The dictionary values are the spec's own lists, so adding a group to role.Value
            // fills the returned spec.
            var roles = SiteSecurityRoles(spec);
            using (var client = ProxyFacade.GetUserManagementClientContract())
            {
                // Offset 0 and Int32.MaxValue fetch all groups in one page.
                foreach (var group in client.Client.GetGroups(0, Int32.MaxValue, null).Items)
                {
                    // A null answer counts as a group holding no permission.
                    var held = client.Client.GetEnterprisePermissionsForUserGroup(group.BCID) ?? new List<EnterprisePermission>();
                    foreach (var role in roles)
                    {
                        // A group is listed under every role whose permission it holds.
                        if (held.Contains(role.Key))
                            role.Value.Add(group);
                    }
                }
            }
            return spec;
        }

        /// <summary>
        /// Grants each role's permission to the groups listed for it and takes it from the groups that are not;
        /// the groups' other permissions stay as they are.
        /// </summary>
        public static void UpdateSiteSecuritySpecifications(SiteSecuritySpecDto spec)
        {
            var roles = SiteSecurityRoles(spec);
            using (var client = ProxyFacade.GetUserManagementClientContract())
            {
                foreach (var group in client.Client.GetGroups(0, Int32.MaxValue, null).Items)
                {
                    var held = client.Client.GetEnterprisePermissionsForUserGroup(group.BCID) ?? new List<EnterprisePermission>();
                    // Permissions outside the site roles are carried over unchanged.
                    var wanted = held.Where(p => !roles.ContainsKey(p)).ToList();
                    // Groups are matched by BCID, not by reference. A role whose list is null
                    // takes its permission from every group.
                    wanted.AddRange(roles.Where(r => r.Value != null && r.Value.Any(g => g.BCID == group.BCID)).Select(r => r.Key));

                    // The update is skipped when wanted holds the same permissions as held in any
                    // order, so unchanged groups cause no write.
                    if (wanted.Count != held.Count || wanted.Except(held).Any())
                        client.Client.UpdateEnterprisePermissionsForUserGroup(group.BCID, wanted, UserID);
                }
            }
        }

        /// <summary>
        /// The groups of the user, with the groups it belongs to through other groups; none for no user.
        /// </summary>
        public static List<EnterpriseUserGroup> GetGroupsForUser(EnterpriseUser user)
        {
            if (user == null)
                return new List<EnterpriseUserGroup>();

            using (var client = ProxyFacade.GetUserManagementClientContract())
            {
                // The true argument includes groups reached through other groups. A null answer
                // becomes an empty list.
                return client.Client.GetGroupsForUser(user.BCID, true) ?? new List<EnterpriseUserGroup>();
            }
        }

        /// <summary>
        /// These eight permissions are the only ones the methods above read or change.
        /// </summary>
        private static Dictionary<EnterprisePermission, List<EnterpriseUserGroup>> SiteSecurityRoles(SiteSecuritySpecDto spec)
        {
            return new Dictionary<EnterprisePermission, List<EnterpriseUserGroup>>
            {
                { EnterprisePermission.ApplicationAdministrator, spec.ApplicationAdministrator },
                { EnterprisePermission.ManageRepositories, spec.ManageRepositories },
                { EnterprisePermission.ManagePublisher, spec.ManagePublisher },
                { EnterprisePermission.ConfigureExplorerClient, spec.ConfigureExplorerClient },
                { EnterprisePermission.ManageImportProfiles, spec.ManageImportProfiles },
                { EnterprisePermission.ManageUsers, spec.ManageUsers },
                { EnterprisePermission.ViewAuditLog, spec.ViewAuditLog },
                { EnterprisePermission.ManageLayerTranslations, spec.ManageLayerTranslations },
            };
        }
    }
}
