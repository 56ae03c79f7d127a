/*
 * Drives the site cache REST client classes against an HttpListener on a loopback port and checks
 * the method, path, Authorization header and body they send. Each test gets a free port by binding
 * a TcpListener to port 0 and releasing it, then serves a fixed number of requests from a
 * background thread. That thread only records what it saw; the test joins it, with a five-second
 * limit, before asserting on the recorded values.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenveTor.SiteCache.Api.Client;
using FenveTor.SiteCache.Models.Lws;
using Xunit;

namespace Enterprise.Tests.SiteCacheClient
{
    public class SiteCacheRestClientTests
    {
        /// <summary>
        /// Hands the client a fixed access token and no refresh token; the first test expects the
        /// access token back as the Bearer value.
        /// </summary>
        private sealed class Tokens : ICustomTokenHandler
        {
            public string AccessToken => "token-1";
            public string RefreshToken => null;
        }

        [Fact]
        public void WorkspacesApi_SendsTheRequestWithTheBearerTokenAndReadsTheResult()
        {
            // A site cache server's stand-in on 127.0.0.1: answers the first request, refuses the second.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // Indexed by arrival: the first for the execute call, the second for the result
                // lookup.
                var requests = new string[2];
                string authorization = null, body = null;
                var serving = new Thread(() =>
                {
                    var context = server.GetContext();
                    requests[0] = context.Request.HttpMethod + " " + context.Request.RawUrl;
                    authorization = context.Request.Headers["Authorization"];
                    body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // A fixed JSON reply whose RequestId the client should read back into
                    // LwsRequestResult.
                    var answer = Encoding.UTF8.GetBytes("{\"RequestId\":\"r-1\",\"TargetConnectionId\":\"c-7\",\"Results\":[]}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();

                    // The thread goes on to the second request only after answering the first.
                    context = server.GetContext();
                    requests[1] = context.Request.HttpMethod + " " + context.Request.RawUrl;
                    // A 404 makes GetRequestResult throw HttpRequestException, which the test
                    // expects.
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                });
                serving.Start();

                // As 014's SiteCacheApi calls it: the server address and the signed-in user's token.
                var api = new WorkspacesApi("http://127.0.0.1:" + port, new Tokens());
                // Returns only once the thread has answered, so the result can be checked without
                // further waiting.
                LwsRequestResult result = api.ExecuteLwsRequest(new LwsRequest { TargetConnectionId = "c-7", RepositoryName = "Plant" });
                // The ID holds a character that is not allowed raw in a path segment; the raw URL
                // recorded by the thread shows how the client encodes it.
                Assert.Throws<HttpRequestException>(() => api.GetRequestResult("r&1"));
                serving.Join(5000);

                Assert.Equal("POST /api/workspaces/requests", requests[0]);
                Assert.Equal("Bearer token-1", authorization);
                // Contains rather than Equal, so field order and other fields in the serialized
                // request do not matter.
                Assert.Contains("\"TargetConnectionId\":\"c-7\"", body);
                Assert.Equal("r-1", result.RequestId);
                // Route-unsafe characters of an ID are escaped as the site cache server reads them.
                Assert.Equal("GET /api/workspaces/requests/r~0x261", requests[1]);
            }
        }

        [Fact]
        public void UploadDownloadApi_PostsTheSourceContentAsTheBody()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                string request = null, body = null;
                var serving = new Thread(() =>
                {
                    var context = server.GetContext();
                    request = context.Request.HttpMethod + " " + context.Request.RawUrl;
                    body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = 204;
                    context.Response.Close();
                });
                serving.Start();

                // Made without an address; SetSiteCacheUrl must come before the post.
                var api = new TelriTra.SiteCache.Api.Client.UploadDownloadApi();
                api.SetSiteCacheUrl("http://127.0.0.1:" + port);
                api.PostSourceContent("content-1", "Plant", "42", "q-1");
                serving.Join(5000);

                // The repository name and the ID become path segments, and the last argument
                // becomes the rqid query value.
                Assert.Equal("POST /api/cache/Plant/42?rqid=q-1", request);
                // The content is sent as a JSON string in quotes, not as raw text; the 204 answer
                // carries no body to read.
                Assert.Equal("\"content-1\"", body);
            }
        }
    }
}
