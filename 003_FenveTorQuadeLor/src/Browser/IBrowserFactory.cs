using IdentityModel.OidcClient.Browser;
using System.Windows.Forms;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Enum defining available browser component types
    /// </summary>
    public enum BrowserType
    {
        /// <summary>
        /// Internet Explorer WebBrowser control (legacy)
        /// </summary>
        InternetExplorer = 0,

        /// <summary>
        /// Microsoft Edge WebView2 control (modern)
        /// </summary>
        EdgeWebView2 = 1
    }

    /// <summary>
    /// Factory interface for creating browser instances based on configuration
    /// </summary>
    public interface IBrowserFactory
    {
        /// <summary>
        /// Creates a browser instance for OIDC authentication
        /// </summary>
        /// <returns>IBrowser implementation (IE or WebView2)</returns>
        IBrowser CreateBrowser();

        /// <summary>
        /// Gets the configured browser type
        /// </summary>
        /// <returns>BrowserType enum value</returns>
        BrowserType GetBrowserType();
    }
}
