namespace FenveTor.Hyperion
{
    using System.Web;

    using Microsoft.Owin.Security;
    using Microsoft.Owin.Security.OpenIdConnect;

    public partial class Authentication
    {
        /// <summary>
        /// The single sign-on entry: a signed-in user goes on to the home page (or ReturnUrl);
        /// anybody else is challenged by the OWIN sign-in, which returns here.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            var returnUrl = context.Request.QueryString["ReturnUrl"];
            if (string.IsNullOrEmpty(returnUrl) || !returnUrl.StartsWith("/"))
            {
                returnUrl = VirtualPathUtility.ToAbsolute("~/home.aspx");
            }

            if (context.User != null && context.User.Identity.IsAuthenticated)
            {
                context.Response.Redirect(returnUrl, false);
                return;
            }

            context.GetOwinContext().Authentication.Challenge(new AuthenticationProperties { RedirectUri = returnUrl }, OpenIdConnectAuthenticationDefaults.AuthenticationType);
        }
    }
}
