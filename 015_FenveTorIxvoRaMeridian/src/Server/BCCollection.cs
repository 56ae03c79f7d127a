using System;

using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of disposable objects.
    /// </summary>
    public class BCCollection : BCCollectionBase
    {
        /// <summary>
        /// Same COM object the base class holds, kept under its writable collection interface so
        /// Add, Move and Remove are reachable.
        /// </summary>
        private readonly IAMTableViewCollection _theCollection;

        internal new IAMTableViewCollection TheCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theCollection;
            }
        }

        internal BCCollection(IAMTableViewCollection collection, IBCObjectFactory objectFactory) : base(collection, objectFactory)
        {
            _theCollection = collection;
        }

        /// <summary>
        /// Adds an object to the collection.
        /// </summary>
        /// <param name="anObject">The object to add.</param>
        public void Add(DisposableObject anObject)
        {
            // A null key is passed through as is, so the object is added without a key.
            Add(anObject, null);
        }

        /// <summary>
        /// Adds an object to the collection.
        /// </summary>
        /// <param name="anObject">The object to add.</param>
        /// <param name="key">The key to associate with the object.</param>
        public void Add(DisposableObject anObject, string key)
        {
            if (anObject == null)
            {
                throw new ArgumentNullException("anObject");
            }

            // The wrapper is unwrapped so the COM collection receives its own object; null
            // position and local name leave those choices to the collection.
            object addObject = anObject.UnderlyingObject;
            object addKeyObject = key;
            object addPositionObject = null;
            object addLocalNameObject = null;
            TheCollection.Add(ref addObject, ref addKeyObject, ref addPositionObject, ref addLocalNameObject);
        }

        /// <summary>
        /// Moves the position of an object in the collection. Valid only when objects are sorted by position.
        /// </summary>
        /// <param name="key">The key of the object to move.</param>
        /// <param name="positionShift">The amount the object changes positions. A negative value moves the object <b>positionShift</b> positions down. A positive value moves the object <b>positionShift</b> positions up in the collection.</param>
        public void Move(string key, int positionShift)
        {
            object keyObject = key;
            TheCollection.Move(ref keyObject, positionShift);
        }

        /// <summary>
        /// Removes an object from the collection using its key.
        /// </summary>
        /// <param name="key">The key of the object to remove.</param>
        public void Remove(string key)
        {
            object keyObject = key;
            TheCollection.Remove(ref keyObject);
        }

        /// <summary>
        /// Removes an object from the collection using its index.
        /// </summary>
        /// <param name="index">the numerical index of the object to remove.</param>
        public void RemoveAt(int index)
        {
            // Boxing the int makes the COM Remove treat the argument as an index rather than a
            // key.
            object anObject = index;
            TheCollection.Remove(ref anObject);
        }

        /// <summary>
        /// Removes all the objects from the collection.
        /// </summary>
        public void Clear()
        {
            // Always removes index 0 and rereads Count each pass, because every removal shifts the
            // remaining items down. An empty collection does nothing.
            while (Count > 0)
            {
                RemoveAt(0);
            }
        }
    }
}
