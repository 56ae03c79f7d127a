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
using FenveTor.Hyperion.Business;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The grid data API (ExplorerData): its MODEs through the dispatcher, and the view rules
    /// they rest on. There is no Explorer server here, so the production views are given to
    /// the web cache the way LayoutFacade keeps them.
    /// </summary>
    public class XTests : IDisposable
    {
        private const string ViewsCacheKey = "HYPERION_SERVER_VIEW_LAYOUTS";
        private readonly StringWriter _output = new StringWriter();

        public XTests()
        {
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        public void Dispose()
        {
            HttpRuntime.Cache.Remove(ViewsCacheKey);
            HttpContext.Current = null;
        }

        private static HttpContext NewRequest(string query, bool licensed, TextWriter output)
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(output));
            HttpContext.Current = ctx;
            if (licensed)
            {
                // A session that already holds the client licence (claimed on an earlier call).
                var session = new HttpSessionStateContainer("X1", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                                                            HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
                SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
                ctx.Session["HYPERION_USER_LICENSE_VALID"] = true;
            }
            return ctx;
        }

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
            NewRequest("MODE=REFERENCES&VIEWID=DOC_F9E8D&ID=17&PAGEHEADER=References&START=0&LIMIT=25", true, _output);

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("REFERENCES").Wait());

            // GetDocumentReferences ran: the view the client named is not a production view.
            Assert.IsType<ArgumentException>(ex.InnerException);
            Assert.Equal("Repository View 'DOC_F9E8D' is not recognized!", ex.InnerException.Message);
        }

        [Fact]
        public void ExplorerData_mode_is_refused_without_a_client_licence()
        {
            GivenProductionViews("A1B2C");
            NewRequest("MODE=REFERENCES&VIEWID=DOC_A1B2C&ID=17&PAGEHEADER=References", false, _output);

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("REFERENCES").Wait());

            Assert.IsType<LicenseException>(ex.InnerException);
            Assert.Equal(ExplorerClientErrorCodes.ERR_NOLICENSE, ex.InnerException.Message);
        }

        [Fact]
        public void Client_view_ID_mark_selects_the_document_or_object_tag_side_of_one_view()
        {
            GivenProductionViews("A1B2C");
            NewRequest("MODE=REFERENCES", false, _output);

            var tags = LayoutFacade.GetServerViewLayout("TAG_A1B2C", true);
            var documents = LayoutFacade.GetServerViewLayout("DOC_A1B2C", true);

            Assert.Same(tags.RepositoryView, documents.RepositoryView);
            Assert.Equal(BusinessObjectCategory.ObjectTag, tags.Mode);
            Assert.Equal(BusinessObjectCategory.Document, documents.Mode);
        }
    }
}
