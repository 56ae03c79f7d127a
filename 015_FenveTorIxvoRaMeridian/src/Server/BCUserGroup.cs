using System;
using System.Linq;

#region Using Directives

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Meridian.Internal;

#endregion

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a user group entry in a repository's BCUserDB object.  Use the BCUserDB.CreateGroup method to create a new user group.
    /// </summary>
    public class BCUserGroup : BCUserDBObject
    {
        /// <summary>
        /// Holds the typed group interface; the base class keeps the same object untyped.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMOm.IICGroup _theUserGroup;

        internal FenveTor.IxvoRa.Interop.AMOm.IICGroup TheUserGroup
        {
            get
            {
                ThrowIfDisposed();
                return _theUserGroup;
            }
        }

        /// <summary>
        /// Private; instances come from the user database's wrapper factory.
        /// </summary>
        private BCUserGroup(FenveTor.IxvoRa.Interop.AMOm.IICGroup objectToWrap, BCUserDB userDB) : base(objectToWrap, userDB)
        {
            _theUserGroup = objectToWrap;
        }

        /// <summary>
        /// Adds a worklist as a group member.
        /// </summary>
        /// <param name="userID">
        /// The work list or ID of the new member.
        /// </param>
        public void AddUser(int userID)
        {
            // The member key is boxed so the COM method can resolve it as a user ID; the string
            // overload is resolved as a worklist.
            object userKeyObj = userID;
            TheUserGroup.AddUser(ref userKeyObj);
        }

        /// <summary>
        /// Adds a worklist as a group member.
        /// </summary>
        /// <param name="workList">
        /// The work list or ID of the new member.
        /// </param>
        public void AddUser(string workList)
        {
            // A string key is treated by the COM method as a worklist.
            object userKeyObj = workList;
            TheUserGroup.AddUser(ref userKeyObj);
        }

        /// <summary>
        /// Gets or sets the description of this user group.
        /// </summary>
        public string Description
        {
            get
            {
                return TheUserGroup.Description;
            }
            set
            {
                TheUserGroup.Description = value;
            }
        }

        /// <summary>
        /// Gets or sets the display name of a user group.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return TheUserGroup.DisplayName;
            }
            set
            {
                TheUserGroup.DisplayName = value;
            }
        }

        /// <summary>
        /// Gets the unique identifier of the group.
        /// </summary>
        public int ID
        {
            get
            {
                return TheUserGroup.ID;
            }
        }

        /// <summary>
        /// Gets or sets the unique name of the group.
        /// </summary>
        public string Name
        {
            get
            {
                return TheUserGroup.Name;
            }
            set
            {
                // Renaming goes through the pending changes and takes effect on Commit.
                TheUserGroup.Name = value;
            }
        }

        /// <summary>
        /// Removes a worklist from the group.
        /// </summary>
        /// <param name="workList">
        /// The work list or ID of the member being removed.
        /// </param>
        public void RemoveUser(string workList)
        {
            object userKeyObj = workList;
            // As with AddUser, the key's variant type decides whether it is read as a worklist or
            // an ID.
            TheUserGroup.RemoveUser(ref userKeyObj);
        }

        /// <summary>
        /// Removes a worklist from the group.
        /// </summary>
        /// <param name="userID">
        /// The work list or ID of the member being removed.
        /// </param>
        public void RemoveUser(int userID)
        {
            object userKeyObj = userID;
            TheUserGroup.RemoveUser(ref userKeyObj);
        }

        /// <summary>
        /// Applies any changes that have been made to a user's group to the actual repository and resets groups that may have been deleted.
        /// </summary>
        [Obsolete("This method might be removed from future versions. Use \"Commit\" method.")]
        public void Update()
        {
            // Kept for existing callers; it commits exactly like Commit.
            Update(false);
        }

        /// <summary>
        /// Applies or cancels any changes that have been made to a user's group.
        /// </summary>
        /// <param name="cancel">
        /// If False, applies all property changes to this user group to the repository and resets any groups that may have been deleted. The cancel parameter relates to the active record sets for each class. If True, no changes will be applied to the repository, and any groups that may have been deleted will be reactivated.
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
        /// Applies any changes that have been made to a user group to the actual repository and resets groups that may have been deleted.
        /// </summary>
        public void Commit()
        {
            // Passing false to the COM Update applies the pending group changes.
            TheUserGroup.Update(false);
        }

        /// <summary>
        /// Cancels any changes that have been made to a user group.
        /// </summary>
        public void Rollback()
        {
            // Passing true discards the pending group changes.
            TheUserGroup.Update(true);
        }

        /// <summary>
        /// Gets a collection of the members of this user group.
        /// </summary>
        public BCUserDBCollection<BCUser> Users
        {
            get
            {
                // Member wrappers come from the owning UserDB's cached BCUser factory.
                return new BCUserDBCollection<BCUser>(TheUserGroup.Users, UserDB.GetWrapperFactory<BCUser>());
            }
        }
    }
}
