/*
 * Gives client code user, group, linked Windows account, avatar and permission operations by
 * forwarding each call to a remote IUserManagementService contract. Every public method has the
 * same shape. It asks the base class for a fresh channel wrapper through CreateChannel, calls one
 * contract operation with its arguments unchanged, and disposes the wrapper before returning. This
 * class keeps no state between calls, so its methods can be called in any order, and each call
 * pays for its own channel setup. Connection details and credentials are held only by the base
 * class, fixed at construction.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Client.Services;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// The generic argument ties CreateChannel to the user management contract, so every wrapper
    /// below exposes that contract as its Client property.
    /// </summary>
    public class UserManagementService : ServiceProxyBase<IUserManagementService>
    {
        /// <summary>
        /// Internal, so only code in this assembly can build a proxy. The address, credentials and
        /// optional LocalBces (null by default) go straight to the base together with the fixed
        /// service name "UserManagementService".
        /// </summary>
        internal UserManagementService (Uri serverAddress,
            string userName, string password, LocalBces localBces = null)
                : base(serverAddress, "UserManagementService",
                userName, password, localBces)
        {
        }

        public EnterpriseUser GetEnterpriseUserForCurrentUser()
        {
            // The using block disposes the wrapper whether the remote call returns or throws, so
            // no channel outlives a single method call.
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The identity is read on the client side, so it describes the account running
                // this process.
                WinIdentityInfo wii = WinIdentityInfo.Current;
                // Uses the same contract operation as EnsureUserRegistrationFromWinID below; this
                // method just supplies the current identity instead of taking one from the caller.
                return wrapper.Client.EnsureUserRegistrationFromWinID(wii);
            }
        }

        public EnterpriseUser EnsureUserRegistrationFromWinID (WinIdentityInfo identity)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The identity is sent as given; null or incomplete identities are not checked
                // here and are left to the contract operation.
                return wrapper.Client.EnsureUserRegistrationFromWinID(identity);
            }
        }

        public EnterpriseUser EnsureUserRegistrationFromName(string userName)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Same kind of call keyed by a plain name instead of a Windows identity; the name
                // is not trimmed or checked before sending.
                return wrapper.Client.EnsureUserRegistrationFromName(userName);
            }
        }

        public EnterpriseUserCollection GetUsers(int pageStart, int pageSize, string nameFilter = null)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // pageStart, pageSize and nameFilter are forwarded unchanged with no range checks
                // here; leaving out nameFilter sends null.
                return wrapper.Client.GetUsers(pageStart, pageSize, nameFilter);
            }
        }

        /// <summary>
        /// Get associated accounts for a set of users 
        /// </summary>
        /// <param name="bcUserIDs">The set of user IDs.</param>
        /// <returns>Associated accounts collection, one collection of accounts per one user.</returns>
        public List<List<WinIdentityInfo>> GetAssociatedAccounts(List<int> bcUserIDs)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The list is passed through as is; how each inner list lines up with an ID in
                // bcUserIDs comes from the remote result, not from any matching done here.
                return wrapper.Client.GetAssociatedAccounts(bcUserIDs);
            }
        }

        public EnterpriseUserGroupCollection GetGroups(int pageStart, int pageSize, string nameFilter = null)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Paging works as in GetUsers: no bounds checks, and a missing filter is sent as
                // null.
                return wrapper.Client.GetGroups(pageStart, pageSize, nameFilter);
            }
        }

        public EnterpriseUser CreateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // currentUserID and the account list travel with the new user in one call, so the
                // user and its linked accounts are submitted together; the returned object comes
                // from the remote call, not the argument.
                return wrapper.Client.CreateUser(user, currentUserID, accounts);
            }
        }

        public EnterpriseUserGroup CreateGroup(EnterpriseUserGroup group, int createByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Returns the group produced by the remote call rather than the argument passed
                // in.
                return wrapper.Client.CreateGroup(group, createByUserID);
            }
        }

        public void UpdateUser(EnterpriseUser user, int currentUserID, List<WinIdentityInfo> accounts)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Nothing is returned, so a caller learns of a failed update only through an
                // exception from the client call, and the using block still disposes the wrapper
                // in that case.
                wrapper.Client.UpdateUser(user, currentUserID, accounts);
            }
        }

        public void UpdateGroup(EnterpriseUserGroup group, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                wrapper.Client.UpdateGroup(group, updateByUserID);
            }
        }

        public void DeleteUser(int userID, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Void, unlike TryDeleteUser below, which reports its outcome through a bool; each
                // of the two opens its own channel.
                wrapper.Client.DeleteUser(userID, updateByUserID);
            }
        }

        /// <summary>
        /// Attempt to delete a user from the database.
        /// </summary>
        /// <param name="userID">The user ID.</param>
        /// <param name="updateByUserID">The current user ID.</param>
        /// <returns>True if operation succeeded, false if there're still dependent objects in the database.</returns>
        public bool TryDeleteUser(int userID, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The bool is returned from inside the using block, so the wrapper is disposed
                // after the value is read and before the caller receives it.
                return wrapper.Client.TryDeleteUser(userID, updateByUserID);
            }
        }

        public void DeleteGroup(int groupID, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                wrapper.Client.DeleteGroup(groupID, updateByUserID);
            }
        }

        public void AssignUsersIntoGroup(int groupID, List<int> userIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // IsLocalAdmin is forwarded as a single flag for the whole userIDColl batch, so
                // one call cannot give different values to different users.
                wrapper.Client.AssignUsersIntoGroup(groupID, userIDColl, updateByUserID, IsLocalAdmin);
            }
        }

        public void RemoveUsersFromGroup(int groupID, List<int> userIDColl, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The whole ID list goes in one remote call; an empty or null list is sent as is.
                wrapper.Client.RemoveUsersFromGroup(groupID, userIDColl, updateByUserID);
            }
        }

        public void RemoveGroupsForUser(int bcUserID, List<int> groupIDColl, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Mirror of AssignGroupsForUser, taking one user and many groups, where
                // RemoveUsersFromGroup takes one group and many users.
                wrapper.Client.RemoveGroupsForUser(bcUserID, groupIDColl, updateByUserID);
            }
        }

        public void AssignGroupsForUser(int userID, List<int> groupIDColl, int updateByUserID, bool IsLocalAdmin)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // As with AssignUsersIntoGroup, one IsLocalAdmin value applies to every group in
                // groupIDColl.
                wrapper.Client.AssignGroupsForUser(userID, groupIDColl, updateByUserID, IsLocalAdmin);
            }
        }

        public void AssignSubGroupsToGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Nesting is sent as one main group ID plus a list of sub-group IDs; this method
                // does no checking of the nesting before sending.
                wrapper.Client.AssignSubGroupsToGroup(mainGroupID, subGroupIDColl, updateByUserID);
            }
        }

        public void RemoveSubGroupsFromGroup(int mainGroupID, List<int> subGroupIDColl, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                wrapper.Client.RemoveSubGroupsFromGroup(mainGroupID, subGroupIDColl, updateByUserID);
            }
        }

        public List<EnterpriseUserGroup> GetSubGroupsForGroup(int groupID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Read counterpart of AssignSubGroupsToGroup and RemoveSubGroupsFromGroup; the
                // list comes back exactly as the remote call returns it.
                return wrapper.Client.GetSubGroupsForGroup(groupID);
            }
        }

        public EnterpriseUserCollection GetUsersFromGroup(int groupID, int pageStart, int pageSize, string nameFilter = null)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Same paging parameters as GetUsers, narrowed to one groupID.
                return wrapper.Client.GetUsersFromGroup(groupID, pageStart, pageSize, nameFilter);
            }
        }

        public List<EnterpriseUserGroup> GetGroupsForUser(int userID, bool recursive)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The recursive flag is forwarded unchanged; this method does no walking of group
                // nesting itself.
                return wrapper.Client.GetGroupsForUser(userID, recursive);
            }
        }

        public EnterpriseUser GetUserByName(string name)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The name is sent as given, with no trimming or case change here.
                return wrapper.Client.GetUserByName(name);
            }
        }

        public EnterpriseUser GetUserByID (int bcid)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Nothing is cached, so repeated lookups of the same bcid each open a channel and
                // reach the remote service.
                return wrapper.Client.GetUserByID(bcid);
            }
        }

        /// <summary>
        /// Get the ECM registered user for a specified WinID.
        /// </summary>
        /// <param name="wid">The right-selected Windows account.</param>
        /// <returns>The registered user if found, otherwise null.</returns>
        public EnterpriseUser GetRegisteredUserForWID(WinIdentityInfo wid)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The result is returned unchanged, so a null from the remote call reaches the
                // caller as null.
                return wrapper.Client.GetRegisteredUserForWID(wid);
            }
        }

        public void UpdateAssociatedAccounts(int userID, List<WinIdentityInfo> accounts, int updateByUserID)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Sends the full account list for userID in one call; this is the same kind of
                // list that CreateUser and UpdateUser accept.
                wrapper.Client.UpdateAssociatedAccounts(userID, accounts, updateByUserID);
            }
        }

        public byte[] GetAvatar (EnterpriseUser user)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The whole EnterpriseUser is sent, not just an ID, and the image bytes come back
                // as one array.
                return wrapper.Client.GetAvatar(user);
            }
        }

        /// <summary>
        /// Assigns the avatar to an existing user. 
        /// 
        /// '0' sized array removes the user avatar.
        /// If the avatar image is wider and higher than 32, it will be scaled down to 32x32.
        /// </summary>
        /// <param name="avaterBytes">The avaterData represents the image as byte array.
        /// The byte array should represent real Jpeg, Bmp, Gif, TIFF or PNG image.
        /// </param>
        /// <param name="user">The user for which the avatar shoud be assigned.</param>
        /// <returns>True if successfull.</returns>
        public bool SetAvatar(byte[] avaterBytes, EnterpriseUser user)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The byte array is not inspected here; format, size and the zero-length case are
                // all handled by the remote operation.
                return wrapper.Client.SetAvatar(avaterBytes, user);
            }
        }

        public bool RemoveAvatar(EnterpriseUser user)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // This is a separate contract operation from passing an empty array to SetAvatar.
                return wrapper.Client.RemoveAvatar(user);
            }
        }

        public EnterpriseUser GetUserByAccountName(string accountName, string defaultDomainName)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Both strings are forwarded untouched; this method does no splitting or joining
                // of account and domain names.
                return wrapper.Client.GetUserByAccountName(accountName, defaultDomainName);
            }
        }

        public List<FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission> GetEnterprisePermissionsForUser (int userID)
        {
            // The fully qualified names refer to the Configurations contract and the Security
            // EnterprisePermission type, both namespaces that the using directives at the top
            // already import.
            using (ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Configurations.IUserManagementService> wrapper = CreateChannel())
            {
                return wrapper.Client.GetEnterprisePermissionsForUser(userID);
            }
        }

        public List<FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission> GetEnterprisePermissionsForUserGroup (int groupID)
        {
            using (ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Configurations.IUserManagementService> wrapper = CreateChannel())
            {
                return wrapper.Client.GetEnterprisePermissionsForUserGroup(groupID);
            }
        }

        public void UpdateEnterprisePermissionsForUserGroup(int groupID, List<FenveTor.EnterpriseService.Contracts.DataContracts.Security.EnterprisePermission> permissions, int updateByUserID)
        {
            using (ServiceClientWrapper<FenveTor.EnterpriseService.Contracts.Configurations.IUserManagementService> wrapper = CreateChannel())
            {
                // The permission list is sent whole in one call together with updateByUserID.
                wrapper.Client.UpdateEnterprisePermissionsForUserGroup(groupID, permissions, updateByUserID);
            }
        }

        public EnterpriseUserCollection GetSubordinates(int userID, bool not)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // The flag named not is forwarded unchanged; whatever it selects is decided by the
                // contract operation.
                return wrapper.Client.GetSubordinates(userID, not);
            }
        }

        /// <summary>
        /// Gets the reason information for set of user names. 
        /// </summary>
        /// <param name="userNames">The user names.</param>
        /// <param name="state">The user state options.</param>
        /// <returns>The collection that matches the user name set.</returns>
        public EnterpriseUserInfoCollection GetUsersInfo(IList<string> userNames, EnterpriseUserState state)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // userNames is typed as IList, so both arrays and lists can be passed; state is
                // forwarded as given.
                return wrapper.Client.GetUsersInfo(userNames, state);
            }
        }

        /// <summary>
        /// Gets the user info for the users from specified group.
        /// </summary>
        /// <param name="groupID">The group identifier.</param>
        /// <param name="state">Users state mode.</param>
        /// <returns>The collection of users in group.</returns>
        public EnterpriseUserInfoCollection GetGroupUsersInfo(int groupID, EnterpriseUserState state)
        {
            using (ServiceClientWrapper<IUserManagementService> wrapper = CreateChannel())
            {
                // Group counterpart of GetUsersInfo, taking a group ID in place of a list of
                // names.
                return wrapper.Client.GetGroupUsersInfo(groupID, state);
            }
        }
    }
}
