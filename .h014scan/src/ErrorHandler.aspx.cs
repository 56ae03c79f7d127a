namespace FenveTor.Hyperion
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Supports;

    public partial class ErrorPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public static void ShowError(Page workingPage, string header, string message)
        {
            LastErrorHeader = header;
            LastErrorMessage = message;
            workingPage.Server.Transfer(typeof(ErrorPage).Name + ".aspx");
        }

        public static string LastErrorHeader
        {
            get
            {
                if (HttpContext.Current.Items["LastErrorHeader"] != null)
                {
                    return HttpContext.Current.Items["LastErrorHeader"].ToString();
                }

                return "Error";
            }
            private set
            {
                 HttpContext.Current.Items["LastErrorHeader"] = value;
            }
        }

        public static string LastErrorMessage
        {
            get
            {
                if (HttpContext.Current.Items["LastErrorMessage"] != null)
                {
                    return HttpContext.Current.Items["LastErrorMessage"].ToString();
                }

                return "";
            }
            private set
            {
                HttpContext.Current.Items["LastErrorMessage"] = value;
            }
        }


        protected string ApplicationTitle
        {
            get { return AppMetadataReader.GetClientAppName(); }
        }
        protected string ApplicationCopyRight
        {
            get { return AppMetadataReader.GetApplicationCopyRight(); }
        }
    }
}
