/*
 * Shows OIDC sign-in pages and portal pages in a WinForms form that hosts an ExtendedWebBrowser
 * control. Both public entry points, InvokeAsync and Navigate, start a dedicated STA background
 * thread, hand it a small parameter object and join it. The caller therefore blocks until the form
 * closes, and any result comes back through that object. InvokeAsync watches navigations for the
 * redirect to the end URL and captures the response. Navigate adds custom request headers to page
 * loads, and closes on a close-command URL or a Main query.
 */
#region [ Using ]
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
#endregion

namespace FenveTor.QuadeLor.Browser
{
    public class WinFormsEmbeddedBrowser : IBrowser
    {
        #region [ Member ]
        /// <summary>
        /// Navigate treats a URL made of this prefix plus a command, compared ignoring case, as an
        /// instruction to the host rather than a page.
        /// </summary>
        const string _commandPrefix = "ooc:";
        const string _commandClose = "cmdClose";
        const string _hdrtitleCompName = "BCComputerName";
        const string _hdrtitleUserAgent = "User-Agent";
        const string _hdrvalueUserAgent = "Meridian PowerWeb client components (application integration)";
        /// <summary>
        /// Called once per InvokeAsync or Navigate, so each session gets a fresh form that is
        /// disposed when it closes.
        /// </summary>
        private readonly Func<Form> _formFactory;
        #endregion

        #region [ caller Communicate ]
        /// <summary>
        /// Only the title/size constructor sets this; with a custom form factory it stays empty.
        /// </summary>
        private string _frameTitle = "";
        public WinFormsEmbeddedBrowser(Func<Form> formFactory)
        {
            _formFactory = formFactory;
        }

        public WinFormsEmbeddedBrowser(string title = "Authenticating ...", int width = 1024, int height = 768) : this(
          () => new Form
          {
              Name = "WebAuthentication",
              Text = title,
              Width = width,
              Height = height,
          })
        {
            _frameTitle = title;
        }

        async Task<BrowserResult> _InvokeProc(BrowserOptions options)
        {

            using var form = _formFactory();
            using var browser = new ExtendedWebBrowser
            {
                Dock = DockStyle.Fill
            };

            // Starts as UnknownError, so a user closing the window before either handler fires
            // gets that result.
            var result = new BrowserResult
            {
                ResultType = BrowserResultType.UnknownError
            };

            browser.NavigateError += (o, e) =>
            {
                // Cancelling suppresses the error page, and the HTTP status code becomes the error
                // text.
                e.Cancel = true;
                result.ResultType = BrowserResultType.HttpError;
                result.Error = e.StatusCode.ToString();
                form.Close();
            };

            browser.BeforeNavigate2 += (o, e) =>
            {
                // A plain prefix test, so the redirect URI with any query or fragment counts as
                // completion. Cancelling keeps the browser from loading the redirect target
                // itself.
                if (e.Url.StartsWith(options.EndUrl))
                {
                    e.Cancel = true;
                    result.ResultType = BrowserResultType.Success;

                    if (options.ResponseMode == OidcClientOptions.AuthorizeResponseMode.FormPost)
                    {
                        // In form_post mode the authorization response is the POST body, decoded
                        // as UTF-8, or an empty string when no body was sent. Otherwise the full
                        // redirect URL, with its query, is returned for the OIDC client to parse.
                        result.Response = Encoding.UTF8.GetString(e.PostData ?? new byte[0]);
                    }
                    else
                    {
                        result.Response = e.Url;
                    }

                    form.Close();
                }
            };

            // Overwrites any title the custom form set; when the form-factory constructor was
            // used, the title becomes an empty string.
            form.Text = _frameTitle;
            form.Controls.Add(browser);

            browser.Navigate(options.StartUrl);

            // Runs a message loop on this STA thread until one of the handlers, or the user,
            // closes the form.
            Application.Run(form);

            return result;
        }

        void InvokeProc(object procParams)
        {
            var invkParams = procParams as InvokeParams;
            // _InvokeProc contains no await, so it runs to completion on this thread and Result
            // only unwraps the finished task.
            invkParams.InvokeResult = _InvokeProc(invkParams.InvokeOptions).Result; ;
        }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            // The control is run on its own STA thread with its own message loop, not on the
            // caller's thread. IsBackground keeps this thread from holding the process open at
            // exit.
            var thrdProc = new System.Threading.Thread(InvokeProc);
            var invkParams = new InvokeParams { InvokeOptions = options };
            thrdProc.SetApartmentState(System.Threading.ApartmentState.STA);
            thrdProc.IsBackground = true;
            thrdProc.Start(invkParams);
            thrdProc.Join();
            return invkParams.InvokeResult;
        }

        internal class InvokeParams
        {
            public BrowserOptions InvokeOptions { get; set; }
            public BrowserResult InvokeResult { get; set; }

        }
        #endregion

        #region [ Navigate ]
        void NavigateProc(NavigateOptions navOptions)
        {
            using (var form = _formFactory())
            using (var browser = new ExtendedWebBrowser
            {
                Dock = DockStyle.Fill
            })
            {
                try
                {
                    StringBuilder portalHeader = new StringBuilder();
                    // Sent with the first request, and added again to later navigations that lack
                    // them.
                    string hdrCompName = $"{_hdrtitleCompName}: {Environment.MachineName}", hdrUserAgent = $"{_hdrtitleUserAgent}: {_hdrvalueUserAgent}";
                    portalHeader.AppendLine(hdrCompName);// custom header: computer name
                    portalHeader.AppendLine(hdrUserAgent);// custom header: user agent
                    browser.BeforeNavigate2 += (o, e) =>
                    {
                        if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        {
                            var splUrl = e.Url.Split('?', '&');
                            if (splUrl.Length >= 2 && splUrl[1].Equals("Main", StringComparison.OrdinalIgnoreCase))
                            {
                                form.Close();
                            }
                            else
                            {
                                var headers = new StringBuilder(e.Headers);
                                var hdrLen = headers.Length;

                                // The check looks only for the header name, so an existing
                                // User-Agent header is kept whatever its value.
                                if (e.Headers.IndexOf(_hdrtitleCompName, StringComparison.OrdinalIgnoreCase) < 0)
                                    headers.AppendLine(hdrCompName);
                                if (e.Headers.IndexOf(_hdrtitleUserAgent, StringComparison.OrdinalIgnoreCase) < 0)
                                    headers.AppendLine(hdrUserAgent);

                                // The navigation is cancelled and restarted with the extended
                                // headers only when something was appended. A navigation that
                                // already carries both headers passes through, which stops the
                                // restart from repeating.
                                if (headers.Length > hdrLen)
                                {
                                    e.Cancel = true;
                                    browser.Navigate(e.Url, e.TargetFrameName, e.PostData, $"{headers}");
                                }
                            }
                        }
                        else if (e.Url.StartsWith(_commandPrefix, StringComparison.OrdinalIgnoreCase))// command
                        {
                            // "ooc:cmdClose", in any letter case, closes the form. Other URLs with
                            // the prefix are neither cancelled nor acted on here.
                            if (e.Url.Remove(0, _commandPrefix.Length).Equals(_commandClose, StringComparison.OrdinalIgnoreCase))
                            {
                                form.Close();
                            }

                        }
                    };

                    form.Text = navOptions.FrameTitle;
                    form.Controls.Add(browser);

                    browser.Navigate(navOptions.NavigateURL, null, null, portalHeader.ToString());
                    Application.Run(form);
                }
                finally
                {
                    if (browser != null)
                        browser.Dispose();
                }
            }
        }

        void InvokeNavigate(object procParams)
        {
            NavigateProc(procParams as NavigateOptions);
        }

        public void Navigate(string navigateURL, string frameTitle)
        {
            // Uses the same STA thread pattern as InvokeAsync, and returns only after the portal
            // form is closed.
            var thrdProc = new System.Threading.Thread(InvokeNavigate);
            var navOptions = new NavigateOptions { NavigateURL = navigateURL, FrameTitle = frameTitle };
            thrdProc.SetApartmentState(System.Threading.ApartmentState.STA);
            thrdProc.IsBackground = true;
            thrdProc.Start(navOptions);
            thrdProc.Join();
        }

        internal class NavigateOptions
        {
            public string NavigateURL { get; set; }
            public string FrameTitle { get; set; }
        }

        #endregion
    }
}
