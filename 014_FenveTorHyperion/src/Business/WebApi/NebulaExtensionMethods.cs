/*
 * Strips hidden accounts from user and group lists by case-insensitive name, but only when
 * Custom.IsHosted is set and SecurityUtils reports neither IIS nor the built-in administrator.
 * Otherwise the input list passes through untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public static class NebulaExtensionMethods
    {
        public static List<EnterpriseUser> FilterUsersForNebula(this List<EnterpriseUser> users)
        {
            if (Custom.IsHosted && !SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator())
            {
                var exclusionList = new List<string> { Custom.AdminAccountName, Custom.ServiceAccountName };
                exclusionList.AddRange(Custom.SystemUsers);
                // A user is dropped if its name matches any entry ignoring case, so "ADMIN" and
                // "admin" count as the same name. The result is a new list.
                return users.Where(x => !exclusionList.Any(y => x.Name.Equals(y, StringComparison.OrdinalIgnoreCase))).ToList();
            }
            // Returns the caller's own instance, not a copy.
            return users;
        }
        public static List<EnterpriseUserGroup> FilterGroupsForNebula(this List<EnterpriseUserGroup> groups)
        {
            if (Custom.IsHosted && !SecurityUtils.IsBrowserRunningOnIisOrUserIsBuiltinAdministrator())
            {
                // Only the system group names are excluded here, with no admin or service entries
                // added.
                var exclusionList = Custom.SystemGroups;
                return groups.Where(x => !exclusionList.Any(y => x.Name.Equals(y, StringComparison.OrdinalIgnoreCase))).ToList();
            }
            return groups;
        }
    }
}
