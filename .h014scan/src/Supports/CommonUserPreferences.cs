using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Services.Personalization;
using FenveTor.Hyperion.LocalDtos.Common;

namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// Per-user compare-dialog settings stored through IPreferenceService under fixed names.
    /// Renaming a name constant leaves settings saved under the old name unreachable.
    /// </summary>
    public static class CommonUserPreferences
    {
        private const string ComparePropsDialogSettingsName = "ComparePropsDialog";
        private const string CompareRefsDialogSettingsName = "CompareRefsDialog";

        static IPreferenceService PreferenceService
        {
            get
            {
                // Resolved again on every access.
                return DaldeVik.Application.Resolve<IPreferenceService>();
            }
        }

        #region CompareMetaDialog
        public static CompareMetadataDialogUserPreferencesDto GetCompareDialogUserPreferences()
        {
            var ret = PreferenceService.GetUserSettings<CompareMetadataDialogUserPreferencesDto>(ComparePropsDialogSettingsName);

            // Never returns null; with no stored settings the DTO's defaults apply.
            if(ret == null)
            {
                ret = new CompareMetadataDialogUserPreferencesDto();
            }

            return ret;
        }

        public static void SaveCompareDialogUserPreferences(CompareMetadataDialogUserPreferencesDto compareMetaDataDialogPrefs)
        {
            PreferenceService.SaveUserSettings(ComparePropsDialogSettingsName, compareMetaDataDialogPrefs);
        }
        #endregion

        #region CompareRefsDialog
        public static CompareReferencesDialogUserPreferencesDto GetCompareRefsDialogUserPreferences()
        {
            var ret = PreferenceService.GetUserSettings<CompareReferencesDialogUserPreferencesDto>(CompareRefsDialogSettingsName);

            if (ret == null)
            {
                ret = new CompareReferencesDialogUserPreferencesDto();
            }

            return ret;
        }

        /// <summary>
        /// Same method name as the metadata overload; the argument type picks the overload and the
        /// refs settings name.
        /// </summary>
        public static void SaveCompareDialogUserPreferences(CompareReferencesDialogUserPreferencesDto compareRefsDataDialogPrefs)
        {
            PreferenceService.SaveUserSettings(CompareRefsDialogSettingsName, compareRefsDataDialogPrefs);
        }
        #endregion
    }

}
