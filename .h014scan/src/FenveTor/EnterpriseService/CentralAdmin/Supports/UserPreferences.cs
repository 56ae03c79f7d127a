using System;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Preferences;
using FenveTor.ExplorerServer;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Languages;
using FenveTor.Hyperion.Supports;

namespace FenveTor.EnterpriseService.CentralAdmin.Supports
{
    public static class UserPreferences
    {
        private const string DEFAULT_LANG_FILE_NAME = "English";
        private const string DEFAULT_CULTURE_CODE = "en-US";

        /// <summary>
        /// Without an active WCF and database backend, or with a user ID below zero, an unsaved
        /// default is returned. A user with no stored profile gets a default that is saved once, so
        /// later loads find it.
        /// </summary>
        public static UserProfile Load()
        {
            UserProfile up = null;

            if (WebContextSupports.WcfAndDatabaseBothActive && SecurityUtils.UserID > -1)
            {
                up = DaldeVik.Application.GetUserProfile(SecurityUtils.UserID);
                if (up == null)
                {
                    up = GetDefault();
                    Save(up);
                }
            }
            else
                up = GetDefault();

            return up;
        }

        public static bool LoadUserCreationSettingBoolVal(string name)
        {
            return DaldeVik.Application.GetUserProfileForUserCreationSettingBoolVal(name);
        }

        /// <summary>
        /// Does nothing when the backend is inactive or there is no current user.
        /// </summary>
        public static void Save(UserProfile up)
        {
            if (WebContextSupports.WcfAndDatabaseBothActive)
            {
                EnterpriseUser user = SecurityUtils.User;
                if (user != null)
                {
                    DaldeVik.Application.SaveUserProfile(up, user);
                }
            }
        }

        public static UserProfile GetDefault()
        {
            return new UserProfile
            {
                CultureCode = DefaultLanguage
            };
        }

        private static string DefaultLanguage
        {
            get
            {
                // The setting holds a language display name, not a culture code. It is matched
                // case-insensitively against the discovered languages. A discovery error, more
                // than one match, or any empty result falls back to en-US.
                string settings = WebConfigDto.Current.DefaultLanguage;
                if (string.IsNullOrWhiteSpace(settings))
                {
                    settings = DEFAULT_LANG_FILE_NAME;
                }

                string cultureCode = string.Empty;
                try
                {
                    cultureCode = LocalizationManager.DiscoverLanguages().SingleOrDefault(lang => lang.DisplayName.Equals(settings, StringComparison.OrdinalIgnoreCase)).GetPrimacyCultureCode();
                }
                catch
                {

                }
                if (string.IsNullOrWhiteSpace(cultureCode))
                {
                    cultureCode = DEFAULT_CULTURE_CODE;
                }

                return cultureCode;

            }
        }
    }
}
