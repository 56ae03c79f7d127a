/*
 * Shows the COM permissions dialog for a single repository object, which must be non-null at
 * construction; showing returns true whatever the dialog does, unless the call throws.
 */
using System;

namespace FenveTor.IxvoRa.Meridian.Client
{
  public class BCPermissionsDialog : BCCommonDialog
  {
    public BCPermissionsDialog(Meridian.Server.BCRepositoryObject anObject)
    {
      if (anObject == null)
        throw new ArgumentNullException("anObject");

      _repositoryObject = anObject;
    }

    private readonly Meridian.Server.BCRepositoryObject _repositoryObject;
    protected override bool OnShowDialog(System.Windows.Forms.IWin32Window owner)
    {
      TheCommonDialog.Permissions(_repositoryObject.UnderlyingObject, Utils.GetOwnerHandle(owner));

      return true;
    }
  }
}
