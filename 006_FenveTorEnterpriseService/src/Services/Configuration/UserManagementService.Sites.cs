/*
 * Handles sites and their group membership by delegating reads and writes to DbSecurityDao. Each
 * create, update, delete or membership change is followed by WriteAuditTrail, which records the
 * acting user's ID and the site's name. DeleteSite, AddGroupsToSite and RemoveGroupsFromSite look
 * the site up first and silently do nothing, with no audit entry, when the ID is unknown.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.Services.Configuration
{
    /// <summary>
    /// The site members of IUserManagementService, on the site methods of DbSecurityDao; changes
    /// are audited like the group changes.
    /// </summary>
    public sealed partial class UserManagementService
    {
        public List<EnterprisePermission> GetEnterprisePermissionsForCurrentUser(int userID)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetEnterprisePermissionsForUser(userID);
        }

        public EnterpriseSite GetSiteByID(int bcid)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSiteByID(bcid);
        }

        public EnterpriseSite GetSiteByName(string name)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSiteByName(name);
        }

        /// <summary>
        /// The audit uses the name of the site the DAO returns, not the name passed in.
        /// </summary>
        public EnterpriseSite CreateSite(EnterpriseSite site, int updateByUserID)
        {
            var createdSite = PersistanceHelper.GetDao<DbSecurityDao>().CreateSite(site);
            WriteAuditTrail(updateByUserID, AuditActionType.CreateSite, createdSite.Name);
            return createdSite;
        }

        /// <summary>
        /// There is no existence check here, unlike delete and the group changes; the audit records
        /// the name that was passed in.
        /// </summary>
        public void UpdateSite(EnterpriseSite site, int updateByUserID)
        {
            PersistanceHelper.GetDao<DbSecurityDao>().UpdateSite(site);
            WriteAuditTrail(updateByUserID, AuditActionType.UpdateSite, site.Name);
        }

        public void DeleteSite(int siteID, int updateByUserID)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            // The lookup is needed because the audit entry uses the site's name, which cannot be
            // read once the row is gone.
            var site = dao.GetSiteByID(siteID);
            if (site != null)
            {
                dao.DeleteSite(siteID);
                WriteAuditTrail(updateByUserID, AuditActionType.DeleteSite, site.Name);
            }
        }

        /// <summary>
        /// Paging, sorting and the name filter are passed straight to the DAO, which interprets
        /// them.
        /// </summary>
        public EnterpriseSiteCollection GetSites(int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSites(pageStart, pageSize, sorting, isAsc, nameFilter);
        }

        /// <summary>
        /// Same paging as GetSites, limited by the DAO to the sites that userID administers.
        /// </summary>
        public EnterpriseSiteCollection GetSitesForAdmin(int userID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSitesForAdmin(userID, pageStart, pageSize, sorting, isAsc, nameFilter);
        }

        public EnterpriseUserGroupCollection GetSiteGroups(int siteID, int pageStart, int pageSize, string sorting = null, bool isAsc = true, string nameFilter = null)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetSiteGroups(siteID, pageStart, pageSize, sorting, isAsc, nameFilter);
        }

        public void AddGroupsToSite(int siteID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var site = dao.GetSiteByID(siteID);
            if (site != null)
            {
                // Local admins skip the manager-permission check. For everyone else the check runs
                // before the DAO call, so if it throws, no groups are added and nothing is
                // audited.
                if (!IsLocalAdmin)
                {
                    CheckUserManagerPermissions(groupIDColl, updateByUserID);
                }

                dao.AddGroupsToSite(siteID, groupIDColl);
                // The audit entry records the group IDs that were requested, whether or not they
                // were already members.
                WriteAuditTrail(updateByUserID, AuditActionType.AddGroupsToSite, site.Name, null, groupIDColl);
            }
        }

        public void RemoveGroupsFromSite(int siteID, List<int> groupIDColl, int updateByUserID)
        {
            var dao = PersistanceHelper.GetDao<DbSecurityDao>();
            var site = dao.GetSiteByID(siteID);
            if (site != null)
            {
                // Unlike the add, the removal does no permission check, whoever the caller is.
                dao.RemoveGroupsFromSite(siteID, groupIDColl);
                WriteAuditTrail(updateByUserID, AuditActionType.RemoveGroupsFromSite, site.Name, null, groupIDColl);
            }
        }
    }
}
