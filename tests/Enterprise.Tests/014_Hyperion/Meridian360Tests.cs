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
    /// The Meridian 360, file system, web configuration and collections APIs and the
    /// BCMeridian360Service facade.
    /// </summary>
    public class Meridian360Tests : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "hyperion-m-" + Guid.NewGuid().ToString("N"));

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
            AppConfigManager.DataPath = null;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A request of a signed-in member of the built-in Administrators (who passes the permission checks).</summary>
        private void NewRequest(string query, string account = "alice")
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(_output));
            ctx.User = new GenericPrincipal(new GenericIdentity(account), new[] { "BUILTIN\\Administrators" });
            HttpContext.Current = ctx;
        }

        private static string Invoke(string mode)
        {
            return JsonConvert.SerializeObject(Api.Method.Invoker.InvokeWebApi(mode).Result);
        }

        [Fact]
        public void FileSystemApi_reports_an_unreachable_service_as_a_failed_test()
        {
            NewRequest("MODE=WINFS_TEST_DB_CONNECTION&CONNECTIONSTRING=Server%3Ddb&USERNAME=sa&PASSWORD=x");

            var json = Invoke("WINFS_TEST_DB_CONNECTION");

            Assert.StartsWith("{\"success\":false,\"errortext\":\"", json);
            Assert.NotEqual("{\"success\":false,\"errortext\":\"\"}", json);
        }

        [Fact]
        public void Meridian360Api_reports_an_unreachable_service_instead_of_throwing()
        {
            NewRequest("MODE=PEEK_IXMEFEN_PACKAGES&TENANCYNAME=acme");

            var json = Invoke("PEEK_IXMEFEN_PACKAGES");

            Assert.StartsWith("{\"success\":false,\"message\":\"", json);
        }

        [Fact]
        public void WebConfigApi_answers_a_ping_with_the_signed_in_user()
        {
            NewRequest("MODE=PING&VALUE=42", "carol");

            Assert.Equal("{\"SCRUsername\":\"carol\",\"SCRValue\":\"42\"}", Invoke("PING"));
        }

        // Outside a web host Mono's JavaScriptSerializer (which AppConfigManager uses) cannot read its
        // settings while a request context exists, so the stores are called without one here.

        [Fact]
        public void Ui_state_is_kept_per_account()
        {
            WidgetStateCollection.Set("alice", "grid.width", 420);

            Assert.Equal(420, WidgetStateCollection.Get("ALICE", "grid.width", 100));
            Assert.Equal(100, WidgetStateCollection.Get("bob", "grid.width", 100));

            WidgetStateCollection.Clear("alice", "grid.width");
            Assert.Equal(100, WidgetStateCollection.Get("alice", "grid.width", 100));
        }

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
        public void CollectionsApi_is_refused_without_a_client_licence()
        {
            NewRequest("MODE=LOAD_COLLECTIONS&VIEWID=DOC_1&START=0&LIMIT=10");

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("LOAD_COLLECTIONS").Wait());
            Assert.IsType<LicenseException>(ex.InnerException);
            Assert.Equal(ExplorerClientErrorCodes.ERR_NOLICENSE, ex.InnerException.Message);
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
