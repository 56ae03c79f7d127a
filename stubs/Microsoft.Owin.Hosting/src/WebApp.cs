// Stand-in for Microsoft.Owin.Hosting.WebApp (Katana self-host): builds the application's pipeline in memory and keeps the started URLs; it serves no HTTP.
using System;
using System.Collections.Generic;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static partial class WebApp
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<string, AppBuilder> Started = new Dictionary<string, AppBuilder>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The URLs of the applications started and not yet disposed.</summary>
        public static ICollection<string> StartedUrls
        {
            get { lock (SyncRoot) { return new List<string>(Started.Keys); } }
        }

        public static IDisposable Start(string url, Action<IAppBuilder> startup)
        {
            var builder = new AppBuilder();
            builder.Properties["host.Addresses"] = url;
            startup(builder);
            lock (SyncRoot)
            {
                if (Started.ContainsKey(url))
                    throw new InvalidOperationException("An application is already started at " + url);
                Started[url] = builder;
            }
            return new Application(url);
        }

        private sealed class AppBuilder : IAppBuilder
        {
            private readonly List<object> _middleware = new List<object>();

            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

            public IAppBuilder Use(object middleware, params object[] args)
            {
                // The args are ignored, and the middleware is never built or run here; Katana's
                // builder uses the args to construct each middleware.
                _middleware.Add(middleware);
                return this;
            }
        }

        private sealed class Application : IDisposable
        {
            private readonly string _url;

            public Application(string url)
            {
                _url = url;
            }

            public void Dispose()
            {
                lock (SyncRoot)
                {
                    Started.Remove(_url);
                }
            }
        }
    }
}
