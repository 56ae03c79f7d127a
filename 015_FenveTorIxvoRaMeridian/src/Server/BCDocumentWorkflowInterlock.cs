namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the methods and properties used to process a document's workflow 
    ///             source event's repository interlock.
    /// </summary>
    public class BCDocumentWorkflowInterlock : BCWorkflowInterlock
    {
        /// <summary>
        /// Document interlocks act as search queries; this interface is taken from the same COM
        /// object as the base interlock.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IAMSearchQuery _theSearchQuery;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMSearchQuery TheSearchQuery
        {
            get { ThrowIfDisposed(); return _theSearchQuery; }
        }

        private BCDocumentWorkflowInterlock(FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowInterlock objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Throws at construction if the interlock does not support the search query interface.
            _theSearchQuery = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMSearchQuery>(objectToWrap);
        }
        
        
        /// <summary>
        /// Gets or sets the display name wild card for the interlock.
        /// </summary>
        /// <value>
        /// The search query for the display name wild card.
        /// </value>
        public string DisplayNameWildCard
        {
            get { return TheSearchQuery.DisplayNameWildCard; }
            set { TheSearchQuery.DisplayNameWildCard = value; }
        }
        
        /// <summary>
        /// Gets the document type filters.
        /// </summary>
        /// <value>
        /// A collection containing the document type filters.
        /// </value>
        public BCCollection<BCDocumentType> DocumentTypeFilters
        {
            get
            {
                return new BCCollection<BCDocumentType>(
                    TheSearchQuery.DocumentTypeFilters, Repository.GetWrapperFactory<BCDocumentType>());
            }
        }

        /// <summary>
        /// Returns a property filter by specifying the object ID.
        /// </summary>
        /// <param name="objectID">
        /// The object ID of the property.
        /// </param>
        /// <returns>
        /// A specified property condition.
        /// </returns>
        public BCPropertyFilter GetPropertyFilter(string objectID)
        {
            // The filter returned by COM is wrapped through the repository.
            return Repository.GetWrapper<BCPropertyFilter>(TheSearchQuery.GetPropertyFilter(objectID));
        }
        
        /// <summary>
        /// Adds a new property filter with a name made up of the combination of property 
        ///             filters.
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
        /// When only one property filter is defined, the query will be performed on only one 
        ///             filter for that condition.
        /// </remarks>
        /// <param name="name">
        /// A string containing the name of the property filter.
        /// </param>
        /// <returns>
        /// A property filter object.
        /// </returns>
        public BCPropertyFilter NewPropertyFilter(string name)
        {
            // The new filter is created on the COM query and wrapped.
            return Repository.GetWrapper<BCPropertyFilter>(TheSearchQuery.NewPropertyFilter(name));
        }
        
        /// <summary>
        /// Gets a collection of property filters as <see cref="BCPropertyFilter"/> objects.
        /// </summary>
        /// <value>
        /// A collection of the property filters for this query.
        /// </value>
        public BCCollection<BCPropertyFilter> PropertyFilters
        {
            get
            {
                // A modifiable collection, so filters can be removed through it.
                return new BCCollection<BCPropertyFilter>(
                    TheSearchQuery.PropertyFilters, Repository.GetWrapperFactory<BCPropertyFilter>());
            }
        }
        
        /// <summary>
        /// Gets or sets whether to display out of scope documents. This can be either documents currently open but not in scope, or closed.
        /// </summary>
        /// <value>
        /// The value to define whether out of scope docs should be shown.
        /// </value>
        public bool ShowOutOfScopeDocs
        {
            get { return TheSearchQuery.ShowOutOfScopeDocs; }
            set { TheSearchQuery.ShowOutOfScopeDocs = value; }
        }
        
        /// <summary>
        /// Gets or sets whether the other conditions in the save set should be OR-ed instead of being AND-ed.
        /// </summary>
        /// <value>
        /// The logical OR value to enable the feature.
        /// </value>
        public bool LogicalOR
        {
            get
            {
                // The OR flag sits on a separate filter interface, queried on every get and set
                // rather than cached.
                FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilterEx
                    docFilter = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilterEx>(TheSearchQuery);
                return docFilter.LogicalOR;
            }
            set
            {
                // Same query as the getter; throws if the interface is unsupported.
                FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilterEx
                    docFilter = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilterEx>(TheSearchQuery);
                docFilter.LogicalOR = value;
            }
        }
    }
}
