/*
 * Holds a lazily loaded list of group records for COM clients. Init chooses the source: with no
 * owner ID it loads every group matching Filter, with a user owner it loads that user's groups,
 * and with a group owner it loads that group's subgroups. Count, rows and get_Group load on first
 * use. Setting Filter or calling Refresh empties the list and marks it stale, so the next read
 * queries the service again. The list-taking constructor marks the collection loaded, so it serves
 * the given groups without a service call until Filter or Refresh resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianServices.UserManagement.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Groups : MarshalByRefObject, IICGroups, IICCollection
    {
        /// <summary>
        /// The load replaces this list as a whole; results are never merged into it.
        /// </summary>
        private List<EnterpriseUserGroup> _items = new List<EnterpriseUserGroup>();
        /// <summary>
        /// rows holds four values per group, one for each of the four names in Fields.
        /// </summary>
        private const int MeridianUsersTableColumnsCount = 4;
        /// <summary>
        /// Passed to every service query; the default is empty.
        /// </summary>
        private string _filter = string.Empty;
        /// <summary>
        /// -1 means there is no owner, so the load covers all groups.
        /// </summary>
        private int _objectID = -1;
        /// <summary>
        /// Read only when _objectID is not -1. Only OT_USER and OT_GROUP are handled; any other
        /// value, including the OT_UNKNOWN default, makes the load throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ICUDB_OBJECT_TYPE _objectType;
        /// <summary>
        /// False means the list is stale, and members that check this flag reload before reading.
        /// </summary>
        private bool _initialized;

        public Groups()
        {
            
        }

        public Groups(List<EnterpriseUserGroup> groups)
        {
            // This copies the list container, so later changes to the caller's list do not reach
            // this collection, but the group records themselves are shared.
            _items = new List<EnterpriseUserGroup>(groups);
            _initialized = true;
        }

        /// <summary>
        /// Stores only the owner and does not reset _initialized, so a call made after a load has
        /// no effect until Refresh or a Filter change.
        /// </summary>
        public void Init(int objectID = -1, ICUDB_OBJECT_TYPE objectType = ICUDB_OBJECT_TYPE.OT_UNKNOWN)
        {
            _objectID = objectID;
            _objectType = objectType;
        }

        /// <summary>
        /// Returns the list without triggering a load, so it can be empty before Count, rows or
        /// get_Group has run.
        /// </summary>
        public List<EnterpriseUserGroup> Items
        {
            get { return _items; }
        }

        #region IICGroupCollection Members
        public int Count
        {
            get
            {
                if (!_initialized)
                {
                    InitializeGroupCollection();
                }
                return Items.Count;
            }
        }

        public object rows
        {
            get
            {
                if (!_initialized)
                {
                    InitializeGroupCollection();
                }

                return GetRowsData();
            }
        }

        public object Fields
        {
            get { return new object[] { "ID", "Name", "DisplayName", "Description" }; }
        }

        /// <summary>
        /// Setting any value, even the current one, discards the loaded list.
        /// </summary>
        public string Filter
        {
            get
            {
                return _filter;
            }
            set 
            {
                _filter = value;
                _items.Clear();
                _initialized = false;
            }
        }

        /// <summary>
        /// A string argument is matched against Name ignoring case, so "admins" finds "Admins". Any
        /// other argument is converted to an int and used as a zero-based position; for example, 2
        /// returns the third record. The result is a new Group wrapper around the same record
        /// object.
        /// </summary>
        public IICGroup get_Group(ref object indx)
        {
            if (!_initialized)
            {
                InitializeGroupCollection();
            }

            EnterpriseUserGroup group;
            if (indx is string)
            {
                var name = indx.ToString();
                group = Items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                var index = Convert.ToInt32(indx);
                group = Items[index];
            }
            // This path is reached when no name matched.
            if (group == null)
            {
                throw new Exception("The group is not found.");
            }

            return new Group(group);
        }

        public void Refresh()
        {
            _items.Clear();
            _initialized = false;
        }

        #endregion

        private void InitializeGroupCollection()
        {
            using (var clientWrapper = ServiceProxyBase.GetServiceClientContract<IUserManagementService>())
            {
                var client = clientWrapper.Client;

                List<EnterpriseUserGroup> groups;
                if (_objectID == -1)
                {
                    // A single page from 0 up to int.MaxValue requests every matching group at
                    // once.
                    groups = client.GetFilteredGroups(0, int.MaxValue, _filter).Items;
                }
                else
                {
                    switch (_objectType)
                    {
                        case ICUDB_OBJECT_TYPE.OT_USER:
                            {
                                groups = client.GetFilteredGroupsForUser(_objectID, false, _filter);
                                break;
                            }
                        case ICUDB_OBJECT_TYPE.OT_GROUP:
                            {
                                groups = client.GetFilteredSubGroupsForGroup(_objectID, _filter);
                                break;
                            }
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // A null result leaves the previous list in place, which is empty after Refresh or
                // a Filter change.
                if (groups != null)
                {
                    _items = groups;
                }
            }
            // Set even when the service returned null, so no reload happens until Refresh or a
            // Filter change.
            _initialized = true;
        }

        /// <summary>
        /// The array is indexed [field, group] in the order of Fields. With 3 groups the shape is
        /// 4×3, and data[1,2] is the third group's Name. It returns null when there are no items,
        /// not an empty array.
        /// </summary>
        private object[,] GetRowsData()
        {
            object[,] data = null;
            if (Items != null && Items.Count > 0)
            {
                data = new object[MeridianUsersTableColumnsCount, Items.Count];
                for (var i = 0; i < Items.Count; i++)
                {
                    data[0, i] = Items[i].BCID;
                    data[1, i] = Items[i].Name;
                    data[2, i] = Items[i].DisplayName;
                    data[3, i] = Items[i].Description;
                }
            }

            return data;
        }
    }
}
