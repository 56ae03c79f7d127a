// Stand-in for Microsoft.Owin (Katana; the package is not served): middleware base, request/response, logging, authentication options and the Use<T> extension that the EDM Web API (039) calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.Owin.Logging;

namespace Microsoft.Owin
{
    /// <summary>A link of the OWIN pipeline: does its work and calls the next link.</summary>
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    public partial interface IOwinContext
    {
        IOwinRequest Request { get; }

        IOwinResponse Response { get; }
    }

    public partial class OwinContext
    {
        public IOwinRequest Request { get; set; }

        public IOwinResponse Response { get; set; }
    }

    public partial interface IOwinRequest
    {
        string Method { get; }

        string Path { get; }

        /// <summary>The request headers; each value joined by commas.</summary>
        IDictionary<string, string> Headers { get; }
    }

    public partial interface IOwinResponse
    {
        int StatusCode { get; set; }

        string ContentType { get; set; }

        Task WriteAsync(string text);
    }
}

namespace Microsoft.Owin.Logging
{
    public interface ILogger
    {
        bool WriteCore(TraceEventType eventType, int eventId, object state, Exception exception, Func<object, Exception, string> formatter);
    }

    public interface ILoggerFactory
    {
        ILogger Create(string name);
    }

    public static class AppBuilderLoggerExtensions
    {
        private const string LoggerFactoryKey = "server.LoggerFactory";

        /// <summary>Keeps the factory in the builder's properties, where OWIN components find it.</summary>
        public static void SetLoggerFactory(this global::Owin.IAppBuilder app, ILoggerFactory loggerFactory)
        {
            app.Properties[LoggerFactoryKey] = loggerFactory;
        }

        public static ILoggerFactory GetLoggerFactory(this global::Owin.IAppBuilder app)
        {
            object factory;
            return app.Properties.TryGetValue(LoggerFactoryKey, out factory) ? factory as ILoggerFactory : null;
        }

        /// <summary>A logger of the builder's factory, or null when none is set.</summary>
        public static ILogger CreateLogger(this global::Owin.IAppBuilder app, string name)
        {
            var factory = app.GetLoggerFactory();
            return factory != null ? factory.Create(name) : null;
        }
    }
}

namespace Microsoft.Owin.Security
{
    /// <summary>Active middleware authenticates every request; passive only when asked.</summary>
    public enum AuthenticationMode
    {
        Active = 0,
        Passive = 1
    }

    public partial class AuthenticationOptions
    {
        public AuthenticationOptions(string authenticationType)
        {
            AuthenticationType = authenticationType;
            AuthenticationMode = AuthenticationMode.Active;
        }

        public string AuthenticationType { get; set; }

        public AuthenticationMode AuthenticationMode { get; set; }
    }
}

namespace Owin
{
    public static class AppBuilderUseExtensions
    {
        /// <summary>Adds the middleware type; the host creates it with the next link and the arguments.</summary>
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args)
        {
            return app.Use(typeof(T), args);
        }
    }
}
