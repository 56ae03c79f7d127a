using System;
using System.Collections.ObjectModel;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of business entity object with paging
    /// support.
    /// </summary>
    [Serializable]
    public abstract class CollectionBase<T> : BusinessEntity
    {
        /// <summary>
        /// Created with the instance and never replaced. Items is always non-null and is filled
        /// through Add.
        /// </summary>
        Collection<T> _item = new Collection<T>();

        /// <summary>
        /// Gets the items contained in the collection.
        /// </summary>
        /// <value>The items.</value>
        public Collection<T> Items
        {
            // ActualRowCount is kept separately from Items.Count, so a single page can report the
            // total over all pages.
            get { return _item; }
        }

        /// <summary>
        /// Gets or sets the actual number of rows.
        /// </summary>
        /// <value>The actual row count.</value>
        public int ActualRowCount { get; set; }
    }
}
