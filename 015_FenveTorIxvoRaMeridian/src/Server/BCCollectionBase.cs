using System;
using System.Collections;
using System.Collections.Generic;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of objects of any type.
    /// </summary>
    public abstract class BCCollectionBase : DisposableObject, IEnumerable
    {
        /// <summary>
        /// Base COM interface, kept for indexing and counting; subclasses keep their own typed view
        /// of the same object.
        /// </summary>
        private readonly IAMTableViewCollectionBase _theCollectionBase;
        /// <summary>
        /// Created lazily by TableView and reused afterwards.
        /// </summary>
        private BCTableView _tableView;

        internal IAMTableViewCollectionBase TheCollectionBase
        {
            get
            {
                ThrowIfDisposed();
                return _theCollectionBase;
            }
        }

        internal BCCollectionBase(IAMTableViewCollectionBase collection, IBCObjectFactory objectFactory) : base(collection)
        {
            if (objectFactory == null)
            {
                throw new ArgumentNullException("objectFactory");
            }

            // Every item read through an indexer is wrapped by this factory, so each read returns
            // a new wrapper.
            ObjectFactory = objectFactory;
            _theCollectionBase = collection;
        }

        internal IBCObjectFactory ObjectFactory
        {
            get;
            private set;
        }

        /// <summary>
        /// Supports iteration over a collection. Returns a collection enumerator. This allows collections to be used in a <b>for each-in</b> loop. This method is required by the Microsoft .NET Framework iteration framework.
        /// </summary>
        /// <returns>Returns an enumerator that can be use to iterate the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Count is reread on every pass, so changes to the collection during enumeration
            // change how many items are yielded.
            for (int index = 0; index < Count; index++)
            {
                yield return this[index];
            }
        }

        /// <summary>
        /// Gets the object at the specified index within the collection. This property is in C# as an indexer for the collection class.
        /// </summary>
        /// <param name="index">The numerical index of the object from the collection.</param>
        /// <returns>An SDM .NET object at the specified index.</returns>
        public object this[int index]
        {
            get
            {
                // Checked here so a bad index throws ArgumentOutOfRangeException before the COM
                // call.
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException("index", Resources.Argument_IndexOutOfRange);
                }

                object value = index;
                object underlyingObject = TheCollectionBase.Item(ref value);
                return ObjectFactory.CreateInstance(underlyingObject);
            }
        }

        /// <summary>
        /// Gets the object with the specified key. This property is in C# as an indexer for the collection class.
        /// </summary>
        /// <param name="key">The key of the object to retrieve.</param>
        /// <returns>An SDM .NET object with the specified key.</returns>
        public object this[string key]
        {
            get
            {
                // Unlike the int indexer there is no range check; a missing key fails inside the
                // COM call.
                object value = key;
                object underlyingObject = TheCollectionBase.Item(ref value);
                return ObjectFactory.CreateInstance(underlyingObject);
            }
        }

        /// <summary>
        /// Returns the number of objects in the collection.
        /// </summary>
        public int Count
        {
            get { return TheCollectionBase.Count(); }
        }

        /// <summary>
        /// Gets the numerical index for the object with the specified key within a collection.
        /// </summary>
        /// <param name="key">The key of the object to retrieve the index for.</param>
        /// <returns>Returns an the numerical index for the specified key, or -1 if the key is not the collection.</returns>
        public int IndexOf(string key)
        {
            // Only ArgumentException and KeyNotFoundException become -1; any other COM failure
            // still propagates.
            try
            {
                object keyObject = key;
                return TheCollectionBase.get_Index(ref keyObject);
            }
            catch (ArgumentException)
            {
                return -1;
            }
            catch (KeyNotFoundException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Search the collection for a value associated with a key. This method can be used to determine if an object with a specified key exists in a collection.
        /// </summary>
        /// <param name="key">The key to find in the collection.</param>
        /// <returns>True if the key is found within the collection, false otherwise.</returns>
        public bool Contains(string key)
        {
            // Makes a COM lookup each time, so Contains and then an indexer cost two round trips.
            return IndexOf(key) != -1;
        }

        /// <summary>
        /// Gets the value (object) associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, null. This parameter is passed uninitialized.</param>
        /// <returns>True if the collection contains an element with the specified key; otherwise, false.</returns>
        public bool TryGetValue(string key, out object value)
        {
            if (Contains(key))
            {
                // Looks the key up a second time after Contains.
                value = this[key];
                return true;
            }

            value = null;
            return false;
        }

        [Obsolete("This method might be removed from future versions. Use the \"IndexOf\" method.")]
        public int Index(object key)
        {
            object keyObject = key;
            return TheCollectionBase.get_Index(ref keyObject);
        }

        public BCTableView TableView
        {
            get
            {
                ThrowIfDisposed();

                // Create the wrapper on demand
                if (_tableView == null)
                {
                    // The same COM object is queried for its table view interface. false means
                    // disposing the view does not release the shared COM object, which this
                    // collection still owns.
                    _tableView = new BCTableView(Utils.QueryInterface<IAMTableView>(_theCollectionBase), false);
                }

                return _tableView;
            }
        }

        /// <summary>
        /// The members below all go through TableView, which throws once this collection is
        /// disposed.
        /// </summary>
        public bool CacheResults
        {
            get { return TableView.CacheResults; }
            set { TableView.CacheResults = value; }
        }

        public int ColumnCount
        {
            get { return TableView.ColumnCount; }
        }

        public Array GetMultipleRowColumns(int startIndex = 0, int numberOfObjects = -1)
        {
            return TableView.GetMultipleRowColumns(startIndex, numberOfObjects);
        }

        public string GetRowAMID(int objectIndex)
        {
            return TableView.GetRowAMID(objectIndex);
        }

        public string GetRowClassID(int objectIndex)
        {
            return TableView.GetRowClassID(objectIndex);
        }

        public object GetRowColumn(int objectIndex, int propertyIndex)
        {
            return TableView.GetRowColumn(objectIndex, propertyIndex);
        }

        public int RowCount
        {
            get { return TableView.RowCount; }
        }
    }

    /// <summary>
    /// Represents a collection of disposable objects of a specific type.
    /// </summary>
    public abstract class BCCollectionBase<T> : BCCollectionBase, IEnumerable<T> where T : DisposableObject
    {
        internal BCCollectionBase(IAMTableViewCollectionBase collection, IBCObjectFactory<T> objectFactory)
            : base(collection, objectFactory)
        {
        }

        /// <summary>
        /// Gets the object at the specified index within the collection. This property is in C# as an indexer for the collection class.
        /// </summary>
        /// <param name="index">The numerical index of the object from the collection.</param>
        /// <returns>An SDM .NET object at the specified index.</returns>
        public new T this[int index]
        {
            // The cast fails if the factory returns another type; the constructor requires an
            // IBCObjectFactory<T> for that reason.
            get { return (T)base[index]; }
        }

        /// <summary>
        /// Gets the object with the specified key. This property is in C# as an indexer for the collection class.
        /// </summary>
        /// <param name="key">The key of the object to retrieve.</param>
        /// <returns>An SDM .NET object with the specified key.</returns>
        public new T this[string key]
        {
            get { return (T)base[key]; }
        }

        /// <summary>
        /// Gets the value (object) associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, null. This parameter is passed uninitialized.</param>
        /// <returns>True if the collection contains an element with the specified key; otherwise, false.</returns>
        public bool TryGetValue(string key, out T value)
        {
            object genericValue;
            bool returnValue = TryGetValue(key, out genericValue);

            // When the key is missing genericValue is null, and casting null to a reference type T
            // gives null.
            value = (T)genericValue;
            return returnValue;
        }

        /// <summary>
        /// Supports iteration over a collection. Returns a collection enumerator. This allows collections to be used in a <b>for each-in</b> loop. This method is required by the Microsoft .NET Framework iteration framework.
        /// </summary>
        /// <returns>Returns an enumerator that can be use to iterate the collection.</returns>
        public new IEnumerator<T> GetEnumerator()
        {
            // Hides the base enumerator so foreach on the typed collection yields T without casts;
            // Count is reread on every pass.
            for (int index = 0; index < Count; index++)
            {
                yield return this[index];
            }
        }
    }
}
