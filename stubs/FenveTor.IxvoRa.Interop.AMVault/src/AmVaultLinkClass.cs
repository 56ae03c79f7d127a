// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): the AmVaultLinkClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AmVaultLinkClass : AmVaultLink
    {
        private readonly StandInState State = new StandInState("AmVaultLinkClass");

        public string BaseLineDisplayName
        {
            get { return State.Get<string>("BaseLineDisplayName"); }
            set { State.Set("BaseLineDisplayName", value); }
        }

        public string BaseLineID
        {
            get { return State.Get<string>("BaseLineID"); }
            set { State.Set("BaseLineID", value); }
        }

        public string DataStoreName
        {
            get { return State.Get<string>("DataStoreName"); }
            set { State.Set("DataStoreName", value); }
        }

        public System.DateTime? DateTimeUTC
        {
            get { return State.Get<System.DateTime?>("DateTimeUTC"); }
            set { State.Set("DateTimeUTC", value); }
        }

        public string MachineName
        {
            get { return State.Get<string>("MachineName"); }
            set { State.Set("MachineName", value); }
        }

        public string SectionAddress
        {
            get { return State.Get<string>("SectionAddress"); }
            set { State.Set("SectionAddress", value); }
        }

        public string VaultDisplayName
        {
            get { return State.Get<string>("VaultDisplayName"); }
            set { State.Set("VaultDisplayName", value); }
        }

        public string VaultName
        {
            get { return State.Get<string>("VaultName"); }
            set { State.Set("VaultName", value); }
        }

        public bool WorkMode
        {
            get { return State.Get<bool>("WorkMode"); }
            set { State.Set("WorkMode", value); }
        }

        public string WorkPackageDisplayName
        {
            get { return State.Get<string>("WorkPackageDisplayName"); }
            set { State.Set("WorkPackageDisplayName", value); }
        }

        public string WorkPackageID
        {
            get { return State.Get<string>("WorkPackageID"); }
            set { State.Set("WorkPackageID", value); }
        }
    }
}
