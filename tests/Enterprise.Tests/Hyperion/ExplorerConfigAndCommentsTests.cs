using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// The Personalization, CommentsApi, ExplorerConfig and MobileApi jobs of the Api dispatcher,
    /// and the rules of ExplorerData's search filters and navigation trees.
    /// The production views, which the Explorer server's administration service reads from the
    /// configuration database, are put in the web application's view cache (as LayoutFacade keeps them).
    /// </summary>
    public class ExplorerConfigAndCommentsTests : IDisposable
    {
        private const string ViewsCacheKey = "HYPERION_SERVER_VIEW_LAYOUTS";
        private readonly StringWriter _output = new StringWriter();

        public ExplorerConfigAndCommentsTests()
        {
            // Trace reads its settings once; outside a web host it must do so before a request
            // context exists (Mono then looks for the site's web.config).
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        private HttpContext NewRequest(string query)
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(_output));
            HttpContext.Current = ctx;
            return ctx;
        }

        private static RepositoryView View(string id, bool docMobile, bool tagEnabled, bool tagMobile)
        {
            var view = new RepositoryView { InternalID = id, RepositoryName = "REPO" };
            view.DocumentViewSchema.Enabled = true;
            view.DocumentViewSchema.EnableMobileAccess = docMobile;
            view.DocumentViewSchema.Description = id + " documents";
            view.ObjectTagViewSchema.Enabled = tagEnabled;
            view.ObjectTagViewSchema.EnableMobileAccess = tagMobile;
            view.ObjectTagViewSchema.Description = id + " tags";
            return view;
        }

        /// <summary>
        /// Before the request context exists: outside a web host Mono's cache reads its settings
        /// from the site's web.config when a context is set.
        /// </summary>
        private static void SetProductionViews(params RepositoryView[] views)
        {
            HttpRuntime.Cache[ViewsCacheKey] = views.ToList();
        }

        public void Dispose()
        {
            LayoutFacade.ResetCacheItems();
            HttpContext.Current = null;
        }

        [Fact]
        public void Personalization_refuses_a_navigation_value_the_client_does_not_know()
        {
            NewRequest("MODE=NAVIGATION_CHANGED&VIEWID=DOC_A1&SCOPECLIENTENUMVALUE=9");

            var result = Api.Method.Invoker.InvokeWebApi("NAVIGATION_CHANGED").Result;

            // No NavigationType has code 9, so nothing is stored.
            Assert.Equal("{\"Success\":false}", JsonConvert.SerializeObject(result));
        }

        [Fact]
        public void CommentsApi_refuses_an_unknown_comment_status_before_loading_the_comment()
        {
            SetProductionViews(View("A1", true, true, true));
            NewRequest("MODE=UPDATE_COMMENT_STATUS");

            var ex = Assert.Throws<ArgumentException>(() => new CommentsApi().UpdateCommentStatus("TAG_A1", 5, "Reopened"));
            Assert.Equal("status", ex.Message);
        }

        [Fact]
        public void CommentsApi_reports_a_comment_on_an_unknown_view_as_failed()
        {
            SetProductionViews(View("A1", true, true, true));
            NewRequest("MODE=ADD_COMMENT");

            var result = new CommentsApi().AddComment("DOC_ZZ", "1", "1", "text", null);

            Assert.Equal("{\"success\":false,\"error\":\"Repository View 'DOC_ZZ' is not recognized!\"}", JsonConvert.SerializeObject(result));
        }

        [Fact]
        public void ExplorerConfig_lists_for_mobile_only_the_enabled_sides_open_to_mobile_access()
        {
            SetProductionViews(View("A1", true, true, false), View("B2", false, false, true), View("C3", true, false, true));
            NewRequest("MODE=GETHOMEPAGEVIEWS");

            var icons = new ExplorerConfig().GetHomePageViews(true).ViewIcons;

            // B2's tag side is open to mobiles but disabled; A1's tag side is enabled but not mobile.
            Assert.Equal(new[] { "DOC_A1", "DOC_C3" }, icons.Select(i => i.UniqueID).ToArray());
            Assert.All(icons, i => Assert.Equal(BusinessObjectCategory.Document, i.Category));
            Assert.Equal(4, new ExplorerConfig().GetHomePageViews(false).ViewIcons.Count);
        }

        [Fact]
        public void Search_filter_takes_the_full_text_key_and_tag_conditions_apart_from_the_item_conditions()
        {
            Expression expression;
            Assert.True(Expression.TryParse("Name = \u00bbA\u00bb AND FULLTEXTSEARCHPROPERTY ~ \u00bbpump\u00bb AND SPECIALPROPERTYTAGNAME = \u00bbU1\u00bb", out expression));
            Expression documentFilter = Expression.Equal("Status", "Released");

            var identifier = new InternalFilterIdentifier();
            InternalFilterIdentifier.ProcessExpression(expression as BinaryExpression, ref identifier);
            var filter = ExpressionSupport.GetShopFloorExpression(null, BusinessObjectCategory.Document, expression, documentFilter, null);

            Assert.Equal("pump", identifier.FullTextSearchKey);
            Assert.Equal("(TAGNAME = \u00bbU1\u00bb)", identifier.TagFilter.ToString());
            // The document search keeps only the conditions on documents, with the shop floor's
            // document filter ANDed on.
            Assert.Equal("((Name = \u00bbA\u00bb) AND (Status = \u00bbReleased\u00bb))", filter.ToString());
        }

        [Fact]
        public void Navigation_node_values_come_back_as_the_values_they_were_sent_for()
        {
            foreach (var value in new[] { null, string.Empty, "Pump \"P-1\" \\ line" })
                Assert.Equal(value, Json.FormatJsonPropertyValue(value).UndoJsonFormatting());
            // A folder node of an area: decoding the area mark leaves the folder ID encoded.
            Assert.Equal("12", "FOLDER_12".DecodeAreaID().DecodeFolderID());
            Assert.Equal("7", "7".EncodeAreaID().DecodeAreaID());
        }
    }
}
