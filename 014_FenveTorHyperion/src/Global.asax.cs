/*
 * Application and session event handlers. On start, custom images are synced against the site root
 * from Server.MapPath("~"); after authentication, only requests with a signed-in user reach
 * LiveUsers.Seen. The error, end and session handlers do nothing.
 */
namespace FenveTor.Hyperion
{
    using System;
    using System.Web;

    using Feeds;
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

        /// <summary>
        /// Each signed-in request marks its account as live (the people screens show who is online).
        /// </summary>
        private void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            if (Request.IsAuthenticated)
                LiveUsers.Seen(SecurityUtils.AccountName);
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
