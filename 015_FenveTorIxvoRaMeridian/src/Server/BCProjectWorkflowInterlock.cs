namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing all the methods and properties necessary to process an interlock on a source event of a project.
    /// </summary>
    public class BCProjectWorkflowInterlock : BCWorkflowInterlock
    {
        /// <summary>
        /// Project interlocks act as folder search queries taken from the same COM object as the
        /// base interlock.
        /// </summary>
        private readonly
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolderSearchQuery
            _theFolderSearchQuery;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMFolderSearchQuery
            TheFolderSearchQuery
        {
            get { ThrowIfDisposed(); return _theFolderSearchQuery; }
        }

        private BCProjectWorkflowInterlock(FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowInterlock objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Throws at construction if the interlock does not support the folder search query
            // interface.
            _theFolderSearchQuery
                = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMFolderSearchQuery>(objectToWrap);
        }

        /// <summary>
        /// Gets a collection of folder filters as BCFolderType objects.
        /// </summary>
        /// <value>
        /// A collection of folder filters.
        /// </value>
        public BCCollection<BCFolderType> FolderTypeFilters
        {
            get
            {
                // A modifiable collection, so folder type filters can be added or removed through
                // it.
                return new BCCollection<BCFolderType>(
                    TheFolderSearchQuery.FolderTypeFilters, Repository.GetWrapperFactory<BCFolderType>());
            }
        }

        /// <summary>
        /// Returns a property filter object by specifying the object ID.
        /// </summary>
        /// <param name="objectID">
        /// The object ID of the property filter.
        /// </param>
        /// <returns>
        /// A specified property filter object.
        /// </returns>
        public BCPropertyFilter GetPropertyFilter(string objectID)
        {
            return Repository.GetWrapper<BCPropertyFilter>(TheFolderSearchQuery.GetPropertyFilter(objectID));
        }
        /// <summary>
        /// Gets or sets whether the other conditions (filters) in the save set should be logical OR"ed instead of being logical AND"ed.
        /// </summary>
        /// <value>
        /// The logical or value that determines whether other conditions in the save set should be logical OR"ed instead of being logical AND"ed.
        /// </value>
        public bool LogicalOR
        {
            // Unlike document interlocks, the OR flag is read directly from the folder search
            // query interface.
            get { return TheFolderSearchQuery.LogicalOR; }
            set { TheFolderSearchQuery.LogicalOR = value; }
        }

        /// <summary>
        /// Adds a new property filter with a combination of the property filters.
        /// </summary>
        /// <returns>
        /// A property filter object.
        /// </returns>
        public BCPropertyFilter NewPropertyFilter()
        {
            // A null name is passed on, leaving the name to the COM side.
            return NewPropertyFilter(null);
        }

        /// <summary>
        /// Adds a new property filter with the specified name.
        /// </summary>
        /// <remarks>
        /// When only one property filter is defined, the query will be performed on only one filter for that condition.
        /// </remarks>
        /// <param name="name">
        /// A string indicating the name of the property filter.
        /// </param>
        /// <returns>
        /// A property filter object.
        /// </returns>
        public BCPropertyFilter NewPropertyFilter(string name)
        {
            // The new filter is created on the COM folder query and wrapped.
            return Repository.GetWrapper<BCPropertyFilter>(TheFolderSearchQuery.NewPropertyFilter(name));
        }

        /// <summary>
        /// Gets a collection of property filters as BCPropertyFilter objects.
        /// </summary>
        /// <value>
        /// A collection of property filters for this query.
        /// </value>
        public BCCollection<BCPropertyFilter> PropertyFilters
        {
            get
            {
                // A modifiable collection of the query's property filters.
                return new BCCollection<BCPropertyFilter>(
                    TheFolderSearchQuery.PropertyFilters, Repository.GetWrapperFactory<BCPropertyFilter>());
            }
        }
    }
}
