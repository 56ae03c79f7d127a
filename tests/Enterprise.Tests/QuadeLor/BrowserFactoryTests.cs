/*
 * Checks the order in which BrowserFactory resolves a browser type: detection when nothing is set,
 * then a type forced in the registry, then the static ForceBrowserType above both. The registry's
 * WebView2-disabled flag wins over a type forced in the registry. The finally block resets both
 * the static override and the registry key, since both outlive the test.
 */
using FenveTor.QuadeLor.Browser;
using Xunit;

namespace Enterprise.Tests.QuadeLor
{
    // Uses this process's HKCU QuadeLor key and the static override; cleared afterwards.
    public class BrowserFactoryTests
    {
        [Fact]
        public void OverrideThenRegistryThenDetection()
        {
            var factory = new BrowserFactory();
            try
            {
                BrowserRegistryConfiguration.ClearConfiguration();
                Assert.Equal(BrowserType.InternetExplorer, factory.GetBrowserType()); // no WebView2 runtime here

                BrowserRegistryConfiguration.SetForcedBrowserType(BrowserType.EdgeWebView2);
                Assert.Equal(BrowserType.EdgeWebView2, factory.GetBrowserType());

                BrowserFactory.ForceBrowserType = BrowserType.InternetExplorer;
                Assert.Equal(BrowserType.InternetExplorer, factory.GetBrowserType());

                BrowserFactory.ForceBrowserType = null;
                BrowserRegistryConfiguration.DisableWebView2();
                Assert.Equal(BrowserType.InternetExplorer, factory.GetBrowserType()); // the flag wins over the forced type
            }
            finally
            {
                BrowserFactory.ForceBrowserType = null;
                BrowserRegistryConfiguration.ClearConfiguration();
            }
        }
    }
}
