namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Linq;

    using FenveTor.Hyperion.Abstracts;

    /// <summary>
    /// The doctype, meta tag and html namespace that a page writes for a browser.
    /// </summary>
    [Serializable]
    public class BrowserDto
    {
        public string DocTypeSpecification { get; set; }
        public string MetaTagSpecification { get; set; }
        public string HtmlNamespace { get; set; }
    }

    /// <summary>
    /// Picks the browser's entry from the embedded HtmlDocTypeSpec.js: the entry of that browser
    /// with the highest version not above the browser's, else the "html" entry.
    /// </summary>
    public static partial class BrowserConfiguration2
    {
        public static BrowserDto GetBrowserConfig(string browser, int majorVersion)
        {
            var specs = LoadSuggestions();
            var match = specs.Where(s => string.Equals(s.browser, browser, StringComparison.OrdinalIgnoreCase) && s.version <= majorVersion)
                             .OrderByDescending(s => s.version).FirstOrDefault()
                        ?? specs.FirstOrDefault(s => string.Equals(s.browser, "html", StringComparison.OrdinalIgnoreCase));
            if (match == null || match.suggestions == null)
                return null;
            return new BrowserDto
            {
                DocTypeSpecification = match.suggestions.docType,
                MetaTagSpecification = match.suggestions.metaTag,
                HtmlNamespace = match.suggestions.ns
            };
        }
    }
}
