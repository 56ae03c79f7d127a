/*
 * Drives the people-and-groups API modes through Api.Method.Invoker and checks AdminFacade's view
 * rules. The invoker is given only a mode name, so each test first uses NewRequest to put the
 * query and the caller in HttpContext.Current. Dispose clears it again after the test. The tests
 * check three things: the WIN32VALIDATION answer for a blank or unknown account, the permission
 * refusal for a caller without the administrators role, and that a cloned repository view keeps
 * separate schema objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Principal;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.LocalDtos.JsonWrapper.PeopleAndGroups;
using FenveTor.Utilities;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    /// <summary>
    /// UserAndGroupApi (people and groups screens) and the view-renaming rules of AdminFacade.
    /// </summary>
    public class UserAndGroupTests : IDisposable
    {
        /// <summary>
        /// Receives whatever the handlers write to the response; xUnit builds a new instance for
        /// each test, so no output is shared between tests.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        public UserAndGroupTests()
        {
            // Trace reads its settings once; outside a web host it must do so before a request
            // context exists.
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        /// <summary>
        /// Call this before InvokeWebApi, because the invoker reads the query string and the user
        /// from the context set here.
        /// </summary>
        private HttpContext NewRequest(string query, IPrincipal user)
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(_output));
            ctx.User = user;
            HttpContext.Current = ctx;
            return ctx;
        }

        private static IPrincipal Administrator()
        {
            return new GenericPrincipal(new GenericIdentity("admin"), new[] { "BUILTIN\\Administrators" });
        }

        public void Dispose()
        {
            // Clears the static context so a later test never sees this test's request or user.
            HttpContext.Current = null;
        }

        [Fact]
        public void Win32validation_mode_answers_a_blank_account_without_a_lookup()
        {
            NewRequest("MODE=WIN32VALIDATION&INPUT=", Administrator());

            // Result blocks until the task ends; a failure would surface wrapped in
            // AggregateException, as the refusal test expects.
            var result = Api.Method.Invoker.InvokeWebApi("WIN32VALIDATION").Result;

            // Serializing the result lets the test check field names and values as text, without
            // knowing the result's type.
            var json = JsonConvert.SerializeObject(result);
            Assert.Contains("\"IsValid\":false", json);
            Assert.Contains("\"Exists\":false", json);
            Assert.Contains("\"ExistingUser\":\"\"", json);
        }

        [Fact]
        public void Win32validation_mode_finds_no_account_where_there_is_no_windows_account_database()
        {
            NewRequest("MODE=WIN32VALIDATION&INPUT=DOMAIN%5Csomeone", Administrator());

            var result = Api.Method.Invoker.InvokeWebApi("WIN32VALIDATION").Result;

            // The lookup runs on a worker thread (the request context is carried over); with no
            // account found, the registered-user lookup of the Enterprise Service is not made.
            var json = JsonConvert.SerializeObject(result);
            Assert.Contains("\"IsValid\":false", json);
            Assert.Contains("\"ParsedInput\":null", json);
        }

        [Fact]
        public void User_and_group_modes_refuse_a_signed_in_user_without_user_management_permission()
        {
            NewRequest("MODE=WIN32VALIDATION&INPUT=", new GenericPrincipal(new GenericIdentity("clerk"), new string[0]));

            // Wait wraps the SecurityException raised inside the task in an AggregateException, so
            // the real cause is read from InnerException.
            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("WIN32VALIDATION").Wait());
            Assert.IsType<SecurityException>(ex.InnerException);
            Assert.Contains("UserAndGroupManagement", ex.InnerException.Message);
        }

        [Fact]
        public void Renaming_a_view_to_its_own_id_in_other_case_is_refused()
        {
            bool duplicate;
            // The names differ only in case, so renaming counts as renaming to the same ID and is
            // refused. The out argument must be declared even though it is never read.
            var ex = Assert.Throws<ArgumentException>(() => AdminFacade.RenameViewID("repo", "VIEW1", "view1", out duplicate));
            Assert.Contains("not valid", ex.Message);
        }
    
        [Fact]
        public void A_copied_view_shares_no_schema_with_its_source()
        {
            // Copying a view (AdminFacade.CreateACopyViewSchema) renames the copy's schemas and
            // repoints its schema lists; the source view must keep its own.
            var source = LayoutDefaults.GetDefaultRepositoryView("repo", "d", "o", "a");
            string sourceName = source.DocumentViewSchema.Name;
            int sourceGrids = source.DocumentViewSchema.GridSchemas.Count;

            var copy = source.Clone();
            copy.DocumentViewSchema.Name = "Copy" + sourceName;
            copy.DocumentViewSchema.GridSchemas.Clear();

            Assert.Equal(source.InternalID, copy.InternalID);
            Assert.Equal(sourceName, source.DocumentViewSchema.Name);
            Assert.Equal(sourceGrids, source.DocumentViewSchema.GridSchemas.Count);
            // A source with no grids would let a shared, cleared list go unnoticed, so the count
            // must be above zero.
            Assert.NotEqual(0, sourceGrids);
        }
    }
}
