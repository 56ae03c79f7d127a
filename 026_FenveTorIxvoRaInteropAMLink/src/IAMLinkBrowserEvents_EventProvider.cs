/*
 * Connects a COM object's outgoing event interface to .NET delegates through the standard
 * connection-point protocol. The constructor keeps only a weak reference to the COM container. The
 * first add_ call looks up the connection point and creates the list of sink helpers. Each add_
 * call subscribes one new sink helper that carries a single delegate, and records the cookie COM
 * returns. The matching remove_ finds that helper and unadvises it by cookie; when it was the last
 * one, it releases the connection point so a later add_ starts over through Init. Every add_ and
 * remove_ method locks on this instance, so one thread at a time changes the connection point and
 * the list.
 */
#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMLink {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    internal sealed partial class IAMLinkBrowserEvents_EventProvider : System.IDisposable {
        /// <summary>
        /// Looks up the connection point for the event interface identified by the GUID built from
        /// these sixteen bytes, and starts an empty helper list. Callers run it under the instance
        /// lock only when m_ConnectionPoint is null. The container is read through the weak
        /// reference; if it has already been collected, Target is null and the lookup throws
        /// instead of yielding a connection point.
        /// </summary>
        private void Init() {
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            Guid connectionGuid = new System.Guid(new byte[] {
                        183,
                        188,
                        68,
                        36,
                        197,
                        10,
                        132,
                        77,
                        170,
                        162,
                        220,
                        255,
                        172,
                        54,
                        144,
                        76});
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref connectionGuid, out tempConnectionPoint);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
            // A fresh list replaces any earlier one; the remove_ methods set it to null when the
            // last sink is unadvised.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one handler. Each call advises a separate sink helper, so adding the same
        /// handler twice creates two COM subscriptions, and each needs its own remove call.
        /// </summary>
        public void add_OnCanExecuteCommand(IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler handler) {
            // Locking on this serializes the add_ and remove_ calls; the finally block releases
            // the lock even if Init or Advise throws.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                // The helper carries only this one delegate and its other delegate fields stay
                // null, which is how the remove_ methods tell which event a helper serves.
                IAMLinkBrowserEvents_SinkHelper helper = new IAMLinkBrowserEvents_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the COM source and returns the cookie that identifies
                // this subscription, which Unadvise needs later. If Advise throws, the helper is
                // never added to the list.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCanExecuteCommandDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Undoes one earlier add: the first helper whose OnCanExecuteCommand delegate equals the
        /// handler (same target and method) is removed and unadvised. A handler that was never
        /// added, or a call when no sink is connected, changes nothing.
        /// </summary>
        public void remove_OnCanExecuteCommand(IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    // count is read before RemoveAt, so count <= 1 below means the list held only
                    // the helper being removed. Example: with two helpers, removing one sees count
                    // 2 and keeps the connection point; removing the other then sees count 1 and
                    // releases it.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        IAMLinkBrowserEvents_SinkHelper helper = ((IAMLinkBrowserEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OnCanExecuteCommandDelegate != null) 
                                    && helper.m_OnCanExecuteCommandDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count <= 1)) {
                                // With no sinks left, the COM connection point is released and
                                // both fields are reset to null, so the next add_ call runs Init
                                // again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stopping at the first match removes one subscription per call, and
                            // the loop never reads an index after RemoveAt has shifted the
                            // elements.
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same subscribe steps as add_OnCanExecuteCommand, storing the handler in the
        /// OnExecuteCommand delegate field.
        /// </summary>
        public void add_OnExecuteCommand(IAMLinkBrowserEvents_OnExecuteCommandEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                IAMLinkBrowserEvents_SinkHelper helper = new IAMLinkBrowserEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnExecuteCommandDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same removal steps as remove_OnCanExecuteCommand, matching only on the OnExecuteCommand
        /// field, so a handler registered for another event is not unadvised here.
        /// </summary>
        public void remove_OnExecuteCommand(IAMLinkBrowserEvents_OnExecuteCommandEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        IAMLinkBrowserEvents_SinkHelper helper = ((IAMLinkBrowserEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OnExecuteCommandDelegate != null) 
                                    && helper.m_OnExecuteCommandDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same subscribe steps as the other add_ methods, storing the handler in the
        /// OnSelectionChange delegate field.
        /// </summary>
        public void add_OnSelectionChange(IAMLinkBrowserEvents_OnSelectionChangeEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                IAMLinkBrowserEvents_SinkHelper helper = new IAMLinkBrowserEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnSelectionChangeDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same removal steps as the other remove_ methods, matching only on the OnSelectionChange
        /// field; the last removal releases the connection point.
        /// </summary>
        public void remove_OnSelectionChange(IAMLinkBrowserEvents_OnSelectionChangeEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        IAMLinkBrowserEvents_SinkHelper helper = ((IAMLinkBrowserEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OnSelectionChangeDelegate != null) 
                                    && helper.m_OnSelectionChangeDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same subscribe steps as the other add_ methods, storing the handler in the OnItemExpand
        /// delegate field.
        /// </summary>
        public void add_OnItemExpand(IAMLinkBrowserEvents_OnItemExpandEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                IAMLinkBrowserEvents_SinkHelper helper = new IAMLinkBrowserEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnItemExpandDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same removal steps as the other remove_ methods, matching only on the OnItemExpand
        /// field; the last removal releases the connection point.
        /// </summary>
        public void remove_OnItemExpand(IAMLinkBrowserEvents_OnItemExpandEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        IAMLinkBrowserEvents_SinkHelper helper = ((IAMLinkBrowserEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OnItemExpandDelegate != null) 
                                    && helper.m_OnItemExpandDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        /// <summary>
        /// Keeps only a weak reference to the COM container that does not track resurrection, so
        /// this provider does not keep the container alive. The cast throws InvalidCastException
        /// when container does not implement IConnectionPointContainer. Nothing is looked up until
        /// the first add_ call.
        /// </summary>
        public IAMLinkBrowserEvents_EventProvider(object container) {
            m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Unadvises every sink and releases the connection point now.
        /// </summary>
        public void Dispose() {
            DisconnectAllSinks();
            // Tells the garbage collector not to run a finalizer for this object after an explicit
            // Dispose.
            System.GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
