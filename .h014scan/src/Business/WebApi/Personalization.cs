using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.EnterpriseService.CentralAdmin.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Preferences;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Languages;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class Personalization : JsonServiceBase
    {
        [JsonMethod("BCES.DISCOVER.LANGUAGES")]
        public List<LanguageDefinition> LoadAllAvailableLanguages()
        {
            return LocalizationManager.DiscoverLanguages();
        }

        [JsonMethod("LOAD_LANG")]
        public object LoadUserLanguages(string Type, bool UsePref)
        {
            var loadConfiguration = (!string.IsNullOrWhiteSpace(Type) && "CONFIG".Equals(Type, System.StringComparison.InvariantCultureIgnoreCase));

            UserProfile userPref = null;
            bool loadPreferences = (!loadConfiguration || (loadConfiguration && UsePref));
            if (loadPreferences)
            {
                try
                {
                    userPref = UserPreferences.Load();
                }
                catch
                {
                }
            }

            if (userPref == null)
                userPref = UserPreferences.GetDefault();

            Dictionary<string, object> translations = null;
            try
            {
                translations = LocalizationManager.LoadLanguagePack(userPref.CultureCode, loadConfiguration: loadConfiguration);
            }
            catch (System.Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.Application);
                translations = null;
            }

            if (translations == null)
            {
                userPref.CultureCode = "en-US";
                translations = LocalizationManager.LoadLanguagePack(userPref.CultureCode, loadConfiguration: loadConfiguration);
            }

            if (translations != null)
                translations["Preference"] = userPref;

            return translations;
        }

        [JsonMethod("NAVIGATION_CHANGED")]
        public object NavigationPreferenceChanged(string ViewID, int scopeClientEnumValue)
        {
            var validValues = System.Enum.GetNames(typeof(NavigationType));
            foreach (var enumVal in validValues)
            {
                NavigationType val = NavigationType.Search;
                if (System.Enum.TryParse(enumVal, out val))
                {
                    var code = (int)val;
                    if (code == scopeClientEnumValue)
                    {
                        ExplorerUserPreferences.SavePreferredNavigationValue(ViewID, val);
                        return new { Success = true };
                    }
                }
            }

            return new { Success = false };
        }

        [JsonMethod("DELETE_FAVORITE")]
        public object RemoveFavoriteItem(List<FavoriteItemDto> FavData)
        {
            if (FavData != null)
            {
                var _params = new List<FavoriteItemDto>();
                foreach (var item in FavData)
                {
                    if (!string.IsNullOrWhiteSpace(item.ID) && !string.IsNullOrWhiteSpace(item.Caption))
                    {
                        _params.Add(new FavoriteItemDto
                        {
                            ID = item.ID,
                            ViewID = item.ViewID,
                            Caption = item.Caption
                        });
                    }
                }

                if (_params.Count > 0)
                {
                    var favCollection = ExplorerUserPreferences.GetFavoriteCollection();
                    foreach (var item in _params)
                    {
                        var cat = item.ViewID.GetViewMode();
                        var col = cat == BusinessObjectCategory.Area ? favCollection.AreaIDCollection : cat == BusinessObjectCategory.Document ? favCollection.DocumentIDCollection : favCollection.ObjectTagIDCollection;
                        col.RemoveAll(p => p.ID.Equals(item.ID, System.StringComparison.OrdinalIgnoreCase));
                    }

                    ExplorerUserPreferences.SaveFavoriteCollection(favCollection);
                }
            }

            return new { Success = true };
        }

        [JsonMethod("ADD_FAVORITE")]
        public object AddFavoriteItem(List<FavoriteItemDto> FavData)
        {
            if (FavData != null)
            {
                var _params = new List<FavoriteItemDto>();
                foreach (var item in FavData)
                {
                    if (!string.IsNullOrWhiteSpace(item.ID) && !string.IsNullOrWhiteSpace(item.Caption))
                    {
                        _params.Add(new FavoriteItemDto
                        {
                            ID = item.ID,
                            ViewID = item.ViewID,
                            Caption = item.Caption
                        });
                    }
                }

                if (_params.Count > 0)
                {
                    var favCollection = ExplorerUserPreferences.GetFavoriteCollection();
                    foreach (var item in _params)
                    {
                        var cat = item.ViewID.GetViewMode();
                        var col = cat == BusinessObjectCategory.Area ? favCollection.AreaIDCollection : cat == BusinessObjectCategory.Document ? favCollection.DocumentIDCollection : favCollection.ObjectTagIDCollection;
                        if (!col.ToList().Exists(p => item.ID.Equals(p.ID, System.StringComparison.OrdinalIgnoreCase)))
                        {
                            col.Add(new FavoriteItemDto
                            {
                                ID = item.ID,
                                ViewID = item.ViewID,
                                Caption = item.Caption
                            });
                        }
                    }

                    ExplorerUserPreferences.SaveFavoriteCollection(favCollection);
                }
            }

            return new { Success = true };
        }

        [JsonMethod("SAVE_SEARCH")]
        public object SaveSearch(string ViewID, string AreaID, string Name, FilterState State)
        {
            State.ItemName = Name;
            State.ViewID = ViewID;
            State.UserName = HttpContext.Current.User.Identity.Name;
            var filterCollection = ExplorerUserPreferences.GetSavedFilters();
            var overwrite = filterCollection.RemoveAll(p => p.UserName.Equals(State.UserName, System.StringComparison.OrdinalIgnoreCase) && p.ItemName.Equals(Name, System.StringComparison.OrdinalIgnoreCase));

            filterCollection.Add(State);
            ExplorerUserPreferences.SaveSavedFilters(filterCollection);

            return new { Success = true, Overwrite = overwrite > 0 };
        }

        [JsonMethod("REMOVE_SEARCH")]
        public object Remove(string Name)
        {
            var userName = HttpContext.Current.User.Identity.Name;
            var filterCollection = ExplorerUserPreferences.GetSavedFilters();
            filterCollection.RemoveAll(p => p.UserName.Equals(userName, System.StringComparison.OrdinalIgnoreCase) && p.ItemName.Equals(Name, System.StringComparison.OrdinalIgnoreCase));

            ExplorerUserPreferences.SaveSavedFilters(filterCollection);

            return new { Success = true, Overwrite = false };
        }

        [JsonMethod("LOAD_SEARCHES")]
        public List<FilterState> Load()
        {
            return ExplorerUserPreferences.GetSavedFilters();
        }
    }
}
