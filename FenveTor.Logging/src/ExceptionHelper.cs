/*
 * Finds the exception that really failed by peeling off wrappers that each hold one inner
 * exception, and gathers the messages, Data entries and stack traces of the original exception and
 * every InnerException below it. Diagnose fills an ExceptionDiagnosisResult, and
 * ToDiagnosticsString lays that result out as text.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace FenveTor.Logging
{
    /// <summary>
    /// Breaks an exception down for logs and error replies: the exception that really failed
    /// (under reflection, task and type-initialiser wrappers), and the messages, context data
    /// and stack traces of the whole chain.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// With a null input only OriginalException is set, and it stays null, so every other
        /// member is null too.
        /// </summary>
        public class ExceptionDiagnosisResult
        {
            public Exception OriginalException { get; set; }
            public Exception ActualException { get; set; }
            public string ActualType { get; set; }
            public string ActualMessage { get; set; }
            public string ActualData { get; set; }
            public string CombinedMessage { get; set; }
            public string CombinedStackTrace { get; set; }
        }

        public static ExceptionDiagnosisResult Diagnose(Exception exception)
        {
            var result = new ExceptionDiagnosisResult { OriginalException = exception };
            if (exception == null)
            {
                return result;
            }

            Exception actual = exception;
            while (true)
            {
                var aggregate = actual as AggregateException;
                // An aggregate with several inner exceptions is kept, as no single one is the
                // cause. Example: a TargetInvocationException over an AggregateException holding
                // one InvalidOperationException ends after two passes as the
                // InvalidOperationException.
                if (aggregate != null && aggregate.InnerExceptions.Count == 1)
                {
                    actual = aggregate.InnerExceptions[0];
                }
                else if ((actual is TargetInvocationException || actual is TypeInitializationException) && actual.InnerException != null)
                {
                    actual = actual.InnerException;
                }
                else
                {
                    break;
                }
            }

            var chain = new System.Collections.Generic.List<Exception>();
            // Follows only InnerException links from the original exception, so the skipped
            // wrappers still appear in the combined texts.
            for (var e = exception; e != null; e = e.InnerException)
            {
                chain.Add(e);
            }

            var data = new StringBuilder();
            foreach (var e in chain)
            {
                // Entries of every exception in the chain are gathered, one key=value per line, so
                // a key set at several levels appears once per level.
                foreach (DictionaryEntry entry in e.Data)
                {
                    data.AppendFormat("{0}={1}", entry.Key, entry.Value).AppendLine();
                }
            }

            result.ActualException = actual;
            result.ActualType = actual.GetType().FullName;
            result.ActualMessage = actual.Message;
            result.ActualData = data.ToString();
            result.CombinedMessage = string.Join(Environment.NewLine, chain.Select(e => e.Message));
            // Exceptions never thrown have no stack trace and are left out; each block starts with
            // its type name, and blocks are split by a --- line.
            result.CombinedStackTrace = string.Join(Environment.NewLine + "---" + Environment.NewLine,
                chain.Where(e => e.StackTrace != null).Select(e => e.GetType().FullName + Environment.NewLine + e.StackTrace));
            return result;
        }

        public static string ToDiagnosticsString(ExceptionDiagnosisResult result)
        {
            if (result == null || result.OriginalException == null)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            sb.AppendLine(result.ActualType + ": " + result.ActualMessage);
            if (!string.IsNullOrEmpty(result.ActualData))
            {
                // Each Data entry already ends with a line break, hence Append; the section is
                // left out when no exception carried entries.
                sb.AppendLine("Data:").Append(result.ActualData);
            }
            sb.AppendLine("Messages:").AppendLine(result.CombinedMessage);
            sb.AppendLine("Stack:").Append(result.CombinedStackTrace);
            return sb.ToString();
        }
    }
}
