/*
 * Runs ExplorerData's MODEs through the Api dispatcher on a request context built by hand, with
 * the production views stored straight into HttpRuntime.Cache. The tests share two pieces of
 * process-wide state, HttpContext.Current and that cache entry, and Dispose clears both so no test
 * sees another's views or request. Dispatched calls come back as tasks, so their failures are
 * checked as the inner exception of an AggregateException. The other tests call LayoutFacade,
 * ExplorerData's private PrepareViewingData through reflection, and KeywordContainsHandler's
 * PreProcess and PostProcess pair directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Hyperion;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The grid data API (ExplorerData): its MODEs through the dispatcher, and the view rules
    /// they rest on. There is no Explorer server here, so the production views are given to
    /// the web cache the way LayoutFacade keeps them.
    /// </summary>
    public class ExplorerDataTests : IDisposable
    {
        /// <summary>
        /// The tests put their view list under this key, and LayoutFacade then resolves client view
        /// IDs against it, as the view-mark test shows.
        /// </summary>
        private const string ViewsCacheKey = "HYPERION_SERVER_VIEW_LAYOUTS";
        /// <summary>
        /// Only gives each HttpResponse a writer; no test reads what is written to it.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        public ExplorerDataTests()
        {
            // Makes Trace read its settings now, while no request context exists; outside a web
            // host Mono would otherwise look for the site's web.config once a context is set.
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        public void Dispose()
        {
            // HttpRuntime.Cache lives as long as the process, so the view list must be removed
            // here or the next test would resolve views against it.
            HttpRuntime.Cache.Remove(ViewsCacheKey);
            // Leaves no current request behind, so the next constructor's Trace call again runs
            // with no request context.
            HttpContext.Current = null;
        }

        /// <summary>
        /// With licensed false no session is attached at all, so the licence check finds no session
        /// flag and the dispatcher refuses the MODE.
        /// </summary>
        private static HttpContext NewRequest(string query, bool licensed, TextWriter output)
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(output));
            HttpContext.Current = ctx;
            if (licensed)
            {
                // A session that already holds the client licence (claimed on an earlier call).
                var session = new HttpSessionStateContainer("X1", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                                                            HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
                // Must come before the next line: ctx.Session only returns the container once it
                // has been attached to the context.
                SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
                // Marks the licence as already claimed under this key, so the REFERENCES call in
                // the dispatch test gets past the licence check to the view lookup.
                ctx.Session["HYPERION_USER_LICENSE_VALID"] = true;
            }
            return ctx;
        }

        /// <summary>A GET of http://127.0.0.1/Api.ashx as the ASP.NET host hands it over.</summary>
        private sealed class LocalRequest : HttpWorkerRequest
        {
            /// <summary>
            /// Path, raw URL and file path all name /Api.ashx and the query is empty, so this is a
            /// bare GET of the handler.
            /// </summary>
            public override string GetUriPath() => "/Api.ashx";
            public override string GetQueryString() => string.Empty;
            public override string GetRawUrl() => "/Api.ashx";
            public override string GetHttpVerbName() => "GET";
            public override string GetHttpVersion() => "HTTP/1.1";
            public override string GetRemoteAddress() => "127.0.0.1";
            public override int GetRemotePort() => 50000;
            public override string GetLocalAddress() => "127.0.0.1";
            public override int GetLocalPort() => 80;
            public override string GetServerName() => "127.0.0.1";
            public override string GetAppPath() => "/";
            public override string GetFilePath() => "/Api.ashx";
            /// <summary>
            /// Physical paths map into the temp folder, so anything that maps a path on this
            /// request gets a temp location rather than a site folder.
            /// </summary>
            public override string GetAppPathTranslated() => Path.GetTempPath();
            public override string GetFilePathTranslated() => Path.Combine(Path.GetTempPath(), "Api.ashx");
            public override string MapPath(string virtualPath) => Path.Combine(Path.GetTempPath(), virtualPath.TrimStart('/'));
            /// <summary>
            /// The response side does nothing; only the request data is used, to build URLs.
            /// </summary>
            public override void SendStatus(int statusCode, string statusDescription) { }
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) { }
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }

        /// <summary>
        /// Each ID is a bare InternalID without the DOC_ or TAG_ mark the client adds; the new list
        /// replaces whatever the cache held.
        /// </summary>
        private static void GivenProductionViews(params string[] internalIDs)
        {
            var views = new List<RepositoryView>();
            foreach (var id in internalIDs)
                views.Add(new RepositoryView { InternalID = id, RepositoryName = "Repo" });
            HttpRuntime.Cache[ViewsCacheKey] = views;
        }

        [Fact]
        public void ExplorerData_mode_is_dispatched_and_resolves_the_clients_view()
        {
            GivenProductionViews("A1B2C");
            // The view is known as A1B2C, but the client names DOC_F9E8D; the session is licensed,
            // so the view lookup is the first thing to fail.
            NewRequest("MODE=REFERENCES&VIEWID=DOC_F9E8D&ID=17&PAGEHEADER=References&START=0&LIMIT=25", true, _output);

            // Wait rethrows the dispatched task's failure wrapped in AggregateException, which is
            // why the asserts look at InnerException.
            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("REFERENCES").Wait());

            // GetDocumentReferences ran: the view the client named is not a production view.
            Assert.IsType<ArgumentException>(ex.InnerException);
            Assert.Equal("Repository View 'DOC_F9E8D' is not recognized!", ex.InnerException.Message);
        }

        [Fact]
        public void ExplorerData_mode_is_refused_without_a_client_licence()
        {
            GivenProductionViews("A1B2C");
            // Here the view ID is valid, so the missing session licence is the only reason for the
            // refusal.
            NewRequest("MODE=REFERENCES&VIEWID=DOC_A1B2C&ID=17&PAGEHEADER=References", false, _output);

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("REFERENCES").Wait());

            Assert.IsType<LicenseException>(ex.InnerException);
            // The exception message is the error code constant itself rather than a localized
            // text.
            Assert.Equal(ExplorerClientErrorCodes.ERR_NOLICENSE, ex.InnerException.Message);
        }

        [Fact]
        public void Client_view_ID_mark_selects_the_document_or_object_tag_side_of_one_view()
        {
            GivenProductionViews("A1B2C");
            // No licence is needed for this, since LayoutFacade is called directly and not through
            // the dispatcher.
            NewRequest("MODE=REFERENCES", false, _output);

            // Both IDs carry the same InternalID; the TAG_ or DOC_ mark only chooses the layout's
            // Mode.
            var tags = LayoutFacade.GetServerViewLayout("TAG_A1B2C", true);
            var documents = LayoutFacade.GetServerViewLayout("DOC_A1B2C", true);

            // Same instance, not two copies: both sides share the one cached RepositoryView.
            Assert.Same(tags.RepositoryView, documents.RepositoryView);
            Assert.Equal(BusinessObjectCategory.ObjectTag, tags.Mode);
            Assert.Equal(BusinessObjectCategory.Document, documents.Mode);
        }

        [Fact]
        public void Viewing_data_without_a_special_viewer_opens_the_content_in_AMViewX_with_its_compare_revision()
        {
            // The links are made from the request's root URL, which a hosted request gives.
            HttpContext.Current = new HttpContext(new LocalRequest());
            // Redlines, hotspots and draft print are all switched on in the document schema, so
            // each response flag below shows how the method combines the view with other settings.
            var view = new ViewLayout
            {
                ClientViewID = "DOC_A1B2C",
                RepositoryView = new RepositoryView
                {
                    InternalID = "A1B2C", RepositoryName = "Repo",
                    DocumentViewSchema = new DocumentViewSchema { EnableShowRedlines = true, EnableShowHotspots = true, EnableDraftPrint = true },
                },
            };
            // ID 5 and RevisionID 42 appear in the viewing URL as ContID=5 and RevID=42; Name
            // becomes the URL's path segment after the handler.
            var rendition = new ContentItem { ID = "5", RevisionID = "42", Name = "A-101.pdf", ContentType = ContentType.Rendition, ContentDataType = ContentDataType.AnnotatedPDF };
            // PrepareViewingData is private, so the argument array below must match its parameter
            // order and count; a change there fails only at run time, in Invoke.
            var prepare = typeof(ExplorerData).GetMethod("PrepareViewingData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            // A PDF without the special PDF viewer, AMViewX installed, opened from the comments dialog.
            var response = (ViewOrDownloadDataResponse)prepare.Invoke(new ExplorerData(), new object[]
            {
                view, new ViewOrDownloadDataResponse(), new Document(), rendition, "41", "A-100.pdf", ContentType.Rendition,
                true, false, false, false, true, false, null,
            });

            Assert.Equal(ViewerType.Meridian, response.ViewerType);
            Assert.True(response.ViewerAvailable);
            Assert.Equal("http://127.0.0.1/Content/ContentItemHandler.ashx/A-101.pdf?RevID=42&ContID=5&ViewID=DOC_A1B2C&CT=" + rendition.ContentType
                         + "&CD=" + rendition.ContentDataType + "&ForViewing=1&rdln=edit", response.UrlExplorerDnl);
            // The compare link uses the "41" revision argument with DocumentContentHandler, and
            // has no file name, ContID or CD.
            Assert.Equal("http://127.0.0.1/Content/DocumentContentHandler.ashx?RevID=41&ViewID=DOC_A1B2C&CT=" + rendition.ContentType + "&ForViewing=1",
                         response.UrlExplorerDnl_CMP);
            // Taken as given from the compare file name argument.
            Assert.Equal("A-100.pdf", response.RevisionFileName_CMP);
            Assert.True(response.ShowHotspots);
            // Draft printing needs the global setting too, which is off by default.
            Assert.False(response.EnableDraftPrint);
        }

        [Fact]
        public void Keyword_distinct_values_under_contains_are_narrowed_to_the_matching_keywords_and_paged_afterwards()
        {
            // The property is named "Keywords" while the filter's parameter is "keywords", yet the
            // handler still picks out the contains condition.
            var keywords = new PropertyDefinition { Name = "Keywords", DataType = DataType.KeywordCollection };
            var filter = Expression.And(Expression.Equal(new ParameterExpression("Status"), new ConstantExpression("Released")),
                                        Expression.Contains(new ParameterExpression("keywords"), new ConstantExpression("pump")));
            // The client asks for a page of two values starting at the second.
            int start = 1, limit = 2;

            // Rewrites start and limit through ref and returns the handler, which keeps what
            // PostProcess needs to narrow and page the loaded values.
            var handler = KeywordContainsHandler.PreProcess(keywords, filter, ref start, ref limit);

            // The server is asked for all values; the requested page is taken afterwards.
            Assert.Equal(0, start);
            Assert.Equal(-1, limit);
            // ActualRowCount 5 is the server's count before narrowing.
            var loaded = new PropertyValueCollection { ActualRowCount = 5 };
            foreach (var value in new[] { "Pump A", "Valve", "PUMP B", "heat pump", "Motor" })
                loaded.Items.Add(value);

            // "pump" matches regardless of case: Pump A, PUMP B and heat pump stay, Valve and
            // Motor go; start 1 with limit 2 then yields PUMP B and heat pump.
            var page = KeywordContainsHandler.PostProcess(handler, loaded);

            Assert.Equal(new object[] { "PUMP B", "heat pump" }, page);
            // The count is rewritten to the three matches, so the client pages over the narrowed
            // values, not the server's five.
            Assert.Equal(3, loaded.ActualRowCount);
        }
    }
}
