/*
 * Provides a time-context version of the context-change dialog, built from either a repository or
 * a vault link, whose showing is handed to the date-time dialog with the owner's window handle;
 * BCContextDlg is empty and marked obsolete as an error, so any use of it fails to compile.
 */
using System;

namespace FenveTor.IxvoRa.Meridian.Client
{
  /// <summary>
  /// Диалог контекста времени
  /// </summary>
  public class BCChangeTimeContextDialog : BCChangeContextDialog
  {
    public BCChangeTimeContextDialog(Meridian.Server.BCRepository repository)
      : base(repository)
    {
    }

    public BCChangeTimeContextDialog(BCVaultLink vaultLink)
      : base(vaultLink)
    {
    }

    protected override bool OnShowDialog(System.Windows.Forms.IWin32Window owner)
    {
      return TheDialog.ShowDateTimeDlg(Utils.GetOwnerHandle(owner));
    }
  }

  /// <summary>
  /// Диалог выбора контекста
  /// </summary>
  [Obsolete("This class is deprecated. Use classes derived from \"BCChangeContextDialog\" class.", true)]
  public class BCContextDlg
  {
  }
}
