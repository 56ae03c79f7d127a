using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.Hyperion.Themes.CSS.Engine;
using System;

namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// Process-wide cached theme settings. The first read of Current loads them from
    /// AppConfigManager and seeds defaults on a fresh install.
    /// </summary>
    [Serializable]
    public class AppThemesConfig
    {
        static AppThemesConfig _current;
        public string ConfigColorHtml { get; set; }
        public string ClientColorHtml { get; set; }
        public string DefaultConfigColorHtml { get; set; }
        public string DefaultClientColorHtml { get; set; }
        public string LargeExplorerLogoHtml { get; set; }
        public string SmallExplorerLogoUrl { get; set; }
        public string SmallExplorerLogoHtml { get; set; }
        public string ExplorerTitleSmall { get; set; }
        public string DocumentTileColor { get; set; }
        public string ObjectTagTileColor { get; set; }
        public string ProjectTileColor { get; set; }
        public string ConfigBackgroundColor { get; set; }
        public string ConfigBackgroundImagePath { get; set; }
        public string ConfigBackgroundUrl { get; set; }

        public static AppThemesConfig Current
        {
            get
            {
                if (_current == null)
                {
                    _current = ReadSettings();
                }

                // Runs on every read: blank colours fall back to the defaults, and the Default*
                // values are always reset to the constants, whatever was stored.
                if (_current != null)
                {
                    if (string.IsNullOrWhiteSpace(_current.ConfigColorHtml))
                    {
                        _current.ConfigColorHtml = ThemeEngine.DEFAULT_CONFIG_COLOR;
                    }
                    if (string.IsNullOrWhiteSpace(_current.ClientColorHtml))
                    {
                        _current.ClientColorHtml = ThemeEngine.DEFAULT_DMS_COLOR;
                    }

                    _current.DefaultConfigColorHtml = ThemeEngine.DEFAULT_CONFIG_COLOR;
                    _current.DefaultClientColorHtml = ThemeEngine.DEFAULT_DMS_COLOR;
                }
                return _current;
            }
        }

        /// <summary>
        /// Returns the List&lt;ColorDefinition&gt; from ThemeEngine. True picks the configurator
        /// colour, false the client colour.
        /// </summary>
        public static object GetThemeColors(bool useConfiguratorTheme)
        {
            return ThemeEngine.GetThemeColors(useConfiguratorTheme ? Current.ConfigColorHtml : Current.ClientColorHtml);
        }

        public static void Update(AppThemesConfig settings)
        {
            if (settings == null)
            {
                return;
            }

            // Null is ignored. The cache is replaced before saving, so Current returns these
            // settings in this process right away.
            _current = settings;
            AppConfigManager.SetConfiguration(_current);
        }

        private static AppThemesConfig ReadSettings()
        {
            if (!AppConfigManager.HasConfiguration<AppThemesConfig>()) //virgin install without any kind of records ever, create default records
            {
                Update(new AppThemesConfig
                {
                    ConfigColorHtml = ThemeEngine.DEFAULT_CONFIG_COLOR,
                    ClientColorHtml = ThemeEngine.DEFAULT_DMS_COLOR,
                    DefaultConfigColorHtml = ThemeEngine.DEFAULT_CONFIG_COLOR,
                    DefaultClientColorHtml = ThemeEngine.DEFAULT_DMS_COLOR,
                    DocumentTileColor = ThemeEngine.DEFAULT_DMS_COLOR,
                    ObjectTagTileColor = ThemeEngine.DEFAULT_DMS_COLOR,
                    ProjectTileColor = ThemeEngine.DEFAULT_DMS_COLOR,
                    ConfigBackgroundColor = string.Empty,
                    ConfigBackgroundUrl = string.Empty
                });
            }

            // Read back from the store even right after seeding, and Current caches this copy
            // rather than the seed object.
            return AppConfigManager.GetConfiguration<AppThemesConfig>();
        }
    }
}
