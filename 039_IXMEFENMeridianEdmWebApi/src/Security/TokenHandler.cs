/*
 * Validates a JWT with the base handler, then requires the resulting identity to have a non-empty
 * name. When the name parsed by EdmUser has no domain, the Windows name claim is rebuilt as
 * "domain\name" from the token's "domain_name" claim. Each rejection raises SecurityTokenException
 * with text from the localization provider. The identity is changed in place and the same
 * principal is returned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Web.Api.Security
{
    [ExcludeFromCodeCoverage]
    public class TokenHandler : JwtSecurityTokenHandler
    {
        private readonly ILocalizedValuesProvider _localization;

        public TokenHandler(ILocalizedValuesProvider localization)
        {
            _localization = localization;
        }

        public override ClaimsPrincipal ValidateToken(string securityToken, TokenValidationParameters validationParameters, out SecurityToken validatedToken)
        {
            var principal = base.ValidateToken(securityToken, validationParameters, out validatedToken);

            // Deterministic Window login name vs. annoymous access is handled here
            if (string.IsNullOrEmpty(principal.Identity.Name))
            {
                var message = _localization.GetString("Error_SecurityTokenMissingUserName");
                throw new SecurityTokenException(message);
            }

            // The cast throws InvalidCastException if the validated identity is not a
            // ClaimsIdentity; the claim edits below need it.
            var identity = (ClaimsIdentity)principal.Identity;

            // Transform claims emitted by custom Resource Owner end point as 
            // they are not ads users and thus we need to resolve the SamAccountName
            // before it reaches the AD authorization attribute
            var importName = principal.Identity.Name;
            var user = EdmUser.Parse(importName);

            if (string.IsNullOrEmpty(user.Domain))
            {
                // Only the first "domain_name" claim is used; a missing claim or an empty value
                // rejects the token.
                var claim = principal.Claims.FirstOrDefault(x => x.Type == "domain_name");
                if (string.IsNullOrEmpty(claim?.Value))
                {
                    var message = _localization.GetString("Error_SecurityTokenMissingUserDomain");
                    throw new SecurityTokenException(message);
                }

                const string WindowsNameIdentifier = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
                // Removing the existing claim first stops a second name claim from sitting beside
                // the rebuilt one.
                RemoveClaimIfExists(identity, WindowsNameIdentifier);
                // For example, domain claim "CORP" and name "jdoe" give the claim value
                // "CORP\jdoe".
                identity.AddClaim(new Claim(WindowsNameIdentifier, string.Format("{0}\\{1}", claim.Value, importName)));
            }

            return principal;
        }

        /// <summary>
        /// FindFirst matches one claim, so at most one claim of the type is removed per call.
        /// </summary>
        private void RemoveClaimIfExists(ClaimsIdentity identity, string type)
        {
            var claim = identity.FindFirst(type);
            if (claim != null)
            {
                identity.RemoveClaim(claim);
            }
        }
    }
}
