using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.EnterpriseService.Data.UserPreferences
{
    /// <summary>
    /// The general-status choice of the automatic user creation, kept as a global setting beside
    /// the user settings it belongs to (used by the Explorer server).
    /// </summary>
    public abstract partial class DbUserPreferencesDao
    {
        private const string AutomaticUserCreationMarker = "AUTOMATICUSERCREATION";

        private static string AutomaticUserCreationSettingName(string settingName)
        {
            return settingName.Contains(AutomaticUserCreationMarker) ? settingName : settingName + "_" + AutomaticUserCreationMarker;
        }

        public void SaveUserSettingsForAutomaticUserCreation(string settingName, EnterpriseUser user, bool value)
        {
            SaveSettings<bool>(true, AutomaticUserCreationSettingName(settingName), user, value);
        }

        /// <summary>
        /// True until a value has been saved.
        /// </summary>
        public bool GetUserSettingForUserCreation<TSettingsType>(string settingName)
        {
            string name = AutomaticUserCreationSettingName(settingName);
            return GetSettingsCountByName(name) == 0 || GetGlobalSettings<bool>(name);
        }

        private int GetSettingsCountByName(string settingName)
        {
            int result = 0;
            ExecuteCommand(cmd =>
            {
                cmd.CommandType = System.Data.CommandType.Text;
                string settingNameParam = AddParameterWithValue(cmd, "SettingsName", settingName);
                cmd.CommandText = string.Format(" SELECT COUNT(*) FROM BCUserSettings WHERE SettingsName = {0} ", settingNameParam);
                result = System.Convert.ToInt32(cmd.ExecuteScalar());
            });
            return result;
        }
    }
}
