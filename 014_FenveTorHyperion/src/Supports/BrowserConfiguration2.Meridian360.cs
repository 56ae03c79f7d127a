namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.Afx.Extensions.AppConfiguration;
    using FenveTor.Hyperion.Abstracts;

    public static partial class BrowserConfiguration2
    {
        /// <summary>
        /// The entries saved from the configuration page, kept by AppConfigManager.
        /// </summary>
        [Serializable]
        public class SavedBrowserConfigs
        {
            public List<HtmlBroserJson> Entries { get; set; } = new List<HtmlBroserJson>();
        }

        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Saves the doctype, meta tag and html namespace for a browser and version; it replaces that
        /// browser's embedded entry of the same version.
        /// </summary>
        public static void SetBrowserConfig(string browser, int version, string docType, string metaTag, string htmlNamespace)
        {
            lock (SyncRoot)
            {
                var saved = AppConfigManager.GetConfigurationOrDefault<SavedBrowserConfigs>();
                saved.Entries = (saved.Entries ?? new List<HtmlBroserJson>())
                    .Where(e => !(string.Equals(e.browser, browser, StringComparison.OrdinalIgnoreCase) && e.version == version)).ToList();
                saved.Entries.Add(new HtmlBroserJson
                {
                    text = browser,
                    browser = browser,
                    version = version,
                    suggestions = new HtmlDocTypeJson { docType = docType, metaTag = metaTag, ns = htmlNamespace }
                });
                AppConfigManager.SetConfiguration(saved);
            }
        }

        /// <summary>The saved entries ahead of the embedded ones, so that a saved entry wins over an embedded one of the same version.</summary>
        private static List<HtmlBroserJson> LoadSuggestions()
        {
            var saved = AppConfigManager.GetConfigurationOrDefault<SavedBrowserConfigs>().Entries ?? new List<HtmlBroserJson>();
            return saved.Concat(HtmlBroserJson.LoadEmbeddedSuggestions()).ToList();
        }
    }
}
