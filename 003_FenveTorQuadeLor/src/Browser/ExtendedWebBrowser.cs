/*
 * Extends the legacy browser control so that callers can see a navigation before it starts, cancel
 * it, and learn when one fails. CreateSink connects an extra EventSink to the ActiveX control's
 * DWebBrowserEvents2 connection point. For each COM call, the sink copies the arguments into event
 * args, raises the matching internal event with the browser as sender, and writes Cancel back
 * through the ref parameter. DetachSink disconnects that connection before the base class detaches
 * its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FenveTor.QuadeLor.Browser
{
    /// <summary>
    /// The legacy browser control with the BeforeNavigate2 and NavigateError events of its
    /// ActiveX control (DWebBrowserEvents2), which WebBrowser does not raise itself.
    /// </summary>
    internal class ExtendedWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie _cookie;

        internal event EventHandler<BeforeNavigate2EventArgs> BeforeNavigate2;
        internal event EventHandler<NavigateErrorEventArgs> NavigateError;

        protected override void CreateSink()
        {
            // The base call comes first so that WebBrowser keeps its own events; the cookie below
            // is a second connection on the same control.
            base.CreateSink();
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new EventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            // The null-conditional covers a detach without a prior CreateSink, and clearing
            // _cookie stops a second detach from disconnecting again.
            _cookie?.Disconnect();
            _cookie = null;
            base.DetachSink();
        }

        internal class BeforeNavigate2EventArgs : EventArgs
        {
            public string Url { get; set; }
            public string TargetFrameName { get; set; }
            public byte[] PostData { get; set; }
            public string Headers { get; set; }
            /// <summary>
            /// A handler sets this to stop the navigation; it is copied to the control's cancel
            /// flag after all handlers have run.
            /// </summary>
            public bool Cancel { get; set; }
        }

        internal class NavigateErrorEventArgs : EventArgs
        {
            public string Url { get; set; }
            public string Frame { get; set; }
            /// <summary>
            /// Holds 0 when the control's status code does not arrive as a boxed int.
            /// </summary>
            public int StatusCode { get; set; }
            public bool Cancel { get; set; }
        }

        /// <summary>
        /// No class interface: COM sees only DWebBrowserEvents2. StandardOleMarshalObject makes COM
        /// calls go through the standard OLE marshaler, not the free-threaded one.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser _browser;

            public EventSink(ExtendedWebBrowser browser)
            {
                _browser = browser;
            }

            public void BeforeNavigate2(object pDisp, ref object URL, ref object flags, ref object targetFrameName,
                ref object postData, ref object headers, ref bool cancel)
            {
                // Url and TargetFrameName become null when they are not strings, while Headers
                // becomes an empty string.
                var args = new BeforeNavigate2EventArgs
                {
                    Url = URL as string,
                    TargetFrameName = targetFrameName as string,
                    PostData = postData as byte[],
                    Headers = headers as string ?? "",
                };
                // With no handler attached, args.Cancel stays false and the navigation goes on.
                _browser.BeforeNavigate2?.Invoke(_browser, args);
                cancel = args.Cancel;
            }

            public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
            {
                var args = new NavigateErrorEventArgs
                {
                    Url = URL as string,
                    Frame = frame as string,
                    StatusCode = statusCode is int code ? code : 0,
                };
                _browser.NavigateError?.Invoke(_browser, args);
                cancel = args.Cancel;
            }
        }

        /// <summary>
        /// Declares only the two events used here; the sink answers to DispId 250 and DispId 271.
        /// </summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        internal interface DWebBrowserEvents2
        {
            [DispId(250)]
            void BeforeNavigate2([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object flags,
                [In] ref object targetFrameName, [In] ref object postData, [In] ref object headers, [In, Out] ref bool cancel);

            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object frame,
                [In] ref object statusCode, [In, Out] ref bool cancel);
        }
    }
}
