// Stand-in for the vault's licence-server COM type library AMLicense (interop assembly FenveTor.IxvoRa.Interop.AMLicense): the licence server, which always refuses.
namespace FenveTor.IxvoRa.Interop.AMLicense
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The licence server stand-in. There is no licence server here, so every claim and every
    /// registration is refused: no licence is ever held or handed out.
    /// </summary>
    public partial class AMLicenseServerClass : AMLicenseServer
    {
        /// <summary>The HRESULT with which the stand-in refuses a claim (E_ACCESSDENIED).</summary>
        public const int RefusedHResult = unchecked((int)0x80070005);

        public void ClaimLicense(string productCode, string domainName, string userName, out object license)
        {
            license = null;
            throw Refuse(productCode, userName);
        }

        public void ClaimReservedLicense(string productCode, string domainName, string userName, out object license)
        {
            license = null;
            throw Refuse(productCode, userName);
        }

        public void RegisterLicense(string licenseKey)
        {
            throw new COMException("The licence server refuses the registration of " + licenseKey + ".", RefusedHResult);
        }

        public void UnregisterLicense(string licenseKey)
        {
            throw new COMException("The licence server holds no licence " + licenseKey + ".", RefusedHResult);
        }

        public string[] GetRegisteredLicenses()
        {
            return new string[0];
        }

        private static COMException Refuse(string productCode, string userName)
        {
            return new COMException("The licence server refuses the claim of product " + productCode + " for " + userName + ": no licence is available.", RefusedHResult);
        }
    }

    /// <summary>
    /// The licence of a vault as the stand-in reports it: never valid, so every licence check
    /// that reads it fails.
    /// </summary>
    public partial class AMLicenseRefused : IAMLicense
    {
        public bool ClaimWebUser(string userID)
        {
            return false;
        }

        public string Description
        {
            get { return "No licence"; }
        }

        public int EnforcementLevel
        {
            get { return 0; }
        }

        public string GetPatchCode
        {
            get { return string.Empty; }
        }

        public int RegisterPeriod
        {
            get { return 0; }
        }

        public int TrialPeriod
        {
            get { return 0; }
        }

        public bool Valid
        {
            get { return false; }
        }

        public string ViolationMessage
        {
            get { return "No licence server is available; the licence is refused."; }
        }
    }
}
