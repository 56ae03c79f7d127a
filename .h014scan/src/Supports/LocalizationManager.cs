namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Hosting;

    using FenveTor.Hyperion.Languages;
    using Newtonsoft.Json;

    /// <summary>
    /// The client languages: one language pack per culture under ~/Languages/{code}.json (a flat
    /// JSON object of translation keys), plus English, which is always there.
    /// </summary>
    public static class LocalizationManager
    {
        private const string LanguagesFolder = "~/Languages";

        public static List<LanguageDefinition> DiscoverLanguages()
        {
            var languages = new List<LanguageDefinition> { new LanguageDefinition("English", "en-US", "m/d/Y") { DisplayName = "English" } };
            var folder = MapPath(LanguagesFolder);
            if (folder != null && Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder, "*.json"))
                {
                    var code = Path.GetFileNameWithoutExtension(file);
                    if (languages.Any(l => l.HasCodeMatch(code)))
                        continue;
                    CultureInfo culture;
                    try { culture = new CultureInfo(code); }
                    catch (CultureNotFoundException) { continue; }
                    languages.Add(new LanguageDefinition(culture.NativeName, code) { DisplayName = culture.NativeName });
                }
            }
            return languages;
        }

        /// <summary>
        /// The translations of the culture, or null when it has no language pack. English without
        /// a pack gives an empty set (the client's built-in texts).
        /// </summary>
        public static Dictionary<string, object> LoadLanguagePack(string cultureCode, bool loadConfiguration = false)
        {
            var folder = MapPath(LanguagesFolder);
            var file = folder == null ? null : Path.Combine(folder, cultureCode + ".json");
            if (file != null && File.Exists(file))
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file));
            return string.Equals(cultureCode, "en-US", StringComparison.OrdinalIgnoreCase) ? new Dictionary<string, object>() : null;
        }

        private static string MapPath(string virtualPath)
        {
            return HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(virtualPath) : null;
        }
    }
}
