// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): the vault link.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    /// <summary>
    /// A link to a vault document (what IAMNameSpace4.LinkFromPath of AMEdmUI returns). Members are
    /// added, in files of their own, as their callers need them.
    /// </summary>
    public partial interface IAmVaultLink
    {
    }

    /// <summary>The coclass interface of the vault link.</summary>
    public partial interface AmVaultLink : IAmVaultLink
    {
    }

    /// <summary>The vault link object, kept in memory.</summary>
    public partial class AmVaultLinkClass : AmVaultLink
    {
    }
}
