/*
 * Wraps one EnterpriseUser record so it can be served through the IICUser4 interop interface. Most
 * scalar properties read and write a locally held EnterpriseUser, and those edits reach the
 * user-management service only when Update(false) calls SaveChanges. E-mail, account and group
 * members work differently: each opens its own service client, reads current data by the user's
 * BCID, changes it and writes it back at once, without waiting for Update. Update then reloads the
 * local record from the service, so any local edits still pending are replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Discovery;

namespace FenveTor.MeridianServices.UserManagement.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    public class User : MarshalByRefObject, IICUser4
    {
        #region Private Members

        /// <summary>
        /// Set only by Initialize; stays null for an instance built with the parameterless
        /// constructor.
        /// </summary>
        private EnterpriseUser _esUser;

        /// <summary>
        /// Guards every member that touches the record: while _esUser is null, each such read
        /// throws a plain Exception.
        /// </summary>
        private EnterpriseUser TheUser
        {
            get
            {
                if (null == _esUser)
                {
                    throw new Exception();
                }
                return _esUser;
            } 
        }

        #endregion

        #region Public Interfaces Methods

        public User()
        {
        }

        public User(EnterpriseUser user)
        {
            Initialize(user);
        }

        /// <summary>
        /// Builds an unsaved local record holding only a name and a description; nothing is sent to
        /// the service until Update(false).
        /// </summary>
        public User(string name, string description)
            : this()
        {
            var user = new EnterpriseUser { Name = name, Description = description };
            Initialize(user);
        }

        private void Initialize(EnterpriseUser user)
        {
            _esUser = user;
        }
        
        /// <summary>
        /// Sends the whole local record in one UpdateUser call, including every scalar property
        /// changed since the last load.
        /// </summary>
        private void SaveChanges()
        {
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                wrapper.Client.UpdateUser(TheUser, -1, null);
            }
        }

        #endregion
        
        #region Meridian Properties

		/// <summary>
		/// BCID is the key that every service call in this class uses to find the user.
		/// </summary>
		public int ID
		{
			get
			{
                return TheUser.BCID;
			}
        }
		public string WorkList
		{
			get
			{
				return TheUser.Name;
			}
			set
			{
				TheUser.Name = value;
			}
        }
		public string DisplayName
		{
			get
			{
                return TheUser.DisplayName;
			}
			set
			{
                TheUser.DisplayName = value;
			}
        }
		public string Initials
		{
			get
			{
                return TheUser.Initials;
			}
			set
			{
                TheUser.Initials = value;
			}
        }
        
        /// <summary>
        /// Fetches the user from the service on every read rather than using the local copy, and
        /// returns the first address, or null when the user is missing or has no addresses.
        /// </summary>
        public string Email
        {
            get
            {
                string eMail = null;
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var user = wrapper.Client.GetUserByID(TheUser.BCID);
                    if (user != null)
                    {
                        var eMails = user.MailAdressen;
                        if (eMails.Count > 0)
                        {
                            eMail = eMails[0];
                        }
                    }
                }
                return eMail;
            }
            // Makes the value the primary address by moving it to the front, so ["x","y"] set to
            // "y" becomes ["y","x"]. The fetched user is saved right away; the same list is also
            // assigned to the local record, keeping a later Update(false) from overwriting it with
            // the old order.
            set
            {
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var client = wrapper.Client;
                    var user = client.GetUserByID(TheUser.BCID);
                    if (user != null)
                    {
                        var eMails = user.MailAdressen;
                        if (eMails.Contains(value))
                        {
                            eMails.Remove(value);
                        }
                        eMails.Insert(0, value);
                        TheUser.MailAdressen = eMails;
                        client.UpdateUser(user, -1, null);
                    }
                }
            }
        }

		public string Title
		{
			get
			{
                return TheUser.Title;
			}
			set
			{
                TheUser.Title = value;
			}
        }
		public string OrgUnit
		{
			get
			{
				return TheUser.OrganizationUnit;
			}
			set
			{
                TheUser.OrganizationUnit = value;
			}
        }
		public string Description
		{
			get
			{
                return TheUser.Description;
			}
			set
			{
                TheUser.Description = value;
			}
        }

		public object get_ManagerID()
		{
			return TheUser.ManagerID;
		}

		/// <summary>
		/// Only a boxed int is accepted; any other value, such as a long or the string "5", stores
		/// 0.
		/// </summary>
		public void set_ManagerID(ref object managerID)
		{
            int id = managerID is int ? (int)managerID : 0;
            TheUser.ManagerID = id;
		}
        
        /// <summary>
        /// The default account is the last entry in the first list returned for this BCID; the
        /// setter appends its value, which makes the value the last entry.
        /// </summary>
        public string DefaultAccount
        {
            get
            {
                string account = null;
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var infos = wrapper.Client.GetAssociatedAccounts(new List<int> { TheUser.BCID });
                    if (infos.Count > 0 && infos[0].Count > 0)
                    {
                        account = infos[0].Last().Name;
                    }
                }
                return account;
            }
            // Removes an existing entry with the same name before appending it, so setting "A" on
            // [A,B] gives [B,A] rather than a duplicate. When no accounts exist, the new list
            // holds only the value.
            set
            {
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var client = wrapper.Client;
                    var infos = new List<WinIdentityInfo>();
                    var infosList = client.GetAssociatedAccounts(new List<int> { TheUser.BCID });
                    if (infosList.Count > 0 && infosList[0].Count > 0)
                    {
                        infos = infosList[0];
                        var info = infos.Find(identityInfo => identityInfo.Name == value);
                        if (info != null)
                        {
                            infos.Remove(info);
                        }
                    }
                    var identityInfo = new WinIdentityInfo { Name = value };
                    infos.Add(identityInfo);
                    client.UpdateAssociatedAccounts(TheUser.BCID, infos, -1);
                }
            }
        }

		public bool Active
		{
			get
			{
				return TheUser.Active;
			}
			set
			{
                TheUser.Active = value;
			}
        }
		
		/// <summary>
		/// With cancel false, local edits are saved first. In both cases the record is then
		/// reloaded by BCID, so cancel true throws away pending local edits. If the service returns
		/// null, _esUser becomes null and later member access throws.
		/// </summary>
		public void Update(bool cancel)
		{
            if (!cancel)
            {
                SaveChanges();
            }
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var user = wrapper.Client.GetUserByID(TheUser.BCID);
                Initialize(user);
            }
        }

		/// <summary>
		/// Each read builds a new Groups object keyed to this user's BCID with the user object
		/// type, so no state is shared between reads.
		/// </summary>
		public IICGroups Groups
		{
			get
			{
                var groups = new Groups();
                groups.Init(TheUser.BCID, ICUDB_OBJECT_TYPE.ICUDB_OBJECT_TYPE_USER);
                return groups;
			}
        }

        /// <summary>
        /// When no group matches the name or ID, the service call still runs, with group ID -1.
        /// </summary>
        public void AddToGroup(ref object groupNameOrID)
        {
            var groupID = -1;
            var group = UserManager.GetGroupByNameOrID(groupNameOrID);
            if (group != null)
            {
                groupID = group.BCID;
            }
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                wrapper.Client.AssignUsersIntoGroup(groupID, new List<int> { TheUser.BCID }, -1, true);
            }
        }

        /// <summary>
        /// Like AddToGroup, this falls back to group ID -1 when the group lookup finds nothing.
        /// </summary>
        public void RemoveFromGroup(ref object groupNameOrID)
        {
            var groupID = -1;
            var group = UserManager.GetGroupByNameOrID(groupNameOrID);
            if (group != null)
            {
                groupID = group.BCID;
            }
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                wrapper.Client.RemoveUsersFromGroup(groupID, new List<int> { TheUser.BCID }, -1);
            }
        }
        
        /// <summary>
        /// Returns a 1×n array for the interop caller, or null when no accounts exist. The reversal
        /// puts the default account (the list's last entry) first, so a list [B,A] comes back as
        /// [A,B].
        /// </summary>
        public object Accounts
        {
            get
            {
                object[,] accounts = null;
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var infos = wrapper.Client.GetAssociatedAccounts(new List<int> { TheUser.BCID });
                    if (infos.Count > 0 && infos[0].Count > 0)
                    {
                        var infosList = infos[0];
                        infosList.Reverse();
                        accounts = new object[1, infosList.Count];
                        for (var i = 0; i < infosList.Count; i++)
                        {
                            accounts[0, i] = infosList[i].Name;
                        }
                    }
                }
                return accounts;
            }
        }

		/// <summary>
		/// Appends the account, so a new account becomes the default; nothing is sent when the name
		/// is already present.
		/// </summary>
		public void AddAccount(string account, int prior)
		{
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = wrapper.Client;
                var infos = client.GetAssociatedAccounts(new List<int>{ TheUser.BCID })[0];
                if (infos.Find(info => info.Name == account) != null)
                {
                    return;
                }
                var winInfo = new WinIdentityInfo { Name = account } ;
                infos.Add(winInfo);
                client.UpdateAssociatedAccounts(TheUser.BCID, infos, -1);
            }
        }

		/// <summary>
		/// Writes the list back only when an entry with that exact name is found.
		/// </summary>
		public void DeleteAccount(string account)
        {
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = wrapper.Client;
                var infos = client.GetAssociatedAccounts(new List<int>{ TheUser.BCID })[0];
                var winInfo = infos.Find(acnt => acnt.Name == account);
                if (winInfo == null)
                {
                    return;
                }
                infos.Remove(winInfo);
                client.UpdateAssociatedAccounts(TheUser.BCID, infos, -1);
            }
        }

		/// <summary>
		/// Replaces the stored account list with an empty one, so DefaultAccount and Accounts then
		/// return null.
		/// </summary>
		public void DeleteAllAccounts()
        {
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                wrapper.Client.UpdateAssociatedAccounts(TheUser.BCID, new List<WinIdentityInfo>(), -1);
            }
        }
        
        /// <summary>
        /// Returns a 1×n array in stored order, with the primary address at column 0, or null when
        /// the user is missing or has no addresses.
        /// </summary>
        public object AllEMails
        {
            get
            {
                object[,] eMails = null;
                using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
                {
                    var user = wrapper.Client.GetUserByID(TheUser.BCID);
                    if (user != null)
                    {
                        var mailsList = user.MailAdressen;
                        if (mailsList.Count > 0)
                        {
                            eMails = new object[1, mailsList.Count];
                            for (var i = 0; i < mailsList.Count; i++)
                            {
                                eMails[0, i] = mailsList[i];
                            }
                        }
                    }
                }
                return eMails;
            }
        }

		/// <summary>
		/// Inserts at the front, so a newly added address becomes the one Email returns; an address
		/// that is already present leaves the list unchanged, with no service call.
		/// </summary>
		public void AddEMail(string eMail, int prior)
		{
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = wrapper.Client;
                var user = client.GetUserByID(TheUser.BCID);
                if (user != null)
                {
                    var eMails = user.MailAdressen;
                    if (eMails.Contains(eMail))
                    {
                        return;
                    }
                    eMails.Insert(0, eMail);
                    TheUser.MailAdressen = eMails;
                    client.UpdateUser(user, -1, null);
                }
            }
        }

		/// <summary>
		/// Saves the user even when the address was not present, so the service receives an update
		/// in either case.
		/// </summary>
		public void DeleteEMail(string eMail)
		{
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = wrapper.Client;
                var user = client.GetUserByID(TheUser.BCID);
                if (user != null)
                {
                    var eMails = user.MailAdressen;
                    if (eMails.Contains(eMail))
                    {
                        eMails.Remove(eMail);
                    }
                    TheUser.MailAdressen = eMails;
                    client.UpdateUser(user, -1, null);
                }
            }
        }

		/// <summary>
		/// Clears both the fetched list and the local list, so a later Update(false) cannot restore
		/// the old addresses.
		/// </summary>
		public void DeleteAllEMails()
		{
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = wrapper.Client;
                var user = client.GetUserByID(TheUser.BCID);
                if (user != null)
                {
                    user.MailAdressen.Clear();
                    TheUser.MailAdressen.Clear();
                    client.UpdateUser(user, -1, null);
                }
            }
        }

        public bool External
        {
            get
            {
                return TheUser.External;
            }
            set
            {
                TheUser.External = value;
            }
        }

		public string ExternalKey
		{
			get
			{
                return TheUser.ExternalKey;
			}
			set
			{
                TheUser.ExternalKey = value;
			}
        }

		public string Address
		{
			get
			{
                return TheUser.Address;
			}
			set
			{
                TheUser.Address = value;
			}
        }
        
		public DateTime DateAdded
		{
			get
			{
				return TheUser.CreationDate;
			}
			set
			{
                TheUser.CreationDate = value;
			}
        }

		public object get_AddedByID()
		{
			return TheUser.CreatedByUserID;
		}

		/// <summary>
		/// Same rule as set_ManagerID: any value other than a boxed int stores 0.
		/// </summary>
		public void set_AddedByID(ref object addedByID)
		{
            int id = addedByID is int ? (int)addedByID : 0;
            TheUser.CreatedByUserID = id;
		}

		public DateTime DateModified
		{
			get
			{
                return TheUser.ModificationDate;
			}
			set
			{
                TheUser.ModificationDate = value;
			}
        }

		public object get_ModifiedByID()
		{
			return TheUser.ModifiedByUserID;
		}

		/// <summary>
		/// Same rule as set_ManagerID: any value other than a boxed int stores 0.
		/// </summary>
		public void set_ModifiedByID(ref object modifiedByID)
		{
            int id = modifiedByID is int ? (int)modifiedByID : 0;
            TheUser.ModifiedByUserID = id;
		}

		/// <summary>
		/// The flag is passed to the service unchanged; the result is wrapped in an already-loaded
		/// Users collection, so reading it makes no further service call.
		/// </summary>
		public IICUsers GetSubordinates(bool not)
		{
            using (var wrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var users = wrapper.Client.GetSubordinates(TheUser.BCID, not);
                var usersColl = new Users(users.Items);
                return usersColl;
            }
        }
        
        #endregion

        #region Repository Proxy Properties

        /// <summary>
        /// Like the other scalar properties, this changes only the local record until
        /// Update(false).
        /// </summary>
        public bool Locked
        {
            get { return TheUser.Locked; }
            set { TheUser.Locked = value; }
        }

        #endregion
    }
}
