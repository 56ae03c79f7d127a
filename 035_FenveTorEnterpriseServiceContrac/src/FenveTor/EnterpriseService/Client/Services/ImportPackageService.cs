/*
 * Looks up import packages and import profiles for the current user through IImportPackageService.
 * Both methods first resolve the caller's EnterpriseUser through
 * ServiceHelper.UserManagementService and pass its BCID to the server. That lookup is a separate
 * call, made before this service's channel is opened. When no user is found, the methods return
 * null without contacting the import service.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.Discovery;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling ImportPackageService service
    /// </summary>
    public class ImportPackageService : ServiceProxyBase<IImportPackageService>
    {
        internal ImportPackageService (Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "ImportPackageService", userName, password, localBces)
        {
        }

        #region Import Packages
        /// <summary>
        /// Returns a list of import packages for the specific meridian id.
        /// </summary>
        /// <param name="meridianID"></param>
        /// <returns></returns>
        public IList<ImportPackage> GetImportPackagesForMeridianID(string meridianID)
        {
            EnterpriseUser enterpriseUser = this.ServiceHelper.UserManagementService.GetEnterpriseUserForCurrentUser();
            if (enterpriseUser != null)
            {
                using (ServiceClientWrapper<IImportPackageService> channel = CreateChannel())
                {
                    return channel.Client.GetImportPackagesForMeridianID(enterpriseUser.BCID, meridianID);
                }
            }
            else
            {
                // Here null means the current user had no matching EnterpriseUser, so callers must
                // check for null before using the result.
                return null;
            }
        }

        /// <summary>
        /// Returns a list of import profiles that particular user has a specific permission.
        /// </summary>
        /// <param name="permissionName"></param>
        /// <returns></returns>
        public IList<ImportProfile> GetImportProfilesWhereUserHasPermission(string permissionName)
        {
            // Parsing ignores case, so any casing of an ImportProfilePermission member name is
            // accepted. A name that matches no member throws ArgumentException, and null throws
            // ArgumentNullException; either happens before any service call is made.
            ImportProfilePermission permission = (ImportProfilePermission)Enum.Parse(typeof(ImportProfilePermission), permissionName, true);

            EnterpriseUser enterpriseUser = this.ServiceHelper.UserManagementService.GetEnterpriseUserForCurrentUser();
            if (enterpriseUser != null)
            {
                using (ServiceClientWrapper<IImportPackageService> channel = CreateChannel())
                {
                    return channel.Client.GetImportProfilesWhereUserHasPermission(enterpriseUser.BCID, permission);
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
