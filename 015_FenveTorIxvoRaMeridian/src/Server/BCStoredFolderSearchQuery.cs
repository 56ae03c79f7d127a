using System;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>
  /// Encapsulates a Stored Query against a Repository. Use <see cref="BCStoredFolderSearchQuery"/>, to query for Folder objects.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implemented correctly")]
  public class BCStoredFolderSearchQuery : BCFolderSearchQuery {
    #region Data members
    /// <summary>
    /// The stored-query interface is kept as passed. The base class separately narrows the same
    /// object to IAMFolderSearchQuery2, so the object must support both.
    /// </summary>
    private readonly IAMStoredFolderSearchQuery _theStoredFolderSearchQuery;
    #endregion

    #region Internal properties
    /// <summary>
    /// Accessing this after disposal throws, the same as the base query properties do.
    /// </summary>
    internal IAMStoredFolderSearchQuery TheStoredFolderSearchQuery {
      get {
        ThrowIfDisposed();
        return _theStoredFolderSearchQuery;
      }
    }

    /// <summary>
    /// This property reads UnderlyingObject directly and performs a new QueryInterface on every
    /// use. It does not go through ThrowIfDisposed the way the typed properties do.
    /// </summary>
    private IAMSearchArea theSearchArea {
      get {
        return Utils.QueryInterface<IAMSearchArea>(UnderlyingObject);
      }
    }
    #endregion

    #region Internal Constructor
    [CLSCompliant(false)]
    protected internal BCStoredFolderSearchQuery(IAMStoredFolderSearchQuery objectToWrap, BCRepository repository)
      : base(objectToWrap, repository) {
      // No QueryInterface is needed here because the parameter type is already the stored-query
      // interface.
      _theStoredFolderSearchQuery = objectToWrap;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Returns or sets the display name for the StoredQuery.
    /// </summary>
    public string DisplayName {
      get { return TheStoredFolderSearchQuery.DisplayName; }
      set { TheStoredFolderSearchQuery.DisplayName = value; }
    }

    /// <summary>
    /// The ID of the StoredQuery. Read Only
    /// </summary>
    public string ID {
      // Only a getter is exposed. The ID and Name are set by the server, not through this wrapper.
      get { return TheStoredFolderSearchQuery.ID; }
    }

    /// <summary>
    /// The Name property is a unique alphanumeric name of the Query. Read Only.
    /// </summary>
    public string Name {
      get { return TheStoredFolderSearchQuery.Name; }
    }

    /// <summary>
    /// Contains the collection of search properties which are defined in the repository.
    /// </summary>
    /// <remarks>In order for the Query to return results the property filters set via the PropertyFilters Property
    /// must only use the properties defined in this collection. 
    /// </remarks>
    public BCReadOnlyCollection<BCPropertyDef> AvailableProperties {
      // The property list comes from a different interface, IAMPropertySource, obtained on each
      // read. A new read-only wrapper is built each time, so the list reflects the server's
      // current definitions.
      get { return new BCReadOnlyCollection<BCPropertyDef>(Utils.QueryInterface<IAMPropertySource>(TheStoredFolderSearchQuery).AvailableProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
    }

    /// <summary>
    /// Use LimitSearchArea to set the folder from witch the query is run. The path depends on the
    /// limit specified by areaType.
    /// </summary>
    /// <param name="areaType">Define if the query is run from the root, exactly the specified folder path, 
    /// or in any folder containing 'folderPath'</param>
    /// <param name="folderPath">Folder path from which the seqrch will be run</param>
    public void LimitSearchArea(SearchAreaKind areaType, string folderPath) {
      // The area kind decides how folderPath is read: from the root, as exactly that folder, or as
      // any folder containing it. The path is passed through unchanged.
      theSearchArea.LimitSearchArea((int)areaType, folderPath);
    }

    /// <summary>
    /// Returns the type of limit automatically added to search queries. Valid values are Repository, Folder, and Folder 
    /// and Subfolders.
    /// </summary>
    public SearchAreaKind SearchAreaLimit {
      // This reports the limit currently set on the query. It changes only through
      // LimitSearchArea.
      get { return (SearchAreaKind)theSearchArea.SearchAreaLimit; }
    }

    /// <summary>Folder path from which the search will be run.</summary>
    public string SearchFolderPath {
      // This is the path last given to LimitSearchArea, as held by the COM object.
      get { return theSearchArea.SearchFolderPath; }
    } 
    #endregion
  }
}
