// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): the AMOpenVaultClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMOpenVaultClass : AMOpenVault
    {
        private readonly StandInState State = new StandInState("AMOpenVaultClass");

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

        public bool ShowDateTime
        {
            get { return State.Get<bool>("ShowDateTime"); }
            set { State.Set("ShowDateTime", value); }
        }

        public bool ShowWorkPackages
        {
            get { return State.Get<bool>("ShowWorkPackages"); }
            set { State.Set("ShowWorkPackages", value); }
        }
    }
}
