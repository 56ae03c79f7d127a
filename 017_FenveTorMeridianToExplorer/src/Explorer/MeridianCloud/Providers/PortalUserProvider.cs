/*
 * Resolves a user name to a portal user id. The full user list is loaded from the portal service
 * on first lookup and cached on the instance. Blank or unknown names fall back to a fixed
 * platform-administrator id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers {
    internal class PortalUserProvider: IPortalUserProvider {
        List<Meridian360User> _allUsers;
        private readonly Guid _platformAdministrator = new Guid("393BC11B-C71F-4B8A-B9CC-C37482017429");

        public Guid GetMeridian360UserId(string userName) {
            if(string.IsNullOrWhiteSpace(userName))
                return _platformAdministrator;

            if(_allUsers == null) {
                _allUsers = Wcf.Catalog.GetService<IBCMeridian360Service>().GetAllUsersEx(string.Empty);
            }

            // Either Name or FullName may match, ignoring case, and the first user that matches
            // wins.
            var foundUser = _allUsers.FirstOrDefault(u=>u.Name.Equals(userName, StringComparison.OrdinalIgnoreCase)||u.FullName.Equals(userName, StringComparison.OrdinalIgnoreCase));

            return foundUser?.Id ?? _platformAdministrator;
        }
    }
}
