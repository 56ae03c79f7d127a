using System;
using System.Collections.Generic;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of disposable objects of a specific type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class BCCollection<T> : BCCollectionBase<T> where T : DisposableObject
    {
        /// <summary>
        /// Same COM object the base holds, kept under the writable interface for Add, Move and
        /// Remove.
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

        internal BCCollection(IAMTableViewCollection collection, IBCObjectFactory<T> objectFactory)
            : base(collection, objectFactory)
        {
            _theCollection = collection;
        }

        /// <summary>
        /// Adds an object to the collection.
        /// </summary>
        /// <param name="anObject">The object to add.</param>
        public void Add(T anObject)
        {
            Add(anObject, null);
        }

        /// <summary>
        /// Adds an object to the collection.
        /// </summary>
        /// <param name="anObject">The object to add.</param>
        /// <param name="key">The key to associate with the object.</param>
        public void Add(T anObject, string key)
        {
            if (anObject == null)
            {
                throw new ArgumentNullException("anObject");
            }

            // The COM collection receives the underlying object. The key may be null, and position
            // and local name are left null.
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
            // Removes index 0 repeatedly because each removal shifts the rest down; does nothing
            // when the collection is empty.
            while (Count > 0)
            {
                RemoveAt(0);
            }
        }
    }
}
