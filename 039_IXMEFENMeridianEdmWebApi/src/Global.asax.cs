using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Http;
using log4net;
using log4net.Config;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;

namespace IXMEFEN.MeridianEdm.Web.Api
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>Event handler that is used when the ASP.NET application terminates.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        protected void Application_End(object sender, EventArgs e)
        {
            Log.Info("Stop application");
        }

        /// <summary>Event handler that is raised when the ASP.NET application starts.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        protected void Application_Start(object sender, EventArgs e)
        {
            // The folder is created before log4net is configured, so it exists when the first log
            // line is written.
            var logFilesFolder = Server.MapPath("~/LogFiles");
            if (!Directory.Exists(logFilesFolder))
            {
                Directory.CreateDirectory(logFilesFolder);
            }

            // This must run before any Log call, because an unconfigured log4net drops messages.
            XmlConfigurator.Configure();
            Log.Info(string.Format("Start application. Version: {0}", Assembly.GetExecutingAssembly().GetName().Version));
            // Web API is registered on GlobalConfiguration, the same object Startup later gives
            // the Autofac resolver.
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }

        /// <summary>Logging helper.</summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
