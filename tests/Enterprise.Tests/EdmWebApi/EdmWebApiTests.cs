/*
 * Drives requests through an in-memory Web API server built from the application's own route
 * registration and dependency container, replacing only the outside systems, and also calls the
 * request validators directly. CreateClient is the shared entry point, also used by the asset
 * route tests: each caller passes registrations for a child scope, and the client it returns sends
 * to the server in process. The nested classes give fixed answers: servers that answer or fail on
 * ping, the invariant culture for localized messages, and settings with a page limit of 100, a
 * default of 25 and a retry count of 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Autofac;
using Autofac.Integration.WebApi;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Services;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.EdmWebApi
{
    /// <summary>
    /// Requests go through the Web API pipeline as the application registers it (WebApiConfig)
    /// with the application's container (AutofacConfig); only the outside systems (vault servers,
    /// Explorer, directory) are replaced in a child scope.
    /// </summary>
    public partial class EdmWebApiTests
    {
        internal static HttpClient CreateClient(Action<ContainerBuilder> outside)
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // Registrations made in the child scope take precedence over the application's own for
            // resolutions in that scope, so only the services the test registers are replaced.
            var scope = AutofacConfig.Configure().BeginLifetimeScope(outside);
            config.DependencyResolver = new AutofacWebApiDependencyResolver(scope);
            // Controller discovery then looks only at assemblies other than the task scheduler
            // library.
            config.Services.Replace(typeof(IAssembliesResolver), new WebBinAssemblies());
            // Finishing configuration here makes routes and services ready before the first
            // request.
            config.EnsureInitialized();
            // The client hands requests straight to the in-process server, so no socket is opened
            // and the base address only forms request URIs.
            return new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://127.0.0.1/") };
        }

        /// <summary>The assemblies of the web bin: the project leaves the task scheduler library out of it.</summary>
        private class WebBinAssemblies : DefaultAssembliesResolver
        {
            /// <summary>
            /// Assemblies are compared by simple name, so any version of the task scheduler library
            /// is dropped.
            /// </summary>
            public override ICollection<Assembly> GetAssemblies() =>
                base.GetAssemblies().Where(a => a.GetName().Name != "Microsoft.Win32.TaskScheduler").ToList();
        }

        [Fact]
        public void HealthRouteAnswersHealthyWhenEveryServerAnswers()
        {
            using (var client = CreateClient(b => b.RegisterInstance(new Servers()).As<IEdmServerFacade>()))
            {
                var response = client.GetAsync("checks/health").Result;

                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                var body = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                Assert.Equal("Healthy", (string)body["status"]);
            }
        }

        [Fact]
        public void HealthRouteNamesTheServerThatDoesNotAnswer()
        {
            // Only the EDM server's ping throws; the other pings return normally.
            var servers = new Servers { EdmServerDown = true };
            using (var client = CreateClient(b =>
            {
                b.RegisterInstance(servers).As<IEdmServerFacade>();
                // NoRetryWebConfig replaces the application's settings, among them a retry count
                // of 0.
                b.RegisterInstance(new NoRetryWebConfig()).As<IWebConfig>();
            }))
            {
                var response = client.GetAsync("checks/health").Result;

                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                // The reason phrase names the server that failed, not the exception message thrown
                // by its ping.
                Assert.Equal("Edm Server may be unavailable or may not be correctly configured", response.ReasonPhrase);
            }
        }

        [Fact]
        public void PageParametersTakeDefaultsAndRefuseOutOfRange()
        {
            var validator = new PageParameterValidator(new NoRetryWebConfig(), new LocalizedValuesProvider(new Culture()));

            // With null input the offset falls back to 0 and the limit to PageDefaultLimit, 25.
            Assert.Equal(0, validator.ValidateOffset(null));
            Assert.Equal(25, validator.ValidateLimit(null));
            // 101 is one past PageMaxLimit, 100; the message quotes the parameter name and the
            // value.
            var refused = Assert.Throws<ArgumentException>(() => validator.ValidateLimit(101));
            Assert.Equal("Argument pageLimit 101 not valid.", refused.Message);
            Assert.Throws<ArgumentException>(() => validator.ValidateOffset(-1));
        }

        [Fact]
        public void ExpressionsBecomeEqualsAndContainsFiltersAndMalformedOnesAreRefused()
        {
            var validator = new PropertyExpressionValidator(new LocalizedValuesProvider(new Culture()));

            // "Custom.Area=North" splits at = into the key Custom.Area and an Equals filter with
            // value North; ~ in the second gives Contains; results are keyed by property name.
            var filters = validator.ValidateExpression(new[] { "Custom.Area=North", "Custom.Title~pump" });
            Assert.Equal(ExpressionOperator.Equals, filters["Custom.Area"].Operator);
            Assert.Equal("North", filters["Custom.Area"].Value);
            Assert.Equal(ExpressionOperator.Contains, filters["Custom.Title"].Operator);

            // A string with neither operator is refused, and its text is quoted in the message.
            var refused = Assert.Throws<ArgumentException>(() => validator.ValidateExpression(new[] { "no operator" }));
            Assert.Equal("Argument expression no operator not valid", refused.Message);
        }

        [Fact]
        public void AssetsMissingRequiredFieldsAreSetApartWithTheirReasons()
        {
            var good = new Asset { GlobalId = "G1", TagNumber = "P-101", TagType = "Pump" };
            var bad = new Asset { GlobalId = "G2", TagNumber = "P-102" };

            var result = new AssetPropertiesValidator().ValidateAssets(new[] { good, bad });

            // The valid asset comes back as the same instance, not a copy.
            Assert.Same(good, Assert.Single(result.Item1));
            var invalid = Assert.Single(result.Item2);
            Assert.Equal("G2", invalid.GlobalId);
            // Only TagType is missing from the second asset, so it is the one field listed.
            Assert.Equal(new[] { "TagType" }, invalid.InvalidFields);
        }

        /// <summary>Vault, Explorer and Enterprise servers that answer, or one that does not.</summary>
        private sealed class Servers : IEdmServerFacade
        {
            /// <summary>
            /// Set before the client is created; read on every PingEdmServer call.
            /// </summary>
            public bool EdmServerDown;

            public List<IXMEFEN.MeridianEdm.Web.Api.Models.Responses.GetVaultResponse> GetVaults() { return new List<IXMEFEN.MeridianEdm.Web.Api.Models.Responses.GetVaultResponse>(); }
            public void PingEnterpriseServer() { }
            public void PingEdmServer() { if (EdmServerDown) throw new InvalidOperationException("no EDM server"); }
            public void PingExplorer() { }
            public void PingPowerWeb() { }
        }

        /// <summary>The Enterprise Service as far as these routes ask it: the user's culture and e-mail.</summary>
        private sealed class Culture : IEnterpriseServiceProvider
        {
            public T GetExplorerService<T>() where T : class { throw new NotSupportedException(); }
            public IEnterpriseServiceClient<T> GetEnterpriseService<T>() where T : class { throw new NotSupportedException(); }
            /// <summary>
            /// Localized messages are built for the invariant culture, which the exact message
            /// checks above rely on.
            /// </summary>
            public CultureInfo GetUserCulture() { return CultureInfo.InvariantCulture; }
            public int GetCurrentUserId() { return -1; }
            public string GetUserNameByUserId(int userId) { return null; }
            public string GetUserEmail(string userName) { return "jdoe@corp.example"; }
        }

        private sealed class NoRetryWebConfig : IWebConfig
        {
            /// <summary>
            /// These two limits give the 100 and 25 checked by the page parameter test.
            /// </summary>
            public int PageMaxLimit { get { return 100; } }
            public int PageDefaultLimit { get { return 25; } }
            public bool EnableDiagnosticTracing { get { return false; } }
            public string TagNumberPropertyName { get { return "psObject.TagNumber"; } }
            public string MeridianPortalMappingFileLocation { get { return null; } }
            public string MeridianPortalSysMappingFileLocation { get { return null; } }
            public int RequestRetryCount { get { return 0; } }
            public bool UseAdvancedSearchProperties { get { return false; } }
        }
    }
}
