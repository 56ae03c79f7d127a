using Microsoft.Owin;
using System.Security.Claims;
using System.Web;

namespace FenveTor.Hyperion.Content
{
    public class SignoutHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            if (System.Web.HttpContext.Current.Request.QueryString["userSignout"] != null)
            {
                //user request to signout
                context.GetOwinContext().Authentication.SignOut();
                context.Response.Redirect("/", true);
                return;
            }
            string sid = System.Web.HttpContext.Current.Request.QueryString["sid"];
           
            var value = (ClaimsPrincipal)context.User;
            var claim = value.FindFirst("sid");
            if (claim != null && claim.Value == sid)
            {
                context.GetOwinContext().Authentication.SignOut("HyperionCookies");
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
