using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using static IdentityModel.OidcClient.OidcClientOptions;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Implements IBrowser interface using WebView2 for modern OIDC authentication
    /// </summary>
    public class WinFormsWebView2Browser : IBrowser
    {
        internal class InvokeParams
        {
            public BrowserOptions InvokeOptions { get; set; }
            public BrowserResult InvokeResult { get; set; }
        }

        internal class NavigateOptions
        {
            public string NavigateURL { get; set; }
            public string FrameTitle { get; set; }
        }

        /// <summary>
        /// Pages close the plain navigation window by navigating to "ooc:cmdClose", matched
        /// case-insensitively.
        /// </summary>
        private const string _commandPrefix = "ooc:";
        private const string _commandClose = "cmdClose";
        private string _frameTitle = "";
        private readonly Func<Form> _formFactory;

        private const string _hdrtitleCompName = "BCComputerName";
        private const string _hdrtitleUserAgent = "User-Agent";
        private const string _hdrvalueUserAgent = "Meridian PowerWeb client components (application integration)";

        /// <summary>
        /// Creates an instance of the WinFormsWebView2Browser using the specified factory for creating
        /// the winforms hosting the WebView2 control.
        /// </summary>
        /// <param name="formFactory">The factory for creating the winforms host.</param>
        public WinFormsWebView2Browser(Func<Form> formFactory)
        {
            _formFactory = formFactory;
        }

        /// <summary>
        /// Creates an instance of the WinFormsWebView2Browser with a default form factory.
        /// </summary>
        /// <param name="title">The window title for the browser window.</param>
        /// <param name="width">The width of the authentication window.</param>
        /// <param name="height">The height of the authentication window.</param>
        public WinFormsWebView2Browser(string title = "Authenticating ...",
                               int width = 1024,
                               int height = 768)
            : this(() => new Form
            {
                Name = "WebAuthentication",
                Text = title,
                Width = width,
                Height = height
            })
        {
            // The factory constructor leaves _frameTitle empty, and _InvokeProc overwrites the
            // form's own title with it.
            _frameTitle = title;
        }

        /// <summary>
        /// Core implementation of the OIDC IBrowser interface using WebView2.
        /// Creates a new Form that contains a WebView2 object control for performing
        /// authentication via a web browser. All messages for the form and the WebView2
        /// control are handled in this procedure.
        /// </summary>
        private Task<BrowserResult> _InvokeProc(BrowserOptions options)
        {
            Trace.WriteLine($"[WinFormsWebView2Browser] _InvokeProc() START. StartUrl: {options.StartUrl}");
            Trace.WriteLine($"[WinFormsWebView2Browser] EndUrl: {options.EndUrl}");
            Trace.WriteLine($"[WinFormsWebView2Browser] ResponseMode: {options.ResponseMode}");

            // Create form using factory
            using var form = _formFactory();

            // Create WebView2 control
            using var browser = new ExtendedWebView2
            {
                Dock = DockStyle.Fill
            };

            Trace.WriteLine("[WinFormsWebView2Browser] Form and browser created");

            // New BrowserResult to be returned to caller.
            var result = new BrowserResult { ResultType = BrowserResultType.UserCancel };
            Exception? initException = null;

            // Handle navigation errors
            browser.NavigateError += (o, e) =>
            {
                Trace.WriteLine($"[WinFormsWebView2Browser] NavigateError event: Url={e.Url}, StatusCode={e.StatusCode}");

                // Check if this is a redirect to EndUrl (success, not an error)
                if (e.Url != null && e.Url.StartsWith(options.EndUrl))
                {
                    Trace.WriteLine("[WinFormsWebView2Browser] NavigateError is redirect to EndUrl, treating as success");
                    e.Cancel = true;
                    result.ResultType = BrowserResultType.Success;
                    result.Response = e.Url;

                    // Closing ends Application.Run below, which returns the result captured in
                    // this handler.
                    form.Close();
                    return;
                }

                // Genuine error - cancel and close
                e.Cancel = true;
                result.ResultType = BrowserResultType.HttpError;
                result.Error = $"{e.StatusCode}";
                form.Close();
            };

            // Intercept navigation to capture response
            browser.BeforeNavigate2 += (o, e) =>
            {
                Trace.WriteLine($"[WinFormsWebView2Browser] BeforeNavigate2 event: {e.Url}");

                // Check if navigating to EndUrl (successful completion)
                if (e.Url.StartsWith(options.EndUrl))
                {
                    Trace.WriteLine("[WinFormsWebView2Browser] Detected redirect to EndUrl, capturing result");
                    e.Cancel = true;
                    result.ResultType = BrowserResultType.Success;

                    // Handle different response modes
                    if (options.ResponseMode == AuthorizeResponseMode.FormPost)
                    {
                        // FormPost mode: not supported by WebView2, the URL is used instead
                        result.Response = e.Url.ToString();
                        Trace.WriteLine("[WinFormsWebView2Browser] WARNING: FormPost response mode not fully supported in WebView2. Using URL response.");
                    }
                    else
                    {
                        // Redirect mode: Response is the URL with query parameters
                        result.Response = e.Url;
                    }

                    Trace.WriteLine("[WinFormsWebView2Browser] Closing form, result captured");
                    form.Close();
                }
            };

            form.Text = _frameTitle;
            form.Controls.Add(browser);

            Trace.WriteLine("[WinFormsWebView2Browser] Browser added to form");

            // Initialization runs in Load because WebView2 needs a created window handle and a
            // running message loop.
            form.Load += async (s, e) =>
            {
                Trace.WriteLine("[WinFormsWebView2Browser] Form.Load event fired");
                // Bring the form to the foreground.
                // Set TopMost to force the window above other windows, then reset to fix focus issues.
                Trace.WriteLine("[WinFormsWebView2Browser] Activating form (TopMost trick)");
                form.TopMost = true;
                form.Activate();
                form.BringToFront();
                form.TopMost = false;
                Trace.WriteLine("[WinFormsWebView2Browser] Form activated and brought to front");

                try
                {
                    Trace.WriteLine("[WinFormsWebView2Browser] Calling browser.EnsureInitialized()");
                    // Ensure WebView2 is initialized
                    await browser.EnsureInitialized();

                    Trace.WriteLine("[WinFormsWebView2Browser] Browser initialized, calling Navigate()");
                    // Navigate to starting point
                    browser.Navigate(options.StartUrl, null, null, null);
                    Trace.WriteLine("[WinFormsWebView2Browser] Navigate() call completed");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"[WinFormsWebView2Browser] EXCEPTION during initialization: {ex.GetType().Name}: {ex.Message}");

                    // Store exception to return as error result
                    initException = ex;

                    // Close the form on initialization error
                    form.Close();
                }
            };

            Trace.WriteLine("[WinFormsWebView2Browser] Starting Application.Run()");
            // Start Windows Forms message loop
            // IMPORTANT: This runs on a separate thread to avoid blocking/re-entrance
            Application.Run(form);
            Trace.WriteLine("[WinFormsWebView2Browser] Application.Run() completed (form closed)");

            // Check if initialization failed
            if (initException != null)
            {
                Trace.WriteLine($"[WinFormsWebView2Browser] Returning error result: {initException.Message}");
                result.ResultType = BrowserResultType.UnknownError;
                result.Error = $"WebView2 initialization failed: {initException.Message}";
            }
            else
            {
                Trace.WriteLine($"[WinFormsWebView2Browser] Returning result: {result.ResultType}");
            }

            // Return result hopefully containing redirect URL for the caller.
            return Task.FromResult(result);
        }

        /// <summary>
        /// Invokes the browser for OIDC authentication (synchronous version for thread invocation).
        /// </summary>
        private void InvokeProc(object procParams)
        {
            Trace.WriteLine("[WinFormsWebView2Browser] InvokeProc() thread started");
            var oparams = procParams as InvokeParams;
            // Unused by InvokeAsync; oparams is dereferenced without a null check, so a
            // non-InvokeParams argument throws.
            oparams.InvokeResult = _InvokeProc(oparams.InvokeOptions).Result;
            Trace.WriteLine("[WinFormsWebView2Browser] InvokeProc() thread completed");
        }

        /// <summary>
        /// IBrowser interface implementation - invokes the browser asynchronously.
        /// </summary>
        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<BrowserResult>();

            // Execute Form on separate STA thread
            var thread = new Thread(() =>
            {
                try
                {
                    // .Result does not block here because _InvokeProc returns a completed task.
                    var result = _InvokeProc(options).Result;
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            // WinForms and WebView2 need a single-threaded apartment; it must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if the host exits while the
            // window is open.
            thread.IsBackground = true;
            thread.Start();

            return tcs.Task;
        }

        /// <summary>
        /// Simple navigation to a URL in a hosted browser window
        /// </summary>
        private void NavigateProc(NavigateOptions navOptions)
        {
            using var form = _formFactory();

            using var browser = new ExtendedWebView2
            {
                Dock = DockStyle.Fill
            };

            // Additional headers for web authentication
            var addHeaders = new System.Text.StringBuilder();
            var hdrCompName = _hdrtitleCompName + ": " + Environment.MachineName;
            var hdrUserAgent = _hdrtitleUserAgent + ": " + _hdrvalueUserAgent;
            addHeaders.AppendLine(hdrCompName);
            addHeaders.AppendLine(hdrUserAgent);

            browser.BeforeNavigate2 += (o, e) =>
            {
                // Content information for new page about to be displayed.
                var url = e.Url;

                if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    // Standard http.
                    string[] args = url.Split('?', '&');
                    if ((args.Length >= 2) && (args[1].Equals("Main", StringComparison.OrdinalIgnoreCase)))
                        form.Close();
                }
                else if (url.StartsWith(_commandPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    // Command.
                    var cmd = url.Remove(0, _commandPrefix.Length);
                    if (cmd.Equals(_commandClose, StringComparison.OrdinalIgnoreCase))
                    {
                        form.Close();
                    }
                }
            };

            form.Text = navOptions.FrameTitle;
            form.Controls.Add(browser);

            form.Load += async (s, e) =>
            {
                Trace.WriteLine("[WinFormsWebView2Browser] Navigate Form.Load event fired");
                // Bring the form to the foreground.
                Trace.WriteLine("[WinFormsWebView2Browser] Navigate: Activating form (TopMost trick)");
                form.TopMost = true;
                form.Activate();
                form.BringToFront();
                form.TopMost = false;
                Trace.WriteLine("[WinFormsWebView2Browser] Navigate: Form activated and brought to front");

                try
                {
                    // Ensure WebView2 is initialized
                    await browser.EnsureInitialized();

                    // Setup browser.
                    browser.Navigate(navOptions.NavigateURL, null, null, addHeaders.ToString());
                }
                catch (Exception)
                {
                    form.Close();
                }
            };

            Application.Run(form);
        }

        /// <summary>
        /// Invokes the browser for navigation (thread entry point).
        /// </summary>
        private void InvokeNavigate(object procParams)
        {
            NavigateProc(procParams as NavigateOptions);
        }

        /// <summary>
        /// Creates a separate thread to contain the UI requirements and runs
        /// the navigation on it.
        /// </summary>
        public void Navigate(string navigateURL, string frameTitle)
        {
            var thread = new Thread(new ParameterizedThreadStart(InvokeNavigate));

            var navParams = new NavigateOptions
            {
                NavigateURL = navigateURL,
                FrameTitle = frameTitle
            };

            // Start the thread off running our navigation routine.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start(navParams);

            // Wait for the thread to exit.
            thread.Join();
        }
    }
}
