using System;
using System.Diagnostics;

namespace FenveTor.Logging.Helpers
{
    /// <summary>
    /// Event log access shared by <see cref="Logger"/> and <see cref="BCEvents"/>.
    /// </summary>
    public static class EventLogHelper
    {
        // The event log refuses longer messages.
        private const int MaxMessageLength = 31000;

        public static EventLogEntryType ToEntryType(LogPriority priority)
        {
            if (priority >= LogPriority.High)
            {
                return EventLogEntryType.Error;
            }
            return priority == LogPriority.Low ? EventLogEntryType.Warning : EventLogEntryType.Information;
        }

        /// <summary>
        /// Creates the event source in the log when it is missing. Creating one needs
        /// administrative rights; without them the entries go to the trace listeners only.
        /// </summary>
        public static bool EnsureSource(string logName, string source)
        {
            try
            {
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, logName);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Event source '" + source + "' is not available: " + ex.Message);
                return false;
            }
        }

        public static void Write(string logName, string source, string text, EventLogEntryType type, short category)
        {
            if (text.Length > MaxMessageLength)
            {
                text = text.Substring(0, MaxMessageLength);
            }
            try
            {
                using (var log = new EventLog(logName, ".", source))
                {
                    log.WriteEntry(text, type, 0, category);
                }
            }
            catch (Exception ex)
            {
                // A log entry that cannot be written must never break the caller.
                Trace.WriteLine("Event log write failed: " + ex.Message);
            }
        }
    }
}
