using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a navigation view profile associated with a document navigation.
    /// </summary>
    public class BCNavigationView : BCRepositoryObject
    {
        /// <summary>
        /// The navigation view is queried for its second interface once, at construction.
        /// </summary>
        private readonly IAMNavigationView2 _theNavigationView;
        internal IAMNavigationView2 TheNavigationView
        {
            get
            {
                ThrowIfDisposed();
                return _theNavigationView;
            }
        }

        /// <summary>
        /// The search area interface is queried on every call and bypasses the disposal check of
        /// TheNavigationView.
        /// </summary>
        private IAMSearchArea theSearchArea
        {
            get { return Utils.QueryInterface<IAMSearchArea>(UnderlyingObject); }
        }

        private BCNavigationView(IAMNavigationView objectToWrap, BCRepository repository) : base(objectToWrap, repository)
        {
            _theNavigationView = Utils.QueryInterface<IAMNavigationView2>(objectToWrap);
        }

        /// <summary>
        /// Gets or sets a value indicating whether clients are allowed to view historical data.
        /// </summary>
        public bool AllowHistoryMode
        {
            get { return TheNavigationView.AllowHistoryMode; }
            set { TheNavigationView.AllowHistoryMode = value; }
        }

        /// <summary>
        /// Gets the hold column collection for the property filter.
        /// </summary>
        public BCStoredPropertyDefCollection ColumnPropertyDefCollection
        {
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(TheNavigationView.ColumnPropertyDefCollection); }
        }

        /// <summary>
        /// Gets or sets the display name of the view profile.
        /// </summary>
        public string DisplayName
        {
            get { return TheNavigationView.DisplayName; }
            set { TheNavigationView.DisplayName = value; }
        }

        /// <summary>
        /// Gets a collection of document type filters in the view profile.
        /// </summary>
        public BCCollection<BCDocumentType> DocumentTypeFilters
        {
            get { return new BCCollection<BCDocumentType>(TheNavigationView.DocumentTypeFilters, Repository.GetWrapperFactory<BCDocumentType>()); }
        }

        /// <summary>
        /// Gets the environment that the view profile object belongs to.
        /// </summary>
        public BCEnvironment Environment
        {
            get { return Repository.Environment; }
        }

        /// <summary>
        /// Gets or creates the first navigation level.
        /// </summary>
        /// <remarks>
        /// This property can be used to add and remove levels from the navigation level tree.
        /// Only the root folder of the navigation level tree cannot be removed with this method.
        /// If the view profile doesn't contain any levels at all, a new one is created and returned. In all other cases the first existing level is returned.
        /// </remarks>
        public BCNavigationLevel FirstLevel
        {
            // Reading this can create a level when the view has none, so a getter call may change
            // server state.
            get { return Repository.GetWrapper<BCNavigationLevel>(TheNavigationView.FirstLevel); }
        }

        /// <summary>
        /// Gets the navigation level that match the specified objectID.
        /// </summary>
        /// <param name="objectID">
        /// The object in the database that should have a navigation level. 
        /// This parameter is treated as a string type parameter even though the underlying integer type would suggests that a numeric type could be used.
        /// </param>
        /// <returns>Navigation level matching the specified objectID.</returns>
        public BCNavigationLevel GetLevel(string objectID)
        {
            // The ID is passed as a string even though the server value is numeric.
            return Repository.GetWrapper<BCNavigationLevel>(TheNavigationView.GetLevel(objectID));
        }

        /// <summary>
        /// Gets the property filter that matches the specified objectID.
        /// </summary>
        /// <param name="objectID">
        /// The object in the database that should have a navigation level. 
        /// This parameter is treated as a string type parameter even though the underlying integer type would suggests that a numeric type could be used.
        /// </param>
        /// <returns>Property filter that matches the specified objectID.</returns>
        public BCPropertyFilter GetPropertyFilter(string objectID)
        {
            return Repository.GetWrapper<BCPropertyFilter>(TheNavigationView.GetPropertyFilter(objectID));
        }

        /// <summary>
        /// Gets the ID of the view profile.
        /// </summary>
        public string ID
        {
            get { return TheNavigationView.ID; }
        }

        /// <summary>
        /// Gets a collection of navigation levels for the view profile.
        /// </summary>
        /// <remarks>
        /// This collection is sorted using the nav levels.
        /// Accessing this property tree is equivalent to first getting the first level using the <see cref="FirstLevel"/> property and then iterating the level and its subleves by using the levels <see cref="BCNavigationLevel.ChildLevels"/> property.
        /// </remarks>
        public BCCollection<BCNavigationLevel> Levels
        {
            get { return new BCCollection<BCNavigationLevel>(TheNavigationView.Levels, Repository.GetWrapperFactory<BCNavigationLevel>()); }
        }

        /// <summary>
        /// Gets or sets the name of the view profile.
        /// </summary>
        public string Name
        {
            get { return TheNavigationView.Name; }
            // Renaming goes through the separate change-name member on the server object.
            set { TheNavigationView.ChangeName = value; }
        }

        /// <summary>
        /// Creates a new navigation level.
        /// </summary>
        /// <returns>A new navigation level.</returns>
        /// <remarks>
        /// An in-memory copy of a navigation level.
        /// </remarks>
        public BCNavigationLevel NewLevel()
        {
            return NewLevel(null);
        }

        /// <summary>
        /// Creates a new navigation level.
        /// </summary>
        /// <param name="name">The name of the navigation level.</param>
        /// <returns>A new navigation level.</returns>
        /// <remarks>
        /// An in-memory copy of a navigation level.
        /// </remarks>
        public BCNavigationLevel NewLevel(string name)
        {
            return Repository.GetWrapper<BCNavigationLevel>(TheNavigationView.NewLevel(name));
        }

        /// <summary>
        /// Creates a new property filter.
        /// </summary>
        /// <returns>A new property filter.</returns>
        /// <remarks>
        /// An in-memory copy of a property filter is returned. First new properties are added to the property filter and then the <see cref="BCPropertyFilter.Save"/> method must be called for the changes to be committed to the database.
        /// </remarks>
        public BCPropertyFilter NewPropertyFilter()
        {
            return NewPropertyFilter(null);
        }

        /// <summary>
        /// Creates a new property filter.
        /// </summary>
        /// <param name="name">The name of the property filter.</param>
        /// <returns>A new property filter.</returns>
        /// <remarks>
        /// An in-memory copy of a property filter is returned. First new properties are added to the property filter and then the <see cref="BCPropertyFilter.Save"/> method must be called for the changes to be committed to the database.
        /// </remarks>
        public BCPropertyFilter NewPropertyFilter(string name)
        {
            return Repository.GetWrapper<BCPropertyFilter>(TheNavigationView.NewPropertyFilter(name));
        }

        /// <summary>
        /// Gets a collection of property filters in the view profile.
        /// </summary>
        public BCCollection<BCPropertyFilter> PropertyFilters
        {
            get { return new BCCollection<BCPropertyFilter>(TheNavigationView.PropertyFilters, Repository.GetWrapperFactory<BCPropertyFilter>()); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether documents that are out of the logged-on user’s scope should be shown or not.
        /// </summary>
        /// <value>
        /// Whether documents that are out of the logged-on user’s scope should be shown or not.
        /// </value>
        public bool ShowOutOfScopeDocs
        {
            get { return TheNavigationView.ShowOutOfScopeDocs; }
            set { TheNavigationView.ShowOutOfScopeDocs = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search mode and filtering should use logical ORs between the filters instead of the default which is Logical AND.
        /// </summary>
        /// <value><c>true</c> if logical OR is used; otherwise, <c>false</c>.</value>
        public bool LogicalOR
        {
            // Both accessors query the filter interface anew on each call.
            get { return Utils.QueryInterface<IAMDocumentFilterEx>(TheNavigationView).LogicalOR; }
            set { Utils.QueryInterface<IAMDocumentFilterEx>(TheNavigationView).LogicalOR = value; }
        }

        /// <summary>
        /// Gets a list of all available properties.
        /// </summary>
        /// <remarks>
        /// First the collection property definitions are listed and then the independent ones. They can not be sorted by ID or any other way.
        /// </remarks>
        public BCReadOnlyCollection<BCPropertyDef> AvailableProperties
        {
            // Queried from the underlying object directly, so this property does not check whether
            // the wrapper is disposed.
            get { return new BCReadOnlyCollection<BCPropertyDef>(Utils.QueryInterface<IAMPropertySource>(UnderlyingObject).AvailableProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        /// <summary>
        /// Limits the search area.
        /// </summary>
        /// <param name="areaType">Type of the area.</param>
        /// <param name="folderPath">The folder path.</param>
        public void LimitSearchArea(SearchAreaKind areaType, string folderPath)
        {
            theSearchArea.LimitSearchArea((int)areaType, folderPath);
        }

        /// <summary>
        /// Gets the search area limit.
        /// </summary>
        /// <value>The search area limit.</value>
        public SearchAreaKind SearchAreaLimit
        {
            get { return (SearchAreaKind)theSearchArea.SearchAreaLimit; }
        }

        /// <summary>
        /// Gets the search folder path.
        /// </summary>
        /// <value>The search folder path.</value>
        public string SearchFolderPath
        {
            get { return theSearchArea.SearchFolderPath; }
        }
    }
}
