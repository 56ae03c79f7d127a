/*
 * An action filter that runs before each Web API action and makes sure the authenticated caller's
 * name is domain-qualified. When the domain must come from a claim, it replaces the principal with
 * a rebuilt one. Unauthenticated requests pass through unchanged. A refused request gets its
 * response set here, which stops the action from running.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using IXMEFEN.MeridianEdm.Web.Api.Security;

namespace IXMEFEN.MeridianEdm.Web.Api.Filters
{
    /// <summary>
    /// The vault is opened as the calling user, so the caller must have a Windows account name
    /// "DOMAIN\name". A bare name takes its domain from the token's domain_name claim; a caller
    /// without a name, or with a bare name and no domain claim, is answered 401.
    /// </summary>
    public class SetMeridianUserAccountAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Claim type of the rebuilt name claim. It is also passed as the identity's name claim
        /// type, so Identity.Name returns the qualified account.
        /// </summary>
        private const string WindowsNameClaimType = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var principal = actionContext.RequestContext.Principal as ClaimsPrincipal;
            if (principal == null || !principal.Identity.IsAuthenticated)
                return;

            var localization = (ILocalizedValuesProvider)actionContext.Request.GetDependencyScope().GetService(typeof(ILocalizedValuesProvider));
            var name = principal.Identity.Name;
            if (string.IsNullOrEmpty(name))
            {
                Refuse(actionContext, localization, "Error_UnauthorizedMissingUserName");
                return;
            }

            var user = EdmUser.Parse(name);
            if (!string.IsNullOrEmpty(user.Domain))
                return;

            var domain = principal.Claims.FirstOrDefault(x => x.Type == EdmClaimTypes.UserDomainName)?.Value;
            if (string.IsNullOrEmpty(domain))
            {
                Refuse(actionContext, localization, "Error_UnauthorizedMissingUserDomain");
                return;
            }

            var identity = new ClaimsIdentity(principal.Claims.Where(x => x.Type != WindowsNameClaimType),
                ((ClaimsIdentity)principal.Identity).AuthenticationType, WindowsNameClaimType, ClaimTypes.Role);
            identity.AddClaim(new Claim(WindowsNameClaimType, domain + "\\" + user.Name));
            var accountPrincipal = new ClaimsPrincipal(identity);

            // Set in three places because each can be read later; EdmContext.GetCurrentUser reads
            // HttpContext first, then the thread's principal.
            actionContext.RequestContext.Principal = accountPrincipal;
            Thread.CurrentPrincipal = accountPrincipal;
            if (HttpContext.Current != null)
                HttpContext.Current.User = accountPrincipal;
        }

        private static void Refuse(HttpActionContext actionContext, ILocalizedValuesProvider localization, string messageName)
        {
            // Without a localization provider, the resource key itself becomes the message.
            var message = localization != null ? localization.GetString(messageName) : messageName;
            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, new ErrorResponse { Message = message });
        }
    }
}
