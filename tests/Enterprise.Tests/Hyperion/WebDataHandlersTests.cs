/*
 * Runs the site's data handlers as the web host would. Each request gets a fresh AppDomain whose
 * base is the web root, found by walking up to the solution folder. SiteRequest is created inside
 * that domain through a cross-domain proxy, builds an HttpContext over its own Worker, runs the
 * handler and returns the body bytes. The domain is unloaded afterwards, so no runtime state
 * carries over to the next request.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Web;
using FenveTor.Hyperion.Content;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The handlers that serve the site's data files, run as the ASP.NET host runs them: in a
    /// domain whose base is the web root (014_FenveTorHyperion/web), for a signed-in user.
    /// </summary>
    public class WebDataHandlersTests
    {
        /// <summary>
        /// Walks up from the test assembly's folder until one holds Enterprise.sln. The trailing
        /// separator marks the result as a directory for the domain's base path.
        /// </summary>
        private static string WebRoot()
        {
            string dir = Path.GetDirectoryName(typeof(WebDataHandlersTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "014_FenveTorHyperion", "web") + Path.DirectorySeparatorChar;
        }

        private static byte[] Get(string handler, string query)
        {
            // The test domain's configuration file is reused so the site domain reads the same
            // settings.
            var setup = new AppDomainSetup
            {
                ApplicationBase = WebRoot(),
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            };
            AppDomain site = AppDomain.CreateDomain("web root", null, setup);
            try
            {
                // ASP.NET's runtime takes the application's physical and virtual paths from these
                // domain data entries when it is hosted outside IIS.
                site.SetData(".appPath", setup.ApplicationBase);
                site.SetData(".appVPath", "/");
                // The instance lives in the site domain; calls go through a proxy, and the
                // returned byte array is copied back to this domain.
                var request = (SiteRequest)site.CreateInstanceFromAndUnwrap(typeof(SiteRequest).Assembly.Location, typeof(SiteRequest).FullName);
                return request.Get(handler, query);
            }
            finally
            {
                // Unloading in finally drops the domain even when the handler throws, so every Get
                // starts from a new runtime.
                AppDomain.Unload(site);
            }
        }

        [Fact]
        public void LayersHandler_serves_the_layer_definitions_of_App_Data()
        {
            byte[] body = Get("LayersHandler", "");

            // The handler must send the file's bytes unchanged; the comparison is byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(WebRoot(), "App_Data", "Layers.dat")), body);
        }

        [Fact]
        public void AvaterHandler_scales_the_default_avatar_for_a_user_without_one()
        {
            // For user 5 with CONTTYPE=S the test expects an image 16 pixels wide.
            byte[] body = Get("AvaterHandler", "ID=5&CONTTYPE=S");

            using (var image = Image.FromStream(new MemoryStream(body)))
                Assert.Equal(16, image.Width);
        }
    }

    /// <summary>Runs one handler request inside the web root's domain.</summary>
    public class SiteRequest : MarshalByRefObject
    {
        public byte[] Get(string handler, string query)
        {
            // Trace settings are read once per domain, so they must be read here before the first
            // HttpContext in this domain exists.
            System.Diagnostics.Trace.WriteLine(string.Empty);
            // BaseDirectory is the web root given as ApplicationBase, so MapPath resolves into the
            // site's files.
            var worker = new Worker("/Content/" + handler + ".ashx", query, AppDomain.CurrentDomain.BaseDirectory);
            var ctx = new HttpContext(worker) { User = new GenericPrincipal(new GenericIdentity("CORP\\jdoe"), new string[0]) };
            HttpContext.Current = ctx;
            // Only two handler names are known; any name other than "LayersHandler" runs
            // AvaterHandler.
            IHttpHandler target = handler == "LayersHandler" ? (IHttpHandler)new LayersHandler() : new AvaterHandler();
            target.ProcessRequest(ctx);
            // Only bytes sent through SendResponseFromMemory are collected; file sends, status and
            // headers are dropped.
            return worker.Body.ToArray();
        }

        /// <summary>A GET of http://127.0.0.1/path as the ASP.NET host hands it over.</summary>
        private sealed class Worker : HttpWorkerRequest
        {
            public readonly MemoryStream Body = new MemoryStream();
            private readonly string _path, _query, _root;

            public Worker(string path, string query, string root)
            {
                _path = path;
                _query = query;
                _root = root;
            }

            public override string GetUriPath() => _path;
            public override string GetQueryString() => _query;
            public override string GetRawUrl() => _path + "?" + _query;
            public override string GetHttpVerbName() => "GET";
            public override string GetHttpVersion() => "HTTP/1.0";
            public override string GetRemoteAddress() => "127.0.0.1";
            public override int GetRemotePort() => 50000;
            public override string GetLocalAddress() => "127.0.0.1";
            public override int GetLocalPort() => 80;
            public override string GetServerName() => "127.0.0.1";
            public override string GetAppPath() => "/";
            public override string GetFilePath() => _path;
            public override string GetAppPathTranslated() => _root;
            public override string GetFilePathTranslated() => MapPath(_path);
            /// <summary>
            /// The leading slash is stripped so Path.Combine appends to the root; for example
            /// "/Content/LayersHandler.ashx" becomes root + "Content/LayersHandler.ashx".
            /// </summary>
            public override string MapPath(string virtualPath) => Path.Combine(_root, virtualPath.TrimStart('/'));
            /// <summary>
            /// Status and header calls are ignored, so the tests judge a handler only by its body.
            /// </summary>
            public override void SendStatus(int statusCode, string statusDescription) { }
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) => Body.Write(data, 0, length);
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
