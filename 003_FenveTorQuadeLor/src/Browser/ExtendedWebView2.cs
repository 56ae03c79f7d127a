/*
 * Wraps the WebView2 control behind an IE WebBrowser-style interface: a four-argument Navigate,
 * plus BeforeNavigate2 and NavigateError events whose Cancel can be set. EnsureInitialized picks a
 * user data folder from the static persistence settings, creates the WebView2 environment and
 * core, then wires NavigationStarting, NavigationCompleted and WebResourceRequested to adapters
 * that raise the custom events. Navigate stores its header string in _pendingHeaders, waits for
 * initialization while pumping messages, and then navigates. The first document request after that
 * receives those headers and clears them. When persistence was off, Dispose deletes the
 * per-control session folder in the background; a persistent folder is kept for reuse.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// Custom WebView2 wrapper that provides IE-compatible event interface
    /// Supports per-user credential persistence
    /// </summary>
    internal class ExtendedWebView2 : WebView2
    {
        /// <summary>
        /// Set once a core exists, either by EnsureInitialized's full path or because a core was
        /// already present. Repeated EnsureInitialized calls return at once when it is true, and
        /// Dispose only tries folder cleanup when it is true.
        /// </summary>
        private bool _isInitialized;

        // True when this control created its environment in a session-only folder.
        private bool _usesSessionFolder;

        // Timeout for initialization (30 seconds)
        private const int INIT_TIMEOUT_MS = 30000;

        // Credential persistence configuration
        private static bool _enableCredentialPersistence = true;
        private static string? _persistentUserIdentifier = null;

        /// <summary>
        /// Static, so the value applies to every ExtendedWebView2 in the process. It is read only
        /// when EnsureInitialized creates an environment, so changing it affects controls
        /// initialized afterwards, not ones already running.
        /// </summary>
        public static bool EnableCredentialPersistence
        {
            get => _enableCredentialPersistence;
            set => _enableCredentialPersistence = value;
        }

        /// <summary>
        /// When non-empty, selects a subfolder named by SanitizeForFilename under the persistent
        /// base folder, so each identifier gets its own cookies and storage. Null or empty uses the
        /// shared base folder, and the value is ignored when persistence is off.
        /// </summary>
        public static string? PersistentUserIdentifier
        {
            get => _persistentUserIdentifier;
            set => _persistentUserIdentifier = value;
        }

        /// <summary>
        /// Custom event args for navigation events (IE compatibility)
        /// </summary>
        internal class BeforeNavigate2EventArgs : EventArgs
        {
            public string Url { get; }
            public string TargetFrameName { get; }
            public byte[]? PostData { get; }
            public string? Headers { get; }
            public bool Cancel { get; set; }

            /// <summary>
            /// Cancel starts false. OnNavigationStarting copies it back into the WebView2
            /// navigation event after all handlers run, so the value left by the last handler
            /// decides whether the navigation proceeds.
            /// </summary>
            public BeforeNavigate2EventArgs(string url, string targetFrameName, byte[]? postData, string? headers)
            {
                Url = url;
                TargetFrameName = targetFrameName;
                PostData = postData;
                Headers = headers;
                Cancel = false;
            }
        }

        /// <summary>
        /// Custom event args for navigation error events
        /// </summary>
        internal class NavigateErrorEventArgs : EventArgs
        {
            public string Url { get; }
            public string? Frame { get; }
            public int StatusCode { get; }
            public bool Cancel { get; set; }

            /// <summary>
            /// StatusCode comes from MapWebErrorToStatusCode, not from an HTTP response.
            /// OnNavigationCompleted always passes Frame as null and Url as CoreWebView2.Source.
            /// </summary>
            public NavigateErrorEventArgs(string url, string? frame, int statusCode)
            {
                Url = url;
                Frame = frame;
                StatusCode = statusCode;
                Cancel = false;
            }
        }

        /// <summary>
        /// Custom events that mimic IE behavior
        /// </summary>
        internal event EventHandler<BeforeNavigate2EventArgs>? BeforeNavigate2;
        /// <summary>
        /// Raised only by the adapters wired in SetupEventAdapters; when an event has no
        /// subscriber, its adapter builds no event args.
        /// </summary>
        internal event EventHandler<NavigateErrorEventArgs>? NavigateError;

        /// <summary>
        /// Ensures CoreWebView2 is initialized before use
        /// </summary>
        public async Task EnsureInitialized()
        {
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] EnsureInitialized() called. _isInitialized={_isInitialized}");

            // Calls after the first one complete synchronously, which lets Navigate see a finished
            // task when the Load handler has already awaited initialization.
            if (_isInitialized)
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Already initialized, returning immediately");
                return;
            }

            // If CoreWebView2 is already created (e.g., from synchronous path), just set up events
            if (CoreWebView2 != null)
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] CoreWebView2 already exists, marking as initialized");
                // A core created before this call is accepted as it is; its folder was chosen by
                // whoever created it. _usesSessionFolder stays false in this case, so Dispose
                // keeps that folder.
                _isInitialized = true;
                return;
            }

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Starting initialization...");
            var initStartTime = System.Diagnostics.Stopwatch.StartNew();

            // Determine user data folder based on credential persistence setting
            string userDataFolder;

            if (_enableCredentialPersistence)
            {
                // PERSISTENT MODE: Store credentials in isolated folder (per-user or shared)
                var baseFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "QuadeLor",
                    "WebView2Data"
                );

                if (!string.IsNullOrEmpty(_persistentUserIdentifier))
                {
                    // Tenant-isolated: Each user/tenant gets their own folder
                    var sanitizedUserId = SanitizeForFilename(_persistentUserIdentifier);
                    userDataFolder = Path.Combine(baseFolder, sanitizedUserId);
                    System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Using tenant-isolated folder: {userDataFolder}");
                }
                else
                {
                    // Shared persistent folder (not recommended for multi-tenant)
                    userDataFolder = baseFolder;
                    System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Using default shared folder: {userDataFolder}");
                }
            }
            else
            {
                // SESSION-ONLY MODE: Use temp folder that gets deleted on exit
                _usesSessionFolder = true;
                // A fresh GUID gives each control an empty folder, so no cookies carry over from
                // other controls or earlier runs; Dispose later deletes this folder.
                userDataFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "QuadeLor",
                    "WebView2Cache",
                    Guid.NewGuid().ToString()
                );
                System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Using session-only folder: {userDataFolder}");
            }

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Creating CoreWebView2Environment...");
            var envStartTime = System.Diagnostics.Stopwatch.StartNew();
            // Passing null as the browser folder uses the installed WebView2 Runtime. The
            // environment is bound to userDataFolder, which Dispose reads back through
            // CoreWebView2.Environment.UserDataFolder.
            var environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
            envStartTime.Stop();
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] CoreWebView2Environment created in {envStartTime.ElapsedMilliseconds}ms");

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Calling EnsureCoreWebView2Async...");
            var coreStartTime = System.Diagnostics.Stopwatch.StartNew();
            await EnsureCoreWebView2Async(environment);
            coreStartTime.Stop();
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] EnsureCoreWebView2Async completed in {coreStartTime.ElapsedMilliseconds}ms");

            // From here on, Dispose treats the control as initialized and may clean up the session
            // folder.
            _isInitialized = true;

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Setting up event adapters...");
            // Set up event adapters
            SetupEventAdapters();

            initStartTime.Stop();
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Initialization COMPLETE in {initStartTime.ElapsedMilliseconds}ms total");
        }

        /// <summary>
        /// Sanitizes a string to be safe for use as a folder name
        /// </summary>
        private string SanitizeForFilename(string input)
        {
            // Null or empty yields "default", although EnsureInitialized only calls this with a
            // non-empty identifier.
            if (string.IsNullOrEmpty(input))
                return "default";

            // Remove/replace invalid filename characters
            var invalidChars = Path.GetInvalidFileNameChars();
            var sanitized = input;
            foreach (var invalidChar in invalidChars)
            {
                // On Windows, Path.GetInvalidFileNameChars already covers ':', '/' and '\\', so of
                // the later replacements only the '@' to "_at_" mapping changes anything there.
                sanitized = sanitized.Replace(invalidChar, '_');
            }

            // Additional safety: limit length and remove problematic characters
            sanitized = sanitized.Replace(':', '_')
                                .Replace('/', '_')
                                .Replace('\\', '_')
                                .Replace("@", "_at_");

            // Limit length to prevent path issues
            if (sanitized.Length > 50)
                sanitized = sanitized.Substring(0, 50);

            // Truncation comes after the "_at_" expansion, so each '@' counts as four characters
            // toward the 50-character limit.
            return sanitized;
        }

        /// <summary>
        /// Requires a non-null CoreWebView2 and is called once, from EnsureInitialized's creation
        /// path. The "*" filter limited to the Document context means OnWebResourceRequested sees
        /// document requests only, not scripts, images or other subresources.
        /// </summary>
        private void SetupEventAdapters()
        {
            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Wiring up NavigationStarting event");
            // Wire up navigation starting
            CoreWebView2.NavigationStarting += OnNavigationStarting;

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Wiring up NavigationCompleted event");
            // Wire up navigation completed
            CoreWebView2.NavigationCompleted += OnNavigationCompleted;

            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Setting up WebResourceRequested filter");
            // Set up web resource filter
            CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.Document);
            CoreWebView2.WebResourceRequested += OnWebResourceRequested;
            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Event adapters setup complete");
        }

        /// <summary>
        /// Navigate method compatible with IE WebBrowser control (Url, TargetFrameName, PostData, Headers)
        /// </summary>
        public void Navigate(string url, string targetFrameName, byte[]? postData, string? headers)
        {
            // Must run on the thread that owns the control. It blocks that thread while pumping
            // messages, then calls CoreWebView2.Navigate, which needs the core to exist.
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Navigate() called for URL: {url}");

            // Store headers to inject in WebResourceRequested
            _pendingHeaders = headers;

            // Note: WebView2 doesn't support POST navigation directly
            if (postData != null && postData.Length > 0)
            {
                // PostData is only reported; CoreWebView2.Navigate issues a plain GET.
                System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] WARNING: WebView2 does not support POST navigation. {postData.Length} bytes of POST data will be ignored.");
            }

            // Must call EnsureInitialized and wait for completion
            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Calling EnsureInitialized...");
            // When initialization has already finished, this returns a completed task and the wait
            // loop is skipped.
            var initTask = EnsureInitialized();

            if (!initTask.IsCompleted)
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Initialization not complete, waiting with message pump...");
                var initTimeout = TimeSpan.FromSeconds(30);
                var initTimer = System.Diagnostics.Stopwatch.StartNew();

                // Pump messages while waiting to allow WebView2 async operations to complete
                while (!initTask.IsCompleted && initTimer.Elapsed < initTimeout)
                {
                    // DoEvents lets the message loop run the continuations of WebView2's async
                    // calls posted to this thread; without it, blocking here could keep initTask
                    // from ever finishing. Wait(10) then checks for completion for up to 10 ms per
                    // pass, and it rethrows an initialization fault wrapped in an
                    // AggregateException.
                    System.Windows.Forms.Application.DoEvents();
                    if (initTask.Wait(10))
                    {
                        break; // Task completed
                    }
                }

                initTimer.Stop();
                System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Initialization wait completed in {initTimer.ElapsedMilliseconds}ms");

                if (!initTask.IsCompleted)
                {
                    System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] ERROR: Initialization TIMED OUT after {initTimeout.TotalSeconds} seconds!");
                    // After 30 seconds the navigation is abandoned, but the initialization task
                    // itself is not cancelled.
                    throw new TimeoutException($"WebView2 initialization timed out after {initTimeout.TotalSeconds} seconds.");
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Initialization already complete, proceeding immediately");
            }

            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Calling CoreWebView2.Navigate({url})");
            CoreWebView2.Navigate(url);
            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] CoreWebView2.Navigate() call completed");
        }

        /// <summary>
        /// Holds the header string from the latest Navigate call until the first document request
        /// consumes it. Only one set is held at a time, so a second Navigate before that request
        /// replaces the first call's headers.
        /// </summary>
        private string? _pendingHeaders;

        private void OnNavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] OnNavigationStarting: {e.Uri}");

            // Fire BeforeNavigate2 event if we have subscribers
            if (BeforeNavigate2 != null)
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] BeforeNavigate2 event has subscribers, firing event");
                // NavigationStarting supplies no frame, post data or headers, so these are passed
                // as null, null and an empty string.
                var args = new BeforeNavigate2EventArgs(e.Uri, null, null, "");
                BeforeNavigate2(this, args);
                e.Cancel = args.Cancel;
                System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] BeforeNavigate2 event handled. Cancel={args.Cancel}");
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] BeforeNavigate2 event has no subscribers");
            }
        }

        private void OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] OnNavigationCompleted: IsSuccess={e.IsSuccess}, WebErrorStatus={e.WebErrorStatus}");

            // Successful navigations raise nothing; only failures reach NavigateError.
            if (!e.IsSuccess)
            {
                // Fire NavigateError event if we have subscribers
                if (NavigateError != null)
                {
                    System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Navigation failed, firing NavigateError event");
                    // Map WebErrorStatus to HTTP status codes for IE compatibility
                    int statusCode = MapWebErrorToStatusCode(e.WebErrorStatus);
                    // The URL is read from CoreWebView2.Source because the completed-event args
                    // carry no URI.
                    var args = new NavigateErrorEventArgs(CoreWebView2.Source, null, statusCode);
                    NavigateError(this, args);
                    System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] NavigateError event handled. StatusCode={statusCode}");
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] NavigateError event has no subscribers");
                }
            }
        }

        private void OnWebResourceRequested(object? sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            // Inject custom headers if provided
            if (!string.IsNullOrEmpty(_pendingHeaders))
            {
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] OnWebResourceRequested: Injecting custom headers");
                // Example: "A: 1\r\nB: x:y\r\n" splits into two lines, and the trailing empty
                // entry is dropped. Each line splits at its first colon only, so B gets "x:y";
                // lines without a colon are skipped.
                var headers = _pendingHeaders.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var headerLine in headers)
                {
                    var parts = headerLine.Split(new[] { ':' }, 2);
                    if (parts.Length == 2)
                    {
                        var headerName = parts[0].Trim();
                        var headerValue = parts[1].Trim();
                        // SetHeader replaces any value already set under that name, so a supplied
                        // User-Agent overrides the default for this request.
                        e.Request.Headers.SetHeader(headerName, headerValue);
                        System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2]   Header: {headerName}: {headerValue}");
                    }
                }
                // Clear pending headers after injection
                _pendingHeaders = null;
                // Because the headers are cleared here, later document requests, including frames
                // and further navigations, go out without them.
                System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Custom headers injected and cleared");
            }
        }

        /// <summary>
        /// Example: Timeout and Disconnected both map to 408, and HostNameNotResolved maps to 404;
        /// any status not listed, such as Unknown, falls through to 500.
        /// </summary>
        private int MapWebErrorToStatusCode(CoreWebView2WebErrorStatus errorStatus)
        {
            // Map WebView2 errors to HTTP status codes (for IE compatibility)
            return errorStatus switch
            {
                CoreWebView2WebErrorStatus.ConnectionAborted => 503, // Service Unavailable
                CoreWebView2WebErrorStatus.ConnectionReset => 503, // Service Unavailable
                CoreWebView2WebErrorStatus.Timeout => 408, // Request Timeout
                CoreWebView2WebErrorStatus.Disconnected => 408, // Request Timeout
                CoreWebView2WebErrorStatus.HostNameNotResolved => 404, // Not Found
                CoreWebView2WebErrorStatus.CertificateCommonNameIsIncorrect => 495, // SSL Certificate Error
                CoreWebView2WebErrorStatus.CertificateExpired => 495, // SSL Certificate Error
                _ => 500 // Internal Server Error (default)
            };
        }

        /// <summary>
        /// Disposes WebView2 and optionally cleans up the user data folder
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Dispose() called. disposing={disposing}, _isInitialized={_isInitialized}");

            // Cleanup runs only for a managed dispose of an initialized control. Finalizer calls
            // and controls that never initialized go straight to base.Dispose.
            if (disposing && _isInitialized)
            {
                if (_usesSessionFolder)
                {
                    System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Credential persistence disabled, scheduling folder cleanup");
                    try
                    {
                        if (CoreWebView2 != null && CoreWebView2.Environment != null)
                        {
                            // The path is read here, before base.Dispose releases the core it
                            // comes from.
                            var userDataFolder = CoreWebView2.Environment.UserDataFolder;
                            if (!string.IsNullOrEmpty(userDataFolder) && Directory.Exists(userDataFolder))
                            {
                                System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Scheduling deletion of: {userDataFolder}");
                                // Delete asynchronously to avoid blocking the dispose
                                System.Threading.Tasks.Task.Run(() =>
                                {
                                    // The delay runs on a thread-pool thread after base.Dispose
                                    // has started. If files are still locked, Directory.Delete
                                    // throws and the folder stays, with only a trace message.
                                    System.Threading.Thread.Sleep(100); // Give WebView2 time to release locks
                                    try
                                    {
                                        Directory.Delete(userDataFolder, true);
                                        System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Successfully deleted: {userDataFolder}");
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Failed to delete folder: {ex.Message}");
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine($"[ExtendedWebView2] Cleanup exception: {ex.Message}");
                    }
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Credential persistence enabled, keeping folder for reuse");
                }
            }

            // Runs on every path, after any cleanup has been scheduled.
            base.Dispose(disposing);
            System.Diagnostics.Trace.WriteLine("[ExtendedWebView2] Dispose() completed");
        }
    }
}
