using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Content;
using FenveTor.Hyperion.Supports;
using FenveTor.SiteCache.Models.Config;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The site cache's content handler;
    /// the mobile API (MobileApi) and the grid rows it counts (ExplorerData.LoadGridRows); the
    /// download handler (DnlHandler), whose folder helpers SiteCacheApi uses.
    /// </summary>
    public class SiteCacheAndGridTests : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();

        public SiteCacheAndGridTests()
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
            HttpRuntime.Cache.Remove(ViewsCacheKey);
            HttpContext.Current = null;
        }

        private const string ViewsCacheKey = "HYPERION_SERVER_VIEW_LAYOUTS";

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

        [Fact]
        public void DnlHandler_answers_a_download_in_an_unknown_view_as_not_found()
        {
            // The link as FormatDnlHandlerUrl makes it for two zipped revisions, in a view that
            // is no production view: LayoutFacade refuses it and nothing is sent.
            HttpRuntime.Cache[ViewsCacheKey] = new List<RepositoryView> { new RepositoryView { InternalID = "A1B2C", RepositoryName = "Repo" } };
            var ctx = NewRequest("Content/DnlHandler.ashx", "RevID=5,6&ViewID=DOC_F9E8D&CT=Native&BatchDownload=1&ZIP=1", "jdoe");

            new DnlHandler().ProcessRequest(ctx);

            Assert.Equal((int)HttpStatusCode.NotFound, ctx.Response.StatusCode);
            Assert.Equal(string.Empty, _output.ToString());
        }

        [Fact]
        public void MobileApi_result_count_mode_is_dispatched_to_the_grid_rows_which_refuse_an_unknown_view()
        {
            // There is no Explorer server here: the production views are given to the web cache
            // the way LayoutFacade keeps them, and the session already holds the client licence.
            HttpRuntime.Cache[ViewsCacheKey] = new List<RepositoryView> { new RepositoryView { InternalID = "A1B2C", RepositoryName = "Repo" } };
            var ctx = NewRequest("Api.ashx", "MODE=MOBILE_RESULT_COUNT&VIEWID=DOC_F9E8D", "jdoe");
            var session = new HttpSessionStateContainer("S1", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                                                        HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
            ctx.Session["HYPERION_USER_LICENSE_VALID"] = true;

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("MOBILE_RESULT_COUNT").Wait());

            // GetMobileResultCount ran LoadGridRows, which refuses a view that is no production view.
            Assert.IsType<ArgumentException>(ex.InnerException);
            Assert.Equal("Repository View 'DOC_F9E8D' is not recognized!", ex.InnerException.Message);
        }

        [Fact]
        public void Grid_filter_reads_the_property_browsers_no_value_markers_as_null_and_empty()
        {
            // The value tree sends a node without value as Json.NullValue or Json.EmptyStringValue
            // (any case); the server compares with null (IS NULL) and the empty string.
            var isNull = Expression.Equal("Status", Json.NullValue);
            var isEmpty = Expression.Equal("Title", Json.EmptyStringValue.ToLowerInvariant());
            var isA = Expression.Equal("Name", "A");
            var filter = Expression.And(Expression.And(isNull, isEmpty), isA);

            ExplorerApplicationExtensions.HandlePropertyBrowsingPreCondition(null, filter);

            Assert.Null(((ConstantExpression)isNull.Right).Value);
            Assert.Equal(string.Empty, ((ConstantExpression)isEmpty.Right).Value);
            Assert.Equal("A", ((ConstantExpression)isA.Right).Value);
        }
    }
}
