using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel.Description;
using System.Web;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Services;
using FenveTor.Hyperion.Supports;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The web configuration's browser settings and the BCMeridian360Service facade.
    /// </summary>
    public class Meridian360Tests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "hyperion-m-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDataPath = AppConfigManager.DataPath;

        public Meridian360Tests()
        {
            // Trace and the JavaScriptSerializer read their settings once; outside a web host they
            // must do so before a request context exists (Mono then looks for the site's web.config).
            System.Diagnostics.Trace.WriteLine(string.Empty);
            FenveTor.Supports.SerializationHelper.JsonSerialize(0);
            AppConfigManager.DataPath = _dataPath;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            AppConfigManager.DataPath = _previousDataPath;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        // Outside a web host Mono's JavaScriptSerializer (which AppConfigManager uses) cannot read its
        // settings while a request context exists, so the stores are called without one here.

        [Fact]
        public void A_saved_browser_configuration_comes_before_the_embedded_one()
        {
            var embedded = BrowserConfiguration2.GetBrowserConfig("html", 5);

            BrowserConfiguration2.SetBrowserConfig("html", 5, "<!DOCTYPE html>", "<meta charset=\"utf-8\">", "x");

            var saved = BrowserConfiguration2.GetBrowserConfig("html", 5);
            Assert.NotEqual(embedded.HtmlNamespace, saved.HtmlNamespace);
            Assert.Equal("x", saved.HtmlNamespace);
            Assert.Equal("<!DOCTYPE html>", saved.DocTypeSpecification);
        }

        [Fact]
        public void BCMeridian360Service_facade_exports_its_wsdl()
        {
            // The operations' behaviour reads the site's authentication settings.
            AppConfigManager.SetConfiguration(new AuthConfiguration());
            var exporter = new WsdlExporter();
            exporter.ExportContract(ContractDescription.GetContract(typeof(IBCMeridian360Service), typeof(BCMeridian360Service)));

            var text = new StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(text))
                exporter.GetGeneratedMetadata().WriteTo(writer);
            var wsdl = text.ToString();

            Assert.Contains("portType name=\"BCMeridian360Service\"", wsdl);
            Assert.Contains("operation name=\"GetTenancy\"", wsdl);
            Assert.Contains("operation name=\"TestPortalConfig\"", wsdl);
        }
    }
}
