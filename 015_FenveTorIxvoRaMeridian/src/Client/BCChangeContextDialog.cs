using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMVault;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Base class for the Meridian change context dialogs.
    /// </summary>
    /// <remarks>
    /// Do not create an instance of this class directly.
    /// </remarks>
    public abstract class BCChangeContextDialog : DisposableObject
    {
        /// <summary>
        /// The wrapped COM dialog, set once by the private constructor; every public member reaches
        /// it through TheDialog so that use after disposal throws.
        /// </summary>
        private readonly IAmContextDlg _theDialog;

        /// <summary>
        /// Throws if this instance has been disposed, so callers never talk to a released COM
        /// object.
        /// </summary>
        internal IAmContextDlg TheDialog
        {
            get
            {
                ThrowIfDisposed();
                return this._theDialog;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCChangeContextDialog"/> class.
        /// </summary>
        /// <param name="vaultLink">The vault for which the dialog is displayed.</param>
        /// <exception cref="ArgumentNullException"><paramref name="vaultLink"/> is a null reference.</exception>
        protected BCChangeContextDialog(BCVaultLink vaultLink)
            : this(createTracedComInstance())
        {
            // This check runs only after the COM dialog has been created by the chained
            // constructor, so a null argument still costs one dialog instance before the
            // exception.
            if (vaultLink == null)
            {
                throw new ArgumentNullException("vaultLink");
            }
            // Preselects the given vault so the dialog opens on that context.
            this.SelectedVault = vaultLink;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCChangeContextDialog"/> class.
        /// </summary>
        /// <param name="repository">The Meridian repository upon which the dialog behaves.</param>
        /// <exception cref="ArgumentNullException"><paramref name="repository"/> is a null reference.</exception>
        protected BCChangeContextDialog(BCRepository repository)
            : this(createTracedComInstance())
        {
            // As with the vault constructor, the COM dialog already exists when this null check
            // runs.
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }
            // Goes through the Repository setter, which turns the repository into a vault link
            // before handing it to the dialog.
            this.Repository = repository;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCChangeContextDialog"/> class.
        /// </summary>
        /// <param name="objectToWrap">The IDM object wrapped by this wrapper.</param>
        private BCChangeContextDialog(IAmContextDlg objectToWrap)
            : base(objectToWrap)
        {
            this._theDialog = objectToWrap;
        }

        /// <summary>
        /// Creates the COM dialog behind an interceptor with a fresh tracer, so calls on it are
        /// traced and the objects it hands out can be tracked.
        /// </summary>
        private static IAmContextDlg createTracedComInstance()
        {
            return (IAmContextDlg) ComInterceptor.GetWrapper(
                new AmContextDlgClass(), typeof(IAmContextDlg), new ComTracer(), true);
        }

        #region Properties

        /// <summary>
        /// Gets or set the caption displayed on the dialog.
        /// </summary>
        public string Caption
        {
            get { return this.TheDialog.Caption; }
            set { this.TheDialog.Caption = value; }
        }

        /// <summary>
        /// Gets or sets the selected vault on the dialog.
        /// </summary>
        public BCVaultLink SelectedVault
        {
            get
            {
                // Wraps whatever vault the dialog currently holds; each read returns a new wrapper
                // that the caller owns.
                return new BCVaultLink(TheDialog.SelectedVault);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The dialog expects the concrete AmVaultLink type, so the wrapped link is cast
                // before assignment.
                this.TheDialog.SelectedVault = (AmVaultLink) value.TheVaultLink;
            }
        }

        /// <summary>
        /// Gets or sets the selected repository on the dialog.
        /// </summary>
        public BCRepository Repository
        {
            get
            {
                // The link is only a temporary bridge from the dialog's vault to a repository and
                // is disposed once the repository has been created.
                using (BCVaultLink link = new BCVaultLink(this.TheDialog.SelectedVault))
                {
                    return link.CreateVault();
                }
            }
            set
            {
                // The temporary link exists only to obtain the COM vault link for the dialog and
                // is disposed right after the assignment.
                using (BCVaultLink link = new BCVaultLink(value))
                {
                    this.TheDialog.SelectedVault = (AmVaultLink) link.TheVaultLink;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shows the dialog box with the current context as default.
        /// </summary>
        /// <returns><see langword="true"/> when the user didn't cancel; otherwise <see langword="false"/>.</returns>
        public bool ShowDialog()
        {
            // A null owner is passed through to the overload, which shows the dialog without a
            // parent window.
            return this.ShowDialog(null);
        }

        /// <summary>
        /// Shows the dialog box with the current context as default.
        /// </summary>
        /// <param name="owner">The parent window for the dialog.</param>
        /// <returns><see langword="true"/> when the user didn't cancel; otherwise <see langword="false"/>.</returns>
        public bool ShowDialog(IWin32Window owner)
        {
            return this.OnShowDialog(owner);
        }

        /// <summary>
        /// Displays the <see cref="BCChangeContextDialog"/>.
        /// </summary>
        /// <param name="owner">The parent window for the dialog.</param>
        /// <returns><see langword="true"/> when the user didn't cancel; otherwise <see langword="false"/>.</returns>
        protected abstract bool OnShowDialog(IWin32Window owner);

        #endregion Methods
    }
}
