/*
 * Tests the administration web API: MODEs for publishing jobs, baselines, property edits and
 * global permissions go through the Api dispatcher on a request of an administrator, while the
 * schedule trigger date round trip and the publishing job DTO conversion are called directly.
 * HttpContext.Current, LayoutFacade's cached items and the thread culture are shared state:
 * Dispose resets the first two, and the culture test restores the culture in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Business.WebApi;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    public class PublishingAndCommandsTests : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();

        public PublishingAndCommandsTests()
        {
            // Trace reads its settings once; outside a web host it must do so before a request
            // context exists.
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        /// <summary>
        /// A request of a member of the built-in Administrators, whom the permission demand lets pass.
        /// </summary>
        private HttpContext NewAdminRequest(string query)
        {
            var ctx = new HttpContext(new HttpRequest("Api.ashx", "http://127.0.0.1/Api.ashx", query), new HttpResponse(_output));
            // GenericPrincipal answers IsInRole only for the role strings given here, so this
            // exact name is what has to match.
            ctx.User = new GenericPrincipal(new GenericIdentity("admin"), new[] { "BUILTIN\\Administrators" });
            HttpContext.Current = ctx;
            return ctx;
        }

        public void Dispose()
        {
            // Resets LayoutFacade's cached items between tests, because its cache lives as long as
            // the process.
            LayoutFacade.ResetCacheItems();
            HttpContext.Current = null;
        }

        [Fact]
        public void Pending_items_mode_is_dispatched_to_SynchJobApi_and_reports_an_unreachable_queue_as_failed()
        {
            // Asks for the first 50 pending items of job Sync1.
            NewAdminRequest("MODE=LOAD_JOB_PENDING_ITEMS&JOBNAME=Sync1&START=0&LIMIT=50");

            // No Enterprise Service is configured here, so the queue cannot be asked: the answer
            // says so, with an empty list, instead of failing the request.
            var result = Api.Method.Invoker.InvokeWebApi("LOAD_JOB_PENDING_ITEMS").Result;

            // A failed lookup still answers with success false, an empty data array and totalCount
            // 0, keeping the shape the client's list expects.
            Assert.Equal("{\"success\":false,\"data\":[],\"totalCount\":0}", JsonConvert.SerializeObject(result));
        }

        [Fact]
        public void Trigger_loaded_on_a_german_server_is_saved_back_with_its_times()
        {
            // LOAD_SCHEDULED_TASKS formats the trigger for the schedule dialog; CHANGE_TRIGGER
            // reads the unchanged strings back, with the dates at midnight.
            var culture = Thread.CurrentThread.CurrentCulture;
            // German dates put the day first; 2 and 9 March read with day and month swapped would
            // give 3 February and 3 September, failing the asserts below.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var once = new OnceTrigger { StartDate = new DateTime(2026, 3, 2, 14, 30, 0), AllowEndBoundary = true, EndBoundary = new DateTime(2026, 3, 9, 18, 5, 0) };
                typeof(ScheduleApi).GetMethod("ProcessDatesForUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new ScheduleApi(), new object[] { once });
                // The dialog sends the date back at midnight, so ProcessUIDates must take 14:30
                // from the time strings that ProcessDatesForUI left on the trigger.
                once.StartDate = once.StartDate.Date;

                Assert.True(ScheduleApi.ProcessUIDates(new TriggerDto { Type = TriggerType.Once, Once = once }));
                Assert.Equal(new DateTime(2026, 3, 2, 14, 30, 0), once.StartDate);
                Assert.Equal(new DateTime(2026, 3, 9, 18, 5, 0), once.EndBoundary);
            }
            finally
            {
                // Restored in finally so a failed assert cannot leave de-DE on the test thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Baseline_text_that_is_no_date_is_refused_before_the_queue_is_called()
        {
            // The baseline text cannot be parsed as a date, and the dispatcher hands the
            // FormatException back inside the task.
            NewAdminRequest("MODE=UPDATE_BASE_LINE&JOBNAME=Sync1&BASELINE=not-a-date&BASELINETICKS=0");

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("UPDATE_BASE_LINE").Wait());
            Assert.IsType<FormatException>(ex.InnerException);
        }

        [Fact]
        public void Job_for_the_client_carries_its_systems_flat_and_credentials_only_when_asked()
        {
            var job = new PublishingConfiguration { Name = "Sync1", DisplayName = "Vault sync", Behavior = PublishBehavior.Incremental };
            // The source's Server "srv01" comes back on the client DTO as Domain.
            job.SourceSystems.Add(new MeridianSpecification { Name = "Vault@srv01", Server = "srv01", DataStore = "DS" });
            job.TargetSystems.Add(new ExplorerSpecification { Name = "Plant", ServerName = "db01", DatabaseName = "Plant", UserName = "sa", Password = "secret" });

            // With false the user name is kept but the password is blanked to an empty string, not
            // null.
            var listed = PublishJobApi.ConvertToClientDto(job, false);

            Assert.Equal("Sync1", listed.Name);
            Assert.Equal(PublishBehavior.Incremental, listed.Behavior);
            Assert.Equal("srv01", listed.SourceSystems[0].Domain);
            Assert.Equal(DmsCategory.Explorer, listed.TargetSystems[0].Category);
            Assert.Equal("sa", listed.TargetSystems[0].UserName);
            Assert.Equal(string.Empty, listed.TargetSystems[0].Password);

            // Passing true is the only way the stored password reaches the client DTO.
            Assert.Equal("secret", PublishJobApi.ConvertToClientDto(job, true).TargetSystems[0].Password);
        }

        [Fact]
        public void Property_edit_mode_is_dispatched_to_CommandsApi_and_refuses_a_request_without_names_and_values()
        {
            // Without property names and values there is nothing to set: the request is refused
            // before the view or the Enterprise Service is asked.
            NewAdminRequest("MODE=BS.FN.EDITPROPERTYVALUES&VIEWID=DOC_7&COMMANDNAME=EditPropertyCommand");

            // The dotted MODE name is dispatched like any other; the missing names and values
            // surface as InvalidOperationException.
            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("BS.FN.EDITPROPERTYVALUES").Wait());
            Assert.IsType<InvalidOperationException>(ex.InnerException);
            Assert.Equal("Property names and/or values are not provided.", ex.InnerException.Message);
        }

        [Fact]
        public void Global_permissions_of_a_marked_client_view_answer_false_by_position_for_blank_or_unknown_names()
        {
            // The production layout's view as LayoutFacade caches it (no Explorer server runs here).
            HttpRuntime.Cache["HYPERION_SERVER_VIEW_LAYOUTS"] = new List<RepositoryView> { new RepositoryView { InternalID = "7", RepositoryName = "Plant" } };
            // DOC_7 resolves to the cached view with InternalID "7"; splitting PERMISSIONNAMES at
            // the comma gives a blank name and then NoSuchPermission.
            NewAdminRequest("MODE=CHECK_GLOBALPERMISSIONS&VIEWID=DOC_7&PERMISSIONNAMES=,NoSuchPermission");

            var result = Api.Method.Invoker.InvokeWebApi("CHECK_GLOBALPERMISSIONS").Result;

            // The call still succeeds, with one false for each name in the order sent.
            Assert.Equal("{\"success\":true,\"data\":[false,false]}", JsonConvert.SerializeObject(result));
        }
    }
}
