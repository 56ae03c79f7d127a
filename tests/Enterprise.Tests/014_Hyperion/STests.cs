using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Web;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Content;
using FenveTor.SiteCache.Models.Config;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The site-cache API (Api.ashx MODE SiteCacheApi_*) and the site cache's content handler.
    /// </summary>
    public class STests : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();

        public STests()
        {
            // As in HyperionTests: Trace reads its settings before a request context exists.
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        private HttpContext NewRequest(string path, string query, string userName)
        {
            var ctx = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(_output));
            ctx.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            HttpContext.Current = ctx;
            return ctx;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        [Fact]
        public void SiteCacheApi_mode_is_dispatched_and_reports_an_unreachable_service_as_its_result()
        {
            NewRequest("Api.ashx", "MODE=SiteCacheApi_GetActiveLwsInstances", "jdoe");

            var result = Api.Method.Invoker.InvokeWebApi("SITECACHEAPI_GETACTIVELWSINSTANCES").Result;

            // No Enterprise Service answers here: the failure comes back as success false with
            // its message, not as an exception.
            var json = JsonConvert.SerializeObject(result);
            Assert.Contains("\"success\":false", json);
            Assert.Matches("\"error\":\"[^\"]+\"", json);
        }

        [Fact]
        public void SiteCache_repository_keeps_the_type_name_that_SiteCacheApi_registers()
        {
            // DmsSpecToContentRepository registers Explorer and Meridian repositories; the name
            // itself goes to the site-cache server and must read back as the same type.
            var repository = new ContentRepository(ContentRepository.DmsTypes.Meridian);

            Assert.Equal("Meridian", repository.DmsType);
            Assert.Equal(ContentRepository.DmsTypes.Meridian, repository.GetDmsType());
        }

        [Fact]
        public void SiteCacheHandler_forbids_a_caller_that_is_not_the_application_identity()
        {
            var ctx = NewRequest("Content/SiteCacheHandler.ashx", "RevID=5&Repository=R1", "someone-else");

            new SiteCacheHandler().ProcessRequest(ctx);

            Assert.Equal((int)HttpStatusCode.Forbidden, ctx.Response.StatusCode);
        }

        [Fact]
        public void SiteCacheHandler_forbids_a_request_without_site_cache_user_view_and_revision()
        {
            // The application identity itself calls, but names no site-cache user nor view.
            var ctx = NewRequest("Content/SiteCacheHandler.ashx", "RevID=5&Repository=R1", WindowsIdentity.GetCurrent().Name);

            new SiteCacheHandler().ProcessRequest(ctx);

            Assert.Equal((int)HttpStatusCode.Forbidden, ctx.Response.StatusCode);
        }
    }
}
