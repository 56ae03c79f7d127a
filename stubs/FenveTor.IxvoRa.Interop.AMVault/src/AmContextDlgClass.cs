// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): the AmContextDlgClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AmContextDlgClass : AmContextDlg
    {
        private readonly StandInState State = new StandInState("AmContextDlgClass");

        public string Caption
        {
            get { return State.Get<string>("Caption"); }
            set { State.Set("Caption", value); }
        }

        public AmVaultLink SelectedVault
        {
            get { return State.Get<AmVaultLink>("SelectedVault"); }
            set { State.Set("SelectedVault", value); }
        }
    }
}
