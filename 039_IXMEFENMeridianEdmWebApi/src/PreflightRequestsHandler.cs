/*
 * Short-circuits CORS preflight requests. An OPTIONS request with an Origin header gets an empty
 * 200 response and never reaches controllers or the global AuthorizeAttribute. Every other request
 * passes to the inner handler.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace IXMEFEN.MeridianEdm.Web.Api
{
    /// <summary>Handle preflight requests</summary>
    [ExcludeFromCodeCoverage]
    public class PreflightRequestsHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.Headers.Contains("Origin") && request.Method.Method.Equals("OPTIONS"))
            {
                var response = new HttpResponseMessage { StatusCode = HttpStatusCode.OK };
                // SendAsync must return a task, so the ready response is wrapped in an already
                // completed one.
                var tsc = new TaskCompletionSource<HttpResponseMessage>();
                tsc.SetResult(response);
                return tsc.Task;
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
