// Stand-in for IdentityServer3.AccessTokenValidation (not served): the options and the middleware of bearer tokens issued by an identity server. No identity server is reachable here, so no token validates and requests stay anonymous.
using System.Collections.Generic;
using System.Threading.Tasks;
using IdentityServer3.AccessTokenValidation;
using Microsoft.Owin;
using Microsoft.Owin.Security;

namespace IdentityServer3.AccessTokenValidation
{
    public enum ValidationMode
    {
        ValidationEndpoint,
        Local,
        Both
    }

    public class IdentityServerBearerTokenAuthenticationOptions : AuthenticationOptions
    {
        public IdentityServerBearerTokenAuthenticationOptions() : base("Bearer")
        {
        }

        /// <summary>The identity server's address (its metadata and keys are read from there).</summary>
        public string Authority { get; set; }

        public ValidationMode ValidationMode { get; set; }

        public IEnumerable<string> RequiredScopes { get; set; }

        public bool DelayLoadMetadata { get; set; }
    }

    /// <summary>Passes every request on unauthenticated: there is no identity server to check tokens against.</summary>
    public class IdentityServerBearerTokenValidationMiddleware : OwinMiddleware
    {
        public IdentityServerBearerTokenValidationMiddleware(OwinMiddleware next, IdentityServerBearerTokenAuthenticationOptions options) : base(next)
        {
            Options = options;
        }

        public IdentityServerBearerTokenAuthenticationOptions Options { get; private set; }

        public override Task Invoke(IOwinContext context)
        {
            return Next.Invoke(context);
        }
    }
}

namespace Owin
{
    public static class IdentityServerBearerTokenValidationAppBuilderExtensions
    {
        public static IAppBuilder UseIdentityServerBearerTokenAuthentication(this IAppBuilder app, IdentityServerBearerTokenAuthenticationOptions options)
        {
            return app.Use(typeof(IdentityServerBearerTokenValidationMiddleware), options);
        }
    }
}
