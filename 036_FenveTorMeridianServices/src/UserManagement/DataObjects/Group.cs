/*
 * Wraps one group record so COM clients can read and edit it and manage its members through a
 * remote user-management service. Property setters change only the in-memory record; nothing
 * reaches the service until Update saves it and then reloads the record by its BCID. The add and
 * remove methods first turn a name-or-ID argument into a BCID, then call the service at once.
 * Users and Groups return new collections bound to this group's BCID, and those collections load
 * on demand. Members that go through TheGroup throw until a record has been supplied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianServices.UserManagement.DataObjects
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through IICGroup2 and
    /// IICGroup; MarshalByRefObject means remoting callers get a proxy instead of a copy.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Group : MarshalByRefObject, IICGroup2, IICGroup
    {
        /// <summary>
        /// Starts null and is set only by Initialize: once from the constructor and again when
        /// Update reloads.
        /// </summary>
        private EnterpriseUserGroup _esGroup;

        /// <summary>
        /// Guard used by nearly every member, so a wrapper built without a record fails with
        /// UserDBComProxyException rather than a null dereference deep inside.
        /// </summary>
        private EnterpriseUserGroup TheGroup
        {
            get
            {
                if (_esGroup == null)
                {
                    throw new UserDBComProxyException("Group is not initialized");
                }

                return _esGroup;
            }
        }

        /// <summary>
        /// Leaves the record unset, so any member that reads TheGroup throws.
        /// </summary>
        public Group() { }

        public Group(EnterpriseUserGroup group)
            : this()
        {
            Initialize(group);
        }

        private void Initialize(EnterpriseUserGroup group)
        {
            _esGroup = group;
        }

        /// <summary>
        /// Sends the whole local record, with every pending property edit, in one UpdateGroup call;
        /// the using block disposes the client wrapper afterwards.
        /// </summary>
        private void SaveChanges()
        {
            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                clientWrapper.Client.UpdateGroup(TheGroup, -1);
            }
        }

        #region IICGroup Members
        public int ID
        {
            get { return TheGroup.BCID; }
        }

        /// <summary>
        /// Name, DisplayName and Description setters change only the local record and are lost
        /// unless Update(false) runs.
        /// </summary>
        public string Name
        {
            get { return TheGroup.Name; }
            set { TheGroup.Name = value; }
        }

        public string DisplayName
        {
            get { return TheGroup.DisplayName; }
            set { TheGroup.DisplayName = value; }
        }

        public string Description
        {
            get { return TheGroup.Description; }
            set { TheGroup.Description = value; }
        }

        /// <summary>
        /// With cancel false, edits are saved first and then the record is reread, so the reload
        /// picks up the saved state. With cancel true, the save is skipped and the reload throws
        /// away unsaved edits. The save must come first, or the reload would overwrite the edits
        /// before they are sent.
        /// </summary>
        public void Update(bool cancel)
        {
            if (!cancel)
                SaveChanges();

            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var source = clientWrapper.Client.GetGroupByID(_esGroup.BCID);
                Initialize(source);
            }
        }

        #endregion

        #region IICUserCollection Members

        /// <summary>
        /// Each read builds a fresh Users collection tied to this group's BCID.
        /// </summary>
        public IICUsers Users
        {
            get
            {
                var users = new Users();
                users.Init(TheGroup.BCID);
                return users;
            }
        }

        /// <summary>
        /// The argument may hold a user name or an ID; UserManager resolves it to a user record
        /// whose BCID is sent.
        /// </summary>
        public void AddUser(ref object userWorkListOrID)
        {
            var userID = -1;
            var user = UserManager.GetUserByNameOrID(userWorkListOrID, false);
            if (user != null)
            {
                userID = user.BCID;
            }

            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                // The change takes effect on the service right away, unlike the property setters,
                // which wait for Update.
                clientWrapper.Client.AssignGroupsForUser(userID, new List<int> { TheGroup.BCID }, -1, true);
            }
        }

        public void RemoveUser(ref object userWorkListOrID)
        {
            var userID = -1;
            var user = UserManager.GetUserByNameOrID(userWorkListOrID, false);
            if (user != null)
            {
                userID = user.BCID;
            }

            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                clientWrapper.Client.RemoveGroupsForUser(userID, new List<int> { TheGroup.BCID }, -1);
            }
        }

        #endregion

        #region IICGroups Members

        /// <summary>
        /// Passing OT_GROUP makes the collection load this group's subgroups through
        /// GetFilteredSubGroupsForGroup on first access.
        /// </summary>
        public IICGroups Groups
        {
            get
            {
                var groups = new Groups();
                groups.Init(TheGroup.BCID, ICUDB_OBJECT_TYPE.OT_GROUP);
                return groups;
            }
        }

        /// <summary>
        /// The resolved group becomes a child of this one; the argument may be a name or an ID.
        /// </summary>
        public void AddGroup(ref object subGroupNameOrID)
        {
            var groupId = -1;
            var group = UserManager.GetGroupByNameOrID(subGroupNameOrID, false);
            if (group != null)
            {
                groupId = group.BCID;
            }

            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                clientWrapper.Client.AssignSubGroupsToGroup(TheGroup.BCID, new List<int> { groupId }, -1);
            }
        }

        public void RemoveGroup(ref object subGroupNameOrID)
        {
            var groupId = -1;
            var group = UserManager.GetGroupByNameOrID(subGroupNameOrID, false);
            if (group != null)
            {
                groupId = group.BCID;
            }

            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                // This group is the parent, and the resolved group is removed from its subgroup
                // list.
                clientWrapper.Client.RemoveSubGroupsFromGroup(TheGroup.BCID, new List<int> { groupId }, -1);
            }
        }
        #endregion
    }
}
