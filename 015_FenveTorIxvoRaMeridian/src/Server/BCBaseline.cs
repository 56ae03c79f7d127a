using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>Encapsulates a Meridian Baseline</summary>
  /// <example>
  /// This example lists all baselines in a repository.
  /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
  /// <code lang="C#">
  /// using System;
  /// using System.Collections.Generic;
  /// using System.Text;
  /// using FenveTor.IxvoRa.Meridian;
  /// using FenveTor.IxvoRa.Meridian.Server;
  /// 
  /// namespace ListBaselines {
  ///   class Program {
  ///     static void Main(string[] args) {
  ///       using (BCSession session = new BCSession()) {
  ///         session.Login("repository", "user", "pwd");
  ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
  ///           Console.Out.WriteLine("Baselines in {0}", repository.DisplayName);
  ///           using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
  ///             query.FolderTypeFilters.Add(repository.FolderTypes.GetFolderType(FolderTypeConst.amFolderTypeBaseline));
  ///             using (BCSearchResult result = query.Run()) {
  ///               foreach (BCBaseline baseline in result.Result) {
  ///                 try {
  ///                   Console.Out.WriteLine("\t{0}, at {1}{2}: {3}", baseline.DisplayName, baseline.ParentPath, baseline.Name, baseline.MomentDate);
  ///                 }
  ///                 finally {
  ///                   baseline.Dispose();
  ///                 }
  ///               }
  ///             }
  ///           }
  ///         }
  ///       }
  ///     }
  ///   }
  /// }
  /// </code>
  /// </example>
  /// <example>
  /// This creates a simple baseline.
  /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
  /// <code lang="C#">
  /// using System;
  /// using System.Collections.Generic;
  /// using System.Text;
  /// using FenveTor.IxvoRa.Meridian;
  /// using FenveTor.IxvoRa.Meridian.Server;
  /// 
  /// namespace NewBaselineSample {
  ///   class Program {
  ///     static void Main(string[] args) {
  ///       using (BCSession session = new BCSession()) {
  ///         session.Login("repository", "user", "pwd");
  ///         using (BCRepository repository = session.OpenRepository("repository", null, null)) {
  ///           BCBaseline theBaseline = repository.RootFolder.NewBaseline();
  ///           theBaseline.DisplayName = "My New Baseline";
  ///           theBaseline.Save();
  ///         }
  ///       }
  ///     }
  ///   }
  /// }
  /// </code>
  /// </example>
  /// <example>
  /// This example creates a baseline using a query.
  /// <note type="caution">These code samples won't compile unless they have a reference to the Microsoft support library.</note>
  /// <code lang="C#">
  /// using System;
  /// using System.Collections.Generic;
  /// using System.Text;
  /// using FenveTor.IxvoRa.Meridian.Constants;
  /// using FenveTor.IxvoRa.Meridian.Server;
  /// 
  /// namespace QueryBaselineTest {
  ///  class Program {
  ///    static void Main(string[] args) {
  ///      using (BCSession session = new BCSession()) {
  ///        session.Login("repository", "user", "pwd");
  ///        using (BCRepository repository = session.OpenRepository("repository", null, null)) {
  ///          Console.Out.WriteLine(">--------< Testing a baseline query >--------<");
  ///          using (BCFolderSearchQuery query = repository.NewFolderSearchQuery()) {
  ///            BCPropertyFilter filter = query.NewPropertyFilter();
  ///            filter.ObjectId = repository.PropertyDefs.GetByName("DisplayName").ID.ToString();
  ///            filter.PropertyOp = FilterOpConst.amFilterOpGE;
  ///            filter.Value = "";
  ///            using (BCSearchResult search = query.Run()) {
  ///              Console.Out.WriteLine("Total found: {0}", search.QueryCount);
  ///              foreach (BCBaseline baseline in search.Result) {
  ///                Console.Out.WriteLine("Found {0}, full path: {1}{2}", baseline.DisplayName, baseline.ParentPath, baseline.Name);
  ///                baseline.Dispose();
  ///              }
  ///            }
  ///            query.Dispose();
  ///          }
  ///          repository.Dispose();
  ///        }
  ///        session.Logout();
  ///      }
  ///    }
  ///  }
  /// }
  /// </code>
  /// </example>
  public class BCBaseline : BCRepositoryObject {
    #region Data members
    /// <summary>
    /// The baseline interface is stored exactly as passed, with no QueryInterface step.
    /// </summary>
    private readonly IAMBaseline _theBaseline;
    #endregion

    #region Internal properties
    /// <summary>
    /// All baseline properties read through here, so any access after disposal throws.
    /// </summary>
    internal IAMBaseline TheBaseline {
      get {
        ThrowIfDisposed();
        return _theBaseline;
      }
    }
    #endregion

    #region Internal Constructor
    /// <summary>
    /// The constructor is private, so instances cannot be made with new from outside this class.
    /// </summary>
    private BCBaseline(IAMBaseline objectToWrap, BCRepository repository)
      : base(objectToWrap, repository) {
      // The base class keeps the same object as the underlying object. This field is only a typed
      // reference to it.
      _theBaseline = objectToWrap;
    }
    #endregion

    /// <summary>Comments, if any, written into the baseline at the time of creation</summary>
    public string Comments {
      // Comments can be written as well as read. Changes reach the server only when the baseline
      // is saved, as in the creation example.
      get { return TheBaseline.Comments; }
      set { TheBaseline.Comments = value; }
    }

    /// <summary>Display name. Converted to Name by the Universal Driver</summary>
    public string DisplayName {
      // The value is stored as given. Any conversion to Name happens outside this wrapper.
      get { return TheBaseline.DisplayName; }
      set { TheBaseline.DisplayName = value; }
    }

    /// <summary>Object ID. Set by Cabinet Services when the baseline object is saved. Read Only.</summary>
    public string ID {
      // Only a getter is exposed, because the server assigns the ID on save. For a baseline that
      // has not yet been saved, the value is whatever the COM object reports.
      get { return TheBaseline.ID; }
    }

    /// <summary>Provides the baseline's moment in the system (when the baseline was created), by date</summary>
    public DateTime MomentDate {
      // This comes straight from the COM object and has no setter. The creation moment cannot be
      // changed through this class.
      get { return TheBaseline.MomentDate; }
    }

    /// <summary>Unique name for baseline content structure root folder. Read Only</summary>
    public string Name {
      // Only a getter is exposed. Like ID, it is owned by the server.
      get { return TheBaseline.Name; }
    }
  }
}
