// Stand-in for System.Web.Http.Tracing (package Microsoft.AspNet.WebApi.Tracing; not served): SystemDiagnosticsTraceWriter, the Web API trace writer that formats trace records and writes them to System.Diagnostics.Trace.
using System.Globalization;
using System.Net.Http;
using System.Text;

namespace System.Web.Http.Tracing
{
    public partial class SystemDiagnosticsTraceWriter : ITraceWriter
    {
        public SystemDiagnosticsTraceWriter()
        {
            MinimumLevel = TraceLevel.Info;
        }

        /// <summary>Traces below this level are dropped; Off drops all.</summary>
        public TraceLevel MinimumLevel { get; set; }

        /// <summary>True to write every field of a record; false for the short form.</summary>
        public bool IsVerbose { get; set; }

        public virtual void Trace(HttpRequestMessage request, string category, TraceLevel level, Action<TraceRecord> traceAction)
        {
            if (MinimumLevel == TraceLevel.Off || level < MinimumLevel)
                return;
            var record = new TraceRecord(request, category, level);
            traceAction(record);
            TranslateHttpResponseException(record);
            var message = Format(record);
            if (!string.IsNullOrEmpty(message))
                System.Diagnostics.Trace.WriteLine(message, category);
        }

        /// <summary>An HttpResponseException is an answer, not a fault: its status is recorded and the level lowered to Warn.</summary>
        public virtual void TranslateHttpResponseException(TraceRecord traceRecord)
        {
            var responseException = traceRecord.Exception as HttpResponseException;
            if (responseException == null)
                return;
            traceRecord.Status = responseException.Response.StatusCode;
            traceRecord.Exception = null;
            if ((int)traceRecord.Status < 500 && traceRecord.Level > TraceLevel.Warn)
                traceRecord.Level = TraceLevel.Warn;
        }

        /// <summary>One line: level, category, request, operation, status, message and exception.</summary>
        public virtual string Format(TraceRecord traceRecord)
        {
            var text = new StringBuilder();
            if (IsVerbose)
                text.AppendFormat(CultureInfo.InvariantCulture, "[{0:u}] ", traceRecord.Timestamp);
            text.AppendFormat(CultureInfo.InvariantCulture, "Level={0}, Kind={1}, Category='{2}'", traceRecord.Level, traceRecord.Kind, traceRecord.Category);
            if (IsVerbose)
                text.AppendFormat(CultureInfo.InvariantCulture, ", Id={0}", traceRecord.RequestId);
            if (traceRecord.Request != null)
                text.AppendFormat(CultureInfo.InvariantCulture, ", {0} {1}", traceRecord.Request.Method, traceRecord.Request.RequestUri);
            if (!string.IsNullOrEmpty(traceRecord.Operator) || !string.IsNullOrEmpty(traceRecord.Operation))
                text.AppendFormat(CultureInfo.InvariantCulture, ", Operation={0}.{1}", traceRecord.Operator, traceRecord.Operation);
            if (traceRecord.Status != 0)
                text.AppendFormat(CultureInfo.InvariantCulture, ", Status={0} ({1})", (int)traceRecord.Status, traceRecord.Status);
            if (!string.IsNullOrEmpty(traceRecord.Message))
                text.AppendFormat(CultureInfo.InvariantCulture, ", Message='{0}'", traceRecord.Message);
            if (traceRecord.Exception != null)
                text.AppendFormat(CultureInfo.InvariantCulture, ", Exception={0}", IsVerbose ? traceRecord.Exception.ToString() : traceRecord.Exception.Message);
            return text.ToString();
        }
    }
}
