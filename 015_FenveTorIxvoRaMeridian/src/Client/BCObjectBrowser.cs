/*
 * Base for object-browser dialogs built on a traced COM browser. Each derived dialog supplies a
 * DialogType, and the public constructors start from either a repository or a vault link, which is
 * assigned to the browser at once. ShowDialog calls OnShowDialog. OnShowDialog prefers the
 * IAMObjectBrowser2 entry point, which also takes the optional service provider, and falls back to
 * the older one when that interface is missing. Caption, Description and ObjectID pass straight to
 * the COM browser through TheBrowser, which throws after disposal. Disposal releases the objects
 * recorded by the tracer.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMEdmUI;
    using FenveTor.IxvoRa.Interop.AMUI;
    using FenveTor.IxvoRa.Meridian.Server;

    [Obsolete("This class is deprecated. Use classes derived from \"BCObjectBrowserDialog\" class.", /*error*/ true)]
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealedRule", Justification = "This is a placeholder for the actual class name and it should not be used so that it was declared as abstract class.")]
    public class BCObjectBrowser {
    }

    public abstract class BCObjectBrowserDialog : DisposableObject {

        private readonly IAMObjectBrowser _theBrowser;
        private readonly IComTracer _objectTracer;
        private readonly BCServiceProvider _services;

        internal IAMObjectBrowser TheBrowser {
            get {
                ThrowIfDisposed();
                return _theBrowser;
            }
        }

        protected abstract OBDialogKind DialogType { get; }

        protected BCObjectBrowserDialog(BCRepository repository, BCServiceProvider services)
            : this(createTracedComInstance(), services) {

            this.Repository = repository;
        }

        protected BCObjectBrowserDialog(BCVaultLink vaultLink, BCServiceProvider context)
            : this(createTracedComInstance(), context) {

            this.SelectedVault = vaultLink;
        }

        /// <summary>
        /// Unlike the other wrappers, this one stores the browser interface as passed rather than
        /// querying it. The tracer comes from the proxy's real proxy.
        /// </summary>
        private BCObjectBrowserDialog(IAMObjectBrowser objectToWrap, BCServiceProvider services)
            : base(objectToWrap) {

            _theBrowser = objectToWrap;
            _services = services;
            _objectTracer = ((ComInterceptor)(object)System.Runtime.Remoting.RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer;
        }

        private static IAMObjectBrowser createTracedComInstance() {
            return (IAMObjectBrowser)ComInterceptor.GetWrapper(new AMObjectBrowserClass(), typeof(IAMObjectBrowser), new ComTracer(), true);
        }

        protected override void OnDispose() {
            _objectTracer.DisposeObjects();
            base.OnDispose();
        }

        public string Caption {
            get { return this.TheBrowser.Caption; }
            set { this.TheBrowser.Caption = value; }
        }

        public string Description {
            get { return this.TheBrowser.Description; }
            set { this.TheBrowser.Description = value; }
        }

        /// <summary>
        /// Write-only; a null link is rejected before the COM object is touched.
        /// </summary>
        public BCVaultLink SelectedVault {
            set {
                if(value == null) {
                    throw new ArgumentNullException("value");
                }

                this.TheBrowser.SelectedVault = value.TheVaultLink;
            }
        }

        public BCRepository Repository {
            set {
                if(value == null) {
                    throw new ArgumentNullException("value");
                }

                // A temporary script object acts as a capability test. If it supports
                // IAMDocCopyMoveEvents2, the repository is assigned directly. Otherwise a vault
                // link built from the repository is assigned and then disposed right away. The
                // probe object is released in the finally block even when the assignment throws.
                AMScriptObject test = null;
                try {
                    test = new AMScriptObjectClass();
                    if(Utils.IsComInterfaceSupported(typeof(IAMDocCopyMoveEvents2), test)) {
                        _theBrowser.Repository = value.TheRepository;
                    } else {
                        using(BCVaultLink vl = new BCVaultLink(value)) {
                            this.TheBrowser.SelectedVault = vl.TheVaultLink;
                        }
                    }
                } finally {
                    Utils.DisposeOrRelease(null, test);
                }
            }
        }

        [Obsolete("This property might be removed from future versions. Use the ObjectID property.")]
        public string SelectedItemID {
            get { return this.ObjectID; }
            set { this.ObjectID = value; }
        }

        public string ObjectID {
            get { return this.TheBrowser.SelectedItemID; }
            set {
                // Setting goes through IAMObjectBrowser2, while reading uses the base interface's
                // SelectedItemID.
                IAMObjectBrowser2 ob2 = Utils.QueryInterface<IAMObjectBrowser2>(this.TheBrowser);
                ob2.SetSelectedItemID(value);
            }
        }

        [Obsolete("This property is deprecated. Use the \"ObjectIDs\" property of the proper dialog box.", /*error*/ true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string[] Selection {
            get { throw new NotSupportedException(); }
        }

        public bool ShowDialog() {
            return this.ShowDialog(null);
        }

        public bool ShowDialog(IWin32Window owner) {
            // Unlike BCCommonDialog.ShowDialog, this does not turn exceptions from OnShowDialog
            // into a false result.
            return this.OnShowDialog(owner);
        }

        protected virtual bool OnShowDialog(IWin32Window owner) {
            // The query result is checked for null. When the browser lacks IAMObjectBrowser2,
            // SelectObjectDlg is used and no service provider is passed. When _services is null,
            // the newer call receives null for it.
            IAMObjectBrowser2 ob2 = Utils.QueryInterface<IAMObjectBrowser2>(this.TheBrowser, false);
            if(ob2 != null) {
                return ob2.SelectObjectDlgEx((FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES)this.DialogType, Utils.GetOwnerHandle(owner), _services == null ? null : _services.TheServiceProvider);
            } else {
                return this.TheBrowser.SelectObjectDlg((FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES)this.DialogType, Utils.GetOwnerHandle(owner));
            }
        }
    }
}
