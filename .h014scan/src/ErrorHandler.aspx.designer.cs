namespace FenveTor.Hyperion
{
    public partial class ErrorPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label errHeader;

        protected global::System.Web.UI.WebControls.Label errMessage;
    }
}
