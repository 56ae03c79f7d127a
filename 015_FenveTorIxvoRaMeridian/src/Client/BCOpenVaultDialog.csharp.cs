/*
 * Wraps a COM open-vault dialog in a traced interception proxy and exposes its options, its
 * selected vault and the fields of that vault link as .NET properties. The public constructor
 * creates the COM object and wraps it with a new ComTracer, and the private constructor reads that
 * tracer back out of the proxy so that disposal can release what it recorded. Every member goes
 * through TheOpenVault, and most vault-link properties wrap the current selection in a short-lived
 * BCVaultLink, read or write one value through it, and dispose it before returning.
 */
using System;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Interop.AMVault;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
  /// <summary>
  /// OpenVaultдиалог
  /// </summary>
  [Obsolete("This class is deprecated. Use \"BCOpenVaultDialog\" class.", true)]
  public class BCOpenVault
  {
  }

  public class BCOpenVaultDialog : DisposableObject
  {
		/// <summary>
		/// This is the single route to the COM dialog: it checks disposal first, so a property or
		/// ShowDialog call on a disposed instance throws instead of reaching the COM object.
		/// </summary>
		internal IAMOpenVaultDlg TheOpenVault
		{
			get
			{
				ThrowIfDisposed();
				return _theOpenVault;
			}
		}
		private readonly IAMOpenVaultDlg _theOpenVault;
		private readonly IComTracer _objectTracer;

		public BCOpenVaultDialog()
			: this(createTracedComInstance())
		{
		}
		private BCOpenVaultDialog(IAMOpenVaultDlg objectToWrap)
			: base(objectToWrap)
		{
			_theOpenVault = objectToWrap;
			// The cast depends on the argument being the proxy built by ComInterceptor.GetWrapper,
			// which is why this constructor is private and is reached only from the public one
			// through createTracedComInstance.
			_objectTracer = ((ComInterceptor)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer;
		}

		private static IAMOpenVaultDlg createTracedComInstance()
  	{
			AMOpenVaultClass result = new AMOpenVaultClass();
  		return (IAMOpenVaultDlg) ComInterceptor.GetWrapper(result, typeof(IAMOpenVaultDlg), new ComTracer(), true);
  	}

    protected override void OnDispose()
    {
      // The objects recorded by the tracer are released before the base disposal runs.
      _objectTracer.DisposeObjects();
      base.OnDispose();
    }

    /// <summary>
    /// Заголовок диалога
    /// </summary>
    public string Caption
    {
      get { return TheOpenVault.Caption; }
      set { TheOpenVault.Caption = value; }
    }

    /// <summary>
    /// Выбранное хранилище
    /// </summary>
    public BCVaultLink SelectedVault
    {
      get
      {
        // Each read returns a new BCVaultLink around the current selection; because it is
        // disposable, the caller owns it.
        return new BCVaultLink(TheOpenVault.SelectedVault);
      }
	    set
	    {
				// Null clears the selection; otherwise the wrapper's underlying link is handed to
				// the dialog.
				TheOpenVault.SelectedVault = value == null ? null : (AmVaultLink)value.TheVaultLink;
	    }
    }

    public BCRepository Repository
    {
      get
      {
				// The temporary link is disposed on return, but the repository created from it is
				// handed back to the caller.
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.CreateVault();
				}
      }
	    set
	    {
		    if (value == null)
		    {
			    TheOpenVault.SelectedVault = null;
			    return;
		    }
				// The repository is turned into a temporary vault link only to obtain the
				// AmVaultLink that the dialog accepts.
				using (BCVaultLink vaultLink = new BCVaultLink(value))
				{
					TheOpenVault.SelectedVault = (AmVaultLink)vaultLink.TheVaultLink;
				}
	    }
    }

    /// <summary>
    /// Момент времени
    /// </summary>
    public DateTime? Moment
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.DateTimeUTC;
				}
      }
	    set
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.DateTimeUTC = value;
				}
      }
    }

    public string VaultName
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.VaultName;
				}
      }
	    set
	    {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.VaultName = value;
				}	
	    }
    }

    public string DataStoreName
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.DataStoreName;
				}
      }
	    set
	    {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.DataStoreName = value;
				}
	    }
    }

    public string MachineName
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.MachineName;
				}
      }
	    set
	    {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.MachineName = value;
				}
	    }
    }

    public string WorkPackageID
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.WorkPackageID;
				}
      }
	    set
	    {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.WorkPackageID = value;
				}
	    }
    }

    public string BaselineID
    {
      get
      {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					return vaultLink.BaseLineID;
				}
      }
	    set
	    {
				using (BCVaultLink vaultLink = new BCVaultLink(TheOpenVault.SelectedVault))
				{
					vaultLink.BaseLineID = value;
				}
	    }
    }

    /// <summary>
    /// Показать диалог
    /// </summary>
    public bool ShowDialog()
    {
      return ShowDialog(null);
    }

    /// <summary>
    /// Показать диалог
    /// </summary>
    public bool ShowDialog(System.Windows.Forms.IWin32Window owner)
    {
      return TheOpenVault.Show(Utils.GetOwnerHandle(owner));
    }

    public bool ShowDateTime
    {
      get { return TheOpenVault.ShowDateTime; }
      set { TheOpenVault.ShowDateTime = value; }
    }

    public bool ShowWorkPackages
    {
      get { return TheOpenVault.ShowWorkPackages; }
      set { TheOpenVault.ShowWorkPackages = value; }
    }
  }
}
