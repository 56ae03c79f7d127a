// Stand-in for xsp4, Mono's ASP.NET host (the installed xsp4 cannot start here: its Mono.Security lacks Mono.Security.Protocol.Tls): serves an ASP.NET application folder over HTTP on 127.0.0.1 through System.Web's own hosting (ApplicationHost, HttpRuntime).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace AspNetHost
{
    /// <summary>
    /// Usage: mono AspNetHost.exe --root DIR [--port 8080]. The application's bin/ receives a copy
    /// of this assembly, which ASP.NET needs to create the host in the application's domain.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var root = Path.GetFullPath(Option(args, "--root", "."));
            var port = int.Parse(Option(args, "--port", "8080"));
            var self = typeof(Program).Assembly.Location;
            File.Copy(self, Path.Combine(root, "bin", Path.GetFileName(self)), true);

            var host = (ApplicationDomainHost)ApplicationHost.CreateApplicationHost(typeof(ApplicationDomainHost), "/", root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + root + " at http://127.0.0.1:" + port + "/");

            // Serves until the process is killed, whereas xsp4 by default stops when Return is
            // pressed.
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Serve(host, context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try { context.Response.StatusCode = 500; context.Response.Close(); } catch (Exception) { }
                }
            }
        }

        private static void Serve(ApplicationDomainHost host, HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            var headers = new Dictionary<string, string>();
            foreach (string name in request.Headers)
                headers[name] = request.Headers[name];

            var answer = host.Process(request.HttpMethod, request.Url.AbsolutePath, request.Url.Query.TrimStart('?'), headers, body);

            var response = context.Response;
            response.StatusCode = answer.Status;
            response.StatusDescription = answer.Reason ?? "";
            foreach (var header in answer.Headers)
            {
                if (string.Equals(header.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    response.ContentType = header.Value;
                else
                    response.Headers.Add(header.Key, header.Value);
            }
            response.ContentLength64 = answer.Body.Length;
            response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
            response.Close();
        }

        private static string Option(string[] args, string name, string fallback)
        {
            var i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        }
    }

    [Serializable]
    public class Answer
    {
        public int Status = 200;
        public string Reason;
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public byte[] Body = new byte[0];
    }

    /// <summary>Lives in the application's domain and runs each request through HttpRuntime.</summary>
    public class ApplicationDomainHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Answer Process(string method, string path, string query, Dictionary<string, string> headers, byte[] body)
        {
            var answer = new Answer();
            var output = new MemoryStream();
            var worker = new WorkerRequest(method, path, query, headers, body, answer, output);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.WaitOne();
            answer.Body = output.ToArray();
            return answer;
        }
    }

    internal sealed class WorkerRequest : SimpleWorkerRequest
    {
        private readonly string _method;
        private readonly string _path;
        private readonly Dictionary<string, string> _headers;
        private readonly byte[] _body;
        private readonly Answer _answer;
        private readonly Stream _output;
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

        public WorkerRequest(string method, string path, string query, Dictionary<string, string> headers, byte[] body, Answer answer, Stream output)
            : base(path.TrimStart('/'), query, TextWriter.Null)
        {
            _method = method;
            _path = path;
            _headers = headers;
            _body = body;
            _answer = answer;
            _output = output;
        }

        public override string GetHttpVerbName() { return _method; }

        public override string GetUriPath() { return _path; }

        public override string GetFilePath() { return _path; }

        public override string GetRawUrl() { return string.IsNullOrEmpty(GetQueryString()) ? _path : _path + "?" + GetQueryString(); }

        public override string GetRemoteAddress() { return "127.0.0.1"; }

        public override string GetLocalAddress() { return "127.0.0.1"; }

        public override string GetKnownRequestHeader(int index)
        {
            string value;
            return _headers.TryGetValue(GetKnownRequestHeaderName(index), out value) ? value : null;
        }

        public override string GetUnknownRequestHeader(string name)
        {
            string value;
            return _headers.TryGetValue(name, out value) ? value : null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var unknown = new List<string[]>();
            foreach (var header in _headers)
            {
                if (GetKnownRequestHeaderIndex(header.Key) < 0)
                    unknown.Add(new[] { header.Key, header.Value });
            }
            return unknown.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }

        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _answer.Status = statusCode;
            _answer.Reason = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            _answer.Headers.Add(new KeyValuePair<string, string>(GetKnownResponseHeaderName(index), value));
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            _answer.Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public override void SendResponseFromMemory(byte[] data, int length) { _output.Write(data, 0, length); }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest() { Done.Set(); }
    }
}
