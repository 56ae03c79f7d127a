using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a global search query object.
    /// </summary>
    public class BCGlobalSearchQuery : BCStoredSearchQuery
    {
        /// <summary>
        /// Cached typed reference to the object also held by the stored query base.
        /// </summary>
        private readonly IAMGlobalSearchQuery _theGlobalSearchQuery;
        internal IAMGlobalSearchQuery TheGlobalSearchQuery
        {
            get
            {
                ThrowIfDisposed();
                return _theGlobalSearchQuery;
            }
        }

        /// <summary>
        /// Private constructor; instances are expected to be created through the repository wrapper
        /// mechanism.
        /// </summary>
        private BCGlobalSearchQuery(IAMGlobalSearchQuery objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theGlobalSearchQuery = objectToWrap;
        }

        /// <summary>
        /// Gets or sets a value indicating whether users are allowed to edit property filters in search results.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if users are allowed to edit property filters in search results; otherwise, <c>false</c>.
        /// </value>
        public bool CanEditPropertyFilters
        {
            get { return TheGlobalSearchQuery.CanEditPropertyFilters; }
            set { TheGlobalSearchQuery.CanEditPropertyFilters = value; }
        }

        /// <summary>
        /// Gets or sets the caption of the global search query.
        /// </summary>
        public string Caption
        {
            get { return TheGlobalSearchQuery.CaptionString; }
            set { TheGlobalSearchQuery.CaptionString = value;  }
        }

        /// <summary>
        /// Gets or sets the caption of the global search query.
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"Caption\" property.")]
        public string CaptionString
        {
            // Forwards to Caption so both names share one implementation.
            get { return Caption; }
            set { Caption = value;  }
        }

        /// <summary>
        /// Gets or sets the name of the global search query.
        /// </summary>
        public string Name
        {
            get { return TheGlobalSearchQuery.Name; }
            // The name is changed through a separate write-only member; the Name value read back
            // comes from the server.
            set { TheGlobalSearchQuery.ChangeName = value; }
        }

        /// <summary>
        /// Gets the hold column collection for the property filter.
        /// </summary>
        public BCStoredPropertyDefCollection ColumnPropertyDefCollection
        {
            // The base class's Name is hidden here, since this class adds a setter.
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(TheGlobalSearchQuery.ColumnPropertyDefCollection); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search is across the whole context (a global search) or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if context global; otherwise, <c>false</c>.
        /// </value>
        public bool ContextGlobal
        {
            get { return TheGlobalSearchQuery.ContextGlobal; }
            set { TheGlobalSearchQuery.ContextGlobal = value;  }
        }

        /// <summary>
        /// Gets or sets the default quick search operation used in the UI.
        /// </summary>
        /// <value>The default quick search op.</value>
        public OperatorKind DefaultQuickSearchOp
        {
            get { return (OperatorKind)TheGlobalSearchQuery.DefaultQuickSearchOp; }
            set { TheGlobalSearchQuery.DefaultQuickSearchOp = (int)value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the global search query can be used in quick searches.
        /// </summary>
        public bool EnableQuickSearch
        {
            get { return TheGlobalSearchQuery.EnableQuickSearch; }
            set { TheGlobalSearchQuery.EnableQuickSearch = value;  }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the global search query is for public (<c>true</c>) or private (<c>false</c>) status.
        /// </summary>
        public bool Published
        {
            get { return TheGlobalSearchQuery.Published;  }
            set { TheGlobalSearchQuery.Published = value;  }
        }

        /// <summary>
        /// Gets or sets a value indicating whether property filters are displayed or not in search results.
        /// </summary>
        public bool ShowPropertyFilters
        {
            get { return TheGlobalSearchQuery.ShowPropertyFilters;  }
            set { TheGlobalSearchQuery.ShowPropertyFilters = value;  }
        }

        /// <summary>
        /// Gets or sets the sort order of the results.
        /// </summary>
        /// <value><see cref="SearchSortOn"/> constants.</value>
        public int SortOn
        {
            // The value is a raw integer holding sort constants, with no range check in this
            // wrapper.
            get { return TheGlobalSearchQuery.SortOn; }
            set { TheGlobalSearchQuery.SortOn = value; }
        }
    }
}
