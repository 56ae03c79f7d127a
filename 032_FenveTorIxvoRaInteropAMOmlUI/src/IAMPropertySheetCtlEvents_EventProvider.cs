/*
 * Bridges .NET event subscription to a COM connection point held by a container object. Each add_
 * method locks the instance, connects lazily through Init on first use, creates a new sink helper,
 * advises it to get a cookie, stores the handler in that helper's field for one event and appends
 * the helper to a shared list. Each remove_ method finds the first helper whose field for that
 * same event equals the handler, unadvises it by its cookie, and when it was the only entry
 * releases the connection point and drops the list, so a later add reconnects. Dispose runs the
 * instance's finalizer through reflection and then suppresses the collector's own call to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
	[ComVisible(false)]
	internal sealed partial class IAMPropertySheetCtlEvents_EventProvider : FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_Event, IDisposable
	{
        /// <summary>
        /// Held weakly so this provider does not keep the COM container alive; Init reads Target
        /// whenever it runs, so the container must still be reachable at the first add and at the
        /// first add after the list has been emptied.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per successful add call, each with its own cookie; it is null
		/// before the first add and again after the last remove, so the remove methods treat null
		/// as having nothing subscribed.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means either not yet connected or released after the last remove; every add method
        /// tests it to decide whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;


		/// <summary>
		/// Looks up the connection point on the container and starts a fresh, empty sink list; it
		/// is reached only from the add methods, while the lock is held and the connection point is
		/// null.
		/// </summary>
		void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			// The sixteen bytes build the interface id handed by ref to FindConnectionPoint,
			// because the interop signature of that call takes the Guid by reference.
			Guid tmp = new Guid(
				new byte[16] { 
								236, 
								241, 
								215, 
								80, 
								146, 
								143, 
								210, 
								17, 
								181, 
								77, 
								72, 
								252, 
								72, 
								252, 
								100, 
								230});

			((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmp, out pCP);
			// If the weak reference's target has been collected, the cast above yields null and
			// the call throws NullReferenceException; a failure HRESULT from FindConnectionPoint
			// also surfaces as an exception, and in both cases neither field has been assigned
			// yet.
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) pCP;
			// The list is created only after the lookup succeeded, so a failed Init leaves both
			// fields null and the next add simply tries again from the start.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Subscribes a handler to OnOK. Each call advises a brand new sink, even for a handler
		/// that is already subscribed, so adding the same handler twice creates two sinks and the
		/// handler runs twice per event.
		/// </summary>
		public void add_OnOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnOKEventHandler  handler)
		{
			FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				// Locking on the instance serializes this call with every other add and remove,
				// since all of them read and change the same connection point and list.
				System.Threading.Monitor.Enter(this);
				// True on the first subscription of any event, and again after a remove emptied
				// the list and released the connection point.
				if (m_ConnectionPoint == null)
					Init();

				sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				// Advise registers the sink with the COM source and returns the cookie that names
				// this one connection; if Advise throws, the helper is never stored and the
				// finally block still releases the lock.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				// The cookie is kept on the helper because Unadvise needs it when this handler is
				// removed.
				sinkHelper.m_dwCookie = cookie;
				// Only this one delegate field is set; the helper's fields for other events stay
				// null, which is how the remove methods tell which event a helper belongs to.
				sinkHelper.m_OnOKDelegate = handler;
				// The list order is the order of adds, and the remove methods search it from the
				// front.
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				// Runs on every path, so an exception from Init or Advise cannot leave the
				// instance locked.
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unsubscribes one OnOK handler. If nothing was ever added (the list is null) or no helper
		/// matches, the method returns without changing anything.
		/// </summary>
		public void remove_OnOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnOKEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    // count is read before any removal; the loop breaks right after RemoveAt, so
                    // the shifted indexes are never read.
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate Equals compares target and method, and for multicast delegates
                        // the whole invocation list, so a newly built delegate for the same method
                        // and object still matches. Helpers for other events have this field null
                        // and are skipped.
                        if ((sinkHelper.m_OnOKDelegate != null) && (sinkHelper.m_OnOKDelegate.Equals(handler)))
                        {
                            // The helper leaves the list before Unadvise is called with its
                            // cookie.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count is the size before removal, so 1 means the helper just removed
                            // was the only entry: for example one add_OnOK followed by this
                            // remove. The list is now empty, so the connection point wrapper is
                            // released and both fields reset, and the next add runs Init again.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed; a handler added twice needs two
                            // remove calls before both sinks are gone.
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Same steps as add_OnOK, with the handler stored in the OnCancel field of its own new
		/// helper, sharing the connection point with all other events.
		/// </summary>
		public void add_OnCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnCancelEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				// On the first add of any event this Advise runs right after Init; otherwise it
				// reuses the existing connection point.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnCancelDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first helper whose OnCancel field equals the handler; helpers that serve
		/// other events are skipped because this field is null on them.
		/// </summary>
		public void remove_OnCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnCancelEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_OnCancelDelegate != null) && (sinkHelper.m_OnCancelDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: helpers [OnOK, OnCancel] give count 2, so removing the
                            // OnCancel handler keeps the connection; a later remove_OnOK then sees
                            // count 1 and releases it.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to OnApply through a new helper and cookie, in the same locked sequence as
		/// the other add methods.
		/// </summary>
		public void add_OnApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnApplyEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnApplyDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one OnApply subscription. Calling it with a handler that was never added, or
		/// after the list was dropped, does nothing.
		/// </summary>
		public void remove_OnApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnApplyEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // A null handler never matches, because Equals is only called on a
                        // non-null stored delegate and a delegate never equals null.
                        if ((sinkHelper.m_OnApplyDelegate != null) && (sinkHelper.m_OnApplyDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to OnEdit; the helper's OnEdit field receives the handler after Advise has
		/// produced the cookie.
		/// </summary>
		public void add_OnEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnEditEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnEditDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first OnEdit helper whose delegate equals the handler, unadvising it by the
		/// cookie stored when it was added.
		/// </summary>
		public void remove_OnEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnEditEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_OnEditDelegate != null) && (sinkHelper.m_OnEditDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to OnPermissions with a dedicated helper, so this handler can be unadvised
		/// later without touching other subscriptions.
		/// </summary>
		public void add_OnPermissions(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnPermissionsEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnPermissionsDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one OnPermissions subscription; the connection point is released only if this
		/// was the last helper of any event.
		/// </summary>
		public void remove_OnPermissions(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnPermissionsEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_OnPermissionsDelegate != null) && (sinkHelper.m_OnPermissionsDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to OnObjectNameChanged; like every add method it connects first if the
		/// connection point is null.
		/// </summary>
		public void add_OnObjectNameChanged(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnObjectNameChangedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first OnObjectNameChanged helper equal to the handler and unadvises it.
		/// </summary>
		public void remove_OnObjectNameChanged(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_OnObjectNameChangedDelegate != null) && (sinkHelper.m_OnObjectNameChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to BeforeOK; this is a separate field and helper from OnOK and AfterOK, so
		/// each needs its own add and remove.
		/// </summary>
		public void add_BeforeOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeOKEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_BeforeOKDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one BeforeOK subscription; a handler registered for OnOK is not matched here,
		/// since only the BeforeOK field is compared.
		/// </summary>
		public void remove_BeforeOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeOKEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_BeforeOKDelegate != null) && (sinkHelper.m_BeforeOKDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to AfterOK through its own helper and cookie.
		/// </summary>
		public void add_AfterOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterOKEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_AfterOKDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first AfterOK helper equal to the handler; if it was the last helper in the
		/// list the connection point is released.
		/// </summary>
		public void remove_AfterOK(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterOKEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_AfterOKDelegate != null) && (sinkHelper.m_AfterOKDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to BeforeCancel through a fresh helper advised on the shared connection
		/// point.
		/// </summary>
		public void add_BeforeCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeCancelEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_BeforeCancelDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one BeforeCancel subscription, matching only on that event's delegate field.
		/// </summary>
		public void remove_BeforeCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeCancelEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_BeforeCancelDelegate != null) && (sinkHelper.m_BeforeCancelDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to AfterCancel; the sequence is Init if needed, Advise, then store cookie and
		/// handler, all under the lock.
		/// </summary>
		public void add_AfterCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterCancelEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_AfterCancelDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first AfterCancel helper equal to the handler and unadvises it by its
		/// cookie.
		/// </summary>
		public void remove_AfterCancel(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterCancelEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_AfterCancelDelegate != null) && (sinkHelper.m_AfterCancelDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to BeforeApply with its own advised helper.
		/// </summary>
		public void add_BeforeApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeApplyEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_BeforeApplyDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one BeforeApply subscription; with helpers [BeforeApply, BeforeApply] for the
		/// same handler, count is 2, so one call leaves the second sink connected.
		/// </summary>
		public void remove_BeforeApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeApplyEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_BeforeApplyDelegate != null) && (sinkHelper.m_BeforeApplyDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to AfterApply through a new helper and cookie.
		/// </summary>
		public void add_AfterApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterApplyEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_AfterApplyDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first AfterApply helper whose delegate equals the handler.
		/// </summary>
		public void remove_AfterApply(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterApplyEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_AfterApplyDelegate != null) && (sinkHelper.m_AfterApplyDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to BeforeEdit via a dedicated helper advised on the shared connection point.
		/// </summary>
		public void add_BeforeEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeEditEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_BeforeEditDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one BeforeEdit subscription; only the BeforeEdit field takes part in the match.
		/// </summary>
		public void remove_BeforeEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_BeforeEditEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_BeforeEditDelegate != null) && (sinkHelper.m_BeforeEditDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to AfterEdit via its own helper and cookie.
		/// </summary>
		public void add_AfterEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterEditEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_AfterEditDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes the first AfterEdit helper equal to the handler and releases the connection
		/// point if it was the only entry.
		/// </summary>
		public void remove_AfterEdit(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_AfterEditEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_AfterEditDelegate != null) && (sinkHelper.m_AfterEditDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to Validate; the handler goes into the helper's Validate field after Advise
		/// returns.
		/// </summary>
		public void add_Validate(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_ValidateEventHandler  handler)
		{
            FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper;
			int cookie;
			try
			{
				System.Threading.Monitor.Enter(this);
				if (m_ConnectionPoint == null)
					Init();

                sinkHelper = new FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper();
				cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_ValidateDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes one Validate subscription; as with the other remove methods, the lock is held
		/// for the whole search and unadvise.
		/// </summary>
		public void remove_Validate(FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_ValidateEventHandler  handler)
		{
			try
			{
				System.Threading.Monitor.Enter(this);

                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (FenveTor.IxvoRa.Interop.AMOmlUI.IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_ValidateDelegate != null) && (sinkHelper.m_ValidateDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

        /// <summary>
        /// The cast throws InvalidCastException when container does not implement
        /// IConnectionPointContainer, so construction fails early. No connection is made here; the
        /// first add does that through Init.
        /// </summary>
        public IAMPropertySheetCtlEvents_EventProvider(Object container)
        {
            // The false argument makes this a short weak reference, which stops tracking the
            // container once it becomes eligible for finalization.
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container, false);
        }


        /// <summary>
        /// Dispose takes no lock and does not walk the sink list or call Unadvise itself.
        /// </summary>
        public void Dispose()
        {
            // The MethodInfo comes from object, but Invoke dispatches virtually, so the Finalize
            // override of this instance's actual type runs.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
            // Called after the explicit finalizer run, so the garbage collector does not finalize
            // this instance a second time.
            GC.SuppressFinalize(this);
        }
	}
}
