using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using FenveTor.Logging.Helpers;

namespace FenveTor.Logging
{
    /// <summary>
    /// The server's event log, "BC Application Events": the shared logger that writes to it,
    /// the installers of its event sources, and reading and clearing it.
    /// </summary>
    public static class BCEvents
    {
        public const string LogName = "BC Application Events";

        public const string SourceName = "BC Enterprise Services";

        private static readonly object SyncRoot = new object();
        private static ILogger _log;

        /// <summary>
        /// The shared logger. The first read makes sure the event source exists.
        /// </summary>
        public static ILogger Log
        {
            get
            {
                if (_log == null)
                {
                    lock (SyncRoot)
                    {
                        if (_log == null)
                        {
                            EventLogHelper.EnsureSource(LogName, SourceName);
                            _log = new Logger(SourceName, LogName);
                        }
                    }
                }
                return _log;
            }
        }

        /// <summary>
        /// Installers that register the event sources of the logging library.
        /// </summary>
        public static IEnumerable<Installer> LoadBCEventLogInstallers()
        {
            return new List<Installer> { new EventLogInstaller { Log = LogName, Source = SourceName } };
        }

        /// <summary>
        /// Deletes every entry written up to now. Returns false when the log cannot be cleared.
        /// </summary>
        public static bool DeleteLogsBefore()
        {
            try
            {
                using (var log = new EventLog(LogName))
                {
                    log.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Clearing the event log failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads one page of the log, newest entry first.
        /// </summary>
        /// <param name="priorityFilter">Entry types to keep (flags of <see cref="EventLogEntryType"/>); 0 keeps all.</param>
        /// <param name="startRowIndex">Index of the first entry of the page.</param>
        /// <param name="maximumRows">Page size.</param>
        public static EventList GetLog(int priorityFilter, int startRowIndex, int maximumRows)
        {
            var result = new EventList();
            using (var log = new EventLog(LogName))
            {
                var entries = log.Entries.Cast<EventLogEntry>()
                    .Where(e => priorityFilter == 0 || ((int)e.EntryType & priorityFilter) != 0)
                    .OrderByDescending(e => e.TimeGenerated)
                    .ToList();
                result.ActualCount = entries.Count;
                foreach (var e in entries.Skip(Math.Max(0, startRowIndex)).Take(Math.Max(0, maximumRows)))
                {
                    result.Items.Add(new EventRecord
                    {
                        Timestamp = e.TimeGenerated,
                        Source = e.Source,
                        InstanceID = e.InstanceId,
                        Message = e.Message,
                        UserName = e.UserName,
                        EventType = e.EntryType.ToString()
                    });
                }
            }
            return result;
        }

        public class EventList
        {
            public EventList()
            {
                Items = new List<EventRecord>();
            }

            public int ActualCount { get; set; }

            public List<EventRecord> Items { get; private set; }
        }

        public class EventRecord
        {
            public DateTime Timestamp { get; set; }
            public string Source { get; set; }
            public long InstanceID { get; set; }
            public string Message { get; set; }
            public string UserName { get; set; }
            public string EventType { get; set; }
        }
    }
}
