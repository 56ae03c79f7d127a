// Stand-in for Microsoft.Owin.Security.Jwt (Katana's JWT bearer middleware; not served): options, the symmetric-key issuer provider and the middleware that validates a request's bearer token.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Jwt;

namespace Microsoft.Owin.Security.Jwt
{
    public interface IIssuerSecurityTokenProvider
    {
        string Issuer { get; }

        IEnumerable<SecurityKey> SecurityKeys { get; }
    }

    /// <summary>An issuer that signs its tokens with one shared symmetric key.</summary>
    public class SymmetricKeyIssuerSecurityTokenProvider : IIssuerSecurityTokenProvider
    {
        public SymmetricKeyIssuerSecurityTokenProvider(string issuer, byte[] key)
        {
            Issuer = issuer;
            SecurityKeys = new SecurityKey[] { new SymmetricSecurityKey(key) };
        }

        public string Issuer { get; private set; }

        public IEnumerable<SecurityKey> SecurityKeys { get; private set; }
    }

    public class JwtBearerAuthenticationOptions : AuthenticationOptions
    {
        public JwtBearerAuthenticationOptions() : base("Bearer")
        {
            TokenHandler = new JwtSecurityTokenHandler();
        }

        public JwtSecurityTokenHandler TokenHandler { get; set; }

        public IEnumerable<string> AllowedAudiences { get; set; }

        public IEnumerable<IIssuerSecurityTokenProvider> IssuerSecurityTokenProviders { get; set; }
    }

    /// <summary>
    /// In active mode, a request with "Authorization: Bearer token" whose token validates (audience,
    /// issuer, signature, lifetime) gets the token's principal as its user; a token that fails
    /// leaves the request anonymous.
    /// </summary>
    public class JwtBearerAuthenticationMiddleware : OwinMiddleware
    {
        private readonly JwtBearerAuthenticationOptions _options;

        public JwtBearerAuthenticationMiddleware(OwinMiddleware next, JwtBearerAuthenticationOptions options) : base(next)
        {
            _options = options;
        }

        public override Task Invoke(IOwinContext context)
        {
            string authorization;
            if (_options.AuthenticationMode == AuthenticationMode.Active
                && context.Request.Headers.TryGetValue("Authorization", out authorization)
                && authorization != null
                && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                var providers = (_options.IssuerSecurityTokenProviders ?? Enumerable.Empty<IIssuerSecurityTokenProvider>()).ToList();
                var parameters = new TokenValidationParameters
                {
                    ValidAudiences = _options.AllowedAudiences,
                    ValidIssuers = providers.Select(p => p.Issuer),
                    IssuerSigningKeys = providers.SelectMany(p => p.SecurityKeys),
                    AuthenticationType = _options.AuthenticationType
                };
                try
                {
                    SecurityToken validated;
                    context.Authentication.User = _options.TokenHandler.ValidateToken(authorization.Substring(7).Trim(), parameters, out validated);
                }
                catch (Exception)
                {
                    // An invalid token authenticates no one; the authorization filters answer 401.
                }
            }
            return Next.Invoke(context);
        }
    }
}

namespace Owin
{
    public static class JwtBearerAuthenticationExtensions
    {
        public static IAppBuilder UseJwtBearerAuthentication(this IAppBuilder app, JwtBearerAuthenticationOptions options)
        {
            return app.Use(typeof(JwtBearerAuthenticationMiddleware), options);
        }
    }
}
