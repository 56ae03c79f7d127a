/*
 * Bridges the COM connection-point event model to .NET events for the compare control's event
 * interface. Adding a handler to any event first finds the container's connection point through
 * Init if none is held. It then creates one sink helper for that handler, advises it, and keeps
 * the helper and its cookie in a list shared by all events. Removing a handler unadvises and drops
 * the first helper holding an equal delegate. When the last helper of any event goes, the
 * connection point is released and both fields return to null, so the next add starts over with
 * Init. Every accessor locks on the provider, which serializes changes to this shared state.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    internal sealed partial class _IAMCompareEvents_EventProvider : _IAMCompareEvents_Event, IDisposable
    {
        /// <summary>
        /// The argument is cast to IConnectionPointContainer right away, so an object without that
        /// interface fails here with InvalidCastException rather than at the first handler add.
        /// Only a weak reference is kept, so the provider does not keep the container alive, and
        /// nothing talks to the COM side until Init runs.
        /// </summary>
        public _IAMCompareEvents_EventProvider( Object connectionPointContainer )
        {
            m_wkConnectionPointContainer = new WeakReference( (IConnectionPointContainer)connectionPointContainer );
        }

        /// <summary>
        /// Called only from add accessors, inside the lock, while m_ConnectionPoint is null: before
        /// the first handler, or after the last one was removed. If the container has been
        /// collected, Target is null and the call throws NullReferenceException. A failed
        /// FindConnectionPoint surfaces its HRESULT as an exception, and then neither field is set.
        /// </summary>
        private void Init()
        {
            // Get the connection point.
            IConnectionPoint pCP = null;
            // The interface ID passed to FindConnectionPoint; the connection point it finds is the
            // one every sink helper in this class is advised on.
            Guid iid = new Guid( 0xf8a86686, 0x98c9, 0x11d2, 0xae, 0x8e, 0x00, 0x80, 0x48, 0xec, 0x3e, 0x75 );
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint( ref iid, out pCP );
            // Both fields are assigned only after the lookup returns, so a failed lookup leaves
            // the provider unchanged and the next add tries Init again.
            m_ConnectionPoint = pCP;

            // A fresh empty list; when Init runs the list is already null, because it is created
            // only here and cleared together with the connection point.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// These accessors set the pattern that every later event repeats, differing only in which
        /// delegate field of the sink helper they set and compare.
        /// </summary>
        public event _IAMCompareEvents_HelpGenerateEventHandler HelpGenerate
        {
            add
            {
                // Locks on the provider itself, so concurrent add and remove calls on any of its
                // events take turns over the shared list and connection point.
                lock ( this )
                {
                    // Lazy setup: the first add for any event, or the first add after all handlers
                    // were removed, looks up the connection point.
                    if ( m_ConnectionPoint == null)
                        Init();

                    // One helper per added handler; with three handlers, even on the same event,
                    // the COM side holds three separate advises.
                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    // Advise runs before the helper joins the list; if it throws, the helper is
                    // not stored and the list keeps its earlier contents.
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    // The cookie identifies this one connection, and remove later passes it to
                    // Unadvise.
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_HelpGenerateDelegate = value;
                    // Duplicates are allowed: adding the same delegate twice stores two helpers,
                    // and each needs its own remove.
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    // A remove before any add, or after the last handler was removed, finds a null
                    // list and does nothing.
                    if ( m_aEventSinkHelpers == null)
                        return;

                    // count is read before anything is removed; comparing it with 1 below tells
                    // whether the matched helper is the only one in the list.
                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        // Helpers added through other events have this field null and are skipped.
                        // Delegate Equals compares target and method, so a separately created
                        // delegate for the same method on the same object also matches. A helper
                        // added with a null value is never matched here.
                        if ( (eventSinkHelper.m_HelpGenerateDelegate != null)  &&  (eventSinkHelper.m_HelpGenerateDelegate.Equals( value ) == true) )
                        {
                            // The helper leaves the list before Unadvise runs, so if Unadvise
                            // throws, the helper and its cookie are already gone from the list.
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            // Example: with one HelpGenerate helper and one ViewCompleted helper,
                            // count is 2, so removing the HelpGenerate one keeps the connection.
                            // Removing the ViewCompleted one next sees count 1 and releases it.
                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                // Both fields go back to null together. In that state the next add
                                // calls Init and the next remove returns early.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Stops at the first match: the list was just shortened, so count is
                            // now out of date, and any further equal helper stays for a later
                            // remove.
                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Same add and remove steps as HelpGenerate, keyed on m_LeftBrowseButtonClickedDelegate. A
        /// handler added here can only be removed through this event, because remove compares only
        /// this event's field.
        /// </summary>
        public event _IAMCompareEvents_LeftBrowseButtonClickedEventHandler LeftBrowseButtonClicked
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_LeftBrowseButtonClickedDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_LeftBrowseButtonClickedDelegate != null)  &&  (eventSinkHelper.m_LeftBrowseButtonClickedDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Same steps again, using m_RightBrowseButtonClickedDelegate. Every helper, whatever its
        /// event, is advised on the one connection point that Init found.
        /// </summary>
        public event _IAMCompareEvents_RightBrowseButtonClickedEventHandler RightBrowseButtonClicked
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_RightBrowseButtonClickedDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_RightBrowseButtonClickedDelegate != null)  &&  (eventSinkHelper.m_RightBrowseButtonClickedDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Same pattern with m_CompareCompletedDelegate. Example: adding handler A twice and then
        /// removing A once leaves one CompareCompleted helper; that remove sees count 2, so the
        /// connection point stays.
        /// </summary>
        public event _IAMCompareEvents_CompareCompletedEventHandler CompareCompleted
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_CompareCompletedDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_CompareCompletedDelegate != null)  &&  (eventSinkHelper.m_CompareCompletedDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Same pattern with m_SubFileOperationDelegate. Removing a handler that was never added
        /// scans every helper, finds no match and changes nothing.
        /// </summary>
        public event _IAMCompareEvents_SubFileOperationEventHandler SubFileOperation
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_SubFileOperationDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_SubFileOperationDelegate != null)  &&  (eventSinkHelper.m_SubFileOperationDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Same pattern with m_BeforeContextMenuDelegate. The search runs in list order, so with
        /// duplicates the earliest-added helper is the one removed.
        /// </summary>
        public event _IAMCompareEvents_BeforeContextMenuEventHandler BeforeContextMenu
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_BeforeContextMenuDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_BeforeContextMenuDelegate != null)  &&  (eventSinkHelper.m_BeforeContextMenuDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_AfterContextMenuEventHandler AfterContextMenu
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    // As in the other add accessors, the connection is made before the delegate is
                    // stored, and the helper is listed only once Advise has returned a cookie.
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_AfterContextMenuDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_AfterContextMenuDelegate != null)  &&  (eventSinkHelper.m_AfterContextMenuDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_ChangingActivePaneEventHandler ChangingActivePane
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_ChangingActivePaneDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_ChangingActivePaneDelegate != null)  &&  (eventSinkHelper.m_ChangingActivePaneDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            // count == 1 here means no helper for any event remains after this
                            // removal, not just none for ChangingActivePane.
                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_ChangeActivePaneEventHandler ChangeActivePane
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_ChangeActivePaneDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                // Same lock as add, so this remove cannot run between another thread's Init and
                // its Advise.
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_ChangeActivePaneDelegate != null)  &&  (eventSinkHelper.m_ChangeActivePaneDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_ChangeCmdInfoEventHandler ChangeCmdInfo
        {
            add
            {
                lock ( this )
                {
                    // Init is skipped while any helper is held, because m_ConnectionPoint then
                    // stays non-null.
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_ChangeCmdInfoDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_ChangeCmdInfoDelegate != null)  &&  (eventSinkHelper.m_ChangeCmdInfoDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_ViewCompletedEventHandler ViewCompleted
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_ViewCompletedDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_ViewCompletedDelegate != null)  &&  (eventSinkHelper.m_ViewCompletedDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            // Unadvise takes the cookie saved at add time; the helper object
                            // itself is not passed back to the connection point.
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_DataPathChangedEventHandler DataPathChanged
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_DataPathChangedDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_DataPathChangedDelegate != null)  &&  (eventSinkHelper.m_DataPathChangedDelegate.Equals( value ) == true) )
                        {
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                // Once this runs, a later add calls Init and looks the connection
                                // point up again through the weakly held container.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        public event _IAMCompareEvents_OnDropFileEventHandler OnDropFile
        {
            add
            {
                lock ( this )
                {
                    if ( m_ConnectionPoint == null)
                        Init();

                    _IAMCompareEvents_SinkHelper eventSinkHelper = new _IAMCompareEvents_SinkHelper();
                    int cookie;
                    m_ConnectionPoint.Advise( eventSinkHelper, out cookie );
                    eventSinkHelper.m_dwCookie = cookie;
                    eventSinkHelper.m_OnDropFileDelegate = value;
                    m_aEventSinkHelpers.Add( eventSinkHelper );
                }
            }
            remove
            {
                lock ( this )
                {
                    if ( m_aEventSinkHelpers == null)
                        return;

                    int count = m_aEventSinkHelpers.Count;
                    for ( int index = 0; index < count; index++ )
                    {
                        _IAMCompareEvents_SinkHelper eventSinkHelper = (_IAMCompareEvents_SinkHelper)m_aEventSinkHelpers[ index ];

                        if ( (eventSinkHelper.m_OnDropFileDelegate != null)  &&  (eventSinkHelper.m_OnDropFileDelegate.Equals( value ) == true) )
                        {
                            // Removal happens under the same lock and in the same order as for
                            // every other event: drop from the list first, then unadvise, then
                            // release if it was the last.
                            m_aEventSinkHelpers.RemoveAt( index );
                            m_ConnectionPoint.Unadvise( eventSinkHelper.m_dwCookie );

                            if ( count == 1 )
                            {
                                // removing last event handler, then cleanup
                                Marshal.ReleaseComObject( m_ConnectionPoint );
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    } // for
                }
            }
        }

        /// <summary>
        /// Forwards to the Dispose(bool) overload with true and then calls GC.SuppressFinalize, so
        /// the runtime skips finalizing this instance. If Dispose(true) throws, the suppression
        /// step is not reached.
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        #region Private Variables
        /// <summary>
        /// Weak, so the provider never keeps the container alive; Init reads Target each time it
        /// runs.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds the sink helpers of every event in one list, in add order. It is null until the
        /// first add and again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first add and after the last remove. Whenever it is null the list is
        /// null too, which is why add tests this field and remove tests the list.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        #endregion
    }
}
