namespace FenveTor.Hyperion.Supports
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.Hyperion.Business;

    public static partial class SecurityUtils
    {
        /// <summary>
        /// Allows or forbids the user to sign in with a user name and password (forms
        /// authentication) instead of a Windows account.
        /// </summary>
        public static void EnableFormsAuthentication(EnterpriseUser user, bool enable)
        {
            using (var proxy = ProxyFacade.GetUserManagementClientContract())
                proxy.Client.EnableFormsAuthentication(user.BCID, 0, enable);
        }

        /// <summary>
        /// Allows or forbids forms authentication for every user of the group.
        /// </summary>
        public static void EnableFormsAuthentication(EnterpriseUserGroup group, bool enable)
        {
            using (var proxy = ProxyFacade.GetUserManagementClientContract())
                proxy.Client.EnableFormsAuthentication(0, group.BCID, enable);
        }

        /// <summary>
        /// Clears the security tokens of every user of the group: the stored ones of the Enterprise
        /// Service and those this web application holds, so the members must sign in again. True
        /// when the Enterprise Service cleared them.
        /// </summary>
        public static bool ClearSecurityToken(EnterpriseUserGroup group)
        {
            using (var proxy = ProxyFacade.GetUserManagementClientContract())
            {
                var members = proxy.Client.GetUsersFromGroup(group.BCID, 0, int.MaxValue, null);
                if (members != null && members.Items != null)
                {
                    foreach (var user in members.Items)
                        ClearSecurityToken(user);
                }
                return proxy.Client.ClearSecurityToken(0, group.BCID);
            }
        }
    }
}
