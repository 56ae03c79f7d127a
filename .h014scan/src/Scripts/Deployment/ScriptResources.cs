namespace FenveTor.Hyperion.Scripts.Deployment
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Web.Hosting;

    /// <summary>
    /// The script files that the pages include, per group: in debug mode each file of the
    /// group's folder under ~/Scripts (in name order), otherwise the group's minified bundle.
    /// </summary>
    public static class ScriptResources
    {
        public const string Client = "Client";
        public const string Config = "Config";

        public static string[] JQueryDebugFiles => List("jquery");
        public static string[] ExtJSDebugFiles => List("extjs");
        public static string[] Client3RdPartyFiles => List("client3rdparty");
        public static string[] Config3RdPartyFiles => List("config3rdparty");
        public static string[] ClientPDFTronFiles => List("pdftron");
        public static string[] CommonFiles => List("common");
        public static string[] ClientFiles => List("client");
        public static string[] ConfigFiles => List("config");

        public static string ClientLibMinifiedLink => "Scripts/client-lib.min.js";
        public static string ClientMinifiedLink => "Scripts/client.min.js";
        public static string ConfigLibMinifiedLink => "Scripts/config-lib.min.js";
        public static string ConfigMinifiedLink => "Scripts/config.min.js";

        private static string[] List(string group)
        {
            if (!HostingEnvironment.IsHosted)
                return new string[0];
            var folder = HostingEnvironment.MapPath("~/Scripts/" + group);
            if (!Directory.Exists(folder))
                return new string[0];
            return Directory.GetFiles(folder, "*.js", SearchOption.AllDirectories)
                            .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                            .Select(f => "Scripts/" + group + "/" + f.Substring(folder.Length).TrimStart('\\', '/').Replace('\\', '/'))
                            .ToArray();
        }
    }
}
