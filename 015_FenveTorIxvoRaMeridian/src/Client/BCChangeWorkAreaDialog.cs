using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMVault;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Wraps the <see cref="IAmContextDlg"/> interface class for <see cref="AmWorkAreaContext"/>.
    /// </summary>
    /// <seealso cref="BCChangeVaultDialog"/>
    public class BCChangeWorkAreaDialog : BCChangeContextDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BCChangeWorkAreaDialog"/> class.
        /// </summary>
        /// <param name="repository">The Meridian repository upon which the dialog behaves.</param>
        /// <exception cref="ArgumentNullException"><paramref name="repository"/> is a null reference.</exception>
        public BCChangeWorkAreaDialog(BCRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BCChangeWorkAreaDialog"/> class.
        /// </summary>
        /// <param name="vaultLink">The vault upon which the dialog behaves.</param>
        /// <exception cref="ArgumentNullException"><paramref name="vaultLink"/> is a null reference.</exception>
        public BCChangeWorkAreaDialog(BCVaultLink vaultLink) : base(vaultLink)
        {
        }

        /// <summary>
        /// Displays the <see cref="BCChangeWorkAreaDialog"/>.
        /// </summary>
        /// <param name="owner">The parent window for the dialog.</param>
        /// <returns><see langword="true"/> when the user didn't cancel; otherwise <see langword="false"/>.</returns>
        protected override bool OnShowDialog(IWin32Window owner)
        {
            // Shows the work area variant of the shared context dialog; the owner is turned into a
            // window handle, and a null owner is passed on in the same way.
            return this.TheDialog.ShowWorkAreaDlg(Utils.GetOwnerHandle(owner));
        }
    }
}
