/*
 * Maps enterprise identity users and groups to explorer-side records. A user yields an int, a
 * group yields a DbExplorerUserGroup, and a list of groups yields a list of them.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Business.Security
{
	public interface IUserManagementManager
	{
		int EnsureExplorerUserExists(EnterpriseUser user);
        DbExplorerUserGroup EnsureExplorerUserGroupExists(EnterpriseUserGroup group);
		List<DbExplorerUserGroup> GetExplorerUserGroups(List<EnterpriseUserGroup> groups);
	}
}
