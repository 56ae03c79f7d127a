/*
 * Untyped counterpart of BCReadOnlyCollection<T>: the base builds each element through an
 * IBCObjectFactory and returns it as object, and this class only stores the read-only interface
 * for internal callers.
 */
using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a collection of readonly objects of any type.
    /// </summary>
    public class BCReadOnlyCollection : BCCollectionBase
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
        /// The base rejects a null factory with ArgumentNullException before this field is
        /// assigned.
        /// </summary>
        internal BCReadOnlyCollection(IAMTableViewROCollection collection, IBCObjectFactory objectFactory)
            : base(collection, objectFactory)
        {
            _theReadOnlyCollection = collection;
        }
    }
}
