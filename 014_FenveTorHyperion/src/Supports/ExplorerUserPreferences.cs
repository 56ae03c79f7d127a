using System.Collections.Generic;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Services.Personalization;
using FenveTor.Hyperion.LocalDtos;

namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// The Explorer client's per-user settings (favorites, saved searches, preferred navigation of
    /// a view), stored through IPreferenceService under fixed names.
    /// </summary>
    public static class ExplorerUserPreferences
    {
        private const string FavoritesSettingsName = "EXPLORER_USER_FAVORITES";
        // The name the EDM domain (RepositoryViewFacade) reads the saved searches under.
        private const string SavedFiltersSettingsName = "EXPLORER_USER_SAVED_SEARCHES";
        private const string PreferredNavigationSettingsName = "EXPLORER_USER_NAVIGATION_";

        static IPreferenceService PreferenceService
        {
            get
            {
                return DaldeVik.Application.Resolve<IPreferenceService>();
            }
        }

        /// <summary>
        /// Never returns null; with no stored favorites the three lists are empty.
        /// </summary>
        public static FavoriteCollectionDto GetFavoriteCollection()
        {
            return PreferenceService.GetUserSettings<FavoriteCollectionDto>(FavoritesSettingsName) ?? new FavoriteCollectionDto();
        }

        public static void SaveFavoriteCollection(FavoriteCollectionDto favorites)
        {
            PreferenceService.SaveUserSettings(FavoritesSettingsName, favorites);
        }

        /// <summary>
        /// Never returns null; with no stored searches the list is empty.
        /// </summary>
        public static List<FilterState> GetSavedFilters()
        {
            return PreferenceService.GetUserSettings<List<FilterState>>(SavedFiltersSettingsName) ?? new List<FilterState>();
        }

        public static void SaveSavedFilters(List<FilterState> filters)
        {
            PreferenceService.SaveUserSettings(SavedFiltersSettingsName, filters);
        }

        /// <summary>
        /// Stores the navigation (search, path, navigation view, property) the user last chose in the
        /// view, one setting per client view ID.
        /// </summary>
        public static void SavePreferredNavigationValue(string viewID, NavigationType navigation)
        {
            PreferenceService.SaveUserSettings(PreferredNavigationSettingsName + viewID, navigation);
        }

        /// <summary>
        /// Removes every stored setting of the calling user.
        /// </summary>
        public static void ClearAllPreferences()
        {
            PreferenceService.ClearAllSettings();
        }
    }
}
