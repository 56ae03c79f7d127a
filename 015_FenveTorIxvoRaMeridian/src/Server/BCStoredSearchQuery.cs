using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Wraps an AMStoredSearchQuery object.
    /// </summary>
    public class BCStoredSearchQuery : BCSearchQuery
    {
        /// <summary>
        /// Holds the same object passed to the base class, typed as the stored query interface.
        /// </summary>
        private readonly IAMStoredSearchQuery _theStoredSearchQuery;
        internal IAMStoredSearchQuery TheStoredSearchQuery
        {
            get
            {
                // Every member goes through this check, so a disposed query throws instead of
                // calling the server.
                ThrowIfDisposed();
                return _theStoredSearchQuery;
            }
        }

        [CLSCompliant(false)]
        protected internal BCStoredSearchQuery(IAMStoredSearchQuery objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theStoredSearchQuery = objectToWrap;
        }

        /// <summary>
        /// Gets or sets the display name of the stored search query.
        /// </summary>
        public string DisplayName
        {
            get { return TheStoredSearchQuery.DisplayName; }
            set { TheStoredSearchQuery.DisplayName = value; }
        }

        /// <summary>
        /// Gets the ID of the stored search query.
        /// </summary>
        public string ID
        {
            get { return TheStoredSearchQuery.ID; }
        }

        /// <summary>
        /// Gets the name of the stored search query.
        /// </summary>
        public string Name
        {
            get { return TheStoredSearchQuery.Name; }
        }
    }
}
