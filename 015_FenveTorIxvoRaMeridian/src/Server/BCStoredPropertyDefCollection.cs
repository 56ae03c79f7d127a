using System;
using System.Collections;
using System.Collections.Generic;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a stored property definition collection.
    /// </summary>
    public class BCStoredPropertyDefCollection : BCRepositoryObject, IEnumerable<BCPropertyDef>
    {
        /// <summary>
        /// Typed reference to the same object wrapped by the base class.
        /// </summary>
        private readonly IAMStoredPropertyDefCollection _theCollection;
        internal IAMStoredPropertyDefCollection TheCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theCollection;
            }
        }

        private BCStoredPropertyDefCollection(IAMStoredPropertyDefCollection collection, BCRepository repository)
            : base(collection, repository)
        {
            _theCollection = collection;
        }

        /// <summary>
        /// Gets or sets the display name of the collection.
        /// </summary>
        public string DisplayName
        {
            get { return TheCollection.DisplayName; }
            set { TheCollection.DisplayName = value; }
        }

        /// <summary>
        /// Gets the environment to which the collection belongs.
        /// </summary>
        public BCEnvironment Environment
        {
            get { return Repository.Environment; }
        }

        /// <summary>
        /// Gets the unique ID of the collection.
        /// </summary>
        public string ID
        {
            get { return TheCollection.ID; }
        }

        /// <summary>
        /// Gets the name of the collection.
        /// </summary>
        public string Name
        {
            get { return TheCollection.Name; }
        }

        /// <summary>
        /// Gets a collection of the property definitions that are part of the collection.
        /// </summary>
        /// <remarks>
        /// This property is useful when you want to create a property collection based on the associated property definitions in a single operation.
        /// </remarks>
        public BCCollection<BCPropertyDef> PropertyDefs
        {
            // A new collection wrapper is built on each access, so every enumeration requeries the
            // server collection.
            get { return new BCCollection<BCPropertyDef>(TheCollection.PropertyDefs, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        /// <summary>
        /// Gets an enumerator of <see cref="BCPropertyDef"/>.
        /// </summary>
        /// <returns>The collection enumerator.</returns>
        public IEnumerator<BCPropertyDef> GetEnumerator()
        {
            return PropertyDefs.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator reuses the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return PropertyDefs.GetEnumerator();
        }
    }
}
