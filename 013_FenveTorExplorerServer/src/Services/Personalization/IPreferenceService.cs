using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using System.IO;
using System.ServiceModel;

namespace FenveTor.ExplorerServer.Services.Personalization
{
    /// <summary>
    /// The service contract for per-user settings. The caller's identity decides whose settings are
    /// read or written, except in the WriteUserSettingToFile overload that takes an explicit
    /// userBCID.
    /// </summary>
    [ServiceContract(Namespace = "http://docservices.example/enterpriseservices", Name = "CYDETORPreferenceService")]
    public interface IPreferenceService
    {

        //==================================================
        #region Files management


        ///<summary>
        /// Uploads a user setting into Meridian it will create a folder with the name of the user
        ///under the folder AccountSettings, then if the username does not contain any backslashes
        ///it will create a new document with the name of the outputstream in the folder AccountSettings\[username]
        ///if the username contains {\\} the folder will be Users, the system will attemp to set the
        ///security level of the document to private, only if the published document is finally created
        ///</summary>
        ///<param name="settingName"></param>
        ///<param name="inputStream"></param>
        /// 
        [OperationContract]
        void SaveFileAsUserSetting(string settingName, Stream inputStream);

        ///<summary>
        /// Reads the specified settings of the calling user and writes them to the specified file
        ///That we will use the outputStream created in the ServicesFacade to write to the WCF Explorer
        ///and then to the user client
        ///</summary>
        ///<param name="settingName"></param>
        ///<param name="filePath"></param>
        ///<param name="removeSetting"></param>
        /// 
        [OperationContract]
        void WriteUserSettingToFile(string settingName, string filePath, bool removeSetting);

        /// <summary>
        /// Reads the specified settings of the specified user and writes them to the specified file
        ///That we will use the outputStream created in the ServicesFacade to write to the WCF Explorer
        ///and then to the user client
        /// </summary>
        /// <param name="userBCID"></param>
        /// <param name="settingName"></param>
        /// <param name="filePath"></param>
        /// <param name="removeSetting"></param>
        /// 
        [OperationContract(Name = "WriteUserSettingToFileForUser")]
        void WriteUserSettingToFile(int userBCID, string settingName, string filePath, bool removeSetting);

        #endregion


        /// <summary>
        /// Save serializable user setting object to My Setings by the given name
        /// The user which calls will save his personal settings. Note that search setting is for only user.
        /// </summary>
        /// 
        [OperationContract]
        void SaveUserSettings<TSettingsType>(string settingName, TSettingsType serializableObject);

        /// <summary>
        /// This removes the named setting of the calling user. It is generic in the same way as
        /// SaveUserSettings and GetUserSettings, so the type argument has to match the one used
        /// when the setting was saved.
        /// </summary>
        [OperationContract]
        void RemoveUserSettings<TSettingsType>(string settingName);

        /// <summary>
        /// Restore serializable user setting object from system by given name and returns it.
        /// </summary>
        /// 
        [OperationContract]
        TSettingsType GetUserSettings<TSettingsType>(string settingName);


        /// <summary>
        /// This takes no setting name, so it affects every setting rather than a single named one.
        /// </summary>
        [OperationContract]
        void ClearAllSettings();
    }
}
