/*
 * Builds the OWIN pipeline at startup. It adds a global exception middleware first, then
 * log4net-backed OWIN logging, then the Autofac container wired into both Web API and OWIN. Last
 * comes one bearer-token scheme, chosen by UseOpenIdConnectAuthentication: tokens checked against
 * an IdentityServer authority, or JWTs signed with AuthorizationConfig's symmetric key. Any
 * failure is logged as fatal and rethrown, so the host sees it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Tracing;
using Autofac;
using Autofac.Integration.WebApi;
using IdentityServer3.AccessTokenValidation;
using log4net;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.ExceptionHandling;
using IXMEFEN.MeridianEdm.Web.Api.Security;
using IXMEFEN.MeridianEdm.Web.Api.Tracing;
using Microsoft.Owin.Logging;
using Microsoft.Owin.Security.Jwt;
using Owin;

namespace IXMEFEN.MeridianEdm.Web.Api
{
    [ExcludeFromCodeCoverage]
    public class Startup
    {
        public void Configuration(IAppBuilder appBuilder)
        {
            try
            {
                // Registered first so it wraps every middleware added after it, authentication
                // included.
                appBuilder.Use<GlobalExceptionMiddleware>();
                appBuilder.SetLoggerFactory(new OwinLoggerFactory());

                var applicationContainer = AutofacConfig.Configure();
                var configuration = GlobalConfiguration.Configuration;
                // This is the same configuration Global.asax passes to WebApiConfig.Register, so
                // controllers are built from this container.
                configuration.DependencyResolver = new AutofacWebApiDependencyResolver(applicationContainer);

                appBuilder.UseAutofacMiddleware(applicationContainer);

                var config = applicationContainer.Resolve<IEnterpriseWebAppConfig>();
                var authConfig = applicationContainer.Resolve<IAuthorizationConfig>();

                if (config.UseOpenIdConnectAuthentication)
                {
                    // Accepts both JWT and reference tokens that carry the mobileapi scope.
                    // DelayLoadMetadata defers fetching the authority's metadata until first use.
                    var identityServerOptions = new IdentityServerBearerTokenAuthenticationOptions
                    {
                        Authority = config.IssuerUri,
                        ValidationMode = ValidationMode.Both,
                        RequiredScopes = new[] { "mobileapi" },
                        DelayLoadMetadata = true
                    };

                    appBuilder.UseIdentityServerBearerTokenAuthentication(identityServerOptions);
                }
                else
                {
                    var localizedValuesProvider = applicationContainer.Resolve<ILocalizedValuesProvider>();
                    // Tokens must name the configured audience and issuer, and their signature
                    // must verify against the UTF-8 bytes of the configured key. Active mode
                    // authenticates every request without being asked.
                    var jwtBearerOptions = new JwtBearerAuthenticationOptions
                    {
                        TokenHandler = new TokenHandler(localizedValuesProvider),
                        AuthenticationMode = Microsoft.Owin.Security.AuthenticationMode.Active,
                        AllowedAudiences = new[] { authConfig.Audience },
                        IssuerSecurityTokenProviders = new[]
                        {
                            new SymmetricKeyIssuerSecurityTokenProvider(authConfig.Issuer, authConfig.Key)
                        }
                    };

                    appBuilder.UseJwtBearerAuthentication(jwtBearerOptions);
                }
            }
            catch (Exception ex)
            {
                Log.Fatal(string.Format("Startup failed: {0}", ex.Message), ex);
                throw;
            }
        }

        /// <summary>Class level logger.</summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
