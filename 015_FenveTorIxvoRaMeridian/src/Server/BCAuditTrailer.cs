/*
 * Wraps an IBCAuditTrailer interop object so callers can add or write audit records, then commit
 * or revoke them. Every public method reaches the object through TheAuditTrailer, so each call
 * throws once the wrapper is disposed.
 */
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;

namespace FenveTor.IxvoRa.Meridian.Server {
  /// <summary>Processes an audit trail and records all associated audit events</summary>
  public class BCAuditTrailer : DisposableObject {
    #region Data members
    private readonly IBCAuditTrailer _theAuditTrailer;
    #endregion

    #region Internal properties
    internal IBCAuditTrailer TheAuditTrailer {
      get {
        // Checking here makes every call through this property fail after disposal.
        ThrowIfDisposed();
        return _theAuditTrailer;
      }
    }
    #endregion

    #region Internal Constructor
    internal BCAuditTrailer(IBCAuditTrailer objectToWrap)
      : base(objectToWrap) {
      _theAuditTrailer = objectToWrap;
    }
    #endregion

    /// <docs><include file = "MeridianExampleCode.xml" path = "Docs/BCAuditTrailer.AddRecord/*"/></docs>
    public void AddRecord(string action, object actionArg1 = null, object actionArg2 = null, object actionArg3 = null, string objectID = null, string objectName = null, string objectPath = null, string objectRevision = null) {
      // A ref object parameter cannot take a string variable, so the four string arguments are
      // copied into object locals. Any value the interop call writes back into them is discarded.
      object id = objectID;
      object name = objectName;
      object path = objectPath;
      object revision = objectRevision;
      // The action arguments are already object parameters, so they are passed by ref directly.
      // Null defaults reach the interop call as null.
      TheAuditTrailer.AddRecord(action, ref actionArg1, ref actionArg2, ref actionArg3, ref id, ref name, ref path, ref revision);
    }

    /// <docs><include file = "MeridianExampleCode.xml" path = "Docs/BCAuditTrailer.WriteRecord/*"/></docs>
    public void WriteRecord(string action, object actionArg1 = null, object actionArg2 = null, object actionArg3 = null, string objectID = null, string objectName = null, string objectPath = null, string objectRevision = null) {
      object id = objectID;
      object name = objectName;
      object path = objectPath;
      object revision = objectRevision;
      TheAuditTrailer.WriteRecord(action, ref actionArg1, ref actionArg2, ref actionArg3, ref id, ref name, ref path, ref revision);
    }

    /// <docs><include file = "MeridianExampleCode.xml" path = "Docs/BCAuditTrailer.Commit/*"/></docs>
    public void Commit() {
      TheAuditTrailer.Commit();
    }

    /// <docs><include file = "MeridianExampleCode.xml" path = "Docs/BCAuditTrailer.Revoke/*"/></docs>
    public void Revoke() {
      TheAuditTrailer.Revoke();
    }
  }
}
