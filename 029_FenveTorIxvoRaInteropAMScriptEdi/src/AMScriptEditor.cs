/*
 * Declares the managed side of three COM event interfaces and a COM-imported font picker class.
 * For each event interface, an event provider keeps a weak link to the COM object that raises the
 * events. The first handler added looks up that object's connection point and starts an empty
 * list. Each added handler is then wrapped in its own sink helper and registered with Advise. The
 * helper keeps the cookie that Advise returns, so removing the handler can Unadvise exactly that
 * registration, and removing the last helper releases the connection point.
 */
using FenveTor.IxvoRa.Interop.AMScriptEditor;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    /// <summary>
    /// ClassInterfaceType.None gives COM no generated class interface, so the COM source reaches
    /// this sink only through the event interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAMStyleEditorEvents_SinkHelper : _IAMStyleEditorEvents
    {
        /// <summary>
        /// Starts null and is set only after Advise has returned. An event that arrives in between
        /// finds it null and is dropped by the check in OnStyleChanged.
        /// </summary>
        public _IAMStyleEditorEvents_OnStyleChangedEventHandler m_OnStyleChangedDelegate;

        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper. The provider's remove method
        /// passes it back to Unadvise, so each helper must keep the cookie of its own registration.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the COM event source through the event interface. It forwards to the single
        /// handler this helper wraps and does nothing when that handler is null.
        /// </summary>
        public void OnStyleChanged()
        {
            if (m_OnStyleChangedDelegate != null)
            {
                m_OnStyleChangedDelegate();
            }
        }

        /// <summary>
        /// Only the provider in this assembly creates helpers. It fills in the cookie and delegate
        /// after construction.
        /// </summary>
        internal _IAMStyleEditorEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnStyleChangedDelegate = null;
        }
    }

    internal sealed partial class _IAMStyleEditorEvents_EventProvider : _IAMStyleEditorEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak reference, created with trackResurrection false, so the provider does not keep the
        /// COM container alive. Init reads Target again on each call to find the connection point.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler, in the order added. It is null before the first
        /// add and again after the last helper is removed, and remove treats null as having nothing
        /// to undo.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Set by Init and cleared after the last helper is removed. Add checks it for null to
        /// decide whether the connection point must be looked up again.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point of the event interface whose 16-byte id is
        /// built below, then starts an empty helper list. It runs only under the provider's lock,
        /// from an add method, when no connection point is held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[16]
            {
                206,
                176,
                75,
                161,
                216,
                50,
                193,
                77,
                153,
                122,
                245,
                203,
                98,
                255,
                12,
                84
            });
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = (IConnectionPoint)ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every call registers a new, separate COM advise, even for a handler already added.
        /// Adding the same delegate twice yields two helpers and two cookies, and each remove drops
        /// only one.
        /// </summary>
        public void add_OnStyleChanged(_IAMStyleEditorEvents_OnStyleChangedEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                // The lock is on this instance, so adds and removes for every event of this
                // provider run one at a time. lockTaken becomes true only once the lock is held, and
                // the finally block releases the lock only in that case.
                Monitor.Enter(this, ref lockTaken);
                // Covers both the first add and an add after the last helper was removed, since
                // removal nulls the connection point and the list together.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMStyleEditorEvents_SinkHelper helper = new _IAMStyleEditorEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise throws, the helper has not yet been added to the list. The finally
                // block still releases the lock.
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnStyleChangedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Finds the first helper whose delegate equals the given one and undoes its advise. A
        /// handler that was never added, or whose helpers are all removed already, leaves
        /// everything unchanged.
        /// </summary>
        public void remove_OnStyleChanged(_IAMStyleEditorEvents_OnStyleChangedEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                // Null means no handler is currently advised, so there is nothing to Unadvise.
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                // The count is read before the loop. This is safe because the loop breaks right
                // after its single RemoveAt, so the list is never indexed after it shrinks.
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMStyleEditorEvents_SinkHelper helper = (_IAMStyleEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Delegate Equals compares target and method, so a new delegate built from the
                    // same instance method matches the one that was added.
                    if (helper.m_OnStyleChangedDelegate != null && helper.m_OnStyleChangedDelegate.Equals(handler))
                    {
                        // The helper leaves the list before Unadvise runs. If Unadvise throws, the
                        // list no longer refers to that cookie.
                        m_aEventSinkHelpers.RemoveAt(i);

                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count is the size before removal, so 1 means the list is now empty. The
                        // connection point is then released and both fields are nulled, and the
                        // next add calls Init again.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Casts the argument to IConnectionPointContainer at once, so an object that does not
        /// implement it fails here rather than on the first add.
        /// </summary>
        public _IAMStyleEditorEvents_EventProvider(object pContainer)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)pContainer, false);
        }

        /// <summary>
        /// Runs Finalize through reflection on this instance. GC.SuppressFinalize then keeps the
        /// garbage collector from finalizing the provider again later.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Same shape as the style editor sink. This one forwards the font-setting-changed event of the
    /// font picker's event interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IAMFontPickerEvents_SinkHelper : _IAMFontPickerEvents
    {
        /// <summary>
        /// Null until the provider assigns it after Advise. Events that arrive before then are
        /// ignored.
        /// </summary>
        public _IAMFontPickerEvents_OnFontSettingChangedEventHandler m_OnFontSettingChangedDelegate;

        /// <summary>
        /// Cookie from Advise, later given back to Unadvise by the font picker provider's remove
        /// method.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Entry point that the COM source calls. It invokes the wrapped handler if one is set.
        /// </summary>
        public void OnFontSettingChanged()
        {
            if (m_OnFontSettingChangedDelegate != null)
            {
                m_OnFontSettingChangedDelegate();
            }
        }

        internal _IAMFontPickerEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnFontSettingChangedDelegate = null;
        }
    }

    internal sealed partial class _IAMFontPickerEvents_EventProvider : _IAMFontPickerEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak link to the font picker object whose connection point this provider looks up.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Same lookup as the style editor provider, but with the id of the font picker event
        /// interface. A fresh helper list is created whenever a new connection point is obtained.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[16]
            {
                107,
                39,
                135,
                33,
                48,
                219,
                204,
                77,
                144,
                63,
                247,
                149,
                204,
                129,
                206,
                155
            });
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = (IConnectionPoint)ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Locks the provider, looks up the connection point if none is held, then advises a new
        /// helper that wraps only this handler.
        /// </summary>
        public void add_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMFontPickerEvents_SinkHelper helper = new _IAMFontPickerEvents_SinkHelper();
                int pdwCookie = 0;
                // The helper is passed to Advise before its delegate is set. The null check in
                // OnFontSettingChanged covers events that arrive in that gap.
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnFontSettingChangedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Undoes one earlier add of an equal delegate. When the last helper goes, it releases the
        /// connection point so a later add must look it up again.
        /// </summary>
        public void remove_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMFontPickerEvents_SinkHelper helper = (_IAMFontPickerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OnFontSettingChangedDelegate != null && helper.m_OnFontSettingChangedDelegate.Equals(handler))
                    {
                        // At most one helper is removed per call, because the loop breaks right
                        // after this match.
                        m_aEventSinkHelpers.RemoveAt(i);

                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // A count of 1 read before RemoveAt means no helpers remain.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The provider only stores the weak reference here. Nothing is advised until the first
        /// add.
        /// </summary>
        public _IAMFontPickerEvents_EventProvider(object pContainer)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)pContainer, false);
        }

        /// <summary>
        /// Same teardown as the other providers: Finalize runs now through reflection, and the
        /// collector is told not to run it again.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// One helper type serves all four script editor events. Each helper is advised on its own, so
    /// the COM source calls every method on every helper, but only the delegate its add method set
    /// is non-null, and the other three calls return without effect.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAMScriptEditorEvents_SinkHelper : _IAMScriptEditorEvents
    {
        /// <summary>
        /// Set only by add_OnScriptError. The provider's remove method also matches a helper by
        /// this field, so helpers made for other events are never taken for an OnScriptError
        /// registration.
        /// </summary>
        public _IAMScriptEditorEvents_OnScriptErrorEventHandler m_OnScriptErrorDelegate;

        public _IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler m_OnScriptValidationSucceededDelegate;

        public _IAMScriptEditorEvents_OnCaretMoveEventHandler m_OnCaretMoveDelegate;

        public _IAMScriptEditorEvents_OnScriptHostInvalidEventHandler m_OnScriptHostInvalidDelegate;

        /// <summary>
        /// Cookie for this helper's own advise. Unadvise with it removes only this helper's
        /// registration.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the error number, line, reason and text from the COM call to the handler
        /// unchanged.
        /// </summary>
        public void OnScriptError(int lErrorNumber, int lErrorLine, string bstrErrorReason, string bstrErrorText)
        {
            if (m_OnScriptErrorDelegate != null)
            {
                m_OnScriptErrorDelegate(lErrorNumber, lErrorLine, bstrErrorReason, bstrErrorText);
            }
        }

        public void OnScriptValidationSucceeded()
        {
            if (m_OnScriptValidationSucceededDelegate != null)
            {
                m_OnScriptValidationSucceededDelegate();
            }
        }

        /// <summary>
        /// Passes line and column through unchanged. Nothing here converts them or checks their
        /// range.
        /// </summary>
        public void OnCaretMove(int lLine, int lColumn)
        {
            if (m_OnCaretMoveDelegate != null)
            {
                m_OnCaretMoveDelegate(lLine, lColumn);
            }
        }

        public void OnScriptHostInvalid()
        {
            if (m_OnScriptHostInvalidDelegate != null)
            {
                m_OnScriptHostInvalidDelegate();
            }
        }

        /// <summary>
        /// All four delegates start null, so a helper responds only to the one event its add method
        /// assigns.
        /// </summary>
        internal _IAMScriptEditorEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnScriptErrorDelegate = null;
            m_OnScriptValidationSucceededDelegate = null;
            m_OnCaretMoveDelegate = null;
            m_OnScriptHostInvalidDelegate = null;
        }
    }

    internal sealed partial class _IAMScriptEditorEvents_EventProvider : _IAMScriptEditorEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak link to the script editor object, read by Init on each lookup.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Shared by all four event kinds. Its count, not the count for one event, decides when the
        /// connection point is released.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// One connection point serves all four events, because they belong to a single source
        /// interface.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the script editor event interface by its 16-byte id. This happens only under
        /// the provider's lock, when no connection point is held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[16]
            {
                123,
                39,
                121,
                3,
                85,
                241,
                113,
                65,
                159,
                172,
                253,
                139,
                229,
                44,
                60,
                153
            });
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = (IConnectionPoint)ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Advises a helper with only the OnScriptError delegate set.
        /// </summary>
        public void add_OnScriptError(_IAMScriptEditorEvents_OnScriptErrorEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMScriptEditorEvents_SinkHelper helper = new _IAMScriptEditorEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnScriptErrorDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Looks only at helpers whose OnScriptError delegate matches, then breaks after the first
        /// match.
        /// </summary>
        public void remove_OnScriptError(_IAMScriptEditorEvents_OnScriptErrorEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMScriptEditorEvents_SinkHelper helper = (_IAMScriptEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OnScriptErrorDelegate != null && helper.m_OnScriptErrorDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);

                        // Removes this helper's COM registration. Helpers for other events stay
                        // advised on the same connection point.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // Fires only if this was the last helper of any kind. For example, with
                        // one OnScriptError helper and one OnCaretMove helper, count is 2 and the
                        // connection point is kept.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern as add_OnScriptError, but the handler goes into the validation-succeeded
        /// delegate.
        /// </summary>
        public void add_OnScriptValidationSucceeded(_IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMScriptEditorEvents_SinkHelper helper = new _IAMScriptEditorEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnScriptValidationSucceededDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Matches on the validation-succeeded delegate. A null delegate in other helpers is
        /// skipped by the first half of the condition.
        /// </summary>
        public void remove_OnScriptValidationSucceeded(_IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMScriptEditorEvents_SinkHelper helper = (_IAMScriptEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OnScriptValidationSucceededDelegate != null && helper.m_OnScriptValidationSucceededDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);

                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // Releases the shared connection point only when the list held exactly one
                        // helper before removal.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Each caret-move handler gets its own advise and cookie. With n caret handlers, the COM
        /// source calls n helpers, plus any helpers for other events, whose OnCaretMove does
        /// nothing.
        /// </summary>
        public void add_OnCaretMove(_IAMScriptEditorEvents_OnCaretMoveEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMScriptEditorEvents_SinkHelper helper = new _IAMScriptEditorEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnCaretMoveDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the first helper whose caret-move delegate equals the given handler.
        /// </summary>
        public void remove_OnCaretMove(_IAMScriptEditorEvents_OnCaretMoveEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMScriptEditorEvents_SinkHelper helper = (_IAMScriptEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OnCaretMoveDelegate != null && helper.m_OnCaretMoveDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);

                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // Same last-helper rule. After this, m_ConnectionPoint is null, and the
                        // next add of any event kind runs Init again.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Wraps a script-host-invalid handler the same way. The lock makes it wait for any other
        /// add or remove on this provider.
        /// </summary>
        public void add_OnScriptHostInvalid(_IAMScriptEditorEvents_OnScriptHostInvalidEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IAMScriptEditorEvents_SinkHelper helper = new _IAMScriptEditorEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_OnScriptHostInvalidDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Matches on the script-host-invalid delegate and undoes only that helper's advise.
        /// </summary>
        public void remove_OnScriptHostInvalid(_IAMScriptEditorEvents_OnScriptHostInvalidEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }

                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    _IAMScriptEditorEvents_SinkHelper helper = (_IAMScriptEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_OnScriptHostInvalidDelegate != null && helper.m_OnScriptHostInvalidDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);

                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count was taken before RemoveAt, so a value of 1 means the list is now
                        // empty.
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
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Fails at once with an InvalidCastException if the argument is not an
        /// IConnectionPointContainer.
        /// </summary>
        public _IAMScriptEditorEvents_EventProvider(object pContainer)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)pContainer, false);
        }

        /// <summary>
        /// Runs Finalize through reflection, then suppresses later finalization of this provider.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Names controls of the font picker. It is passed to EnableControl.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public enum AMFONTPICKERCTLS
    {
        /// <summary>
        /// Numbering starts at 1, and each later member is one more, so AM_FONT_SIZE is 2,
        /// AM_FONT_COLOR 3, AM_FONT_BOLD 4 and AM_FONT_ITALIC 5. None of the members is 0.
        /// </summary>
        AM_FONT_FACE = 1,
        AM_FONT_SIZE,
        AM_FONT_COLOR,
        AM_FONT_BOLD,
        AM_FONT_ITALIC
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMScriptEditor._IAMFontPickerEvents\0\0")]
    [Guid("0948AF41-20CC-440B-B3C5-96CEBF09FABC")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class AMFontPickerClass : IAMFontPicker, AMFontPicker, _IAMFontPickerEvents_Event
    {
        /// <summary>
        /// extern with InternalCall has no managed body. Because the class is ComImport, the
        /// runtime forwards the call to the COM object, and the DispId gives the dispatch id of the
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void SetAttributes([In][MarshalAs(UnmanagedType.BStr)] string bstrFace, [In] int lSize, [In] int Color, [In] int fBold, [In] int fItalic, [In] int fSysColor);

        /// <summary>
        /// ComAliasName records the type library name of the enum parameter. The value is passed as
        /// the enum's integer, from 1 to 5 for the declared members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void EnableControl([In][ComAliasName("FenveTor.IxvoRa.Interop.AMScriptEditor.AMFONTPICKERCTLS")] AMFONTPICKERCTLS ctl, [In] bool fEnable);
    }
}
