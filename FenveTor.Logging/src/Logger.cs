using System;
using System.Diagnostics;
using FenveTor.Logging.Helpers;

namespace FenveTor.Logging
{
    /// <summary>
    /// Writes log entries to a Windows event log under one event source, and to the trace
    /// listeners of the process. On Mono the event log is kept only when MONO_EVENTLOG_TYPE
    /// names a store (e.g. local:/var/lib/bc-eventlog).
    /// </summary>
    public class Logger : ILogger
    {
        public Logger(string source, string logName)
        {
            Source = source;
            LogName = logName;
        }

        public string Source { get; private set; }

        public string LogName { get; private set; }

        public void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            if (message == null)
            {
                return;
            }

            var exception = message as Exception;
            string text = exception != null
                ? ExceptionHelper.ToDiagnosticsString(ExceptionHelper.Diagnose(exception))
                : message.ToString();
            text = string.Format("[{0}] {1}", category, text);

            Trace.WriteLine(text, Source);
            EventLogHelper.Write(LogName, Source, text, EventLogHelper.ToEntryType(priority), (short)category);
        }
    }
}
