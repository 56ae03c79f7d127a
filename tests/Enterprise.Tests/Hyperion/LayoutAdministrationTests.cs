using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Handlers;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    public class LayoutAdministrationTests : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();

        public LayoutAdministrationTests()
        {
            // As in HyperionTests: Trace must read its settings before a request context exists.
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        private HttpContext NewRequest(string path, string query, string userName = null)
        {
            var ctx = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(_output));
            if (userName != null)
                ctx.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            HttpContext.Current = ctx;
            return ctx;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        [Fact]
        public void Export_handler_answers_a_cached_export_that_fails_with_an_empty_response()
        {
            // GetQuickExpiredExportUrl keeps the spec with an expiry, which Mono's cache cannot
            // set outside a web host; the spec is cached here as it would be.
            string key = Guid.NewGuid().ToString("N").ToUpperInvariant();
            HttpRuntime.Cache[key] = new LayoutExportSpec { Guid = key, ExportNames = new List<string>(), ExportMode = LayoutExportSpec.Mode.RepositoryConfig };

            // A repository configuration export takes the first name; with none the handler
            // logs the error and answers with an empty response instead of failing the request.
            var ctx = NewRequest("Handlers/ExportHandler.ashx", "ID=" + key, "admin");
            new ExportHandler().ProcessRequest(ctx);
            ctx.Response.Flush();
            Assert.Equal(string.Empty, _output.ToString());
        }

        [Fact]
        public void Layout_config_mode_is_dispatched_to_the_layouts_of_the_explorer_server()
        {
            NewRequest("Api.ashx", "MODE=LOAD_ALL_VIEWS_IN_CONFIG");

            // The configuration page's data comes from the in-process Explorer server, which
            // refuses to start without a configuration database.
            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("LOAD_ALL_VIEWS_IN_CONFIG").Wait());
            Assert.IsType<ApplicationException>(ex.InnerException);
            Assert.Contains("database connection settings are invalid", ex.InnerException.Message);
        }

        [Fact]
        public void Editing_dto_takes_the_download_excel_and_hyperlink_commands_of_the_view()
        {
            var schema = new DocumentViewSchema();
            schema.Commands.Add(new DownloadCommand { DisplayName = "Download", AllowDownloadRenditionWithRedlines = true });
            schema.Commands.Add(new HyperlinkCommand { DisplayName = "Open", UrlWithPlaceHolders = "http://127.0.0.1/{Name}" });
            var dto = new AdminSchemaDetailsDTO();

            AdminFacade.PopulateCommandState(schema, dto);

            Assert.True(dto.EnableDownloadCommand && dto.EnableDownloadRenditionWithRedlines);
            Assert.Equal("Download", dto.DownloadCommandCaption);
            Assert.True(dto.EnableHyperlinkCommand);
            Assert.Equal("http://127.0.0.1/{Name}", dto.HyperlinkCommandUrl);
            // The view holds no Excel export command, so it stays off.
            Assert.False(dto.EnableExcelExportCommand);
        }
    }
}
