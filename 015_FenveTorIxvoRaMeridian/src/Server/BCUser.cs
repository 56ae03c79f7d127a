using System;
using System.Linq;

#region Using Directives

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#endregion

using FenveTor.IxvoRa.Meridian.Internal;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a user entry in a repository's BCUserDB object. This class provides properties and methods for manipulating user information in the user database. Use the BCUserDB.CreateUser method to create a new user.
    /// </summary>
    public class BCUser : BCUserDBObject
    {
        private readonly FenveTor.IxvoRa.Interop.AMOm.IICUser _theUser;

        /// <summary>
        /// Guards all members that go through IICUser, and through it TheUser2.
        /// </summary>
        internal FenveTor.IxvoRa.Interop.AMOm.IICUser TheUser
        {
            get
            {
                ThrowIfDisposed();
                return _theUser;
            }
        }

        /// <summary>
        /// The newer properties (address, dates, external flags, the AddedBy and ModifiedBy IDs)
        /// live on IICUser2, which is queried each time from the guarded TheUser.
        /// </summary>
        internal FenveTor.IxvoRa.Interop.AMOm.IICUser2 TheUser2
        {
            get { return Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICUser2>(TheUser); }
        }

        /// <summary>
        /// Private; instances come from the user database's wrapper factory.
        /// </summary>
        private BCUser(FenveTor.IxvoRa.Interop.AMOm.IICUser objectToWrap, BCUserDB userDB) : base(objectToWrap, userDB)
        {
            _theUser = objectToWrap;
        }

        /// <summary>
        /// Gets the Windows NT accounts associated with this user.
        /// </summary>
        public Array Accounts
        {
            get
            {
                // A null from COM becomes an empty 0 by 0 array so callers can enumerate without a
                // null check.
                return (Array)TheUser.Accounts ?? new object[0, 0];
            }
        }

        /// <summary>
        /// Gets or sets whether or not the user is active.
        /// </summary>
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
        /// Allows you to add an account name to be associated with this user. Any account names that you add will be added to the active record set only.  If you don't first call Update, the account will be lost.
        /// </summary>
        /// <param name="account">
        /// Specifies the account name that will be added.
        /// </param>
        public void AddAccount(string account)
        {
            // The second argument is passed as 0 on every call.
            TheUser.AddAccount(account, 0);
        }

        /// <summary>
        /// Allows you to store an email address to be directly associated with this user. Any email addresses you add will be added to the active record set only.  If you don't first call Update, the email address will be lost.  Use AddEmail to add an email address to the list of available email addresses of the user. The user will be able to browse through the list of available email addresses and use any one of them and designate any one of those addresses as the default one.
        /// </summary>
        /// <param name="email">
        /// Specifies the email address that will be added.
        /// </param>
        public void AddEMail(string email)
        {
            // Like AddAccount, the change is held in the active record set until Commit.
            TheUser.AddEMail(email, 0);
        }

        /// <summary>
        /// Adds this user to a specific group.
        /// </summary>
        /// <param name="groupName">
        /// The name or ID of the group to which the user is being added.
        /// </param>
        public void AddToGroup(string groupName)
        {
            // The group is passed as a boxed variant so the COM method can treat a string as a
            // group name.
            object groupKeyObj = groupName;
            TheUser.AddToGroup(ref groupKeyObj);
        }

        /// <summary>
        /// Adds this user to a specific group.
        /// </summary>
        /// <param name="groupID">
        /// The name or ID of the group to which the user is being added.
        /// </param>
        public void AddToGroup(int groupID)
        {
            // A boxed int is resolved by the COM method as a group ID rather than a name.
            object groupKeyObj = groupID;
            TheUser.AddToGroup(ref groupKeyObj);
        }

        /// <summary>
        /// Gets or sets the user's mailing address.
        /// </summary>
        public string Address
        {
            get
            {
                return TheUser2.Address;
            }
            set
            {
                TheUser2.Address = value;
            }
        }

        /// <summary>
        /// Returns a VB-style array containing all of the available email addresses of the user. The first element in the array always contains the user's default email address.
        /// </summary>
        public Array AllEMails
        {
            get
            {
                // As with Accounts, null becomes an empty array; when the array is not empty, the
                // first element is the default address.
                return (Array)TheUser.AllEMails ?? new object[0, 0];
            }
        }

        /// <summary>
        /// The date that this user entry was created.
        /// </summary>
        public DateTime DateAdded
        {
            get
            {
                return TheUser2.DateAdded;
            }
            set
            {
                TheUser2.DateAdded = value;
            }
        }

        /// <summary>
        /// The date and time of the last time that this user entry was modified.
        /// </summary>
        public DateTime DateModified
        {
            get
            {
                return TheUser2.DateModified;
            }
            set
            {
                TheUser2.DateModified = value;
            }
        }

        /// <summary>
        /// Gets or sets the default Windows NT account associated with this user.  Note: If the new default account is not the current user account, you must call the RefreshUserData method for AM Billing and other middleware services to correctly refer to the updated user.
        /// </summary>
        public string DefaultAccount
        {
            get
            {
                return TheUser.DefaultAccount;
            }
            set
            {
                TheUser.DefaultAccount = value;
            }
        }

        /// <summary>
        /// Removes a Windows NT account from the list of accounts associated with this user.
        /// </summary>
        /// <param name="account">
        /// The name of the account to delete.
        /// </param>
        public void DeleteAccount(string account)
        {
            TheUser.DeleteAccount(account);
        }

        /// <summary>
        /// Deletes all account names that are associated with this user. All account names will be deleted from the active record set only. If you don't first call Update, the accounts will be lost.
        /// </summary>
        public void DeleteAllAccounts()
        {
            TheUser.DeleteAllAccounts();
        }

        /// <summary>
        /// Deletes all email addresses in the user's email list. Any email addresses that you delete will be deleted from the active record set only.  If you don't first call Update, the email addresses will be lost.
        /// </summary>
        public void DeleteAllEMails()
        {
            TheUser.DeleteAllEMails();
        }

        /// <summary>
        /// Removes an email address from the user's email list.
        /// </summary>
        /// <param name="email">
        /// Specifies the email address that will be removed.
        /// </param>
        public void DeleteEMail(string email)
        {
            TheUser.DeleteEMail(email);
        }

        /// <summary>
        /// Gets or sets a description of the user.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the display name of the user.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the email address of the user.
        /// </summary>
        public string Email
        {
            get
            {
                return TheUser.Email;
            }
            set
            {
                TheUser.Email = value;
            }
        }

        /// <summary>
        /// Gets or sets a value specifying whether or not the user is external.
        /// </summary>
        public bool External
        {
            get
            {
                return TheUser2.External;
            }
            set
            {
                TheUser2.External = value;
            }
        }

        /// <summary>
        /// Gets or sets an external key used for mapping a FenveTor.IxvoRa.Meridian user to an external user (for example, an HTTP client user).  This property is generally used only with Web applications.
        /// </summary>
        public string ExternalKey
        {
            get
            {
                return TheUser2.ExternalKey;
            }
            set
            {
                TheUser2.ExternalKey = value;
            }
        }

        /// <summary>
        /// Returns the groups to which this user belongs.
        /// </summary>
        public BCUserDBCollection<BCUserGroup> Groups
        {
            get
            {
                // The collection shares the user database's cached group factory, so the group
                // wrappers it returns belong to this user's UserDB.
                return new BCUserDBCollection<BCUserGroup>(TheUser.Groups, UserDB.GetWrapperFactory<BCUserGroup>());
            }
        }

        /// <summary>
        /// Returns the numeric user ID which is associated with this user.
        /// </summary>
        public int ID
        {
            get
            {
                return TheUser.ID;
            }
        }

        /// <summary>
        /// Gets or sets the user's initials. This property is optional, and can be an empty string.
        /// </summary>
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
        /// Gets or sets the organizational unit of this user.
        /// </summary>
        public string OrgUnit
        {
            get
            {
                return TheUser.OrgUnit;
            }
            set
            {
                TheUser.OrgUnit = value;
            }
        }

        /// <summary>
        /// Removes this user from a specific group.
        /// </summary>
        /// <param name="groupName">
        /// Name of the group from which the user is being removed.
        /// </param>
        public void RemoveFromGroup(string groupName)
        {
            object groupKeyObj = groupName;
            TheUser.RemoveFromGroup(ref groupKeyObj);
        }

        /// <summary>
        /// Removes this user from a specific group.
        /// </summary>
        /// <param name="groupID">
        /// ID of the group from which the user is being removed.
        /// </param>
        public void RemoveFromGroup(int groupID)
        {
            object groupKeyObj = groupID;
            TheUser.RemoveFromGroup(ref groupKeyObj);
        }

        /// <summary>
        /// Gets or sets the title of the user.
        /// </summary>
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

        /// <summary>
        /// Applies any changes that have been made to a user's account to the actual repository and resets accounts that may have been deleted.
        /// </summary>
        [Obsolete("This method might be removed from future versions. Use \"Commit\" method.")]
        public void Update()
        {
            // Kept for existing callers; it commits exactly like Commit.
            Update(false);
        }

        /// <summary>
        /// Applies or cancels any changes that have been made to a user's account.
        /// </summary>
        /// <param name="cancel">
        /// If False, applies all property changes to this user to the repository and resets any account names that may have been deleted. The cancel parameter relates to the active record sets for each class. If True, no changes will be applied to the repository, and any account names that may have been deleted will be reactivated.
        /// </param>
        [Obsolete("This method might be removed from future versions. Use \"Rollback\" or \"Commit\" methods.")]
        public void Update(bool cancel)
        {
            // True maps to Rollback and false to Commit, matching the cancel flag of the COM
            // Update.
            if (cancel)
                Rollback();
            else
                Commit();
        }

        /// <summary>
        /// Applies any changes that have been made to a user's account to the actual repository and resets accounts that may have been deleted.
        /// </summary>
        public void Commit()
        {
            // Passing false to the COM Update applies the pending changes, including those made by
            // AddAccount, AddEMail and the delete methods.
            TheUser.Update(false);
        }

        /// <summary>
        /// Cancels any changes that have been made to a user's account.
        /// </summary>
        public void Rollback()
        {
            // Passing true discards the pending changes and restores deleted accounts.
            TheUser.Update(true);
        }

        /// <summary>
        /// Gets or sets the work list to which this user will be assigned and to which any documents routed to this user will be sent.
        /// </summary>
        public string WorkList
        {
            get
            {
                return TheUser.WorkList;
            }
            set
            {
                TheUser.WorkList = value;
            }
        }

        /// <summary>
        /// Returns the user ID of a user who created this user.
        /// </summary>
        public int? AddedByID
        {
            // The "as" conversion yields null when COM returns anything other than a boxed int,
            // for example DBNull for an unset value.
            get { return TheUser2.get_AddedByID() as int?; }
        }

        /// <summary>
        /// Returns the user ID of the manager of this user.
        /// </summary>
        public int? ManagerID
        {
            // The ManagerID comes from IICUser, unlike the other two IDs, but is converted in the
            // same way.
            get { return TheUser.get_ManagerID() as int?; }
        }

        /// <summary>
        /// Returns the ID of a user who modified this user.
        /// </summary>
        public int? ModifiedByID
        {
            get { return TheUser2.get_ModifiedByID() as int?; }
        }
    }
}
