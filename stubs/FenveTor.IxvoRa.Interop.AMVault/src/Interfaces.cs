// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    public partial interface IAmVaultLink
    {
        object CreateVault(object p1);
        void LoadFromFile(string fileName);
        void SaveToFile(string fileName);
        string get_DateTimeAsText(bool f4CmdLine);
        string BaseLineDisplayName { get; set; }
        string BaseLineID { get; set; }
        string DataStoreName { get; set; }
        System.DateTime? DateTimeUTC { get; set; }
        bool IsBaseline { get; }
        bool IsWorkMode { get; }
        bool IsWorkPackage { get; }
        string MachineName { get; set; }
        string SectionAddress { get; set; }
        string VaultDisplayName { get; set; }
        string VaultName { get; set; }
        bool WorkMode { get; set; }
        string WorkPackageDisplayName { get; set; }
        string WorkPackageID { get; set; }
    }

    /// <summary>Coclass interface of AmVaultLinkClass.</summary>
    public partial interface AmVaultLink : IAmVaultLink
    {
    }

    public partial interface IAMOpenVaultDlg
    {
        bool Show(int p1);
        string Caption { get; set; }
        AmVaultLink SelectedVault { get; set; }
        bool ShowDateTime { get; set; }
        bool ShowWorkPackages { get; set; }
    }

    /// <summary>Coclass interface of AMOpenVaultClass.</summary>
    public partial interface AMOpenVault : IAMOpenVaultDlg
    {
    }

    public partial interface IAmContextDlg
    {
        bool ShowDateTimeDlg(int p1);
        bool ShowWorkAreaDlg(int p1);
        string Caption { get; set; }
        AmVaultLink SelectedVault { get; set; }
    }

    /// <summary>Coclass interface of AmContextDlgClass.</summary>
    public partial interface AmContextDlg : IAmContextDlg
    {
    }
}
