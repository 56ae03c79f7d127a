namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Web;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
    using FenveTor.EnterpriseService.ServerUtility.Licensing;
    using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
    using FenveTor.Explorer.Common.Localizations;
    using FenveTor.Hyperion.Supports;

    /// <summary>
    /// The web client's entry into the in-process Explorer server.
    /// </summary>
    public static partial class ExplorerFacade
    {
        private const string LICENSE_VALID_SESSION_KEY = "HYPERION_USER_LICENSE_VALID";

        /// <summary>
        /// Forgets the licence result of the session, so the next API call claims the licence
        /// again (each page load starts with it).
        /// </summary>
        public static void ResetUserLicensesValidity()
        {
            var session = HttpContext.Current?.Session;
            if (session != null)
                session.Remove(LICENSE_VALID_SESSION_KEY);
        }

        /// <summary>
        /// Claims the Explorer client licence for the signed-in user from the licence server,
        /// unless this session already holds it (or force is set). Throws a LicenseException
        /// (ERR_NOLICENSE) when no licence is granted.
        /// </summary>
        public static void CheckUserLicensesValidity(bool force)
        {
            var session = HttpContext.Current?.Session;
            if (!force && session != null && session[LICENSE_VALID_SESSION_KEY] is bool && (bool)session[LICENSE_VALID_SESSION_KEY])
                return;

            var requirement = new RequiredLicense(LicenseCodes.VersionedLicense(LicenseCodes.DaldeVikClientLicense), SecurityUtils.AccountName, false);
            var details = LicenseManager.Instance.ClaimRequiredLicense(requirement, false);
            if (details == null || !details.Claimed)
            {
                if (session != null)
                    session.Remove(LICENSE_VALID_SESSION_KEY);
                throw new LicenseException(ExplorerClientErrorCodes.ERR_NOLICENSE);
            }

            if (session != null)
                session[LICENSE_VALID_SESSION_KEY] = true;
        }
    }
}
