/*
 * Stores a named settings blob in BCUserSettings as one IF EXISTS … UPDATE … ELSE INSERT batch run
 * inside a transaction. Global settings are matched by name and global flag only, and per-user
 * settings by user ID, name and flag. SaveSettings serializes an object and hands the bytes to
 * SaveSetting. SaveSetting binds the parameters first and then picks the SQL text according to
 * whether the setting is global and whether a user was given.
 */
using System;
using System.Text;

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.UserPreferences;

namespace FenveTor.EnterpriseService.Data.Sql.UserPreferences
{
    /// <summary>
    /// Data access object for users' preferences.
    /// </summary>
    public class SqlUserPreferencesDao : DbUserPreferencesDao
    {
        #region Public/Protected/Internal Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public SqlUserPreferencesDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Save settings to user settings for the current user. 
        /// Does not need to check the user from the user ref field, 
        /// because during save operation the module already check the user
        /// </summary>
        protected override void SaveSettings<TSettingsType>(bool global, string settingName, EnterpriseUser user, TSettingsType serializableObject)
        {
            // The object is turned into bytes by CommonUtilities, so the stored data is whatever
            // that serializer produces.
            byte[] bytes = CommonUtilities.SerializeToBytes(serializableObject);
            this.SaveSetting(global, settingName, user, bytes);
        }

        protected override void SaveSetting(bool global, string settingName, EnterpriseUser user, byte[] bytes)
        {
            // The connection and transaction come from the facade. Every path through this block
            // commits the transaction.
            using (var query = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                using (var command = query.CreateCommand())
                {
                    var settingsNameParam = this.AddParameterWithValue(command, "SettingsName", settingName);
                    // When no user is passed this stays null, and that null selects the user-less
                    // UPDATE and INSERT variants below.
                    var userIdParam = user != null ? this.AddParameterWithValue(command, "userID", user.BCID) : null;
                    var dataParam = this.AddParameterWithValue(command, "DataParam", bytes);
                    var globalParam = this.AddParameterWithValue(command, "GlobalConfigV", global);

                    var sb = new StringBuilder();
                    // A global row matches regardless of its stored user. If a user is given, the
                    // UPDATE also overwrites USERID with that user's BCID.
                    if (global)
                    {
                        sb.AppendFormat(" IF EXISTS (SELECT 1 FROM [BCUserSettings] WHERE [SettingsName] = {0} AND [GlobalConfig] = {1} ) ", settingsNameParam, globalParam);
                        sb.AppendFormat(" BEGIN ");
                        if (userIdParam == null)
                            sb.AppendFormat(" UPDATE [BCUserSettings] SET [Data] = {0}  WHERE  [SettingsName] = {1} AND [GlobalConfig] = {2} ", dataParam, settingsNameParam, globalParam);
                        else
                            sb.AppendFormat(" UPDATE [BCUserSettings] SET [Data] = {0}, [USERID] = {1}  WHERE  [SettingsName] = {2} AND [GlobalConfig] = {3} ", dataParam, userIdParam, settingsNameParam, globalParam);

                    }
                    else if (userIdParam != null)
                    {
                        // A per-user row is matched on user ID as well as name and flag, so each
                        // user keeps a separate copy under the same name.
                        sb.AppendFormat(" IF EXISTS (SELECT 1 FROM [BCUserSettings] WHERE [UserID] = {0} AND [SettingsName] = {1} AND [GlobalConfig] = {2} ) ", userIdParam, settingsNameParam, globalParam);
                        sb.AppendFormat(" BEGIN ");
                        sb.AppendFormat(" UPDATE [BCUserSettings] SET [Data] = {0}  WHERE [USERID] = {1} AND [SettingsName] = {2} AND [GlobalConfig] = {3} ", dataParam, userIdParam, settingsNameParam, globalParam);
                    }
                    else
                    {
                        // A local setting without a user is rejected before any statement runs.
                        // The transaction is committed, not rolled back, and then the exception is
                        // thrown.
                        query.Transaction.Commit();
                        throw new Exception("Cannot update local user settings record while user is not specified.");
                    }
                    // The END, ELSE and INSERT branch is shared by both the global and the
                    // per-user IF EXISTS blocks built above.
                    sb.AppendFormat(" END ");
                    sb.AppendFormat(" ELSE ");
                    sb.AppendFormat(" BEGIN ");
                    // Without a user the INSERT leaves out UserID, so that column gets whatever
                    // the table supplies by default.
                    if (userIdParam == null)
                        sb.AppendFormat(" INSERT INTO [BCUserSettings] ([SettingsName], [GlobalConfig],[Data]) VALUES({0}, {1}, {2}) ", settingsNameParam, globalParam, dataParam);
                    else
                        sb.AppendFormat(" INSERT INTO [BCUserSettings] ([UserID],[SettingsName], [GlobalConfig],[Data]) VALUES({0}, {1}, {2}, {3}) ", userIdParam, settingsNameParam, globalParam, dataParam);

                    sb.AppendFormat(" END ");

                    command.CommandText = sb.ToString();

                    try
                    {
                        var result = command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // On failure the transaction is committed before the wrapped exception is
                        // thrown. The message contains the user's name and BCID, or empty values
                        // when no user was given.
                        query.Transaction.Commit();
                        throw new Exception(String.Format("Cannot save user settings for user {0}, ID={1}", user != null ? user.Name : null, user != null ? (object)user.BCID : null), ex);
                    }
                }
                // This commit is reached only after the batch has executed without error.
                query.Transaction.Commit();
            }
        }

        #endregion
    }
}
