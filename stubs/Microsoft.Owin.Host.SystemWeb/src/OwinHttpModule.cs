// Stand-in for Microsoft.Owin.Host.SystemWeb's OwinHttpModule (Katana's ASP.NET host): runs the application's OWIN Startup once and its middleware chain on each ASP.NET request, before the request reaches its handler.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>
    /// Register in Web.config (system.web/httpModules); the startup class is named by the
    /// appSetting "owin:appStartup" ("Namespace.Class, Assembly"). Middleware runs at
    /// AuthenticateRequest; one that answers with an error status ends the request there.
    /// </summary>
    public sealed class OwinHttpModule : IHttpModule
    {
        private static readonly object SyncRoot = new object();
        private static OwinMiddleware _pipeline;

        public void Init(HttpApplication application)
        {
            lock (SyncRoot)
            {
                if (_pipeline == null)
                    _pipeline = Build(ConfigurationManager.AppSettings["owin:appStartup"]);
            }
            application.AuthenticateRequest += OnAuthenticateRequest;
        }

        public void Dispose()
        {
        }

        private static void OnAuthenticateRequest(object sender, EventArgs e)
        {
            var application = (HttpApplication)sender;
            var httpContext = application.Context;
            var owinContext = (OwinContext)httpContext.GetOwinContext();
            var response = new SystemWebResponse(httpContext.Response);
            owinContext.Request = new SystemWebRequest(httpContext.Request);
            owinContext.Response = response;

            _pipeline.Invoke(owinContext).GetAwaiter().GetResult();

            if (response.Written)
                application.CompleteRequest();
        }

        /// <summary>Runs the startup's Configuration and chains the middleware it added, first added outermost.</summary>
        internal static OwinMiddleware Build(string startupTypeName)
        {
            // A missing "owin:appStartup" setting makes this stub fail; Katana would instead look
            // for an OwinStartup attribute or a class named Startup.
            var startupType = Type.GetType(startupTypeName, true);
            var builder = new PipelineBuilder();
            var configuration = startupType.GetMethod("Configuration", new[] { typeof(IAppBuilder) });
            configuration.Invoke(Activator.CreateInstance(startupType), new object[] { builder });

            OwinMiddleware next = new EndOfPipeline();
            for (int i = builder.Entries.Count - 1; i >= 0; i--)
            {
                var entry = builder.Entries[i];
                var arguments = new object[] { next }.Concat(entry.Value ?? new object[0]).ToArray();
                next = (OwinMiddleware)Activator.CreateInstance((Type)entry.Key, arguments);
            }
            return next;
        }

        private sealed class PipelineBuilder : IAppBuilder
        {
            public readonly List<KeyValuePair<object, object[]>> Entries = new List<KeyValuePair<object, object[]>>();

            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

            public IAppBuilder Use(object middleware, params object[] args)
            {
                // This stub takes only middleware types; Katana's builder also accepts delegates
                // and middleware instances.
                if (!(middleware is Type))
                    throw new NotSupportedException("Only middleware types are supported: " + middleware);
                Entries.Add(new KeyValuePair<object, object[]>(middleware, args));
                return this;
            }
        }

        /// <summary>The end of the chain: the request goes on to its ASP.NET handler.</summary>
        private sealed class EndOfPipeline : OwinMiddleware
        {
            public EndOfPipeline() : base(null)
            {
            }

            public override Task Invoke(IOwinContext context)
            {
                return Task.FromResult(0);
            }
        }

        private sealed class SystemWebRequest : IOwinRequest
        {
            private readonly HttpRequest _request;

            public SystemWebRequest(HttpRequest request)
            {
                _request = request;
                Headers = request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers[k], StringComparer.OrdinalIgnoreCase);
            }

            public string Method { get { return _request.HttpMethod; } }

            public string Path { get { return _request.Path; } }

            public IDictionary<string, string> Headers { get; private set; }
        }

        private sealed class SystemWebResponse : IOwinResponse
        {
            private readonly HttpResponse _response;

            public SystemWebResponse(HttpResponse response)
            {
                _response = response;
            }

            public bool Written { get; private set; }

            public int StatusCode
            {
                get { return _response.StatusCode; }
                set { _response.StatusCode = value; }
            }

            public string ContentType
            {
                get { return _response.ContentType; }
                set { _response.ContentType = value; }
            }

            public Task WriteAsync(string text)
            {
                Written = true;
                _response.Write(text);
                return Task.FromResult(0);
            }
        }
    }
}
