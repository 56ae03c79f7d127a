namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Web;

    using FenveTor.Logging;

    /// <summary>
    /// The web application's own request log: JSON responses and execution times, kept in
    /// memory when the appSetting "LogJSON" is true, and read back by the monitor screen.
    /// </summary>
    public static class HyperionLogging
    {
        public class LogEntry
        {
            public DateTime Time { get; set; }
            public int EventType { get; set; }
            public string Url { get; set; }
            public string Message { get; set; }
        }

        private static readonly List<LogEntry> _entries = new List<LogEntry>();
        private const int MaxEntries = 5000;

        public static bool NeedsToLogJSON => string.Equals(ConfigurationManager.AppSettings["LogJSON"], "true", StringComparison.OrdinalIgnoreCase);

        public static void LogJsonResponse(HttpContext context, string json) => Add(1, context, json);

        public static void LogExecutionTime(HttpContext context, string executionTime) => Add(2, context, executionTime);

        private static void Add(int eventType, HttpContext context, string message)
        {
            lock (_entries)
            {
                _entries.Add(new LogEntry { Time = DateTime.Now, EventType = eventType, Url = context?.Request.RawUrl, Message = message });
                if (_entries.Count > MaxEntries)
                    _entries.RemoveAt(0);
            }
            
        }

        /// <summary>eventType 0 reads all, 1 the JSON responses, 2 the execution times.</summary>
        public static List<LogEntry> GetLog(int eventType, int start, int limit)
        {
            lock (_entries)
            {
                return _entries.Where(e => eventType == 0 || e.EventType == eventType)
                               .OrderByDescending(e => e.Time).Skip(start).Take(limit).ToList();
            }
        }

        public static void DeleteLogsBefore(DateTime? before = null)
        {
            lock (_entries)
            {
                _entries.RemoveAll(e => e.Time < (before ?? DateTime.Now));
            }
        }
    }
}
