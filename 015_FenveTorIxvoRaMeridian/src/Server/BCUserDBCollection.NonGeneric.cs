using System.Collections.Generic;

#region Using Directives

using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Internal;
using FenveTor.IxvoRa.Meridian.Properties;

#endregion

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of FenveTor.IxvoRa.Meridian.Server.BCUser or FenveTor.IxvoRa.Meridian.Server.BCUserGroup.
    /// </summary>
    public abstract class BCUserDBCollection : DisposableObject, IEnumerable
    {
        /// <summary>
        /// The collection may wrap either users or groups; which one is found by querying
        /// interfaces in the private helpers.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMOm.IICCollection _theCollection;
        internal FenveTor.IxvoRa.Interop.AMOm.IICCollection TheCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theCollection;
            }
        }

        #region Internal Constructor

        /// <summary>
        /// The factory decides which wrapper type the indexers return, so it must match the COM
        /// collection's kind.
        /// </summary>
        internal BCUserDBCollection(FenveTor.IxvoRa.Interop.AMOm.IICCollection collection, BCUserDBObjectFactory objectFactory)
            : base(collection)
        {
            if (objectFactory == null)
                throw new ArgumentNullException("objectFactory");
            ObjectFactory = objectFactory;
            _theCollection = collection;
        }

        #endregion

        #region Internal Properties

        internal BCUserDBObjectFactory ObjectFactory { get; private set; }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Count is read on every pass and each item is fetched and wrapped fresh, so changing
            // Filter and calling Refresh during enumeration changes what is returned.
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns a FenveTor.IxvoRa.Meridian.Server.BCUser or FenveTor.IxvoRa.Meridian.Server.BCUserGroup depending on the type of the container for the object with the specified index.
        /// </summary>
        public BCUserDBObject this[int index]
        {
            get
            {
                // Checked against the live Count before the COM call so a bad index throws
                // ArgumentOutOfRangeException.
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index", Resources.Argument_IndexOutOfRange);

                var comObj = getComObjectWithIndex(index);
                return (BCUserDBObject)ObjectFactory.CreateInstance(comObj);
            }
        }

        /// <summary>
        /// Gets FenveTor.IxvoRa.Meridian.Server.BCUser or FenveTor.IxvoRa.Meridian.Server.BCUserGroup depending on the type of the container with the specified key.
        /// </summary>
        public BCUserDBObject this[string key]
        {
            get
            {
                // Key lookup goes through a SQL query plus a scan of Rows, so it costs much more
                // than indexing by position.
                int index = IndexOf(key);

                if (index == -1)
                    throw new KeyNotFoundException(string.Format(Resources.KeyNotFound, key));
                return this[index];
            }
        }

        /// <summary>
        /// Gets the number of items in a collection.
        /// </summary>
        public int Count
        {
            get
            {
                return TheCollection.Count;
            }
        }

        /// <summary>
        /// Gets the list of values that correspond to the user group or user objects in a collection.
        /// </summary>
        /// <devdoc>
        /// (Refer to the documentation of IICCollection for details.)
        /// </devdoc>
        public Array Fields
        {
            get
            {
                // A null from COM becomes an empty 0 by 0 array so IndexOf can loop over it
                // without a null check.
                return (Array)TheCollection.Fields ?? new object[0, 0];
            }
        }

        /// <summary>
        /// Gets or sets an SQL filter that controls the contents of the collection.
        /// </summary>
        public string Filter
        {
            get
            {
                return TheCollection.Filter;
            }
            set
            {
                TheCollection.Filter = value;
            }
        }

        /// <summary>
        /// Refreshes the members of a collection. Use this method after changing the filter configuration.
        /// </summary>
        public void Refresh()
        {
            TheCollection.Refresh();
        }

        /// <summary>
        /// Gets a list of values in the collection in array format.
        /// </summary>
        /// <devdoc>
        /// (Refer to the documentation of IICCollection for details.)
        /// </devdoc>
        public Array Rows
        {
            get
            {
                // The COM member name is lower-case rows; null becomes an empty array, as with
                // Fields.
                return (Array)TheCollection.rows ?? new object[0, 0];
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether a collection contains a specified user or group ID or group name.
        /// </summary>
        public bool Contains(string key)
        {
            return IndexOf(key) != -1;
        }

        /// <summary>
        /// Gets the object associated with the specified key.
        /// </summary>
        public bool TryGetValue(string key, out BCUserDBObject value)
        {
            // The key is resolved twice, once here and once in the indexer, each time with its own
            // SQL query.
            if (Contains(key))
            {
                value = this[key];
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Returns the zero-based position of the specified user or user group in a user or user group collection.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Yet another issue with the Repository's UserDB API design.")]
        public int IndexOf(string key)
        {
            // A null or empty key throws ArgumentNullException rather than returning -1.
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            string idFieldName;
            // The key is turned into a numeric ID by a SQL lookup that uses the collection's
            // current Filter, so a user or group outside the filter gives -1.
            int? idValue = keyToId(key, out idFieldName);
            if (idValue == null)
                return -1; // we couldn't find the parameter among the users or groups!

            var fieldsMatrix = Fields;

            int idFieldIndex = -1;
            // Dimension 1 of Fields is scanned, and field names are read at position 0 of
            // dimension 0, with a case-insensitive comparison.
            for (int i = fieldsMatrix.GetLowerBound(1); i <= fieldsMatrix.GetUpperBound(1); i++)
            {
                if (0 == string.Compare((string)fieldsMatrix.GetValue(0, i), idFieldName, StringComparison.OrdinalIgnoreCase))
                {
                    idFieldIndex = i;
                    break;
                }
            }

            // Throws when the collection's fields do not include the ID column, since rows could
            // not be matched without it.
            if (idFieldIndex == -1)
                throw new InvalidOperationException(string.Format(Resources.InvalidOperation_UserDB_FieldNotFound, idFieldName));

            var rowsMatrix = Rows;

            // Rows is indexed [field, row], so j is a row position, and that position is returned
            // as the item index.
            for (int j = rowsMatrix.GetLowerBound(1); j <= rowsMatrix.GetUpperBound(1); j++)
            {
                // The cast assumes the ID cell holds a boxed int; the comparison with the nullable
                // ID is true only on an equal value.
                if ((int)rowsMatrix.GetValue(idFieldIndex, j) == idValue)
                    return j;
            }

            return -1;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The COM collection is probed for the users interface first, then the groups interface.
        /// </summary>
        private object getComObjectWithIndex(int index)
        {
            object indexObj = index;
            // The false argument makes the query return null instead of throwing, so the next
            // interface can be tried.
            var users = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICUsers>(TheCollection, false);
            if (users != null) return users[indexObj];
            var groups = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICGroups>(TheCollection, false);
            if (groups != null) return groups.get_Group(ref indexObj);
            // Only user and group collections are supported; any other kind throws
            // NotSupportedException.
            throw new NotSupportedException(String.Format(Resources.NotSupported_UnknownCollection, ObjectFactory.ObjectType.Name));
        }

        private int? keyToId(string key, out string idFieldName)
        {
            // The out value must be set on every path, including the path that throws.
            idFieldName = String.Empty;
            var users = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICUsers>(TheCollection, false);
            if (users != null)
            {
                idFieldName = BCUserDB.ICUDB_USERID;
                // The factory's Holder is cast to BCUserDB, which holds because the factories are
                // made by BCUserDB.GetWrapperFactory.
                return ((BCUserDB)ObjectFactory.Holder).WorkListToId(key, Filter);
            }

            var groups = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IICGroups>(TheCollection, false);
            if (groups != null)
            {
                idFieldName = BCUserDB.ICUDB_GROUPID;
                return ((BCUserDB)ObjectFactory.Holder).GroupNameToId(key, Filter);
            }

            throw new NotSupportedException(String.Format(Resources.NotSupported_UnknownCollection, ObjectFactory.ObjectType.Name));
        }

        #endregion
    }
}
