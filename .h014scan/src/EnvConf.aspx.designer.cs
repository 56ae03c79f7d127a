namespace FenveTor.Hyperion
{
    public partial class EnvConf
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
