namespace FenveTor.Hyperion.Supports
{
    using System.Collections.Generic;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.Hyperion.Business;

    public static partial class SecurityUtils
    {
        /// <summary>
        /// The groups of the signed-in user, with the groups it belongs to through other groups (as
        /// the Enterprise Service counts them for import profile permissions). None when no user is
        /// signed in.
        /// </summary>
        public static List<EnterpriseUserGroup> GetCurrentUserGroups()
        {
            var user = User;
            if (user == null)
                return new List<EnterpriseUserGroup>();

            using (var proxy = ProxyFacade.GetUserManagementClientContract())
            {
                return proxy.Client.GetGroupsForUser(user.BCID, true) ?? new List<EnterpriseUserGroup>();
            }
        }

        /// <summary>
        /// The enterprise user with the given ID, or null when there is none.
        /// </summary>
        public static EnterpriseUser GetUser(int userID)
        {
            using (var proxy = ProxyFacade.GetUserManagementClientContract())
            {
                return proxy.Client.GetUserByID(userID);
            }
        }
    }
}
