/*
 * Runs the vaults route behind a token that the application itself issued: a message handler
 * placed ahead of the pipeline validates the bearer token with the same issuer, audience and key
 * used for signing, and sets the request principal. Sign-in checks credentials against a directory
 * that knows one account, and the Enterprise Service answers vault configuration calls through a
 * remoting proxy that knows one vault. The test first sees an empty list, grants the user's role
 * the list-content privilege through the vault's repository, sees the vault, then takes the
 * privilege away again in a finally block so the shared vault returns to its earlier state.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.EdmWebApi
{
    public partial class EdmWebApiTests
    {
        /// <summary>
        /// GET vaults with a token that authorization/token signed: the vault registered in the
        /// Enterprise Service is opened as the token's user and listed only once a role of that
        /// user holds the list-content privilege on its root.
        /// </summary>
        [Fact]
        public void VaultsRouteListsTheVaultOnlyWhenTheTokensUserMayListItsRoot()
        {
            // The same configuration instance signs tokens inside the application and validates
            // them in BearerToken, so both sides agree on key, issuer and audience.
            var auth = new TestAuthorizationConfig();
            var services = new RegisteredVault();
            using (var client = CreateClient(b =>
            {
                RegisterSignIn(b, auth);
                b.RegisterInstance(services).As<IEnterpriseServiceProvider>();
            }, new BearerToken(auth)))
            {
                // In the C# literal the four backslashes become two, which JSON decodes into one,
                // so sign-in sees domain CORP and the user name after it.
                var token = (string)JObject.Parse(client.PostAsync("authorization/token", Json("{\"user\":\"CORP\\\\jdoe\",\"password\":\"secret\"}")).Result
                    .Content.ReadAsStringAsync().Result)["accessToken"];
                // Every later request of this client carries the token.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                // Before any privilege is granted, the route answers with an empty JSON array.
                Assert.Empty(JArray.Parse(client.GetAsync("vaults").Result.Content.ReadAsStringAsync().Result));

                // Nothing is removed and the one privilege is added to the user's role.
                SetListContent(null, new[] { "_ENCLOSURE_LISTCONTENT" });
                try
                {
                    var response = client.GetAsync("vaults").Result;

                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    // The single listed vault's id is the registered vault's Name, Plant.
                    Assert.Equal("Plant", (string)JArray.Parse(response.Content.ReadAsStringAsync().Result).Single()["id"]);
                }
                finally
                {
                    // The vault is the whole process's: the role goes back to holding nothing.
                    SetListContent(new[] { "_ENCLOSURE_LISTCONTENT" }, null);
                }
            }
        }

        private static void SetListContent(string[] remove, string[] add)
        {
            // The repository is opened on the registered vault's data store and server, and
            // disposed after the one change.
            using (var repository = new BCRepository(RegisteredVault.Vault.DataStore, RegisteredVault.Vault.Server))
            {
                // Privileges in remove are taken away and those in add granted; the two callers
                // pass null for whichever side is unused.
                repository.Environment.SetUserRolePrivileges("CORP\\jdoe", remove, add, 0);
            }
        }

        private static HttpClient CreateClient(Action<ContainerBuilder> outside, DelegatingHandler authentication)
        {
            var config = new System.Web.Http.HttpConfiguration();
            IXMEFEN.MeridianEdm.Web.Api.Configuration.WebApiConfig.Register(config);
            // Inserted at index 0, the handler runs before the others, so the principal it sets is
            // in place before the controller's authorization runs.
            config.MessageHandlers.Insert(0, authentication);
            config.DependencyResolver = new Autofac.Integration.WebApi.AutofacWebApiDependencyResolver(
                IXMEFEN.MeridianEdm.Web.Api.Configuration.AutofacConfig.Configure().BeginLifetimeScope(outside));
            config.Services.Replace(typeof(System.Web.Http.Dispatcher.IAssembliesResolver), new WebBinAssemblies());
            config.EnsureInitialized();
            return new HttpClient(new System.Web.Http.HttpServer(config)) { BaseAddress = new Uri("http://127.0.0.1/") };
        }

        private static StringContent Json(string json)
        {
            return new StringContent(json, Encoding.UTF8, "application/json");
        }

        private static void RegisterSignIn(ContainerBuilder builder, TestAuthorizationConfig auth)
        {
            // Registering the test's config makes authorization/token sign with its key, issuer,
            // audience and timeout.
            builder.RegisterInstance(auth).As<IAuthorizationConfig>();
            builder.RegisterInstance(new Directory()).As<IEdmContext>();
            // LocalSignIn turns OpenID Connect off, so sign-in goes through the directory's
            // credential check.
            builder.RegisterInstance(new LocalSignIn()).As<IEnterpriseWebAppConfig>();
        }

        /// <summary>A directory with one account, CORP\jdoe with password "secret".</summary>
        private sealed class Directory : IEdmContext
        {
            public EdmUser GetCurrentUser() { return EdmUser.Parse("CORP\\jdoe"); }

            public bool ValidateCredentials(ContextType contextType, string domain, string userName, string password)
            {
                // True only for a domain context with the one account's exact domain, user name
                // and password; any other combination gives false.
                return contextType == ContextType.Domain && domain == "CORP" && userName == "jdoe" && password == "secret";
            }
        }

        private sealed class TestAuthorizationConfig : IAuthorizationConfig
        {
            public string Audience { get { return "http://127.0.0.1/edm"; } }
            public string Issuer { get { return "http://127.0.0.1/edm-issuer"; } }
            /// <summary>
            /// The 32-character ASCII text gives a 32-byte, 256-bit symmetric key.
            /// </summary>
            public byte[] Key { get { return Encoding.UTF8.GetBytes("a shared key of thirty-two bytes"); } }
            /// <summary>
            /// Tokens stay valid for 30 minutes, far longer than the test runs.
            /// </summary>
            public TimeSpan TokenTimeout { get { return TimeSpan.FromMinutes(30); } }
            public string OpenIdConnectBootstrapManagerClientId { get { return null; } }
            public string OpenIdConnectBootstrapManagerClientSecret { get { return null; } }
        }

        private sealed class LocalSignIn : IEnterpriseWebAppConfig
        {
            public bool UseOpenIdConnectAuthentication { get { return false; } }
            public string IssuerUri { get { return null; } }
            public string TenantId { get { return null; } }
            public bool DisableCommentEvents { get { return false; } }
        }

        /// <summary>The local bearer check that Startup installs: the token's signature, issuer and audience.</summary>
        private sealed class BearerToken : DelegatingHandler
        {
            private readonly TestAuthorizationConfig _auth;

            public BearerToken(TestAuthorizationConfig auth)
            {
                _auth = auth;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // A request without an Authorization header passes on unchanged, with no principal
                // set.
                if (request.Headers.Authorization != null)
                {
                    SecurityToken validated;
                    var handler = new IXMEFEN.MeridianEdm.Web.Api.Security.TokenHandler(new IXMEFEN.MeridianEdm.Web.Api.Services.LocalizedValuesProvider(new Culture()));
                    // The principal built from the validated token becomes the request's user, so
                    // the controller sees the token's user.
                    request.GetRequestContext().Principal = handler.ValidateToken(request.Headers.Authorization.Parameter,
                        new TokenValidationParameters { ValidAudience = _auth.Audience, ValidIssuer = _auth.Issuer, IssuerSigningKey = new SymmetricSecurityKey(_auth.Key) }, out validated);
                }
                return base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>The Enterprise Service's vault configuration holding one registered vault, the stand-in server's.</summary>
        private sealed class RegisteredVault : RealProxy, IEnterpriseServiceProvider, IEnterpriseServiceClient<IMeridianConfiguration>
        {
            /// <summary>
            /// Static, so SetListContent and the proxy's answers refer to the same vault
            /// description.
            /// </summary>
            public static readonly MeridianSpecification Vault = new MeridianSpecification { Name = "Plant", DataStore = "StandInDataStore", Server = "127.0.0.1" };

            public RegisteredVault() : base(typeof(IMeridianConfiguration)) { }

            /// <summary>
            /// The transparent proxy implements IMeridianConfiguration, and each call made on it is
            /// delivered to Invoke.
            /// </summary>
            public IMeridianConfiguration Client { get { return (IMeridianConfiguration)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result;
                // LoadAllRegisteredSystems returns the one vault; LoadRegisteredSystem("Plant")
                // returns it and any other name gives null; every other method throws
                // NotSupportedException naming itself.
                if (call.MethodName == "LoadAllRegisteredSystems") result = new List<MeridianSpecification> { Vault };
                else if (call.MethodName == "LoadRegisteredSystem") result = call.Args[0].Equals(Vault.Name) ? Vault : null;
                else throw new NotSupportedException(call.MethodName);
                // The return message carries the result with no out arguments and the call's own
                // context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }

            /// <summary>
            /// The cast through object succeeds only when T is IMeridianConfiguration; any other T
            /// throws InvalidCastException.
            /// </summary>
            public IEnterpriseServiceClient<T> GetEnterpriseService<T>() where T : class { return (IEnterpriseServiceClient<T>)(object)this; }
            public T GetExplorerService<T>() where T : class { throw new NotSupportedException(); }
            public CultureInfo GetUserCulture() { return CultureInfo.InvariantCulture; }
            public int GetCurrentUserId() { return -1; }
            public string GetUserNameByUserId(int userId) { return null; }
            public string GetUserEmail(string userName) { return null; }
            public void Dispose() { }
        }
    }
}
