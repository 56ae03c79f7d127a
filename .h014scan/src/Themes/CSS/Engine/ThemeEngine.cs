using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FenveTor.Hyperion.Supports;
using FenveTor.Supports;
using System.Linq;

namespace FenveTor.Hyperion.Themes.CSS.Engine
{
    /// <summary>
    /// Builds one stylesheet per base colour from the embedded BaseTheme.xml and MetroTemplate.css
    /// and saves it under Themes/CSS. A file that already exists is reused as is, so template or
    /// palette changes only show up once the generated files are removed.
    /// </summary>
    public class ThemeEngine
    {
        #region CONSTANTS

        internal const string THEMENAMEBASE = "Beltatra2021Theme";
        internal const string DEFAULT_CONFIG_COLOR = "444444";
        internal const string DEFAULT_DMS_COLOR = "444444";


        #endregion

        #region Theme Name and Color

        private const string pathFormat = "Themes/CSS/{0}";

        private static string GetThemeName(string baseColor)
        {
            // Only '#' and surrounding spaces are removed, e.g. "#1A2B3C " gives
            // "Beltatra2021Theme_1A2B3C".
            return string.Format("{0}_{1}", THEMENAMEBASE, baseColor.Replace("#", string.Empty).Trim());
        }

        private static string GetPhysicalPath(string themeName)
        {
            // Needs a live HttpContext; outside a request HttpContext.Current is null.
            return System.Web.HttpContext.Current.Server.MapPath("~/" + GetRelativePath(themeName.Trim()));
        }

        private static string GetRelativePath(string themeName)
        {
            // E.g. "Beltatra2021Theme_444444" gives "Themes/CSS/Beltatra2021Theme_444444.css".
            return Path.ChangeExtension(string.Format(pathFormat, themeName.Trim()), "css");
        }

        internal static string GetThemeRefString(string baseColor = null)
        {
            if (string.IsNullOrWhiteSpace(baseColor))
            {
                baseColor = DEFAULT_CONFIG_COLOR;
            }

            var themeName = GetThemeName(baseColor);
            var physicalPath = GetPhysicalPath(themeName);
            // Fast path: no generation or backup sync when the file is already on disk.
            if (File.Exists(physicalPath))
            {
                return GetRelativePath(themeName);
            }

            EnsureTheme(baseColor);
            return GetRelativePath(themeName);
        }

        #endregion


        internal static string GetColorChartHtml()
        {
            using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.ColorCharts.htm", typeof(ThemeEngine).Namespace))))
            {
                return reader.ReadToEnd().ToString();
            }
        }

        private static void EnsureTheme(string baseColor)
        {
            try
            {
                var themeName = GetThemeName(baseColor);
                var physicalPath = GetPhysicalPath(themeName);

                //refresh the backup files before generation
                if (!File.Exists(physicalPath))
                    FileBackupSyncSupport.SyncCSS();

                // Checked again after the sync, so a file present at this point is not
                // regenerated.
                if (!File.Exists(physicalPath))
                {
                    var baseColors = GetThemeColors(baseColor);
                    GenerateTheme(themeName, baseColors);

                    //refresh the backup files after generation
                    FileBackupSyncSupport.SyncCSS();
                }
            }
            catch (System.Exception ex)
            {
                LogFacade.WriteError(string.Format("Theme generation failed with following error = {0}", ex.Message), Logging.LogCategory.Error);
                // Logged, then rethrown, so GetThemeRefString callers still see the failure.
                throw;
            }
        }

        internal static List<ColorDefinition> GetThemeColors(string baseColor)
        {
            var themeColorsList = new List<ColorDefinition>();

            var definitions = ReadColorSpecifications();
            // A value that is only '#' or blank falls back to the default colour.
            var cleanBaseColor = baseColor.Replace("#", string.Empty);
            if (string.IsNullOrWhiteSpace(cleanBaseColor))
            {
                cleanBaseColor = DEFAULT_CONFIG_COLOR;
            }
            foreach (var colorDefinition in definitions)
            {
                // Overwrites Hex on the freshly deserialized definitions; for Inherit entries
                // IntensifyColor reads the old Hex first.
                colorDefinition.Hex = IntensifyColor(colorDefinition, cleanBaseColor);
                themeColorsList.Add(colorDefinition);
            }

            return themeColorsList;
        }

        private static void GenerateTheme(string themeName, List<ColorDefinition> baseColors)
        {
            using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.MetroTemplate.css", typeof(ThemeEngine).Namespace))))
            {
                var colorDefininitionsForCommentsList = new List<ColorDefinition>();
                StringBuilder cssStyleSheet = new StringBuilder(reader.ReadToEnd());
                foreach (var color in baseColors)
                {
                    var from = string.Format("#{0}", color.CssName);
                    var to = string.Format("#{0}", color.Hex);
                    // Each replacement runs over the whole text in list order, so a CssName that
                    // is a prefix of another, or that equals a hex already written, is rewritten
                    // too.
                    cssStyleSheet = cssStyleSheet.Replace(from, to);
                    // The comment block skips Inherit entries and repeated hex values
                    // (case-insensitive); the first definition of a colour wins.
                    if (color.Action != ColorActionDefinition.Inherit && !colorDefininitionsForCommentsList.Any(p => p.Hex.Equals(color.Hex, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        colorDefininitionsForCommentsList.Add(color);
                    }
                }

                //CREATE COMMENTS FROM COLORS
                var commentsBlock = new StringBuilder();
                foreach (var baseColor in colorDefininitionsForCommentsList)
                {
                    commentsBlock.AppendLine(string.Format("#{0} // {1}", baseColor.Hex, baseColor.Description));
                }
                // Each line reads like "#1A2B3C // description".
                cssStyleSheet.Replace("#THEMECOLORS", commentsBlock.ToString());

                //SAVE THE THEME
                var physicalPath = GetPhysicalPath(themeName);
                // The old file is copied to a .cssbak first; a failing backup is only logged and
                // the write still goes ahead.
                BackupAndDelete(themeName, physicalPath);
                File.WriteAllText(physicalPath, cssStyleSheet.ToString());
            }
        }

        private static void BackupAndDelete(string themeName, string fullName)
        {
            if (File.Exists(fullName))
            {
                try
                {
                    // The backup name is the theme name plus 9 GUID hex chars, e.g.
                    // "Beltatra2021Theme_4444443f2a9c01b.cssbak".
                    var backupPath = GetPhysicalPath(themeName + System.Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(1, 9));
                    backupPath = Path.ChangeExtension(backupPath, "cssbak");
                    File.Copy(fullName, backupPath);
                    File.Delete(fullName);
                }
                catch (System.Exception ex)
                {
                    LogFacade.WriteError(ex, Logging.LogCategory.Error);
                }
            }
        }

        private static string IntensifyColor(ColorDefinition cd, string baseColor)
        {
            // Both arrays are indexed by (int)HowMuch, so HowMuch must stay within 0..10. Lighten
            // with Moderate skips the table and uses the base colour unchanged.
            var lighters = new[] { 0.50f, 1.00f, 1.10f, 1.20f, 1.30f, 1.40f, 1.50f, 1.60f, 1.70f, 1.80f, 1.90f };
            var darkers = new[] { 0.00f, 0.10f, 0.20f, 0.30f, 0.40f, 0.50f, 0.60f, 0.70f, 0.80f, 0.90f, 1.00f };
            var newColor = Color.White;

            var color = System.Drawing.ColorTranslator.FromHtml(string.Format("#{0}", baseColor.ToString()));
            if (cd.Action == ColorActionDefinition.Inherit)
            {
                newColor = System.Drawing.ColorTranslator.FromHtml(string.Format("#{0}", cd.Hex));
            }
            else if (cd.Action == ColorActionDefinition.Lighten && cd.HowMuch == Engine.HowMuch.Moderate)
            {
                newColor = System.Drawing.ColorTranslator.FromHtml(string.Format("#{0}", baseColor));
            }
            else if (cd.Action == ColorActionDefinition.Lighten)
            {
                var howMuchLighten = (int)cd.HowMuch;
                newColor = ControlPaint.Light(color, lighters[howMuchLighten]);
            }
            else if (cd.Action == ColorActionDefinition.Darken)
            {
                var howMuchDarken = (int)cd.HowMuch;
                newColor = ControlPaint.Dark(color, darkers[howMuchDarken]);
            }
            // Hex is stored without '#', e.g. "1A2B3C".
            return System.Drawing.ColorTranslator.ToHtml(newColor).Replace("#", string.Empty);
        }

        private static List<ColorDefinition> ReadColorSpecifications()
        {
            using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.BaseTheme.xml", typeof(ThemeEngine).Namespace))))
            {
                return SerializationHelper.XmlDeserialize<List<ColorDefinition>>(reader.ReadToEnd());
            }
        }
    }
}
