/*
 * Gives the IICUsers interop interface a lazily loaded list of EnterpriseUser records. Count, rows
 * and get_User load the list from the user-management service on first use, from either one group
 * or all users, narrowed by Filter. Setting Filter or calling Refresh empties the list and marks
 * it for reloading on the next read. rows exposes the records as a grid whose first index follows
 * the order of Fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianServices.UserManagement.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Users : MarshalByRefObject, IICUsers
    {
        public List<EnterpriseUser> Items
        {
            get { return _items; }
        }

        #region Private Members

        /// <summary>
        /// Must equal the number of names in Fields, because GetRowsData fills exactly this many
        /// rows.
        /// </summary>
        private const int MeridianUsersTableColumnsCount = 17; 

        private bool _initialized;
        /// <summary>
        /// The list given to the constructor is used directly, and InitializeUserCollection later
        /// replaces it with the service's list rather than copying.
        /// </summary>
        private List<EnterpriseUser> _items = new List<EnterpriseUser>();
        private string _filter = string.Empty;
        private int _groupID = -1;

        #endregion

        #region Constructors

        public Users()
        {
        }

        /// <summary>
        /// Marks the list as loaded, so these users are served without a service call until Filter
        /// or Refresh resets it.
        /// </summary>
        public Users(List<EnterpriseUser> users)
        {
            _items = users;
            _initialized = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only sets the group for the next load; after a load, a Refresh or Filter change is
        /// needed before a new group takes effect. Zero or a negative value selects all users.
        /// </summary>
        public void Init(int groupID = -1)
        {
            _groupID = groupID;
        }

        #endregion

        #region IICUsers Members

        public int Count
        {
            get
            {
                if(!_initialized)
                {
                    InitializeUserCollection();
                }
                return Items.Count;
            }
        }

        public object rows
        {
            get
            {
                if(!_initialized)
                {
                    InitializeUserCollection();
                }
                return GetRowsData();
            }
        }

        public object Fields
        {
            get
            {
                return new object[] { "ID", "Name", "DisplayName", "Initials", "Title", "Description", "OrganizationUnit", "ManagerID", "Active", "External", "ExternalKey", "Address", "CreationDate", "CreatedByUserID", "ModificationDate", "ModifiedByUserID", "Locked" };
            }
        }

        public string Filter
        {
            get
            {
                return _filter;
            }
            // Even setting the same filter again discards the loaded users and causes a reload on
            // the next read.
            set
            {
                _filter = value;
                _items.Clear();
                _initialized = false;
            }
        }
        
        /// <summary>
        /// A string is matched against Name, ignoring case, and no match throws. Any other value is
        /// converted with Convert.ToInt32, so 3.6 selects position 4 and 2.5 selects position 2; an
        /// index outside the list makes the List indexer throw.
        /// </summary>
        public IICUser get_User(ref object indx)
        {
            if(!_initialized)
            {
                InitializeUserCollection();
            }
            EnterpriseUser user;
            if(indx is string)
            {
                var name = indx.ToString();
                user = Items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                user = Items[Convert.ToInt32(indx)];
            }
            if (user == null)
            {
                throw new Exception("The user is not found.");
            }
            var userObj = new User(user);
            return userObj;
        }

        // The interop of this version declares the User property as an indexer taking the index by value.
        IICUser IICUsers.this[object indx] => get_User(ref indx);

        public void Refresh()
        {
            _items.Clear();
            _initialized = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Requests every user, from offset 0 with no practical limit, in one call. If the service
        /// returns null, the current (usually emptied) list is kept, and the collection is still
        /// marked loaded, so no retry happens until Refresh.
        /// </summary>
        private void InitializeUserCollection()
        {

            using (var wrapper = ServiceProxyBase.GetServiceClientContract<FenveTor.EnterpriseService.Contracts.Configurations.IUserManagementService>())
            {
                var client = wrapper.Client;
                EnterpriseUserCollection users;
                if (_groupID > 0) 
                {
                    users = client.GetUsersFromGroup(_groupID, 0, int.MaxValue, _filter);
                }
                else
                {
                    users = client.GetUsers(0, int.MaxValue, _filter);
                }
                if (users != null)
                {
                    _items = users.Items;
                }
            }
            _initialized = true;
        }

        /// <summary>
        /// Fills the grid one column per user and one row per field, so rows[1,2] is the Name of
        /// the third user. Returns null when there are no users.
        /// </summary>
        private object[,] GetRowsData()
        {
            object[,] rows = null;
            if (Items != null && Items.Count > 0)
            {
                rows = new object[MeridianUsersTableColumnsCount, Items.Count];
                for (var i = 0; i < Items.Count; i++)
                {
                    rows[0, i] = Items[i].BCID;
                    rows[1, i] = Items[i].Name;
                    rows[2, i] = Items[i].DisplayName;
                    rows[3, i] = Items[i].Initials;
                    rows[4, i] = Items[i].Title;
                    rows[5, i] = Items[i].Description;
                    rows[6, i] = Items[i].OrganizationUnit;
                    rows[7, i] = Items[i].ManagerID;
                    rows[8, i] = Items[i].Active;
                    rows[9, i] = Items[i].External;
                    rows[10, i] = Items[i].ExternalKey;
                    rows[11, i] = Items[i].Address;
                    rows[12, i] = Items[i].CreationDate;
                    rows[13, i] = Items[i].CreatedByUserID;
                    rows[14, i] = Items[i].ModificationDate;
                    rows[15, i] = Items[i].ModifiedByUserID;
                    rows[16, i] = Items[i].Locked;
                }
            }
	        return rows;
        }

        #endregion
    }
}
