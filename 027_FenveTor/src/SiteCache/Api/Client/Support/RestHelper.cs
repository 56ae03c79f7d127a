/*
 * A base class for JSON REST clients. A derived class calls SetServerUrl first, then the protected
 * HttpGet, HttpPost, HttpPut or HttpDelete helpers, all of which funnel into an ExecuteRequest
 * overload. Each request joins the server URL, route prefix and route, sends an optional JSON body
 * on a new HttpClient over one shared handler, and blocks for the response. The response passes
 * through ThrowIfError before its body is read. The constructor also changes the process-wide TLS
 * settings.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FenveTor.SiteCache.Api.Client.Support
{
    public class RestHelper
    {
        public static string EscapeRouteString(string routeString)
        {
            // Null input returns null; for example, "a&b%c" becomes "a~0x26b~0x25c".
            return routeString?.Replace("%", "~0x25").Replace("&", "~0x26").Replace("+", "~0x2B");
        }

        /// <summary>
        /// Shared by every request. Each HttpClient is built with disposeHandler false, so
        /// disposing the client leaves this handler usable for the next call.
        /// </summary>
        private HttpMessageHandler _mh;
        private string _routePrefix;
        private string _serverUrl;

        public RestHelper(HttpMessageHandler mh = null)
        {
            // ServicePointManager is static, so this setting affects every connection in the
            // process, not just this instance.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            if (mh == null)
            {
                // Sends the current Windows user's default credentials when the server requests
                // authentication.
                _mh = new HttpClientHandler() { UseDefaultCredentials = true };
            }
            else
            {
                _mh = mh;
            }
        }

        protected void SetServerUrl(string serverUrl, string routePrefix)
        {
            if (string.IsNullOrEmpty(serverUrl))
            {
                throw new ArgumentNullException("serverUrl");
            }
            _routePrefix = routePrefix.EndsWith("/") ? routePrefix : routePrefix + "/";
            _serverUrl = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
        }

        protected T HttpPost<T>(string route, object data = null) where T : new()
        {
            return ExecuteRequest<T>(route, HttpMethod.Post, data);
        }

        protected T HttpPut<T>(string route, object data = null) where T : new()
        {
            return ExecuteRequest<T>(route, HttpMethod.Put, data);
        }

        /// <summary>
        /// With supportAppStream true, an octet-stream response is returned as byte[], so T must
        /// then be byte[] or the cast throws InvalidCastException.
        /// </summary>
        protected T HttpGet<T>(string route, bool supportAppStream = false) where T : new()
        {
            return ExecuteRequest<T>(route, HttpMethod.Get, null, supportAppStream);
        }

        protected void HttpDelete(string route)
        {
            ExecuteRequest(route, HttpMethod.Delete, null);
        }

        private T ExecuteRequest<T>(string route, HttpMethod method, object payload, bool supportAppStream = false) where T : new()
        {
            using (var client = new HttpClient(_mh, false))
            {
                var requestUri = new Uri(_serverUrl + _routePrefix + route);
                using (var requestMsg = new HttpRequestMessage() { RequestUri = requestUri, Method = method })
                {
                    // Sends the body at once instead of waiting for a 100-Continue reply.
                    requestMsg.Headers.ExpectContinue = false;
                    
                    if (payload != null)
                    {
                        requestMsg.Content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                    }
                    
                    // .Result blocks the calling thread, and a failure surfaces wrapped in an
                    // AggregateException.
                    var httpResponse = client.SendAsync(requestMsg).Result;

                    ThrowIfError(httpResponse, supportAppStream);

                    // Other success codes, such as 201 or 204, skip deserialization and return
                    // default(T), which is null for reference types.
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        // The header string includes parameters, as in "application/json;
                        // charset=utf-8", so Contains is used rather than equality.
                        var contentType = httpResponse.Content.Headers.ContentType.ToString();

                        if (contentType.Contains("application/json"))
                        {
                            return JsonConvert.DeserializeObject<T>(httpResponse.Content.ReadAsStringAsync().Result);
                        } else if (contentType.Contains("application/octet-stream"))
                        {
                            return (T)(object)Task.Run(() => httpResponse.Content.ReadAsByteArrayAsync()).Result;
                        }
                    }

                    return default(T);
                }
            }
        }

        private string ExecuteRequest(string route, HttpMethod method, object payload)
        {
            using (var client = new HttpClient(_mh, false))
            {
                var requestUri = new Uri(_serverUrl + _routePrefix + route);
                using (var requestMsg = new HttpRequestMessage() { RequestUri = requestUri, Method = method })
                {
                    if (payload != null)
                    {
                        requestMsg.Content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                    }

                    var httpResponse = client.SendAsync(requestMsg).Result;
                    
                    // No supportAppStream is passed here, so a 200 octet-stream response throws. A
                    // 204 returns null, and any other success returns the body text.
                    ThrowIfError(httpResponse);

                    if (httpResponse.StatusCode == HttpStatusCode.NoContent)
                    {
                        return null;
                    }

                    return httpResponse.Content.ReadAsStringAsync().Result;
                }
            }
        }

        protected static void ThrowIfError(HttpResponseMessage response, bool supportAppStream = false)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            // Throws HttpRequestException for any non-2xx code before the content checks, which
            // apply only to a 200 response.
            response.EnsureSuccessStatusCode();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var content = response.Content;
                if (content == null)
                {
                    throw new ArgumentNullException("No content");
                }
                var contentType = content.Headers.ContentType.ToString();

                // For example, "text/html" always throws, while "application/octet-stream" passes
                // only when supportAppStream is true.
                if (!contentType.Contains("application/json") && !(supportAppStream && contentType.Contains("application/octet-stream")))
                {
                    throw new InvalidOperationException("Invalid content type");
                }
            }
        }
    }
}
