/*
 * Wraps a read-only table-view collection with typed element access: indexers, Count, key lookup,
 * enumeration and the table view all come from BCCollectionBase<T>, and this class only keeps the
 * read-only interface.
 */
using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;

namespace FenveTor.IxvoRa.Meridian.Server
{    
    /// <summary>
    /// Represents a collection of readonly objects of a specific type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BCReadOnlyCollection<T> : BCCollectionBase<T> where T : DisposableObject
    {
        private readonly IAMTableViewROCollection _theReadOnlyCollection;

        internal new IAMTableViewROCollection TheReadOnlyCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theReadOnlyCollection;
            }
        }

        /// <summary>
        /// The same object also becomes the base's general collection interface, so both views work
        /// on one instance.
        /// </summary>
        internal BCReadOnlyCollection(IAMTableViewROCollection collection, IBCObjectFactory<T> objectFactory)
            : base(collection, objectFactory)
        {
            _theReadOnlyCollection = collection;
        }
    }
}
