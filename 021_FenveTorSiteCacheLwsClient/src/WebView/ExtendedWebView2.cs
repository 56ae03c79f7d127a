/*
 * Wraps a WinForms WebView2 control in a user control and re-raises its navigation events as
 * BeforeNavigate2 and NavigateError. EnsureCoreWebView2Async must finish before Navigate, because
 * Navigate calls CoreWebView2 directly. A handler that sets Cancel on BeforeNavigate2 stops the
 * navigation. NavigateError is raised only for navigations that did not succeed.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Windows.Forms;

namespace FenveTor.SiteCache.LwsClient.WebView
{
    internal class ExtendedWebView2 : UserControl
    {
        private Microsoft.Web.WebView2.WinForms.WebView2 _webView;

        internal event EventHandler<BeforeNavigate2EventArgs> BeforeNavigate2;
        internal event EventHandler<NavigateErrorEventArgs> NavigateError;

        public ExtendedWebView2()
        {
            _webView = new Microsoft.Web.WebView2.WinForms.WebView2() { Dock = DockStyle.Fill };
            this.Controls.Add(_webView);

            _webView.NavigationStarting += OnNavigationStarting;
            _webView.NavigationCompleted += OnNavigationCompleted;
        }

        public async System.Threading.Tasks.Task EnsureCoreWebView2Async()
        {
            // The user data folder is a subfolder of the temp path named after the user; if
            // UserName is null, Path.Combine with an empty string yields the temp path itself.
            var environment = await CoreWebView2Environment.CreateAsync(
                null,
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Environment.UserName ?? string.Empty),
                null);
            await _webView.EnsureCoreWebView2Async(environment);
        }

        public void Navigate(string url)
        {
            _webView.CoreWebView2.Navigate(url);
        }

        private void OnNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Copying the delegate to a local keeps it from going null if a handler unsubscribes
            // between the check and the call.
            var handler = BeforeNavigate2;
            if (handler != null)
            {
                // TargetFrameName carries "user" or "system", taken from IsUserInitiated, rather
                // than a frame name.
                var args = new BeforeNavigate2EventArgs(e.Uri.ToString(), e.IsUserInitiated ? "user" : "system");
                handler(this, args);
                if (args.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            var handler = NavigateError;
            if (e.IsSuccess)
            {
                return;
            }

            if (handler != null)
            {
                // Error holds the HTTP status code as text, for example "404".
                var args = new NavigateErrorEventArgs(e.HttpStatusCode.ToString());
                handler(this, args);
            }
        }
    }

    internal class BeforeNavigate2EventArgs : EventArgs
    {
        public string Url { get; }
        public string TargetFrameName { get; }
        public bool Cancel { get; set; }

        public BeforeNavigate2EventArgs(string url, string targetFrameName)
        {
            Url = url;
            TargetFrameName = targetFrameName;
            Cancel = false;
        }
    }

    internal class NavigateErrorEventArgs : EventArgs
    {
        public string Error { get; }
        public bool Cancel { get; set; }

        public NavigateErrorEventArgs(string error)
        {
            Error = error;
            Cancel = false;
        }
    }
}
