/*
 * Tests the web application's Api dispatcher, its permission checks, the theme colour engine and
 * the avatar content handler. Each test builds a request context that writes its response into
 * _output and installs it as HttpContext.Current, and Dispose clears that context again. The
 * dispatcher is given only the mode name, so it reads everything else from that ambient request.
 * Its result is a task, so a failure is observed through Wait as an AggregateException whose
 * InnerException holds the real error.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Web;
using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Hyperion;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Content;
using FenveTor.Hyperion.Themes.CSS.Engine;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    public class HyperionTests : IDisposable
    {
        /// <summary>
        /// Receives the response body of every request a test makes.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        public HyperionTests()
        {
            // Trace reads its settings once; outside a web host it must do so before a request
            // context exists (Mono then looks for the site's web.config).
            System.Diagnostics.Trace.WriteLine(string.Empty);
        }

        private HttpContext NewRequest(string path, string query)
        {
            var ctx = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(_output));
            // Needed because the code under test finds the request through HttpContext.Current,
            // not through a parameter.
            HttpContext.Current = ctx;
            return ctx;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        [Fact]
        public void Api_mode_is_dispatched_to_its_json_method()
        {
            // PING is one of two overloads of WebConfigApi.LoadBrowserConfig (the other answers
            // LOAD_BROWSER_AGENT_CONFIG): the mode picks the method, and each parameter is read
            // from the request by its name.
            var ctx = NewRequest("Api.ashx", "MODE=PING&BROWSER=html&VALUE=42");
            // The Administrators role satisfies the method's permission demand; the answer echoes
            // the user name and the VALUE parameter.
            ctx.User = new GenericPrincipal(new GenericIdentity("carol"), new[] { "BUILTIN\\Administrators" });

            var result = Api.Method.Invoker.InvokeWebApi("PING").Result;

            Assert.Equal("{\"SCRUsername\":\"carol\",\"SCRValue\":\"42\"}", JsonConvert.SerializeObject(result));
        }

        [Fact]
        public void Api_refuses_an_unknown_mode()
        {
            NewRequest("Api.ashx", "MODE=NOSUCHMODE");

            // No method answers this mode, so the dispatcher fails with InvalidOperationException.
            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("NOSUCHMODE").Wait());
            Assert.IsType<InvalidOperationException>(ex.InnerException);
        }

        [Fact]
        public void Api_demands_the_json_methods_permissions()
        {
            // No user is set on this request, so the method's permission demand fails with a
            // SecurityException.
            NewRequest("Api.ashx", "MODE=UnregisterCluster");

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("UNREGISTERCLUSTER").Wait());
            Assert.IsType<SecurityException>(ex.InnerException);
        }

        [Fact]
        public void Deleting_a_repository_demands_the_delete_right()
        {
            var ctx = NewRequest("Api.ashx", "MODE=DELETE_REPOSITORY&CATEGORY=1&REPOSITORYNAME=repo");
            // An authenticated user with no roles; the refusal message ends with the name of the
            // missing right.
            ctx.User = new GenericPrincipal(new GenericIdentity("clerk"), new string[0]);

            var ex = Assert.Throws<AggregateException>(() => Api.Method.Invoker.InvokeWebApi("DELETE_REPOSITORY").Wait());
            Assert.IsType<SecurityException>(ex.InnerException);
            Assert.EndsWith("RepositoryDelete.", ex.InnerException.Message);
        }

        [Fact]
        public void ThemeEngine_derives_the_theme_colours_from_the_base_colour()
        {
            // From base colour 336699 the engine returns the base unchanged, text FAFAFA, and a
            // dark colour whose brightness is below the base's.
            var colors = ThemeEngine.GetThemeColors("#336699");

            Assert.Equal("336699", colors.Single(c => c.CssName == "BASECOLOR").Hex, ignoreCase: true);
            Assert.Equal("FAFAFA", colors.Single(c => c.CssName == "TEXTCOLOR").Hex, ignoreCase: true);
            var dark = System.Drawing.ColorTranslator.FromHtml("#" + colors.Single(c => c.CssName == "DARKCOLOR").Hex);
            Assert.True(dark.GetBrightness() < System.Drawing.ColorTranslator.FromHtml("#336699").GetBrightness());
        }

        [Fact]
        public void Content_handler_refuses_an_unauthenticated_request()
        {
            // No user is set, so the handler refuses before reading ID or CONTTYPE.
            var ctx = NewRequest("Content/AvaterHandler.ashx", "ID=5&CONTTYPE=S");

            var ex = Assert.Throws<SecurityException>(() => new AvaterHandler().ProcessRequest(ctx));
            Assert.Equal(ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED, ex.Message);
        }
    }
}
