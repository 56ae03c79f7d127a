/*
 * Wraps a COM common-dialog object for the derived .NET dialog classes. The protected constructor
 * creates a traced COM instance, keeps its IAMEdmComDlg5 interface and takes the tracer from the
 * interceptor proxy. Disposal releases the COM objects that tracer recorded before the base
 * cleanup runs. ShowDialog hands off to the subclass's OnShowDialog and turns two specific
 * failures into a false result.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;
    using System.Windows.Forms;

    using FenveTor.IxvoRa.Interop.AMEdmUI;
    using FenveTor.IxvoRa.Interop.AMUI;

    using FenveTor.IxvoRa.Meridian.Server;

    [Obsolete("This class is deprecated. Use classes derived from \"BCCommonDialog\" class.", /*error*/ true)]
    public class BCEdmComDlg{
    }

	public abstract class BCCommonDialog : DisposableObject {
		private readonly IAMEdmComDlg5 _theCommonDialog;
        private readonly IComTracer _objectTracer;

        internal IAMEdmComDlg5 TheCommonDialog {
            get {
                ThrowIfDisposed();
                return _theCommonDialog;
            }
        }

        protected BCCommonDialog()
            : base(createTracedComInstance()) {

            _theCommonDialog = Utils.QueryInterface<IAMEdmComDlg5>(this.UnderlyingObject);
            // The underlying object is the transparent proxy made by ComInterceptor, so its real
            // proxy carries the tracer that records COM objects obtained through it.
            _objectTracer = ((ComInterceptor)(object)System.Runtime.Remoting.RemotingServices.GetRealProxy(this.UnderlyingObject)).ObjectTracer;
		}

        private static IAMEdmComDlg createTracedComInstance() {
            return (IAMEdmComDlg)ComInterceptor.GetWrapper(new AMEdmComDlgClass(), typeof(IAMEdmComDlg), new ComTracer(), true);
        }

        protected override void OnDispose() {
            _objectTracer.DisposeObjects();
            base.OnDispose();
        }

		public bool ShowDialog ()
		{
			return this.ShowDialog (null);
		}

		public bool ShowDialog (IWin32Window owner)
		{
            try {
			    return this.OnShowDialog( owner );
            } catch(MeridianException mx) {
                System.Runtime.InteropServices.COMException comx = mx.InnerException as System.Runtime.InteropServices.COMException;
                System.Runtime.InteropServices.SEHException sehx = mx.InnerException as System.Runtime.InteropServices.SEHException;
                // A dialog counts as cancelled only when a MeridianException wraps a COMException
                // with E_ABORT or an SEHException with E_FAIL. Any other failure is rethrown with
                // its stack intact.
                if((comx != null && comx.ErrorCode == unchecked((int)0x80004004)/*E_ABORT*/) ||
                    ( sehx != null && sehx.ErrorCode == unchecked((int)0x80004005)/*E_FAIL*/ )) {

                    return false;
                } else {
                    throw;
                }
            }
		}

		protected abstract bool OnShowDialog (IWin32Window owner);
	}

}
