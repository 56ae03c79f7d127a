using System;
using System.Diagnostics;
using System.Text;
using FenveTor.Logging;

namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    /// <summary>
    /// Performance trace of the work on one document (or folder read), per thread: Start opens
    /// it, Trace/TraceAction/TraceFunction add the time of each step, Stop writes it to the log.
    /// Nothing is recorded unless Enabled (the exporter's enablePerformanceTrace).
    /// </summary>
    public static class BCTracePerDocument
    {
        [ThreadStatic] private static Stopwatch _total;
        [ThreadStatic] private static Stopwatch _sinceLastStep;
        [ThreadStatic] private static StringBuilder _steps;
        [ThreadStatic] private static string _name;

        public static bool Enabled { get; set; }

        public static void Start(string name)
        {
            if (!Enabled) return;
            _name = name;
            _steps = new StringBuilder();
            _total = Stopwatch.StartNew();
            _sinceLastStep = Stopwatch.StartNew();
        }

        /// <summary>Records the time since the previous step under the given name.</summary>
        public static void Trace(string step)
        {
            if (!Enabled || _steps == null) return;
            _steps.AppendFormat("{0}: {1} ms; ", step, _sinceLastStep.ElapsedMilliseconds);
            _sinceLastStep.Restart();
        }

        public static void TraceAction(string step, Action action)
        {
            TraceFunction<object>(step, () => { action(); return null; });
        }

        public static T TraceFunction<T>(string step, Func<T> function)
        {
            if (!Enabled || _steps == null) return function();
            _sinceLastStep.Restart();
            try
            {
                return function();
            }
            finally
            {
                Trace(step);
            }
        }

        public static void Stop()
        {
            if (!Enabled || _steps == null) return;
            LogFacade.WriteInformation(string.Format("{0}: {1} ms. {2}", _name, _total.ElapsedMilliseconds, _steps), LogCategory.MeridianExporter);
            _steps = null;
        }
    }
}
