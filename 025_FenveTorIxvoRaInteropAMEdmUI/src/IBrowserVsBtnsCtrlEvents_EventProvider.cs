/*
 * Connects managed handlers to four COM events of a browser buttons control:
 * ContextMenuBeforeShow, ContextMenuAfterShow, AskUserToSaveFile and CloseControl. The provider
 * keeps a weak reference to the COM source, finds its connection point the first time any handler
 * is added, and gives each added handler its own sink helper registered with Advise. Removing a
 * handler unregisters its helper with the stored cookie; removing the only remaining helper of any
 * kind releases the connection point and returns the provider to its initial state. Every add and
 * remove locks on the instance.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    


    internal sealed partial class IBrowserVsBtnsCtrlEvents_EventProvider : IBrowserVsBtnsCtrlEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak, so holding subscriptions does not keep the control alive; Init dereferences it and
        /// so requires the control to be still reachable.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Shared by all four events, in add order; its Count decides when the connection point is
        /// released.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Found once by Init and reused by every Advise and Unadvise until the last helper is
        /// removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        // COM event sink provider for Event interface 
        // Used by the consumer to sink events from a COM object.
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
            Guid tmpGuid;
            byte[] tmpGuidData = new byte[16];
             tmpGuidData[0] = 99;
             tmpGuidData[1] = 14;
             tmpGuidData[2] = 243;
             tmpGuidData[3] = 177;
             tmpGuidData[4] = 56;
             tmpGuidData[5] = 187;
             tmpGuidData[6] = 194;
             tmpGuidData[7] = 65;
             tmpGuidData[8] = 158;
             tmpGuidData[9] = 46;
             tmpGuidData[10] = 6;
             tmpGuidData[11] = 205;
             tmpGuidData[12] = 6;
             tmpGuidData[13] = 82;
             tmpGuidData[14] = 11;
             tmpGuidData[15] = 25;
            // The 16 bytes make up the event interface ID looked up on the container.
            tmpGuid = new Guid(tmpGuidData);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpGuid, out tmp);
            // Reached only when FindConnectionPoint succeeds; otherwise both fields stay null and
            // the next add tries again.
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            m_aEventSinkHelpers = (new ArrayList());
        }
        
        public void add_ContextMenuBeforeShow(IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler eventHandler)
        {
            IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper;
            try 
            {
                // The lock also covers Init, so two threads adding their first handlers at once
                // cannot both create a connection point.
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IBrowserVsBtnsCtrlEvents_SinkHelper());
                // Advise hands the COM object a reference to this helper; the returned cookie
                // identifies that one registration.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_ContextMenuBeforeShowDelegate = eventHandler;
                // Added only after Advise succeeds, so every list entry has a live registration
                // behind it.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ContextMenuBeforeShow(IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                // Before the first add or after the last removal the list is null and the method
                // returns without effect.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper = ((IBrowserVsBtnsCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate Equals compares invocation lists; passing the same method and
                        // target used when adding finds the helper, and only the first such helper
                        // is removed.
                        if ((((eventSinkHelper.m_ContextMenuBeforeShowDelegate != null) && eventSinkHelper.m_ContextMenuBeforeShowDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Worked case: three helpers in total give eventCount 3, so this
                            // removal just breaks and leaves two; only a removal from a one-helper
                            // list takes the else branch.
                            if ((eventCount > 1))
                            {
                                break;
                            }
                            else
                            {
                                // ReleaseComObject drops the runtime wrapper's reference to the
                                // connection point; nulling the fields makes the next add start
                                // over with Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void add_ContextMenuAfterShow(IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler eventHandler)
        {
            IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper;
            try 
            {
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Differs from add_ContextMenuBeforeShow only in which helper field receives the
                // handler; each add sets one handler field on a new helper.
                eventSinkHelper = (new IBrowserVsBtnsCtrlEvents_SinkHelper());
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_ContextMenuAfterShowDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ContextMenuAfterShow(IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper = ((IBrowserVsBtnsCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only the after-show field is compared; a helper added for another event
                        // is a separate list entry.
                        if ((((eventSinkHelper.m_ContextMenuAfterShowDelegate != null) && eventSinkHelper.m_ContextMenuAfterShowDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((eventCount > 1))
                            {
                                break;
                            }
                            else
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void add_AskUserToSaveFile(IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler eventHandler)
        {
            IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper;
            try 
            {
                // Registration is the same as for the other events; the answer value reaches the
                // handler through the sink helper's out parameter.
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IBrowserVsBtnsCtrlEvents_SinkHelper());
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_AskUserToSaveFileDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_AskUserToSaveFile(IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper = ((IBrowserVsBtnsCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((((eventSinkHelper.m_AskUserToSaveFileDelegate != null) && eventSinkHelper.m_AskUserToSaveFileDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            // The helper leaves the list before Unadvise is called, so if Unadvise
                            // throws the entry is still gone and finally releases the lock.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((eventCount > 1))
                            {
                                break;
                            }
                            else
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void add_CloseControl(IBrowserVsBtnsCtrlEvents_CloseControlEventHandler eventHandler)
        {
            IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper;
            try 
            {
                // A handler added twice here creates two helpers and must be removed twice.
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IBrowserVsBtnsCtrlEvents_SinkHelper());
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_CloseControlDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_CloseControl(IBrowserVsBtnsCtrlEvents_CloseControlEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IBrowserVsBtnsCtrlEvents_SinkHelper eventSinkHelper = ((IBrowserVsBtnsCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((((eventSinkHelper.m_CloseControlDelegate != null) && eventSinkHelper.m_CloseControlDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // eventCount is the count before RemoveAt, so reaching else means the
                            // list is now empty.
                            if ((eventCount > 1))
                            {
                                break;
                            }
                            else
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public IBrowserVsBtnsCtrlEvents_EventProvider(object pContainer)
        {
            object pTmp = pContainer;
            // Casting here makes a source without a connection-point container interface fail at
            // construction instead of at the first add.
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pTmp)), false);
        }
        
        public void Dispose()
        {
            // Reflection on Object.Finalize dispatches virtually, so this instance's finalizer
            // runs now; SuppressFinalize keeps the collector from running it again.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
