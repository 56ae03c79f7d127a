// Stand-in for the vault's licence-server COM type library AMLicense (interop assembly FenveTor.IxvoRa.Interop.AMLicense): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMLicense
{
    public partial interface IAMLicense
    {
        bool ClaimWebUser(string userID);
        string Description { get; }
        int EnforcementLevel { get; }
        string GetPatchCode { get; }
        int RegisterPeriod { get; }
        int TrialPeriod { get; }
        bool Valid { get; }
        string ViolationMessage { get; }
    }

    public partial interface IAMPoolMgr
    {
    }

    public partial interface IAMPoolMgr2 : IAMPoolMgr
    {
        void ClaimLicense(string productCode, string domain, string user, out object claimed);
        void ClaimReservedLicense(string productCode, string domain, string user, out object claimed);

        /// <summary>Registers a licence key ("quantity.part.serial.key[.authorization]").</summary>
        void RegisterLicense(string licenseKey);

        void UnregisterLicense(string licenseKey);

        /// <summary>The licence keys that the licence server holds.</summary>
        string[] GetRegisteredLicenses();
    }

    /// <summary>Coclass interface of AMLicenseServerClass.</summary>
    public partial interface AMLicenseServer : IAMPoolMgr2
    {
    }
}
