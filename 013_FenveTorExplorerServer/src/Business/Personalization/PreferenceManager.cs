/*
 * Stores and retrieves per-user settings by forwarding each call to DaldeVik.Application together
 * with the user taken from the current context. Settings are identified by name. They are either
 * objects of a type chosen by the caller or file content read from a stream or written to a path.
 * No data context or transaction is opened here; the DAO facade and logger only go to the base
 * manager.
 */
using System.IO;
using System.ServiceModel;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Afx.Extensions;
using FenveTor.ExplorerServer.Database.Sql;
namespace FenveTor.ExplorerServer.Business.Personalization
{
    public class PreferenceManager : Business.Core.BusinessManagerBase, IPreferenceManager
    {
        internal PreferenceManager(IDaoFacade daoFacade, ILogger logger) : base(daoFacade, logger)
        {}

        public virtual void SaveFileAsUserSetting(string settingName, System.IO.Stream inputStream)
        {
            DaldeVik.Application.SaveFileAsUserSetting(settingName, this.Context.User, inputStream);
        }

        public virtual void WriteUserSettingToFile(string settingName, string filePath, bool removeSetting)
        {
            // This overload targets the current user through their BCID, while the next one takes
            // an explicit user ID, so the settings of another user can be written to a file.
            DaldeVik.Application.WriteUserSettingToFile(settingName, this.Context.User.BCID, filePath, removeSetting);
        }

        public virtual void WriteUserSettingToFile(int userID, string settingName, string filePath, bool removeSetting)
        {
            DaldeVik.Application.WriteUserSettingToFile(settingName, userID, filePath, removeSetting);
        }


        public virtual void SaveUserSettings<TSettingsType>(string settingName, TSettingsType serializableObject)
        {
            DaldeVik.Application.SaveUserSettings<TSettingsType>(settingName, this.Context.User, serializableObject);
        }

        public virtual void RemoveUserSettings<TSettingsType>(string settingName)
        {
            DaldeVik.Application.RemoveUserSettings<TSettingsType>(settingName, this.Context.User);
        }

        public virtual TSettingsType GetUserSettings<TSettingsType>(string settingName)
        {
            return DaldeVik.Application.GetUserSettings<TSettingsType>(settingName, this.Context.User);
        }

        public virtual void ClearAllSettings()
        {
            DaldeVik.Application.ClearAllUserSettings(this.Context.User);
        }
    }
}
