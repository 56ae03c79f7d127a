/*
 * Stores one settings blob per name in BCUserSettings, either as a global setting or for a single
 * user. SaveSettings serializes an object to bytes and passes them to SaveSetting. SaveSetting
 * first counts matching rows and then, within the same transaction, inserts a row or updates the
 * existing one. A global setting is matched by name and global flag alone, while a user setting is
 * also matched on the user's BCID.
 */
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.UserPreferences;
using System;
using System.Data;
using System.Data.OracleClient;

namespace FenveTor.EnterpriseService.Data.Oracle.UserPreferences
{
    /// <summary>
    /// DAO for the UserSettings table.
    /// </summary>
    public class OracleUserPreferencesDao : DbUserPreferencesDao
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="facade">The <see cref="DaoFacade"/> instance that will provide the needed database provider instances.</param>
        public OracleUserPreferencesDao(OracleDaoFacade facade)
            : base(facade)
        {
        }

        protected override void SaveSettings<TSettingsType>(
            bool global,
            string settingName,
            EnterpriseUser user,
            TSettingsType serializableObject)
        {
            // The object is turned into bytes before any connection is opened, so a serialization
            // failure touches no database state.
            byte[] data = CommonUtilities.SerializeToBytes(serializableObject);
            SaveSetting(global, settingName, user, data);
        }

        protected override void SaveSetting(
            bool global,
            string settingName,
            EnterpriseUser user,
            byte[] bytes)
        {
            using (IDbConnection conn = CreateAndOpenDbConnection())
            {
                // Stays 0 when the count query is skipped. In that case the write step takes the
                // insert path.
                int profileCount = 0;
                // start a new transaction.
                using (IDbTransaction transaction = conn.BeginTransaction())
                {
                    // Set when the arguments cannot select a row, for example a non-global setting
                    // with no user. Nothing is then read or written, but the transaction still
                    // commits.
                    bool hasInvalidParams = false;
                    //count the existing settings
                    using (IDbCommand selectCheck = CreateDbCommand(conn, transaction, -1))
                    {
                        string settingsNameParam = AddParameterWithValue(selectCheck, "SettingsName", settingName);
                        string globalFlagParam = AddParameterWithValue(selectCheck, "GlbalFlag", global);
                        // The global count ignores the user ID, so a global row saved by any user
                        // counts as the existing row.
                        if (global)
                        {
                            selectCheck.CommandText = string.Format("select count(*) from BCUserSettings WHERE SettingsName = {0} AND GlobalConfig = {1} ", settingsNameParam, globalFlagParam);
                        }
                        else if (user != null)
                        {
                            string userIdParam = AddParameterWithValue(selectCheck, "userID", user.BCID);
                            selectCheck.CommandText = string.Format("select count(*) from BCUserSettings WHERE UserID = {0} AND SettingsName = {1} AND GlobalConfig = {2} ", userIdParam, settingsNameParam, globalFlagParam);
                        }
                        else
                        {
                            hasInvalidParams = true;
                        }

                        if (!hasInvalidParams)
                        {
                            profileCount = Convert.ToInt32(selectCheck.ExecuteScalar());
                        }
                    }

                    if (!hasInvalidParams)
                    {
                        // Uses a second command with its own parameters, because parameters belong
                        // to the command that created them.
                        using (IDbCommand command = CreateDbCommand(conn, transaction, -1))
                        {
                            string settingsNameParam = AddParameterWithValue(command, "SettingsName", settingName);
                            // userIdParam is null exactly when no user is given. The branches
                            // below test it instead of user.
                            string userIdParam = user != null ? AddParameterWithValue(command, "userID", user.BCID) : null;
                            string dataParam = AddParameterWithValue(command, "Data", bytes);
                            string globalFlagParam = AddParameterWithValue(command, "GlbalFlag", global);

                            // No existing row means insert, which needs a user ID; a global save
                            // without a user finds nothing to update and writes nothing. Example:
                            // user BCID 7 saving "Grid" for the first time inserts (7, Grid,
                            // false, data).
                            if (profileCount == 0)
                            {
                                if (userIdParam == null)
                                {
                                    hasInvalidParams = true;
                                }
                                else
                                {
                                    command.CommandText = string.Format("INSERT INTO BCUserSettings (UserID,SettingsName,GlobalConfig,Data) VALUES({0}, {1}, {2}, {3}) ", userIdParam, settingsNameParam, globalFlagParam, dataParam);
                                }
                            }
                            else
                            {
                                if (global)
                                {
                                    // A global update without a user keeps the stored USERID. With
                                    // a user, USERID is overwritten, so the row records whoever
                                    // saved last.
                                    if (userIdParam == null)
                                    {
                                        command.CommandText = string.Format("UPDATE BCUserSettings SET Data = {0}  WHERE  SettingsName = {1} AND GlobalConfig = {2} ", dataParam, settingsNameParam, globalFlagParam);
                                    }
                                    else
                                    {
                                        command.CommandText = string.Format("UPDATE BCUserSettings SET Data = {0}, USERID = {1}  WHERE  SettingsName = {2} AND GlobalConfig = {3} ", dataParam, userIdParam, settingsNameParam, globalFlagParam);
                                    }
                                }
                                else if (userIdParam != null)
                                {
                                    command.CommandText = string.Format("UPDATE BCUserSettings SET Data = {0}  WHERE USERID = {1} AND SettingsName = {2} AND GlobalConfig = {3} ", dataParam, userIdParam, settingsNameParam, globalFlagParam);
                                }
                                else
                                {
                                    hasInvalidParams = true;
                                }
                            }

                            if (!hasInvalidParams)
                            {
                                ((OracleParameter)command.Parameters[":Data"]).OracleType = OracleType.Blob;
                                command.ExecuteNonQuery();
                            }
                        }
                    }

                    transaction.Commit();
                }
            }
        }
    }
}
