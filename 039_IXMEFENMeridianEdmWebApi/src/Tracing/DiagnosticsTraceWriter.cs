using System;
using System.Net.Http;
using System.Reflection;
using System.Web.Http.Tracing;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace IXMEFEN.MeridianEdm.Web.Api.Tracing
{
    /// <summary>Writes diagnostics to a log file using log4net.</summary>
    public class DiagnosticsTraceWriter : SystemDiagnosticsTraceWriter
    {
        /// <summary>Logger used to write the diagnostics.</summary>
        private static readonly Logger Logger = (Logger)LoggerManager.GetLogger(Assembly.GetExecutingAssembly(), typeof(DiagnosticsTraceWriter));

        /// <summary>Initializes a new instance of the System.Web.Http.Tracing.SystemDiagnosticsTraceWriter class.</summary>
        public DiagnosticsTraceWriter()
        {
            // Debug is the lowest Web API level, so anything above Off reaches log4net, where this
            // logger's level does the filtering.
            IsVerbose = false;
            MinimumLevel = TraceLevel.Debug;
        }

        /// <summary>Schedules a trace record to be written if the configured threshold specified by System.Web.Http.Tracing.ITraceWriter.LevelFilter is met.</summary>
        /// <param name="request">The request.</param>
        /// <param name="category">The category of the trace.</param>
        /// <param name="level">The TraceLevel of the trace.</param>
        /// <param name="traceAction">The action used to populate the trace data for either deferred execution by the writer or for immediate execution by the caller.</param>
        public override void Trace(HttpRequestMessage request, string category, TraceLevel level, Action<TraceRecord> traceAction)
        {
            if (category == null) { throw new ArgumentNullException("category"); }
            if (traceAction == null) { throw new ArgumentNullException("traceAction"); }
            if (level < TraceLevel.Off || level > TraceLevel.Fatal) { throw new ArgumentOutOfRangeException("level"); }
            // Off disables the writer entirely, and levels below the minimum are dropped.
            if (MinimumLevel == TraceLevel.Off || level < MinimumLevel) { return; }

            var logLevel = GetLogLevel(level);
            // This is checked before the record is built, so traceAction only runs when the entry
            // would be written.
            if (!Logger.IsEnabledFor(logLevel)) { return; }

            var traceRecord = new TraceRecord(request, category, level);
            traceAction.Invoke(traceRecord);

            // Applies the base-class handling of HttpResponseException before the record is
            // formatted.
            TranslateHttpResponseException(traceRecord);

            var traceMessage = Format(traceRecord);
            // A record that formats to nothing is skipped.
            if (string.IsNullOrEmpty(traceMessage)) { return; }

            logLevel = GetLogLevel(level);
            if (!Logger.IsEnabledFor(logLevel)) { return; }

            // The record's exception, if any, is logged along with the message.
            Logger.Log(logLevel, traceMessage, traceRecord.Exception);
        }

        /// <summary>
        /// Maps each Web API trace level one-to-one to a log4net level; any other value throws.
        /// </summary>
        private static Level GetLogLevel(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Debug:
                    return Level.Debug;

                case TraceLevel.Info:
                    return Level.Info;

                case TraceLevel.Warn:
                    return Level.Warn;

                case TraceLevel.Error:
                    return Level.Error;

                case TraceLevel.Fatal:
                    return Level.Fatal;

                case TraceLevel.Off:
                    return Level.Off;
                default:
                    throw new ArgumentOutOfRangeException("level", level.ToString());
            }
        }
    }
}
