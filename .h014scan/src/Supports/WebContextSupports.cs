namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Configuration;
    using System.Web;

    using FenveTor.ExplorerServer;
    using FenveTor.Hyperion.LocalDtos;

    /// <summary>
    /// Where this web application finds the Enterprise Service (ESP) and whether both it and
    /// the configuration database are reachable. The ESP location comes from the appSettings
    /// "EspServer" and "EspPort" (default 127.0.0.1:8686).
    /// </summary>
    public static class WebContextSupports
    {
        private static HyperionContext _context;

        public class ConfigEnvironment
        {
            public string EspServer { get; set; }
            public int EspPort { get; set; }
            public string EspUpn { get; set; }
        }

        public class HyperionContext
        {
            public ConfigEnvironment ConfigEnv { get; set; }
        }

        public static HyperionContext GetContext(bool refresh = false, ConfigEnvironment configEnv = null)
        {
            if (_context == null || refresh)
            {
                if (configEnv == null)
                {
                    int port;
                    configEnv = new ConfigEnvironment
                    {
                        EspServer = ConfigurationManager.AppSettings["EspServer"] ?? "127.0.0.1",
                        EspPort = int.TryParse(ConfigurationManager.AppSettings["EspPort"], out port) ? port : BCESLocDto.DEFAULT_PORT,
                        EspUpn = ConfigurationManager.AppSettings["EspUpn"]
                    };
                }
                _context = new HyperionContext { ConfigEnv = configEnv };
            }
            return _context;
        }

        public static BCESLocDto GetCurrentESPConfig()
        {
            var env = GetContext().ConfigEnv;
            if (env == null || string.IsNullOrWhiteSpace(env.EspServer))
                return null;
            return new BCESLocDto { MachineName = env.EspServer, Port = env.EspPort, UPN = env.EspUpn };
        }

        /// <summary>
        /// The in-process Explorer server runs on its configuration database, and an ESP is set.
        /// </summary>
        public static bool WcfAndDatabaseBothActive => DaldeVik.Application.IsRunning && GetCurrentESPConfig() != null;

        public static bool IsDebugMode => HttpContext.Current != null && HttpContext.Current.IsDebuggingEnabled;

        public static string BaseURL
        {
            get
            {
                bool dummy;
                return GetBaseURL(out dummy);
            }
        }

        /// <summary>
        /// The application's root URL, e.g. http://127.0.0.1:8080/ (always with a trailing slash).
        /// </summary>
        public static string GetBaseURL(out bool isIISExpress)
        {
            var request = HttpContext.Current.Request;
            isIISExpress = request.ServerVariables["SERVER_SOFTWARE"]?.IndexOf("Express", StringComparison.OrdinalIgnoreCase) >= 0;
            var appPath = request.ApplicationPath ?? "/";
            if (!appPath.EndsWith("/"))
                appPath += "/";
            return string.Format("{0}://{1}{2}", request.Url.Scheme, request.Url.Authority, appPath);
        }
    }
}
