/*
 * Lets managed code subscribe delegates to three COM events of a selections control. Each add
 * locates the COM connection point on first use (Init), creates a new sink helper, calls Advise on
 * it and records the returned cookie and the delegate; each remove finds the first helper whose
 * delegate equals the given one, calls Unadvise with its cookie, and releases the connection point
 * when that helper was the only one left. All three events share one helper list and one
 * connection point, and every add or remove runs under a lock on the provider instance.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    


    internal sealed partial class IAMSelectionsUIEvents_EventProvider : IAMSelectionsUIEvents_Event, IDisposable
    {
        /// <summary>
        /// Held weakly so subscriptions do not keep the COM object alive; only Init reads it.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// One entry per add call, for any of the three events; null before the first add and again
        /// after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet found or already released; every add checks it and calls Init when
        /// null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        // COM event sink provider for Event interface 
        // Used by the consumer to sink events from a COM object.
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
            Guid tmpGuid;
            byte[] tmpGuidData = new byte[16];
             tmpGuidData[0] = 96;
             tmpGuidData[1] = 0;
             tmpGuidData[2] = 15;
             tmpGuidData[3] = 108;
             tmpGuidData[4] = 37;
             tmpGuidData[5] = 206;
             tmpGuidData[6] = 210;
             tmpGuidData[7] = 17;
             tmpGuidData[8] = 155;
             tmpGuidData[9] = 121;
             tmpGuidData[10] = 0;
             tmpGuidData[11] = 128;
             tmpGuidData[12] = 72;
             tmpGuidData[13] = 238;
             tmpGuidData[14] = 197;
             tmpGuidData[15] = 169;
            tmpGuid = new Guid(tmpGuidData);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpGuid, out tmp);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            // Created together with the connection point, so after Init both are set.
            m_aEventSinkHelpers = (new ArrayList());
        }
        
        public void add_OnListEmpty(IAMSelectionsUIEvents_OnListEmptyEventHandler eventHandler)
        {
            IAMSelectionsUIEvents_SinkHelper eventSinkHelper;
            try 
            {
                // Locking on this serializes every add and remove, so the list and connection
                // point are never changed by two threads at once.
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IAMSelectionsUIEvents_SinkHelper());
                // A separate Advise per handler: adding two handlers gives two helpers with two
                // cookies. If Advise throws, nothing is added and finally still releases the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // Unadvise in the remove methods needs this cookie to cut exactly this
                // registration.
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnListEmptyDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_OnListEmpty(IAMSelectionsUIEvents_OnListEmptyEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                // Null when nothing is subscribed, so removing then does nothing; an unknown
                // handler likewise finds no match.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // Count is taken before any removal; the loop breaks right after the single
                    // RemoveAt, so the index never runs past the shrunken list.
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IAMSelectionsUIEvents_SinkHelper eventSinkHelper = ((IAMSelectionsUIEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate equality compares target and method, so a new delegate for the
                        // same method and object matches. If the same handler was added twice,
                        // each call removes only the first match.
                        if ((((eventSinkHelper.m_OnListEmptyDelegate != null) && eventSinkHelper.m_OnListEmptyDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // eventCount counts helpers of all three events. Example: one
                            // OnListEmpty and one OnListDblClk handler give 2, so removing the
                            // first only breaks; removing the second sees 1 and releases
                            // everything.
                            if ((eventCount > 1))
                            {
                                break;
                            }
                            else
                            {
                                // With both fields null afterwards, a later add calls Init again
                                // and gets a fresh connection point.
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
        
        public void add_OnListDblClk(IAMSelectionsUIEvents_OnListDblClkEventHandler eventHandler)
        {
            IAMSelectionsUIEvents_SinkHelper eventSinkHelper;
            try 
            {
                // Like add_OnListEmpty, but the handler goes into the helper's double-click field,
                // which remove_OnListDblClk compares against.
                System.Threading.Monitor.Enter(this);
                int cookie;
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IAMSelectionsUIEvents_SinkHelper());
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnListDblClkDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_OnListDblClk(IAMSelectionsUIEvents_OnListDblClkEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IAMSelectionsUIEvents_SinkHelper eventSinkHelper = ((IAMSelectionsUIEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((((eventSinkHelper.m_OnListDblClkDelegate != null) && eventSinkHelper.m_OnListDblClkDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The connection point is released only when the list held a single
                            // helper before this removal, whichever event that helper served.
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
        
        public void add_OnListItemChanged(IAMSelectionsUIEvents_OnListItemChangedEventHandler eventHandler)
        {
            IAMSelectionsUIEvents_SinkHelper eventSinkHelper;
            try 
            {
                System.Threading.Monitor.Enter(this);
                int cookie;
                // The first add of any event triggers Init; later adds for any event reuse the
                // same connection point.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                eventSinkHelper = (new IAMSelectionsUIEvents_SinkHelper());
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnListItemChangedDelegate = eventHandler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_OnListItemChanged(IAMSelectionsUIEvents_OnListItemChangedEventHandler eventHandler)
        {
            try 
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int eventCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < eventCount); index = (index + 1))
                    {
                        IAMSelectionsUIEvents_SinkHelper eventSinkHelper = ((IAMSelectionsUIEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if ((((eventSinkHelper.m_OnListItemChangedDelegate != null) && eventSinkHelper.m_OnListItemChangedDelegate.Equals(eventHandler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // RemoveAt runs before Unadvise; if Unadvise throws, the helper is
                            // already gone from the list and finally still releases the lock.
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
        
        public IAMSelectionsUIEvents_EventProvider(object pContainer)
        {
            object pTmp = pContainer;
            // The cast happens here, so an object that is not a connection-point container fails
            // at construction; with trackResurrection false the reference is cleared once the
            // object is unreachable.
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pTmp)), false);
        }
        
        public void Dispose()
        {
            // Runs the finalizer now through reflection, then suppresses it so it does not run
            // twice.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
