// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): interfaces.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    public partial interface IAmVaultLink
    {
    }

    /// <summary>Coclass interface of AmVaultLinkClass.</summary>
    public partial interface AmVaultLink : IAmVaultLink
    {
    }

    public partial interface IAMOpenVaultDlg
    {
    }

    /// <summary>Coclass interface of AMOpenVaultClass.</summary>
    public partial interface AMOpenVault : IAMOpenVaultDlg
    {
    }

    public partial interface IAmContextDlg
    {
    }

    /// <summary>Coclass interface of AmContextDlgClass.</summary>
    public partial interface AmContextDlg : IAmContextDlg
    {
    }
}
