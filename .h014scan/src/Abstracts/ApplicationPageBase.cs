using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using FenveTor.Supports;


namespace FenveTor.Hyperion.Abstracts
{
    public class ApplicationPageBase : PageBase
    {
        private Supports.BrowserDto _browserConfig = null;

        protected override void OnPreInit(EventArgs e)
        {
            // gets the browser specific doctype instructions
            _browserConfig = Supports.BrowserConfiguration2.GetBrowserConfig(this.Request.Browser.Browser, this.Request.Browser.MajorVersion);

            base.OnPreInit(e);
        }

        protected override void OnPreLoad(EventArgs e)
        {
            // call this here, to force a user licenses auth check, after each server round trip
            // done, by setting the cachge to 'false'.
            Hyperion.Business.ExplorerFacade.ResetUserLicensesValidity();

            //check for user's authentication stuff.
            if (!Hyperion.Supports.SecurityUtils.IsUserAuthenticated())
            {
                Hyperion.ErrorPage.ShowError(this, Explorer.Common.Localizations.ExplorerClientErrorCodes.ERR_AUTHENTICATION,
                                            Explorer.Common.Localizations.ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED);
            }

            base.OnPreLoad(e);
        }

        protected string AppThemeRef
        {
            get
            {
                Supports.AppThemesConfig config = Supports.AppThemesConfig.Current;

                return Hyperion.Themes.CSS.Engine.ThemeEngine.GetThemeRefString(this.UseConfiguratorTheme() ? config.ConfigColorHtml : config.ClientColorHtml);
            }
        }

        protected string BaseColorInHtml
        {
            get
            {
                Supports.AppThemesConfig config = Supports.AppThemesConfig.Current;

                string baseHtmlColor = this.UseConfiguratorTheme() ? config.ConfigColorHtml : config.ClientColorHtml;
                return (!baseHtmlColor.StartsWith("#")) ? "#" + baseHtmlColor : baseHtmlColor;
            }
        }

        protected string DocTypeSpec
        {
            get
            {
                return _browserConfig == null ? string.Empty : _browserConfig.DocTypeSpecification;
            }
        }

        /// <summary>
        /// Gets the meta instruction to be added to the html tag head section.
        /// </summary>
        protected string MetaTag
        {
            get
            {
                return _browserConfig == null ? string.Empty : _browserConfig.MetaTagSpecification;
            }
        }

        /// <summary>
        /// Gets the namespace (if any specified) to be appended/added to the html tag instruction,
        /// specific to the rendering browser. Scenario is when rendering for Internet Exploprer 10+ is
        /// required in backward compatible mode, the html tag generated is "html5"; while the same requirement
        /// had earlier required "html4" added ot the 'html' tag of the document.
        /// </summary>
        protected string HtmlNamespace
        {
            get
            {
                return _browserConfig == null ? string.Empty : _browserConfig.HtmlNamespace;
            }
        }

    }

    /// <summary>
    /// This class represents the metadata json file structure of HTML suggested 
    /// standards that could be sent by the server, based on user-agent browser detection.
    /// </summary>
    [Serializable]
    public class HtmlBroserJson
    {
        public string text { get; set; }
        public string browser { get; set; }
        public int version { get; set; }
        public HtmlDocTypeJson suggestions { get; set; } // "html": "html5": {docType,meta,ns }, "ie": "ie11": {docType,meta,ns }

        public static List<HtmlBroserJson> LoadEmbeddedSuggestions()
        {
            return SerializationHelper.JsonDeserialize<List<HtmlBroserJson>>(GetEmbeddedScripts());
        }

        public static string GetEmbeddedScripts()
        {
            using (Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(HtmlBroserJson), "HtmlDocTypeSpec.js"))
            {
                using (var sr = new StreamReader(s))
                {
                    return sr.ReadToEnd().Trim();
                }
            }
        }
    }

    /// <summary>
    /// This class represents a snippet within the HtmlBroserJson class,
    /// that defines a single version of HTML specified snippets to use within the Default.aspx to
    /// override the default <!DOCTYPE html> and <html> tags.
    /// </summary>
    [Serializable]
    public class HtmlDocTypeJson
    {
        public string docType { get; set; }
        public string metaTag { get; set; }
        public string ns { get; set; }
    }

}
