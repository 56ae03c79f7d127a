using System;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>
  /// Encapsulates a query against a Repository. Use <see cref="BCFolderSearchQuery"/>, to query for Folder objects.
  /// </summary>
  /// <example>
  /// This example uses a <see cref="BCFolderSearchQuery"/> to locate all content built after 19-Mar-07.
  /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
  /// <code lang="C#">
  /// using System;
  /// using System.Collections.Generic;
  /// using System.Text;
  /// using FenveTor.IxvoRa.Meridian.Server;
  /// 
  /// namespace QueryForDoc {
  ///   class Program {
  ///     static void Main(string[] args) {
  ///       using (BCSession session = new BCSession()) {
  ///         session.Login("repository", "user", "pwd");
  ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
  ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
  ///             query.OnlyIncludeObjectsChangedSince = new DateTime(2007, 3, 19);
  ///             using (BCSearchResult search = query.Run()) {
  ///               Console.Out.WriteLine("Total found: {0}", search.QueryCount);
  ///               foreach (BCFolder folder in search.Result) {
  ///                 Console.Out.WriteLine("Found {0}, filed at {1} and last built: {2}", folder.Name, folder.ParentPath, folder.LastUpdateDate);
  ///                 folder.Dispose();
  ///               }
  ///             }
  ///             query.Dispose();
  ///           }
  ///           repository.Dispose();
  ///         }
  ///         session.Logout();
  ///       }
  ///     }
  ///   }
  /// }
  /// </code>
  /// </example>
  /// <remarks>
  /// The MoreImporp property of the query must specify each property to be retrieved by the property filters, unless a standard Meridian property is being retrieved. Each property to be retrieved must be specified by propertyname. This syntax is illustrated in <see cref="NewPropertyFilter(string)"/>.
  /// </remarks>
  [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implemented correctly")]
  public class BCFolderSearchQuery : BCRepositoryObject {
    #region Data members
    /// <summary>
    /// This holds the second query interface, obtained once in the constructor. All members below
    /// read and write through it.
    /// </summary>
    private readonly IAMFolderSearchQuery2 _theFolderSearchQuery;
    #endregion

    #region Internal properties
    /// <summary>
    /// Every public member goes through this property, so any use after disposal throws before a
    /// COM call is made.
    /// </summary>
    internal IAMFolderSearchQuery2 TheFolderSearchQuery {
      get {
        ThrowIfDisposed();
        return _theFolderSearchQuery;
      }
    }
    #endregion

    #region Internal Constructor
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "FenveTor.IxvoRa.Meridian.Server.BCFolderSearchQuery.#OnlyIncludeObjectsChangedSince", Justification = "MODAssert is not localized")]
    protected internal BCFolderSearchQuery(IAMFolderSearchQuery objectToWrap, BCRepository repository)
      : base(objectToWrap, repository) {
      // The wrapped query must also support IAMFolderSearchQuery2. Otherwise the constructor fails
      // and no instance exists. Derived stored queries go through this same step.
      _theFolderSearchQuery = Utils.QueryInterface<IAMFolderSearchQuery2>(objectToWrap);
    }
    #endregion

    /// <summary>Specifies which types of Folders should be returned from the search. This property allows you to narrow the results of a search to a certain type of folder. All Folder Types adhering to any of the types specified in this collection will be returned in the result set.</summary>
    /// <example>
    /// This example uses a <see cref="BCFolderSearchQuery"/> to search for <see cref="BCBook">books</see>.
    /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Generic;
    /// using System.Text;
    /// using FenveTor.IxvoRa.Meridian.Server;
    /// 
    /// namespace FindBooks {
    ///   class Program {
    ///     static void Main(string[] args) {
    ///       using (BCSession session = new BCSession()) {
    ///         session.Login("repository", "user", "pwd");
    ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
    ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
    ///             query.FolderTypeFilters.Add(repository.FolderTypes.GetFolderType(FolderTypeConst.amFolderTypeBook));
    ///             using (BCSearchResult search = query.Run()) {
    ///               Console.Out.WriteLine("Total found: {0}", search.QueryCount);
    ///               foreach (BCBook book in search.Result) {
    ///                 Console.Out.WriteLine("Found {0}, filed at {1}", book.Name, book.ParentPath);
    ///                 book.Dispose();
    ///               }
    ///             }
    ///             query.Dispose();
    ///           }
    ///           repository.Dispose();
    ///         }
    ///         session.Logout();
    ///       }
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public BCCollection<BCFolderType> FolderTypeFilters {
      // Each read builds a new wrapper over the query's live COM filter collection. Types added
      // through any of these wrappers land on the query itself, and no copy is kept here.
      get { return new BCCollection<BCFolderType>(TheFolderSearchQuery.FolderTypeFilters, Repository.GetWrapperFactory<BCFolderType>()); }
    }

    /// <summary>
    /// Returns the <see cref="BCPropertyFilter">filter</see> for a specific Meridian property, if any.
    /// This method is intended for advanced searches, such as running the query with meta loading or using large results.
    /// </summary>
    /// <param name="objectID">A standin or invariant class ID. Must be a valid <see cref="IAMObject.ID">ID</see> for an object of type <see cref="BCClass">class</see> or <see cref="BCProperty">property</see>.</param>
    /// <returns>A <see cref="BCPropertyFilter">BCPropertyFilter</see> object</returns>
    /// <remarks><paramref name="objectID"/> must be the class standin or propertyID, not the class ID used in the table.</remarks>
    public BCPropertyFilter GetPropertyFilter(string objectID) {
      // The ID goes to the server unchanged. The wrapper comes from the repository, so it is tied
      // to the repository that owns this query.
      return Repository.GetWrapper<BCPropertyFilter>(TheFolderSearchQuery.GetPropertyFilter(objectID));
    }

    /// <summary>Logical operator to be used to run the query. If True the query is build using OR, if False AND operator is used.
    /// If LogicalOperator is set to True, the IsNot flag of PropertyFilters is not considered. Conditions of PropertyFilters are OR ed.
    /// </summary>
    public bool LogicalOR {
      // This maps straight onto the COM flag with no local state. The rule that IsNot is ignored
      // under OR is applied by the server, not by this class.
      get { return TheFolderSearchQuery.LogicalOR; }
      set { TheFolderSearchQuery.LogicalOR = value; }
    }

    /// <summary>Add a PropertyFilter to the query.</summary>
    /// <returns>The new <see cref="BCPropertyFilter">BCPropertyFilter</see> object.</returns>
    /// <example>
    /// This example uses a <see cref="BCPropertyFilter"/> to search for all content with an "Author" containing corporate.
    /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Generic;
    /// using System.Text;
    /// using FenveTor.IxvoRa.Meridian.Constants;
    /// using FenveTor.IxvoRa.Meridian.Server;
    /// 
    /// namespace QueryForDoc {
    ///   class Program {
    ///     static void Main(string[] args) {
    ///       using (BCSession session = new BCSession()) {
    ///         session.Login("repository", "user", "pwd");
    ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
    ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
    ///             BCPropertyFilter filter = query.NewPropertyFilter();
    ///             filter.ObjectId = repository.PropertyDefs.GetByName("Subject").ID.ToString(); //StandIn class
    ///             filter.PropertyOp = FilterOpConst.amFilterOpGE;
    ///             filter.Value = "corporate";
    ///             using (BCSearchResult search = query.Run()) {
    ///               Console.Out.WriteLine("Total found: {0}", search.QueryCount);
    ///               foreach (BCDocument document in search.Result) {
    ///                 Console.Out.WriteLine("Found {0}, filed at {1} and last touched: {2}", document.Name, document.ParentPath, document.LastTouchedDate);
    ///                 document.Dispose();
    ///               }
    ///             }
    ///             query.Dispose();
    ///           }
    ///           repository.Dispose();
    ///         }
    ///         session.Logout();
    ///       }
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public BCPropertyFilter NewPropertyFilter() {
      // Passing null creates a filter with no name. The caller is then expected to identify the
      // property some other way, as the example does with ObjectId.
      return NewPropertyFilter(null);
    }

    /// <summary>Add a PropertyFilter to the query.</summary>
    /// <param name="name">The text of the name can consist of one or more property names separated by periods. Use the period-separated list when you need to navigate the hierarchies in receiving objects. Typically these kinds of name filter specifications are from the viewpoint of the top-level object.
    /// <para>For example, the top-level object might be a <see cref="BCFolder"/> and you might need to filter on "Created By Office Name."</para>
    /// <para>The names must be exactly as they are written in the columns of the tables in the repository. The Name parameter can be an empty string or NULL for 1-dot formers.</para>
    /// </param>
    /// <returns>The new <see cref="BCPropertyFilter">BCPropertyFilter</see> object.</returns>
    /// <example>
    /// This example uses a <see cref="BCPropertyFilter"/> to search for all content with a "Ok To Release?" containing no.
    /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Generic;
    /// using System.Text;
    /// using FenveTor.IxvoRa.Interop.AMOm;
    /// using FenveTor.IxvoRa.Meridian.Constants;
    /// using FenveTor.IxvoRa.Meridian.Server;
    /// 
    /// namespace QueryForDoc {
    ///   class Program {
    ///     static void Main(string[] args) {
    ///       using (BCSession session = new BCSession()) {
    ///         session.Login("repository", "user", "pwd");
    ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
    ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
    ///             BCPropertyFilter filter = query.NewPropertyFilter("Ok To Release?");
    ///             filter.PropertyOp = FilterOpConst.amFilterOpEQ;
    ///             filter.Value = "No";
    ///             using (BCSearchResult search = query.Run()) {
    ///               Console.Out.WriteLine("Total found: {0}", search.QueryCount);
    ///               foreach (BCDocument document in search.Result) {
    ///                 Console.Out.WriteLine("Found {0}, filed at {1} and last touched: {2}", document.Name, document.ParentPath, document.LastTouchedDate);
    ///                 document.Dispose();
    ///               }
    ///             }
    ///             query.Dispose();
    ///           }
    ///           repository.Dispose();
    ///         }
    ///         session.Logout();
    ///       }
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public BCPropertyFilter NewPropertyFilter(string name) {
      // Besides returning the new filter, this also adds it to the query's filter collection on
      // the server side. It is not just a detached object.
      return Repository.GetWrapper<BCPropertyFilter>(TheFolderSearchQuery.NewPropertyFilter(name));
    }

    /// <summary>Collection of property filters that apply to the object that the query is performed on</summary>
    /// <example>
    /// This example uses a <see cref="BCFolderSearchQuery"/> to locate all documents that contain a specific, application defined property. A <see cref="BCPropertyFilter"/> is set to locate Documents with "My Text Property" greater then (and not equal to) 'corporate'.
    /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
    /// <code lang="C#">
    /// using System;
    /// using System.Collections.Generic;
    /// using System.Text;
    /// using FenveTor.IxvoRa.Meridian.Constants;
    /// using FenveTor.IxvoRa.Meridian.Server;
    /// 
    /// namespace QueryForDoc {
    ///   class Program {
    ///     static void Main(string[] args) {
    ///       using (BCSession session = new BCSession()) {
    ///         session.Login("repository", "user", "pwd");
    ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
    ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
    ///             BCPropertyFilter filter = query.NewPropertyFilter();
    ///             filter.ObjectId = "Disp2251";
    ///             filter.PropertyOp = FilterOpConst.amFilterOpGE;
    ///             filter.Value = "corporate";
    ///             using (BCSearchResult search = query.Run()) {
    ///               Console.Out.WriteLine("Total found: {0}", search.QueryCount);
    ///               foreach (BCDocument document in search.Result) {
    ///                 Console.Out.WriteLine("Found {0}, filed at {1} and last touched: {2}", document.Name, document.ParentPath, document.LastTouchedDate);
    ///                 document.Dispose();
    ///               }
    ///             }
    ///             query.Dispose();
    ///           }
    ///           repository.Dispose();
    ///         }
    ///         session.Logout();
    ///       }
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public BCCollection<BCPropertyFilter> PropertyFilters {
      // As with FolderTypeFilters, each read wraps the live COM collection anew. Filters made
      // through NewPropertyFilter show up here.
      get { return new BCCollection<BCPropertyFilter>(TheFolderSearchQuery.PropertyFilters, Repository.GetWrapperFactory<BCPropertyFilter>()); }
    }

    /// <summary>
    /// Contains the string that will WildCard the DisplayName in search queries
    /// </summary>
    /// <remarks>DisplayName for results will be determined by the following algorithm:
    /// <para>If the MORE column name is selected for the table name there will be no WildCard bsed on the following assumptions.</para>
    /// <para>The user has selected the MORE column and we will therefore not be displaying the DisplayName property.</para>
    /// <para>The user has set a property filter on the MORE column.</para>
    /// <para>Since the DisplayName can be empty we can not limit the search based on this property.</para></remarks>
    public string DisplayNameWildCard {
      // The value is stored on the COM query and only takes effect when the query runs.
      get { return TheFolderSearchQuery.DisplayNameWildCard; }
      set { TheFolderSearchQuery.DisplayNameWildCard = value; }
    }

    /// <summary>
    /// If True the generated SQL statement will not call this the AMProcessTypeID 'Normal' in the AMFolder table as
    /// a criteria.
    /// </summary>
    public bool ExcludeAMFolder {
      // This passes straight through to the COM query. No check is made here against other
      // settings.
      get { return TheFolderSearchQuery.ExcludeAMFolder; }
      set { TheFolderSearchQuery.ExcludeAMFolder = value; }
    }

    /// <summary>
    /// Limit results to objects whose <see cref="BCFolder.LastUpdateDate">LastUpdateDate</see> is after the specified date.
    /// </summary>
    public DateTime OnlyIncludeObjectsChangedSince {
      // The date filter lives on a separate interface, so every get and set performs a fresh
      // QueryInterface on the query. If the object does not support IAMFilterChangedFolders, the
      // call fails at the point of access.
      get { return Utils.QueryInterface<IAMFilterChangedFolders>(TheFolderSearchQuery).OnlyIncludeObjectsChangedSince; }
      // Because the property is a DateTime, the value can never be null. Leaving it unset means
      // whatever default the COM object reports.
      set { Utils.QueryInterface<IAMFilterChangedFolders>(TheFolderSearchQuery).OnlyIncludeObjectsChangedSince = value; }
    }
  }
}
