namespace FenveTor.Hyperion
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using EnterpriseService.Contracts.DataContracts.Identity;
    using ExplorerServer;
    using Supports;

    public partial class Login : Page
    {
        protected void login_Authenticate(object sender, AuthenticateEventArgs e)
        {
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            {
                EnterpriseUser enterpriseUser = null;

                var valid = System.Web.Security.Membership.ValidateUser(this.login.UserName, this.login.Password);

                if (valid)
                {
                    var settings = DaldeVik.Application.GetAuthenticationSettings();
                    if (settings.FormsAuthenticationEnabled && !string.IsNullOrEmpty(settings.DomainName))
                    {
                        var acName = string.Format("{0}\\{1}", settings.DomainName, this.login.UserName);
                        enterpriseUser = DaldeVik.Application.GetEnterpriseUserByAccountName(acName);

                        if (enterpriseUser != null)
                        {
                            LogFacade.WriteInformation(string.Format("User login: {0}", acName), FenveTor.Logging.LogCategory.Application);
                            var tokenId = SecurityUtils.StoreSecurityToken(enterpriseUser);
                            SecurityUtils.SetAuthCookie(this.login.UserName, this.login.Password, tokenId);
                        }
                        else
                        {
                            LogFacade.WriteError("User not found : " + acName, FenveTor.Logging.LogCategory.Application);
                        }
                    }

                    if (this.Request.QueryString["ReturnUrl"] != null)
                    {
                        this.Response.Redirect(FormsAuthentication.GetRedirectUrl(this.login.UserName, false));
                    }
                    else
                    {
                        this.Response.Redirect("~/home.aspx");
                    }
                }
            }
            else
            {
                if (this.Request.QueryString["ReturnUrl"] != null)
                {
                    this.Response.Redirect(FormsAuthentication.GetRedirectUrl(this.login.UserName, false));
                }
                else
                {
                    this.Response.Redirect("~/home.aspx");
                }
            }
        }
    }
}
