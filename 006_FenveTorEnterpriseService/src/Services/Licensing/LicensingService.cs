/*
 * Exposes license operations as a WCF service, mostly by forwarding to the LicenseManager
 * singleton. Three paths do more work. Logout resolves the user, releases their non-permanent
 * licenses and then writes an audit record. License registration first parses pasted text through
 * LicenseTools into a result the caller can review, then RegisterLicense checks whether a site ID
 * is needed before handing the codes back to LicenseTools. Publish-job checks collect the license
 * codes needed by a publishing configuration, its rendering profiles and its post-rendering step,
 * then claim them as permanent licenses.
 */
using System;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.ServerUtility.Licensing;
using FenveTor.EnterpriseService.ServerUtility;
using System.Collections.Generic;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using System.Linq;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;


namespace FenveTor.EnterpriseService.Services.Licensing
{
    /// <summary>
    /// PerCall means no instance state carries over between requests. All shared license state
    /// lives in LicenseManager.Instance.
    /// </summary>
    [BCProtectedServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = false)]
    public sealed class LicensingService : EnterpriseServiceBase, ILicensingService
    {
        #region ILicensingService Members

        /// <summary>
        /// Method for check in license
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="userName"></param>
        /// <param name="permanent"></param>
        /// <returns></returns>
        public LicenseDetails ClaimLicense(string productCode, string userName, bool permanent)
        {
            // The permanent flag travels inside the RequiredLicense. bReserveLicense false marks
            // this as the ordinary, non-reserved claim.
            RequiredLicense requirement = new RequiredLicense(productCode, userName, permanent);
            return LicenseManager.Instance.ClaimRequiredLicense(requirement, bReserveLicense: false);
        }
        /// <summary>
        ///  Method for reserve license
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public LicenseDetails ClaimReservedLicense(string productCode, string userName)
        {
            // Reserved claims are always built as non-permanent requirements.
            RequiredLicense requirement = new RequiredLicense(productCode, userName, false);
            return LicenseManager.Instance.ClaimRequiredLicense(requirement, bReserveLicense: true);
        }
        /// <summary>
        /// Method to realease License of user
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="releasePermanentLicenses"></param>
        public void ReleaseLicensesForUser(string userName, bool releasePermanentLicenses)
        {
            // The releasePermanentLicenses flag controls whether permanent claims held by the user
            // are released along with the rest.
            LicenseManager.Instance.ReleaseLicensesForUser(userName, releasePermanentLicenses);
        }
        /// <summary>
        /// Method to logout user
        /// </summary>
        /// <param name="accountName"></param>
        public void LogoutUser(string accountName)
        {
            // When persistence is not ready, logout does nothing. No licenses are released and no
            // audit record is written.
            if (PersistanceHelper.IsReady)
            {
                DbSecurityDao securityRepo = PersistanceHelper.GetDao<DbSecurityDao>();
                DbAuditTrailDao audidTrailRepo = PersistanceHelper.GetDao<DbAuditTrailDao>();
                // If either DAO is missing, the method returns quietly before touching any
                // license.
                if (audidTrailRepo == null || securityRepo == null) return;

                // A null user also ends the call without releasing licenses or writing an audit
                // record.
                var user = securityRepo.EnsureUserExistsByName(accountName);
                if (user == null) return;

                // Release Client Licenses:
                ReleaseLicensesForUser(user.Name, false);

                // Write logout information to audit:
                AuditRecord record = new AuditRecord(AuditActionType.Logoff, AuditApplication.UI, user);
                // The audit record is written after the release, as a Logoff action from the UI
                // application.
                audidTrailRepo.WriteRecords(new List<AuditRecord> { record });
            }
        }
        /// <summary>
        /// Method to change licence user
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="oldUser"></param>
        /// <param name="newUser"></param>
        /// <returns></returns>
        public bool ChangeLicenseUserLS(string productCode, string oldUser, string newUser)
        {
            return LicenseManager.Instance.ChangeLicenseUserLM(productCode, oldUser, newUser);
        }

        /// <summary>
        /// Get Site info with try catch
        /// </summary>
        /// <returns></returns>
        private LicensingSiteInfo GetSiteInfoEx()
        {
            // Failures are logged as warnings and turned into null instead of being thrown. Both
            // ParseLicenseText and RegisterLicense get their site info through this method.
            try
            {
                return GetSiteInfo();
            }
            catch (Exception ex)
            {
                LogFacade.WriteWarning(ex, LogCategory.Exception);
            }
            return null;
        }

        /// <summary>
        /// Get License usage
        /// </summary>
        /// <returns></returns>
        public List<LicenseUsage> GetLicensesUsage()
        {
            return LicenseManager.Instance.GetLicensesUsage();
        }

        /// <summary>
        /// Ensure that permanent licens is claimed
        /// </summary>
        /// <returns></returns>
        public List<RequiredLicense> EnsurePermanentLicensesAreClaimed()
        {
            // This goes through a static LicenseManager member, not through Instance.
            return LicenseManager.EnsurePermanentLicensesAreClaimed();
        }

        /// <summary>
        /// Getting the site info
        /// </summary>
        /// <returns></returns>
        public LicensingSiteInfo GetSiteInfo()
        {
            return LicenseManager.Instance.GetSiteInfo();
        }

        /// <summary>
        /// Update site information
        /// </summary>
        /// <param name="registeredOrganization"></param>
        /// <param name="country"></param>
        /// <param name="state"></param>
        /// <param name="city"></param>
        public void UpdateSiteInfo(string registeredOrganization, uint country, string state, string city)
        {
            LicenseManager.Instance.UpdateSiteInfo(registeredOrganization, country, state, city);
        }
        /// <summary>
        /// Get registered license
        /// </summary>
        /// <returns></returns>
        public List<RegisteredLicense> GetRegisteredLicenses()
        {
            return LicenseManager.Instance.GetRegisteredLicenses();
        }
        /// <summary>
        /// Getting License Restriction group 
        /// </summary>
        /// <param name="LicList"></param>
        /// <returns></returns>
        public List<string> GetLicenseRestrictedGroups(out List<string> LicList)
        {
            return LicenseManager.Instance.GetLicenseRestrictedGroups(out LicList);
        }
        /// <summary>
        /// Getting license code for Restricted groups
        /// </summary>
        /// <returns></returns>
        public List<string> GetLicenseCodesForRestrictedGroup(string userGroup)
        {
            return LicenseManager.Instance.GetLicenseCodesForRestrictedGroup(userGroup);
        }
        /// <summary>
        /// Setting license code for Restricted groups
        /// </summary>
        /// <param name="userGroup"></param>
        /// <param name="licCodes"></param>
        /// <returns></returns>
        public bool SetLicenseCodesForRestrictedGroup(string userGroup, List<string> licCodes)
        {
            return LicenseManager.Instance.SetLicenseCodesForRestrictedGroup(userGroup, licCodes);
        }
        /// <summary>
        /// Getting the License server name
        /// </summary>
        /// <returns></returns>
        public string GetLicenseServerName()
        {
            // The server name comes from LicenseManager's licensing configuration string.
            return LicenseManager.Instance.GetLicensingConfiguration();
        }
        /// <summary>
        /// Setting the license server name
        /// </summary>
        /// <param name="licenseServerName"></param>
        public void SetLicenseServerName(string licenseServerName)
        {
            LicenseManager.Instance.SetLicensingConfiguration(licenseServerName, true);
        }

        /// <summary>
        /// Clear Licens server name
        /// </summary>
        public void ClearLicenseServerName()
        {
            LicenseManager.Instance.ClearLicenseServerName();
        }

        /// <summary>
        /// Checking License for publish job
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="throwExceptionWhenNotFound"></param>
        /// <returns></returns>
        public List<LicenseDetails> CheckLicensesForPublishJob(PublishingConfiguration configuration,
                                                                    bool throwExceptionWhenNotFound = false)
        {
            List<RequiredLicense> requiredCodeses = new List<RequiredLicense>();
            // An inactive configuration skips code collection. An empty list is still passed to
            // ClaimPermanentLicenses below.
            if (configuration.IsActive)
            {
                requiredCodeses = LicenseCodes.GetRequiredCodesForPublisher(configuration);

                string hostName;
                // Rendering codes are tied to a host. That host is the local machine's fully
                // qualified name unless the configuration names a target cluster.
                if (string.IsNullOrEmpty(configuration.TargetClusterName))
                {
                    hostName = MachineName.GetLocalMachineName(bFQDN: true);
                }
                else
                {
                    hostName = configuration.TargetClusterName;
                }

                // All rendering profiles are loaded once and then looked up by name for each
                // configured entry.
                IList<RenderingConfiguration> allRenderingProfiles = PersistanceHelper.GetDao<DbRenderingConfigDao>().GetAll();

                if (configuration.RenderingConfigurationNames != null)
                {
                    foreach (string profileName in configuration.RenderingConfigurationNames)
                    {
                        // Names are matched case-insensitively. A name with no matching profile is
                        // skipped without any error.
                        RenderingConfiguration profile = allRenderingProfiles.FirstOrDefault(p => p.Name.Equals(profileName, StringComparison.OrdinalIgnoreCase));
                        if (profile != null)
                        {
                            foreach (RequiredLicense lic in LicenseCodes.GetRequiredCodesForRendering(hostName, profile))
                            {
                                // Rendering codes are deduplicated with Equals against everything
                                // collected so far. For example, two profiles needing the same
                                // code add it once.
                                if (!requiredCodeses.Any(p => p.Equals(lic)))
                                {
                                    requiredCodeses.Add(lic);
                                }
                            }
                        }
                    }
                }

                // Post-rendering codes are appended without the duplicate check used for rendering
                // codes.
                requiredCodeses.AddRange(LicenseCodes.GetRequiredCodesForPostRendering(hostName, configuration.PostRenderingConfig));
            }

            // The collected codes are claimed together with LicenseCodes.DaldeVikClientLicense.
            // The result holds one LicenseDetails per license, each with a Claimed flag.
            List<LicenseDetails> result = LicenseManager.Instance.ClaimPermanentLicenses(requiredCodeses, LicenseCodes.DaldeVikClientLicense);
            if (throwExceptionWhenNotFound)
            {
                // In throwing mode, the first unclaimed license aborts the call with its product
                // code in the message. Licenses already claimed in this call are not released
                // here.
                foreach (LicenseDetails license in result)
                {
                    if (!license.Claimed)
                    {
                        throw new Exception(string.Format("No '{0}' license available.", license.ProductCode));
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Parsing licens text
        /// </summary>
        /// <param name="licenseText"></param>
        /// <returns></returns>
        public LicenseRegistrationResult ParseLicenseText(string licenseText)
        {
            LicenseRegistrationResult result = new LicenseRegistrationResult();
            LicensingSiteInfo siteInfo = this.GetSiteInfoEx();
            string newSiteID = String.Empty;
            string newOrganization = String.Empty;
            string[] lines = null;
            if (!String.IsNullOrEmpty(licenseText))
                lines = licenseText.Split(new char[] { '\r', '\n' });
            List<RegisteredLicense> newLicenses = LicenseTools.ReadLicenseFile(lines, out newSiteID, out newOrganization);

            result.SiteInfo = siteInfo;
            // A customer name is requested when the site has no registered organization yet.
            result.CustomerNameRequired = String.IsNullOrEmpty(siteInfo.RegisteredOrganization);
            result.LicenseCodes.AddRange(newLicenses);
            // A site ID is requested when the site's registration flags include the no-site-ID
            // bit.
            result.SiteIdRequired = LicenseTools.HasFlag(siteInfo.RegistrationFlags, BCLIC_STATEFLAGS.AMLIC_FLAG_NOSITEID);
            // The parsed site ID and organization are only reported back here. Nothing is
            // registered until RegisterLicense runs.
            result.SiteID = newSiteID;
            result.RegisteredOrganization = newOrganization;

            return result;
        }
        /// <summary>
        /// Registration for licence
        /// </summary>
        /// <param name="licenseCodes"></param>
        /// <param name="siteID"></param>
        public void RegisterLicense(List<RegisteredLicense> licenseCodes, string siteID)
        {
            LicensingSiteInfo siteInfo = GetSiteInfoEx();
            string newSiteId = string.Empty;

            // A site ID is demanded only when the site has none and either the site is not flagged
            // as unregistered or some license carries an authorization key. For example, with no
            // site ID, FlagNotRegistered true and no keys, nothing is demanded, and the site ID
            // passed to RegisterNewLicenses stays empty.
            if (string.IsNullOrEmpty(siteInfo.SiteID) &&
                    (!siteInfo.FlagNotRegistered || licenseCodes.Any(l => !string.IsNullOrEmpty(l.AuthorizationKey))))
            {
                if (string.IsNullOrEmpty(siteID))
                {
                    throw new ArgumentException("Site ID/Agreement is required");
                }
                else
                {
                    // The supplied value is trimmed, so a whitespace-only site ID is rejected as
                    // invalid instead of as missing.
                    newSiteId = siteID.Trim();
                    if (newSiteId.Length == 0)
                    {
                        throw new ArgumentException("Invalid Site ID/Agreement value");
                    }
                }
            }

            // When the site already has an ID, the siteID argument is ignored. An empty string is
            // passed on, which leaves the stored site ID unchanged.
            LicenseTools.RegisterNewLicenses(newSiteId, licenseCodes);
        }

        #endregion
    }
}
