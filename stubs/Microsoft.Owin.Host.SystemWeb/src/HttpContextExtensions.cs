// Stand-in for Microsoft.Owin.Host.SystemWeb (Katana's ASP.NET host; not served): GetOwinContext on an ASP.NET request,
// whose authentication manager works on the request's forms-authentication sign-in (no OpenID Connect provider here).
using System.Security.Claims;
using System.Web.Security;
using Microsoft.Owin;
using Microsoft.Owin.Security;

namespace System.Web
{
    public static partial class HttpContextExtensions
    {
        private const string OwinContextKey = "owin.Context";

        public static IOwinContext GetOwinContext(this HttpContext context)
        {
            var owin = context.Items[OwinContextKey] as IOwinContext;
            if (owin == null)
            {
                owin = new OwinContext(new SystemWebAuthenticationManager(context));
                context.Items[OwinContextKey] = owin;
            }
            return owin;
        }

        private sealed class SystemWebAuthenticationManager : IAuthenticationManager
        {
            private readonly HttpContext _context;

            public SystemWebAuthenticationManager(HttpContext context)
            {
                _context = context;
            }

            public ClaimsPrincipal User
            {
                get { return _context.User as ClaimsPrincipal; }
                set { _context.User = value; }
            }

            /// <summary>Ends the sign-in: the forms ticket is removed.</summary>
            public void SignOut(params string[] authenticationTypes)
            {
                FormsAuthentication.SignOut();
            }

            /// <summary>Sends the browser to the sign-in page, returning to RedirectUri.</summary>
            public void Challenge(AuthenticationProperties properties, params string[] authenticationTypes)
            {
                var returnUrl = properties != null && !string.IsNullOrEmpty(properties.RedirectUri) ? properties.RedirectUri : _context.Request.RawUrl;
                _context.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(returnUrl), false);
            }
        }
    }
}
