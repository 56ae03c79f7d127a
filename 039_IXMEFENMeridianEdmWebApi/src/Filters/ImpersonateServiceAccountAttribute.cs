/*
 * Web API action filter that runs before each action and checks the request principal. If that
 * principal is authenticated but has no name, it is replaced with one built from the current
 * Windows identity. The post-action hook only calls the base class.
 */
using log4net;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace IXMEFEN.MeridianEdm.Web.Api.Filters
{
    public class ImpersonateServiceAccountAttribute : ActionFilterAttribute
    {
        private ILog _logger;

        public ImpersonateServiceAccountAttribute()
        {
            _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            ImpersonateAppPoolAccount(actionContext);

            base.OnActionExecuting(actionContext);
        }

        public override void OnActionExecuted(HttpActionExecutedContext actionContext)
        {
            base.OnActionExecuted(actionContext);
        }

        private void ImpersonateAppPoolAccount(HttpActionContext actionContext)
        {
            // Only authenticated principals with a null or empty name are replaced; anonymous and
            // named users pass through unchanged.
            if (actionContext.RequestContext.Principal.Identity.IsAuthenticated && string.IsNullOrEmpty(actionContext.RequestContext.Principal.Identity.Name))
            {
                _logger.Info("Name is not present current principal, impersonating current principal with current Application Pool account.");

                // The empty role array means any IsInRole check on this principal returns false.
                var principal = new GenericPrincipal(WindowsIdentity.GetCurrent(), new string[] { });

                // Sets both so code reading either HttpContext.Current.User or
                // Thread.CurrentPrincipal sees the same principal.
                HttpContext.Current.User = Thread.CurrentPrincipal = principal;

                _logger.Info($"Current user set to: {HttpContext.Current.User.Identity?.Name}");
            }
        }
    }
}
