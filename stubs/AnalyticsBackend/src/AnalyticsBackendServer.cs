// Stand-in for the analytics backend (the cloud service at the setting AnalyticsDomain) that receives the Enterprise Service's usage events: listens on 127.0.0.1, keeps every event posted to /events (and appends it to its file, one line each), and lists them on GET /events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace AnalyticsBackend
{
    public sealed class AnalyticsBackendServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _events = new List<string>();
        private readonly string _file;

        public AnalyticsBackendServer(int port, string file = null)
        {
            _file = file;
            Url = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        /// <summary>The bodies of the events received, in order.</summary>
        public List<string> Events
        {
            get { lock (_events) return new List<string>(_events); }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                var response = context.Response;
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                if (path.Equals("/events", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "POST")
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    lock (_events)
                    {
                        _events.Add(body);
                        if (_file != null)
                            File.AppendAllText(_file, body.Replace("\n", " ") + Environment.NewLine);
                    }
                    response.StatusCode = 204;
                }
                else if (path.Equals("/events", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "GET")
                {
                    byte[] list = Encoding.UTF8.GetBytes("[" + string.Join(",", Events) + "]");
                    response.ContentType = "application/json";
                    response.OutputStream.Write(list, 0, list.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }
    }
}
