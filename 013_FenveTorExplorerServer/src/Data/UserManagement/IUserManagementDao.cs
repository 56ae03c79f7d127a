namespace FenveTor.ExplorerServer.Data.UserManagement
{
	using System.Collections.Generic;
	using System.Linq;
	using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
	using FenveTor.ExplorerServer.Data.DataTransferObjects;
	using FenveTor.ExplorerServer.Data.Transactions;

	/// <summary>
	/// Interface for user management functionalities
	/// specific to the Explorer schema
	/// </summary>
	public interface IUserManagementDao
	{
		/// <summary>
		/// Get user/part names by their IDs
		/// No exception or error if there is a missing user
		/// </summary>
		/// <returns>user names; may be less than those requested by ids</returns>
		List<string> GetUserNamesFromIDs(IEnumerable<int> ids);

		/// <summary>
		/// Gets the ID of a user
		/// throws and exception if the user name  cannot be found
		/// </summary>
		int GetUserIDByName(string name);

		/// <summary>
		/// Gets the specified user from DB by ID
		/// </summary>
		DbExplorerUser GetUserByID(int userID);

		/// <summary>
		/// Gets the specified user group from DB by ID
		/// </summary>
		DbExplorerUserGroup GetUserGroupByID(int groupID);

		/// <summary>
		/// Ensures an explorer user with the given name exists on the database
		/// </summary>
		int EnsureExplorerUserExists(string userName);

		/// <summary>
		/// To be used for creating internal users, users not found in Windows groups,
		/// </summary>
		int EnsureExplorerUserExists2(string userName, DbWrappedTransactionBase tx);

		/// <summary>
		/// Ensures an explorer user group with the given name exists on the database
		/// </summary>
		DbExplorerUserGroup EnsureExplorerUserGroupExists(EnterpriseUserGroup group);

		/// <summary>
		/// Ensures the explorer user groups exist on the database,
		/// returns the EUG's, with ID set
		/// </summary>
		List<DbExplorerUserGroup> GetExplorerUserGroups(List<EnterpriseUserGroup> groups);
	}
}
