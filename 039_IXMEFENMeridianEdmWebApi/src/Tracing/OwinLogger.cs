/*
 * Adapts OWIN's logging interface to log4net. Each instance wraps the log4net logger named by the
 * caller, maps the OWIN event type to a log4net level and writes the formatted message with any
 * exception.
 */
using System;
using System.Diagnostics;
using System.IdentityModel.Tokens;
using System.Reflection;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace IXMEFEN.MeridianEdm.Web.Api.Tracing
{
    /// <summary>Writes structured logs using log4net.</summary>
    public class OwinLogger : Microsoft.Owin.Logging.ILogger
    {
        private readonly Logger _logger;

        /// <summary>Initializes a new instance of the <see cref="OwinLogger" /> class.</summary>
        public OwinLogger(string name)
        {
            // The name is looked up in this assembly's log4net repository, so OWIN component names
            // become ordinary log4net logger names.
            _logger = (Logger)LoggerManager.GetLogger(Assembly.GetExecutingAssembly(), name);
        }

        /// <summary>Sends a structured log entry.</summary>
        public bool WriteCore(TraceEventType eventType, int eventId, object state, Exception exception, Func<object, Exception, string> formatter)
        {
            var logLevel = GetLogLevel(eventType);
            // A null state is OWIN's way to ask whether a level is enabled, so the answer is
            // returned and nothing is written.
            if (state == null) { return _logger.IsEnabledFor(logLevel); }
            if (!_logger.IsEnabledFor(logLevel)) { return false; }
            if (exception is SecurityTokenException) { logLevel = Level.Debug; } //Do not log invalid token as a warning, these occur fairly frequently from browsers given Owin only allows 1 bearer authentication middleware per pipeline - http://stackoverflow.com/a/20985012
            _logger.Log(logLevel, formatter.Invoke(state, exception), exception);
            return true;
        }

        /// <summary>
        /// Verbose maps to log4net's Trace, which is below Debug. The activity events Start through
        /// Transfer map to Debug, and any other value throws.
        /// </summary>
        private static Level GetLogLevel(TraceEventType traceEventType)
        {
            switch (traceEventType)
            {
                case TraceEventType.Critical:
                    return Level.Fatal;

                case TraceEventType.Error:
                    return Level.Error;

                case TraceEventType.Warning:
                    return Level.Warn;

                case TraceEventType.Information:
                    return Level.Info;

                case TraceEventType.Verbose:
                    return Level.Trace;

                case TraceEventType.Start:
                case TraceEventType.Stop:
                case TraceEventType.Suspend:
                case TraceEventType.Resume:
                case TraceEventType.Transfer:
                    return Level.Debug;

                default:
                    throw new ArgumentOutOfRangeException("traceEventType", traceEventType.ToString());
            }
        }
    }
}
