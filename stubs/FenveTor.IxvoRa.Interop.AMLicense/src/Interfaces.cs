// Stand-in for the vault's licence-server COM type library AMLicense (interop assembly FenveTor.IxvoRa.Interop.AMLicense): interfaces.
namespace FenveTor.IxvoRa.Interop.AMLicense
{
    public partial interface IAMLicense
    {
    }

    public partial interface IAMPoolMgr
    {
    }

    public partial interface IAMPoolMgr2 : IAMPoolMgr
    {
    }

    /// <summary>Coclass interface of AMLicenseServerClass.</summary>
    public partial interface AMLicenseServer : IAMPoolMgr2
    {
    }
}
