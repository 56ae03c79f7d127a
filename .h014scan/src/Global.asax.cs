namespace FenveTor.Hyperion
{
    using System;
    using System.Web;

    using Supports;

    public class Global : HttpApplication
    {
        private void Application_Start(object sender, EventArgs e)
        {
            FileBackupSyncSupport.SyncCustomImages(Server.MapPath("~"));
        }

        private void Application_End(object sender, EventArgs e)
        {

        }

        private void Application_Error(object sender, EventArgs e)
        {

        }

        private void Session_Start(object sender, EventArgs e)
        {

        }

        private void Session_End(object sender, EventArgs e)
        {

        }
    }
}
