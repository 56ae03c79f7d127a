using FenveTor.EnterpriseService.CentralAdmin.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Preferences;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Languages;
using FenveTor.Hyperion.Supports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class EnterprisePreferenceApi : JsonServiceBase
    {
        [JsonMethod("SaveEnterprisePreferences")]
        public object SaveEnterprisePreferences(UserProfile PREFERENCE)
        {
            UserPreferences.Save(PREFERENCE);


            return new { result = true };
        }
        [JsonMethod("LoadEnterprisePreferences")]
        public object LoadEnterprisePreferences()
        {
            List<LanguageDefinition> _langs = LocalizationManager.DiscoverLanguages();
            return new { result = UserPreferences.Load(), langs = _langs };
        }

        [JsonMethod("LoadEnterprisePreferencesForAutomaticUserCreation")]
        public object LoadEnterprisePreferencesForUserCreation()
        {
            string objectName = "AUTOMATICUSERCREATION";
            UserProfile profile = UserPreferences.Load();

            int userid = SecurityUtils.UserID;

            profile.ChkGeneralIsDisabled = true;    
            using (ServiceClientWrapper<IUserManagementService> proxy = ProxyFacade.GetUserManagementClientContract())
            {
                List<EnterprisePermission> empList = SecurityUtils.GetEnterprisePermissionsForCurrentUser(proxy.Client, userid);
                if (empList.Contains(EnterprisePermission.Admin) || empList.Contains(EnterprisePermission.None))
                {
                    profile.ChkGeneralIsDisabled = false; 
                }
            }
            profile.Chkgeneralstatus = UserPreferences.LoadUserCreationSettingBoolVal(objectName);

            return new { result = profile };
        }
    }
}
