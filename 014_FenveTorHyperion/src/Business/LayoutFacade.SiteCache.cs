namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Administration;

    /// <summary>
    /// View access of a given user (not the signed-in one), for requests of the site cache.
    /// </summary>
    public static partial class LayoutFacade
    {
        /// <summary>
        /// Checks that the user may use the view: a view with no groups is open to everyone,
        /// otherwise the user must belong to one of its groups (names compared ignoring case).
        /// Gives the view's repository (transactionName) and precondition (applicationName), the
        /// scope within which the view's documents are found. An unknown view throws an
        /// ArgumentException, a refused one an UnauthorizedAccessException.
        /// </summary>
        public static void CheckAccesToViewForUser(EnterpriseUser user, string viewID, out string transactionName, out string applicationName)
        {
            var view = GetServerViewLayout(viewID, true);
            var viewGroups = view.RepositoryView.Groups;
            if (viewGroups != null && viewGroups.Count > 0)
            {
                var userGroups = DaldeVik.Application.Resolve<IServerAdministrationService>().GetGroupsForUser(user) ?? Enumerable.Empty<EnterpriseUserGroup>();
                if (!userGroups.Any(gu => viewGroups.Any(gv => string.Equals(gu.Name, gv.Name, StringComparison.OrdinalIgnoreCase))))
                {
                    throw new UnauthorizedAccessException(string.Format("User '{0}' has no access to view '{1}'.", user.Name, viewID));
                }
            }
            transactionName = view.RepositoryName;
            applicationName = view.PreconditionID;
        }
    }
}
