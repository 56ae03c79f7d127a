/*
 * Adapts an IBCPage to the host's COM property-page interfaces. The host first calls one of the
 * InitWithData variants, which builds a BCExtensionHost and lets the page load its data. Until
 * that host exists, the guarded members throw InvalidOperationException. Depending on the page
 * style the host set, validation runs through OnDataValidating from either CanApply or
 * PageHandlesErrors. The _canApply and _ignorePageHandlesErrorsCall fields carry the result from
 * one call to the next. ReleaseData lets the page drop its data and then releases the host even if
 * that step throws.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using FenveTor.IxvoRa.Interop.AMOmlUI;
using FenveTor.IxvoRa.Interop.AMUI;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Helpers;
using FenveTor.IxvoRa.Meridian.Interop;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("2C84EFCD-59FD-3385-AC02-ED563E334981")]
	public class BCPageSink : _IAMExtensionPage, _IAMExtensionPage2, _IAMExtensionPage3, IOleWindow
	{
		#region Private fields

		private readonly string _traceId;
		private readonly IBCPage _page;

		private BCExtensionHost _extensionHost;
		private AMEP_STYLES _style;

		/// <summary>
		/// Set after a successful validation in PageHandlesErrors, so the next PageHandlesErrors
		/// call skips validating once. Cleared by ApplyChanges and by that skipped call.
		/// </summary>
		private bool _ignorePageHandlesErrorsCall;

		#endregion

		internal BCExtensionHost ExtensionHost
		{
			get
			{
				throwIfNotInitialized();
				return _extensionHost;
			}
		}

		/// <summary>
		/// Holds the last validation result. It starts true, so CanApply reports true if no
		/// validation has run yet, e.g. in a non-tab style before any PageHandlesErrors call.
		/// </summary>
		private bool _canApply = true;

		public BCPageSink(IBCExtension extension, IBCPage page)
		{
			if (extension == null)
			{
				throw new ArgumentNullException("extension");
			}

			if (page == null)
			{
				throw new ArgumentNullException("page");
			}

			_page = page;
			_traceId = "[" + _page.GetType().FullName + "] ";
		}

		private void throwIfNotInitialized()
		{
			if (_extensionHost == null)
			{
				throw new InvalidOperationException(string.Format(Resources.InvalidOperation_UIExtensionPage_NotInitialized,
					GetType().FullName));
			}
		}

		private void init(object host, object services)
		{
			if (host == null)
			{
				// A null host leaves the sink uninitialized, so later guarded members throw.
				return;
			}

			try
			{
				_extensionHost = BCExtensionHost.CreateInstance(host.QueryInterface<IAMExtensionHost>(), services == null ? null : services.QueryInterface<DAMServiceProvider>(false));
				_page.OnDataInitialize(_extensionHost);
			}
			catch (Exception)
			{
				// If the host wrapper was never built, the raw host and services COM objects are
				// released directly. Otherwise release() releases the wrapper.
				if (_extensionHost == null)
				{
					Utils.DisposeOrRelease(null, host);
					Utils.DisposeOrRelease(null, services);
				}

				release();
				throw;
			}
		}

		private void release()
		{
			if (_extensionHost != null)
			{
				_extensionHost.Release();
				_extensionHost = null;
			}
		}

		#region Implementation of interfaces

		void IOleWindow.GetWindow(out IntPtr phwnd)
		{
			phwnd = _page.Handle;
		}

		void _IAMExtensionPage.InitWithData(object host)
		{
			init(host, null);
		}

		void _IAMExtensionPage.ReleaseData()
		{
			try
			{
				_page.OnDataRelease();
			}
			finally
			{
				// The finally block releases the host even if the page throws while releasing its
				// data.
				release();
			}
		}

		#region Property Implementation - Resources

		object _IAMExtensionPage.Icon
		{
			get
			{
				Icon icon = _page.Icon;
				// The icon is wrapped in an IconDispatch for the COM caller; a page without an
				// icon yields null.
				return icon == null ? null : new IconDispatch(icon);
			}
		}

		#endregion

		#region Property Implementation - State

		bool _IAMExtensionPage.CanApply
		{
			get
			{
				throwIfNotInitialized();

				// In tab style, every CanApply read revalidates the page. In other styles it
				// returns the result stored by the last PageHandlesErrors call.
				if (_style == AMEP_STYLES.AMEP_STYLE_TAB)
				{
					bool handlesErrors = false;
					_canApply = _page.OnDataValidating(ref handlesErrors);
				}

				return _canApply;
			}
		}

		bool _IAMExtensionPage.Visible
		{
			get
			{
				throwIfNotInitialized();
				return _page.Visible;
			}
		}

		#endregion

		#region Method Implementation

		void _IAMExtensionPage.OnShow(bool firstShow)
		{
			throwIfNotInitialized();
			_page.OnShow(firstShow);
		}

		void _IAMExtensionPage.ApplyChanges(PPEDITMODES editMode)
		{
			throwIfNotInitialized();
			_ignorePageHandlesErrorsCall = false;
			_page.OnDataValidated();
		}

		void _IAMExtensionPage.SetEditMode(PPEDITMODES editMode)
		{
			throwIfNotInitialized();
			// Only browse mode makes the page read-only; every other edit mode makes it editable.
			_page.ReadOnly =(editMode == PPEDITMODES.PPEM_BROWSE);
		}

		#endregion

		#endregion

		#region IAMExtensionPage2 Members

		AMEP_STYLES _IAMExtensionPage2.Style
		{
			set { _style = value; }
		}

		int _IAMExtensionPage2.PageHandlesErrors
		{
			get
			{
				throwIfNotInitialized();

				//In AMEP_STYLE_TAB the _IAMExtensionPage.CanApply is called before getting focus,
				//so in this case there is no need to call _page.OnDataValidating again!
				//theInitialPage.on_focus is called after _IAMExtensionPage.CanApply.
				if (_style == AMEP_STYLES.AMEP_STYLE_TAB)
				{
					return 0;
				}

				bool errorsHandled = false;
				// Trace: on the first call a valid page sets _canApply and the flag to true and
				// returns 0. The second call skips validation, clears the flag and returns 0, and
				// the third call validates again. A failed validation leaves the flag false, so
				// every call validates.
				if (_ignorePageHandlesErrorsCall == false)
				{
					_canApply = _page.OnDataValidating(ref errorsHandled);
					_ignorePageHandlesErrorsCall = _canApply;
				}
				else
				{
					_ignorePageHandlesErrorsCall = false;
				}
				// Returns -1 when the page reported handling its errors, otherwise 0; a skipped
				// call returns 0.
				return errorsHandled ? -1 : 0;
			}
		}

		string _IAMExtensionPage2.Name
		{
			get { return _page.Name; }
		}

		void _IAMExtensionPage2.OnHide()
		{
			_page.OnHide();
		}

		void _IAMExtensionPage2.Clean() { }

		#endregion IAMExtensionPage2 Members

		#region IAMExtensionPage3 Members

		void _IAMExtensionPage3.SetInitialFocus()
		{
			throwIfNotInitialized();
			_page.OnFocus();
		}

		void _IAMExtensionPage3.InitWithData(object host, object services)
		{
			init(host, services);
		}

		bool _IAMExtensionPage3.External
		{
			get { return false; }
		}

		#endregion IAMExtensionPage3 Members

		#region Trace Switch

		private static readonly System.Diagnostics.BooleanSwitch TraceSwitch
			= BCTraceSwitchFactory.CreateInstance<BCPageSink>();

		#endregion Trace Switch
	}
}
