// Stand-in for the vault's licence-server COM type library AMLicense (interop assembly FenveTor.IxvoRa.Interop.AMLicense): interfaces.
namespace FenveTor.IxvoRa.Interop.AMLicense
{
    public partial interface IAMLicense
    {
        bool ClaimWebUser(string p1);
        bool Valid { get; }
        string Description { get; }
        string ViolationMessage { get; }
        int EnforcementLevel { get; }
        int RegisterPeriod { get; }
        int TrialPeriod { get; }
        string GetPatchCode { get; }
    }

    public partial interface IAMPoolMgr
    {
    }

    public partial interface IAMPoolMgr2 : IAMPoolMgr
    {
        void ClaimLicense(string p1, string p2, string p3, out object p4);
        void ClaimReservedLicense(string p1, string p2, string p3, out object p4);
    }

    /// <summary>Coclass interface of AMLicenseServerClass.</summary>
    public partial interface AMLicenseServer : IAMPoolMgr2
    {
    }
}
