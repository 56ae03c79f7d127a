using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.IxvoRa.Interop.AMLicense;

namespace FenveTor.EnterpriseService.ServerUtility.Licensing
{
    /// <summary>
    /// Licensing settings of the Enterprise Server, kept by the application configuration.
    /// </summary>
    [Serializable]
    public sealed class LicensingSettings
    {
        public LicensingSettings()
        {
            RestrictedGroups = new Dictionary<string, List<string>>();
            SiteInfo = new LicensingSiteInfo();
        }

        /// <summary>Machine of the licence server; empty for the local machine.</summary>
        public string LicenseServerName { get; set; }

        public LicensingSiteInfo SiteInfo { get; set; }

        /// <summary>Licence codes that the members of a user group may claim, by group.</summary>
        public Dictionary<string, List<string>> RestrictedGroups { get; set; }
    }

    /// <summary>
    /// Claims licences from the licence server for the users of the Enterprise Server, registers
    /// licences with it, and keeps the site registration and the licence restrictions of user groups.
    /// </summary>
    public sealed class LicenseManager
    {
        private static readonly Lazy<LicenseManager> _instance = new Lazy<LicenseManager>(() => new LicenseManager());
        private readonly object _syncRoot = new object();
        private readonly List<LicenseDetails> _claimedLicenses = new List<LicenseDetails>();
        private readonly List<RequiredLicense> _permanentLicenses = new List<RequiredLicense>();

        private LicenseManager()
        {
        }

        public static LicenseManager Instance
        {
            get { return _instance.Value; }
        }

        #region Claims

        /// <summary>
        /// Claims the licence from the licence server; a licence the user holds already is given
        /// back without a new claim. A refused claim comes back with Claimed false and the reason
        /// in Message.
        /// </summary>
        public LicenseDetails ClaimRequiredLicense(RequiredLicense requirement, bool bReserveLicense)
        {
            lock (_syncRoot)
            {
                var held = _claimedLicenses.FirstOrDefault(l => IsSameClaim(l, requirement.ProductCode, requirement.User));
                if (held != null)
                    return held;

                var details = new LicenseDetails
                {
                    ProductCode = requirement.ProductCode,
                    UserName = requirement.User ?? string.Empty,
                    DomainName = requirement.Domain ?? string.Empty,
                };

                try
                {
                    object claimed;
                    IAMPoolMgr2 poolManager = ConnectLicenseServer();
                    if (bReserveLicense)
                        poolManager.ClaimReservedLicense(requirement.ProductCode, requirement.Domain, requirement.User, out claimed);
                    else
                        poolManager.ClaimLicense(requirement.ProductCode, requirement.Domain, requirement.User, out claimed);

                    var license = claimed as IAMLicense;
                    if (license != null)
                    {
                        details.IsValid = license.Valid;
                        details.Claimed = license.Valid;
                        details.ClaimedProductCode = requirement.ProductCode;
                        details.Description = license.Description ?? string.Empty;
                        details.Message = license.ViolationMessage ?? string.Empty;
                        details.EnforcementLevel = license.EnforcementLevel;
                        details.RegisterPeriod = license.RegisterPeriod;
                        details.TrialPeriod = license.TrialPeriod;
                    }
                }
                catch (Exception ex)
                {
                    details.Message = ex.GetBaseException().Message;
                    LogFacade.WriteWarning(string.Format("No '{0}' licence for '{1}': {2}", requirement.ProductCode, requirement.User, details.Message), Logging.LogCategory.ApplicationUtility);
                }

                if (details.Claimed)
                {
                    _claimedLicenses.Add(details);
                    if (requirement.Permanent && !_permanentLicenses.Contains(requirement))
                        _permanentLicenses.Add(requirement);
                }

                requirement.Claimed = details.Claimed;
                return details;
            }
        }

        /// <summary>
        /// Claims the required licences permanently, and the client licence for the account the
        /// server runs under.
        /// </summary>
        public List<LicenseDetails> ClaimPermanentLicenses(List<RequiredLicense> requiredLicenses, string clientLicenseCode)
        {
            var requirements = new List<RequiredLicense>(requiredLicenses ?? new List<RequiredLicense>());
            if (!string.IsNullOrEmpty(clientLicenseCode))
            {
                var clientLicense = new RequiredLicense(clientLicenseCode, LicenseCodes.GetCurrentServiceUserName(), true);
                if (!requirements.Any(r => r.Equals(clientLicense)))
                    requirements.Add(clientLicense);
            }

            return requirements.Select(r => ClaimRequiredLicense(r, false)).ToList();
        }

        /// <summary>
        /// Claims again the permanent licences claimed before, e.g. after the licence server
        /// restarted; returns them with their Claimed state.
        /// </summary>
        public static List<RequiredLicense> EnsurePermanentLicensesAreClaimed()
        {
            List<RequiredLicense> permanent;
            lock (Instance._syncRoot)
            {
                permanent = new List<RequiredLicense>(Instance._permanentLicenses);
                Instance._claimedLicenses.RemoveAll(l => permanent.Any(p => IsSameClaim(l, p.ProductCode, p.User)));
            }

            foreach (var requirement in permanent)
                Instance.ClaimRequiredLicense(requirement, false);

            return permanent;
        }

        public void ReleaseLicensesForUser(string userName, bool releasePermanentLicenses)
        {
            lock (_syncRoot)
            {
                _claimedLicenses.RemoveAll(l => string.Equals(l.UserName, userName, StringComparison.OrdinalIgnoreCase)
                    && (releasePermanentLicenses || !_permanentLicenses.Any(p => IsSameClaim(l, p.ProductCode, p.User))));
                if (releasePermanentLicenses)
                    _permanentLicenses.RemoveAll(p => string.Equals(p.User, userName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Hands a claimed licence over to another user: the new user's licence is claimed from the
        /// licence server, then the old user's is given up. False when the old user holds none or
        /// the licence server refuses the claim.
        /// </summary>
        public bool ChangeLicenseUserLM(string productCode, string oldUser, string newUser)
        {
            lock (_syncRoot)
            {
                var held = _claimedLicenses.FirstOrDefault(l => IsSameClaim(l, productCode, oldUser));
                if (held == null)
                    return false;

                if (!ClaimRequiredLicense(new RequiredLicense(productCode, newUser, false, held.DomainName), false).Claimed)
                    return false;

                _claimedLicenses.Remove(held);
                return true;
            }
        }

        public List<LicenseUsage> GetLicensesUsage()
        {
            lock (_syncRoot)
            {
                return _claimedLicenses.GroupBy(l => l.ProductCode, StringComparer.OrdinalIgnoreCase)
                    .Select(g => new LicenseUsage
                    {
                        ProductCode = g.Key,
                        LicenseDescription = g.First().Description,
                        LicenseQuantity = g.Count(),
                        UserNames = g.Select(l => l.UserName).ToList(),
                    })
                    .ToList();
            }
        }

        private static bool IsSameClaim(LicenseDetails license, string productCode, string userName)
        {
            return string.Equals(license.ProductCode, productCode, StringComparison.OrdinalIgnoreCase)
                && string.Equals(license.UserName, userName ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Registration

        public LicensingSiteInfo GetSiteInfo()
        {
            var settings = LoadSettings();
            var siteInfo = settings.SiteInfo ?? new LicensingSiteInfo();
            siteInfo.ComputerName = settings.LicenseServerName;
            uint flags = 0;
            if (string.IsNullOrEmpty(siteInfo.RegisteredOrganization))
                flags |= 0x02;
            if (GetRegisteredLicenses().Count == 0)
                flags |= 0x04;
            siteInfo.RegistrationFlags = flags;
            return siteInfo;
        }

        public void UpdateSiteInfo(string registeredOrganization, uint country, string state, string city)
        {
            UpdateSettings(settings =>
            {
                settings.SiteInfo.RegisteredOrganization = registeredOrganization;
                settings.SiteInfo.Country = country;
                settings.SiteInfo.State = state;
                settings.SiteInfo.City = city;
            });
        }

        public void SetSiteID(string siteID)
        {
            UpdateSettings(settings => settings.SiteInfo.SiteID = siteID);
        }

        /// <summary>
        /// The licences that the licence server holds.
        /// </summary>
        public List<RegisteredLicense> GetRegisteredLicenses()
        {
            return ConnectLicenseServer().GetRegisteredLicenses().Select(RegisteredLicense.ParseString).ToList();
        }

        /// <summary>
        /// Registers the licence with the licence server; a refusal is thrown.
        /// </summary>
        public void AddLicense(RegisteredLicense license)
        {
            ConnectLicenseServer().RegisterLicense(license.FullLicenseKey);
        }

        public void DeleteLicense(RegisteredLicense license)
        {
            ConnectLicenseServer().UnregisterLicense(license.FullLicenseKey);
        }

        #endregion

        #region Restricted groups

        /// <summary>
        /// Returns the groups that have licence restrictions; licenseCodes gets the licence codes
        /// that can be given to them.
        /// </summary>
        public List<string> GetLicenseRestrictedGroups(out List<string> licenseCodes)
        {
            licenseCodes = GetRegisteredLicenses().Select(l => l.PartNumber).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return LoadSettings().RestrictedGroups.Keys.ToList();
        }

        public List<string> GetLicenseCodesForRestrictedGroup(string userGroup)
        {
            List<string> codes;
            return LoadSettings().RestrictedGroups.TryGetValue(userGroup, out codes) ? codes : new List<string>();
        }

        /// <summary>
        /// Sets the licence codes of the group; an empty list lifts its restriction.
        /// </summary>
        public bool SetLicenseCodesForRestrictedGroup(string userGroup, List<string> licenseCodes)
        {
            if (string.IsNullOrEmpty(userGroup))
                return false;

            UpdateSettings(settings =>
            {
                if (licenseCodes == null || licenseCodes.Count == 0)
                    settings.RestrictedGroups.Remove(userGroup);
                else
                    settings.RestrictedGroups[userGroup] = licenseCodes;
            });
            return true;
        }

        #endregion

        #region Licence server

        public string GetLicensingConfiguration()
        {
            return LoadSettings().LicenseServerName ?? string.Empty;
        }

        /// <summary>
        /// Sets the licence server; with releaseClaims the licences claimed on the former server
        /// are given up, and the permanent ones claimed again.
        /// </summary>
        public void SetLicensingConfiguration(string licenseServerName, bool releaseClaims)
        {
            UpdateSettings(settings => settings.LicenseServerName = licenseServerName);

            if (releaseClaims)
            {
                lock (_syncRoot)
                {
                    _claimedLicenses.Clear();
                }
                EnsurePermanentLicensesAreClaimed();
            }
        }

        public void ClearLicenseServerName()
        {
            SetLicensingConfiguration(string.Empty, true);
        }

        /// <summary>
        /// The licence server that the settings name; with none named, the one on this machine.
        /// </summary>
        private IAMPoolMgr2 ConnectLicenseServer()
        {
            string serverName = LoadSettings().LicenseServerName;
            if (string.IsNullOrEmpty(serverName))
                return new AMLicenseServerClass();
            return (IAMPoolMgr2)Activator.CreateInstance(Type.GetTypeFromCLSID(typeof(AMLicenseServerClass).GUID, serverName, true));
        }

        #endregion

        private LicensingSettings LoadSettings()
        {
            lock (_syncRoot)
            {
                var settings = AppConfigManager.GetConfigurationOrDefault<LicensingSettings>();
                settings.RestrictedGroups = new Dictionary<string, List<string>>(settings.RestrictedGroups ?? new Dictionary<string, List<string>>(), StringComparer.OrdinalIgnoreCase);
                settings.SiteInfo = settings.SiteInfo ?? new LicensingSiteInfo();
                return settings;
            }
        }

        private void UpdateSettings(Action<LicensingSettings> update)
        {
            lock (_syncRoot)
            {
                var settings = LoadSettings();
                update(settings);
                AppConfigManager.SetConfiguration(settings);
            }
        }
    }
}
