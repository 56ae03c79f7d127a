using System.IO;

namespace FenveTor.ExplorerServer.Business.Personalization
{
    /// <summary>
    /// Manager that performs all operations on user preferences.
    /// </summary>
    public interface IPreferenceManager
    {
        /// <summary>
        /// Saves the file as user setting.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="inputStream">The input stream.</param>
        void SaveFileAsUserSetting(string settingName, Stream inputStream);

        /// <summary>
        /// Writes the user setting to file.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="removeSetting">if set to <c>true</c> [remove setting].</param>
        void WriteUserSettingToFile(string settingName, string filePath, bool removeSetting);

        /// <summary>
        /// Writes the user setting to file.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="removeSetting">if set to <c>true</c> [remove setting].</param>
        void WriteUserSettingToFile(int userID, string settingName, string filePath, bool removeSetting);

        /// <summary>
        /// Saves the user settings.
        /// </summary>
        /// <typeparam name="TSettingsType">The type of the settings type.</typeparam>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="serializableObject">The serializable object.</param>
        void SaveUserSettings<TSettingsType>(string settingName, TSettingsType serializableObject);

        /// <summary>
        /// Removes the user settings.
        /// </summary>
        /// <typeparam name="TSettingsType">The type of the settings type.</typeparam>
        /// <param name="settingName">Name of the setting.</param>
        void RemoveUserSettings<TSettingsType>(string settingName);

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <typeparam name="TSettingsType">The type of the settings type.</typeparam>
        /// <param name="settingName">Name of the setting.</param>
        TSettingsType GetUserSettings<TSettingsType>(string settingName);

        /// <summary>
        /// Clears all settings.
        /// </summary>
        void ClearAllSettings();
    }
}
