/*
 * Shows the COM reports dialog for a repository and turns the report picked in it into a BCReport.
 * Every public constructor passes to the private one, with the scope given as null, as one scope
 * ID string, or as an array built from a set of document IDs; only the repository has to be
 * non-null. OnShowDialog clears Report first, so Report stays null when the dialog returns no
 * report.
 */
using System.Collections.Generic;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
  using Interop = FenveTor.IxvoRa.Interop;

  public class BCReportsDialog : BCCommonDialog
  {
    public BCReportsDialog(BCRepository repository)
      : this(repository, (BCServiceProvider)null, (object)null)
    {
    }

    public BCReportsDialog(BCRepository repository, BCServiceProvider services)
      : this(repository, services, (object)null)
    {
    }

    public BCReportsDialog(BCRepository repository, BCServiceProvider services, string scopeID)
      : this(repository, services, (object)scopeID)
    {
    }

    public BCReportsDialog(BCRepository repository, BCServiceProvider services, IEnumerable<string> scopeDocumentIDs)
      : this(repository, services, (object)Utils.ConvertCollectionToArray<string>(scopeDocumentIDs, true))
    {
    }

    private BCReportsDialog(BCRepository repository, BCServiceProvider services, object scope)
    {
      if (repository == null)
        throw new System.ArgumentNullException("repository");

      _repository = repository;
      _services = services;
      _scope = scope;
    }

    public BCReport Report { get; private set; }
    public CommonDialogFlags Options { get; set; }

    private readonly BCServiceProvider _services;
    private readonly BCRepository _repository;
    private readonly object _scope;

    protected override bool OnShowDialog(System.Windows.Forms.IWin32Window owner)
    {
      Report = null;

      // Services may be null, and in that case null is passed on; the Options flags are sent as
      // their integer value.
      object tmpReport = TheCommonDialog.Reports(_repository.TheRepository,
                                                 Utils.GetOwnerHandle(owner),
                                                 _services != null ? _services.TheServiceProvider : null,
                                                 (int)Options,
                                                 _scope);
      if (tmpReport != null)
      {
        // The returned COM report is used only to read its ID and is disposed afterwards; the
        // Report that is kept is looked up again through the repository's environment.
        using ((System.IDisposable)tmpReport)
        {
          string reportId = Utils.QueryInterface<Interop.AMEdm.IAMReport>(tmpReport).ID;
          Report = _repository.Environment.GetReport(reportId);
        }
      }
      // This returns true even when no report was chosen, so callers have to check Report.
      return true;
    }
  }
}
