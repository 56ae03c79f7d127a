/*
 * Stores and reads user and global settings as binary blobs in the BCUserSettings table, keyed by
 * UserID, SettingsName and the GlobalConfig flag. Reads and deletes are written here as
 * parameterized SQL run inside ExecuteCommand, with the placeholder text returned by
 * AddParameterWithValue put into the query. Writes go through the abstract SaveSettings and
 * SaveSetting, which provider subclasses implement. Typed reads turn the blob back into an object
 * with CommonUtilities.DeserializeFromBytes and return the type's default when nothing is stored.
 * File helpers copy a stream into a setting and a setting out to a file.
 */
using System;
using System.Data;
using System.IO;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Abstract;

namespace FenveTor.EnterpriseService.Data.UserPreferences
{
    public abstract partial class DbUserPreferencesDao : DbBaseDao
    {
        #region Constructor(s)
        protected DbUserPreferencesDao(DaoFacade facade)
            : base(facade)
        {
        }
        #endregion

        #region save file as setting
        /// <summary>
        /// A null user is rejected before anything is read or deleted, and the blob is saved as a
        /// per-user row, not a global one.
        /// </summary>
        public void SaveFileAsUserSetting(string settingName, EnterpriseUser user, Stream inputStream)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            // The existing row is removed after the stream is read, so the save acts as a replace. If
            // the stream fails to read, the old setting is kept.
            byte[] inputStreamBytes = ToByteArray(inputStream);
            RemoveUserSettings(settingName, user.BCID);
            if (inputStreamBytes != null)
            {
                SaveSetting(false, settingName, user, inputStreamBytes);
            }
        }

        /// <summary>
        /// The stream must be seekable with a known Length. Position is reset to 0 so the whole
        /// stream is copied whatever was read before. Read may return fewer bytes than asked, hence
        /// the loop. An empty stream yields a zero-length array.
        /// </summary>
        public static byte[] ToByteArray(Stream stream)
        {
            stream.Position = 0;
            byte[] buffer = new byte[stream.Length];
            int totalBytesRead = 0;

            while (totalBytesRead < stream.Length)
            {
                totalBytesRead += stream.Read(buffer, totalBytesRead, Convert.ToInt32(stream.Length) - totalBytesRead);
            }

            return buffer;
        }

        protected abstract void SaveSettings<TSettingsType>(bool global, string settingName, EnterpriseUser user, TSettingsType serializableObject);
        protected abstract void SaveSetting(bool global, string settingName, EnterpriseUser user, byte[] bytes);
        #endregion save file as setting --------------------------------------

        #region write setting to file
        /// <summary>
        /// Attempts to retrieve the user setting with the given name and write the data as a file with the specified file path
        /// </summary>
        /// <param name="settingName">The name of the setting</param>
        /// <param name="filePath">Path to write the setting</param>
        public void WriteUserSettingToFile(string settingName, int userBCID, string filePath, bool removeSetting)
        {
            // Negative ids fail here. Zero passes this check but is rejected by the private
            // GetUserSettings, so only ids above 0 get through.
            if (userBCID < 0)
            {
                throw new ArgumentNullException("userBCID");
            }

            byte[] settings = GetUserSettings(settingName, userBCID);

            if (settings == null)
            {
                // A missing setting still produces a file, written empty and replacing any file
                // already at that path.
                settings = new byte[0];
            }

            File.WriteAllBytes(filePath, settings);

            // Removal happens only after the file is written, so a failed write keeps the setting.
            if (removeSetting)
            {
                RemoveUserSettings(settingName, userBCID);
            }
        }
        #endregion write setting to file

        #region ----------  user only settings  ---------------
        /// <summary>
        /// Passes false so the row is stored as the user's own rather than global.
        /// </summary>
        public void SaveUserSettings<TSettingsType>(string settingName, EnterpriseUser user, TSettingsType serializableObject)
        {
            SaveSettings<TSettingsType>(false, settingName, user, serializableObject);
        }
        #endregion
        #region ------------ global settings -----------------
        /// <summary>
        /// The same call with the global flag set; the user is still passed on to the subclass.
        /// </summary>
        public void SaveGlobalSettings<TSettingsType>(string settingName, EnterpriseUser user, TSettingsType serializableObject)
        {
            SaveSettings<TSettingsType>(true, settingName, user, serializableObject);
        }
        
        /// <summary>
        /// Rejects ids of 0 or less with ArgumentException before touching the database, and the
        /// private overload repeats the check.
        /// </summary>
        public TSettingsType GetUserSettings<TSettingsType>(string settingName, int userID)
        {
            if (userID <= 0)
            {
                throw new ArgumentException("user id");
            }

            var result = default(TSettingsType);

            byte[] bytes = GetUserSettings(settingName, userID);

            // No row, a non-binary Data value or an empty blob all return default(TSettingsType),
            // such as null for a class.
            if (bytes != null && bytes.Length > 0)
            {
                result = CommonUtilities.DeserializeFromBytes<TSettingsType>(bytes);
            }
            return result;
        }

        private byte[] GetUserSettings(string settingName, int userID)
        {

            if (userID <= 0)
            {
                throw new ArgumentException("user id");
            }

            byte[] bytes = null;
            // bytes is set inside the callback and read after ExecuteCommand returns.
            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;
                string settingNameParam = AddParameterWithValue(cmd, "SettingsName", settingName);
                string auditorBCIDParam = AddParameterWithValue(cmd, "userID", userID);

                // The query does not filter on GlobalConfig, so a global row stored under this
                // user id with the same name also matches.
                cmd.CommandText = string.Format(@" SELECT Data FROM BCUserSettings WHERE UserID = {0} AND SettingsName = {1} ", auditorBCIDParam, settingNameParam);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    // When several rows match, each overwrites bytes and the last one read is
                    // returned. A DBNull or non-binary value gives null.
                    while (reader.Read())
                    {
                        bytes = reader[0] is byte[] ? (byte[])reader[0] : null;
                    }
                }

            });
            return bytes;
        }
        public int RemoveUserSettings<TSettingsType>(string settingName, EnterpriseUser user)
        {
            // Deletes by name and user.BCID, whatever the GlobalConfig value.
            return RemoveUserSettings(settingName, user.BCID);
        }

        private int RemoveUserSettings(string settingName, int userBCID)
        {
            int result = 0;

            ExecuteCommand(cmd =>
             {
                 cmd.CommandType = CommandType.Text;
                 string settingNameParam = AddParameterWithValue(cmd, "SettingsName", settingName);
                 string auditorBCIDParam = AddParameterWithValue(cmd, "userID", userBCID);

                 cmd.CommandText = string.Format(@" DELETE FROM BCUserSettings WHERE UserID = {0} AND SettingsName = {1} ", auditorBCIDParam, settingNameParam);
                 // Returns the affected row count, which is 0 when nothing matched.
                 result = cmd.ExecuteNonQuery();

             });
            return result;
        }

        #endregion

        /// <summary>
        /// Attempts to retrieve the global user setting with the given name (SettingsName) and deserialize its value
        /// </summary>
        /// <typeparam name="TSettingsType"> The type of the setting</typeparam>
        /// <param name="settingName">The name of the setting</param>
        /// <returns>If found, the global setting deserialized as TSettingsType</returns>
        public TSettingsType GetGlobalSettings<TSettingsType>(string settingName)
        {
            var result = default(TSettingsType);
            // result stays default(TSettingsType) when no global row holds a non-empty binary
            // value.
            ExecuteCommand(cmd =>
                {
                    cmd.CommandType = CommandType.Text;
                    string settingNameParam = AddParameterWithValue(cmd, "SettingsName", settingName);
                    string globalFlagParam = AddParameterWithValue(cmd, "GlobalFlag", true);
                    // This query filters by GlobalConfig but not by UserID, so it matches every
                    // global row with this name, and the last row that deserializes wins.
                    cmd.CommandText = string.Format(@" SELECT Data FROM BCUserSettings WHERE SettingsName = {0} AND GlobalConfig = {1} ", settingNameParam, globalFlagParam);

                    try
                    {
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                byte[] bytes = reader[0] is byte[] ? (byte[])reader[0] : null;
                                if (bytes != null && bytes.Length > 0)
                                {
                                    result = CommonUtilities.DeserializeFromBytes<TSettingsType>(bytes);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading or deserializing is rethrown with the setting
                        // type's name, and the original exception is kept as the inner exception.
                        throw new Exception(string.Format("Failed to load settings ({0}).", typeof(TSettingsType).Name), ex);
                    }
                });
            return result;
        }

        /// <summary>
        /// Removes the global settings with the given name (SettingsName)
        /// </summary>
        /// <typeparam name="TSettingsType">The type of the setting</typeparam>
        /// <param name="settingName">The name of the setting</param>
        /// <returns>The number of removed rows</returns>
        public int RemoveGlobalSettings<TSettingsType>(string settingName)
        {
            int result = 0;
            ExecuteCommand(cmd =>
                {
                    string settingNameParam = AddParameterWithValue(cmd, "SettingsName", settingName);
                    string globalFlagParam = AddParameterWithValue(cmd, "GlobalFlag", true);
                    cmd.CommandType = CommandType.Text;
                    // This deletes the global rows with this name; per-user settings of the same
                    // name stay.
                    cmd.CommandText = string.Format(@" DELETE FROM BCUserSettings WHERE SettingsName = {0} AND GlobalConfig = {1} ",  settingNameParam, globalFlagParam);
                    result = cmd.ExecuteNonQuery();
                });
            return result;
        }

        public int GetSettingsCount(bool global, int userID)
        {
            int result = 0;

            ExecuteCommand(cmd =>
            {
                cmd.CommandType = CommandType.Text;

                string auditorBCIDParam = AddParameterWithValue(cmd, "userID", userID);
                string globalFlagParam = AddParameterWithValue(cmd, "GlobalFlag", global);

                cmd.CommandText = string.Format(" Select count(*) FROM BCUserSettings WHERE UserID = {0} AND GlobalConfig = {1} ", auditorBCIDParam, globalFlagParam);

                try
                {
                    var countValue = cmd.ExecuteScalar();

                    // A null or DBNull scalar leaves the count at 0.
                    if (countValue != null && countValue != DBNull.Value)
                    {
                        result = Convert.ToInt32(countValue);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so a failed count returns 0, the same as
                    // when there are no rows.
                    LogFacade.WriteError(ex, FenveTor.Logging.LogCategory.DataAccessLayer);
                }
            });

            return result;
        }

        /// <summary>
        /// Deletes all rows stored under user.BCID with the given flag. False clears the user's own
        /// rows and true clears the global rows saved under that user, while other users' global
        /// rows stay.
        /// </summary>
        public int ClearAllSettings(bool global, EnterpriseUser user)
        {
            int result = 0;
            ExecuteCommand(cmd =>
                {
                    cmd.CommandType = CommandType.Text;
                    string auditorBCIDParam = AddParameterWithValue(cmd, "userID", user.BCID);
                    string globalFlagParam = AddParameterWithValue(cmd, "GlobalFlag", global);

                    cmd.CommandText = string.Format(" DELETE FROM BCUserSettings WHERE UserID = {0} AND GlobalConfig = {1} ", auditorBCIDParam, globalFlagParam);
                    result = cmd.ExecuteNonQuery();
                });
            return result;
        }
    }
}
