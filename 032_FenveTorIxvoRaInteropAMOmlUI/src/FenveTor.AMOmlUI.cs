/*
 * Lets managed code receive events from COM objects and call COM classes through interop. Each
 * sink helper implements an events interface and forwards every callback it receives to a stored
 * delegate. Each event provider connects these helpers to a COM connection point obtained from a
 * container, with one helper and one advise cookie for each handler added. The connection point is
 * looked up lazily on the first subscription and released when a removal empties the helper list,
 * so the next subscription looks it up again. The class wrappers declare extern members whose
 * calls the runtime forwards to the COM object, and the enums name numeric constants: error codes,
 * flag bits, styles, buttons and dispatch ids.
 */
namespace FenveTor.IxvoRa.Interop.AMOmlUI {
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;

    /// <summary>
    /// Implements the wizard UI events interface so a COM source can call into managed code.
    /// ClassInterfaceType.None means COM sees only the implemented interfaces and no class
    /// interface. The provider fills exactly one of the four delegate fields on each helper it
    /// creates, so each advise connection serves one managed handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IAMPropertyWizardUIEvents_SinkHelper : IAMPropertyWizardUIEvents {
        /// <summary>
        /// A null delegate field means this helper has no handler for that event, and the matching
        /// callback does nothing.
        /// </summary>
        public IAMPropertyWizardUIEvents_OnFinishEventHandler m_OnFinishDelegate;

        public IAMPropertyWizardUIEvents_OnCancelEventHandler m_OnCancelDelegate;

        public IAMPropertyWizardUIEvents_OnPrevEventHandler m_OnPrevDelegate;

        public IAMPropertyWizardUIEvents_OnNextEventHandler m_OnNextDelegate;

        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper; the provider passes it back
        /// to Unadvise to detach exactly this helper.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the COM source. The null check matters because a helper created for another
        /// event leaves this slot null.
        /// </summary>
        public void OnFinish() {
            if ((m_OnFinishDelegate != null)) {
                m_OnFinishDelegate();
            }
        }

        /// <summary>
        /// Same forwarding as OnFinish, for the cancel slot.
        /// </summary>
        public void OnCancel() {
            if ((m_OnCancelDelegate != null)) {
                m_OnCancelDelegate();
            }
        }

        /// <summary>
        /// Same forwarding as OnFinish, for the previous-page slot.
        /// </summary>
        public void OnPrev() {
            if ((m_OnPrevDelegate != null)) {
                m_OnPrevDelegate();
            }
        }

        /// <summary>
        /// Same forwarding as OnFinish, for the next-page slot.
        /// </summary>
        public void OnNext() {
            if ((m_OnNextDelegate != null)) {
                m_OnNextDelegate();
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates helpers; each starts with cookie 0 and no
        /// delegates, and the provider sets them after Advise succeeds.
        /// </summary>
        internal IAMPropertyWizardUIEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnFinishDelegate = null;
            m_OnCancelDelegate = null;
            m_OnPrevDelegate = null;
            m_OnNextDelegate = null;
        }
    }

    internal sealed partial class IAMPropertyWizardUIEvents_EventProvider : IAMPropertyWizardUIEvents_Event, IDisposable {
        /// <summary>
        /// Held weakly so the provider does not keep the COM container alive; Init reads Target
        /// only when it needs to connect.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Helpers currently advised on the connection point. Null before the first subscription
        /// and again after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected; every add accessor checks this to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point of the events interface whose id is in g,
        /// then starts an empty helper list. Runs only inside an add accessor, under the lock on
        /// this.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            System.Guid g = new System.Guid(new byte[] { 225, 12, 101, 224, 223, 61, 211, 17, 173, 16, 0, 128, 72, 238, 242, 170 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref g, out tmp);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            // A new list is created here because the remove accessors set the field to null when
            // they disconnect.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Custom accessors replace the default delegate field, so each handler becomes its own COM
        /// subscription instead of being combined into one delegate.
        /// </summary>
        public event IAMPropertyWizardUIEvents_OnFinishEventHandler OnFinish {
            add {
                try {
                    // The lock on this keeps the connection point and the helper list changing
                    // together when several threads add or remove handlers.
                    System.Threading.Monitor.Enter(this);
                    // Lazy connection: the first handler added, or the first after a full
                    // disconnect, triggers the lookup.
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMPropertyWizardUIEvents_SinkHelper helper = new IAMPropertyWizardUIEvents_SinkHelper();
                    int cookie = 0;
                    // Registers the helper with the COM source and receives its cookie. If Advise
                    // throws, the helper is never added to the list and the finally block still
                    // releases the lock.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // Until this line runs, a callback reaching the helper finds a null delegate
                    // and does nothing.
                    helper.m_OnFinishDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Searches the list in order for the first helper whose OnFinish delegate equals value
            // and detaches only that one. Example: list [A for finish, B for cancel], removing A
            // gives cnt 2, match at i 0, remove and Unadvise, then break with [B] left. With [A]
            // alone, cnt is 1, so the connection point is released too.
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    // A null list means nothing is connected, so removing a handler is a no-op, as
                    // is removing one that was never added.
                    if ((m_aEventSinkHelpers != null)) {
                        // cnt is read once; the loop breaks right after any removal, so shifted
                        // indexes are never read.
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMPropertyWizardUIEvents_SinkHelper helper = ((IAMPropertyWizardUIEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                // The two constant terms are always true, so a match needs a
                                // non-null delegate equal to value. Delegate.Equals compares
                                // target and method, so a handler added twice has two helpers and
                                // each removal detaches one.
                                if (((helper.m_OnFinishDelegate != null) 
                                            && (((helper.m_OnFinishDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    // The helper leaves the list before Unadvise, so it is gone
                                    // from the list even if Unadvise throws.
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // cnt above 1 means other helpers were still in the list, so
                                    // the connection point stays open.
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    // Releases the runtime wrapper for the connection point;
                                    // clearing both fields makes the next add call Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same add and remove logic as OnFinish, storing and matching the handler in the cancel
        /// slot.
        /// </summary>
        public event IAMPropertyWizardUIEvents_OnCancelEventHandler OnCancel {
            add {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMPropertyWizardUIEvents_SinkHelper helper = new IAMPropertyWizardUIEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnCancelDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_aEventSinkHelpers != null)) {
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMPropertyWizardUIEvents_SinkHelper helper = ((IAMPropertyWizardUIEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                if (((helper.m_OnCancelDelegate != null) 
                                            && (((helper.m_OnCancelDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same add and remove logic as OnFinish, storing and matching the handler in the
        /// previous-page slot.
        /// </summary>
        public event IAMPropertyWizardUIEvents_OnPrevEventHandler OnPrev {
            add {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMPropertyWizardUIEvents_SinkHelper helper = new IAMPropertyWizardUIEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnPrevDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_aEventSinkHelpers != null)) {
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMPropertyWizardUIEvents_SinkHelper helper = ((IAMPropertyWizardUIEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                if (((helper.m_OnPrevDelegate != null) 
                                            && (((helper.m_OnPrevDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same add and remove logic as OnFinish, storing and matching the handler in the next-page
        /// slot.
        /// </summary>
        public event IAMPropertyWizardUIEvents_OnNextEventHandler OnNext {
            add {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMPropertyWizardUIEvents_SinkHelper helper = new IAMPropertyWizardUIEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnNextDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_aEventSinkHelpers != null)) {
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMPropertyWizardUIEvents_SinkHelper helper = ((IAMPropertyWizardUIEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                if (((helper.m_OnNextDelegate != null) 
                                            && (((helper.m_OnNextDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException right away if pContainer does not implement
        /// IConnectionPointContainer. The false argument makes a short weak reference that does not
        /// track resurrection.
        /// </summary>
        public IAMPropertyWizardUIEvents_EventProvider(object pContainer) {
            m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer)), false);
        }

        /// <summary>
        /// Invokes Finalize on this instance through reflection, which dispatches to the most
        /// derived override, then tells the garbage collector not to run the finalizer again.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Implements the data source events interface with two delegate slots. The provider fills only
    /// one slot on each helper it creates.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IAMDataSourceEvents_SinkHelper : IAMDataSourceEvents {
        /// <summary>
        /// Null unless this helper was created for a property-changing handler.
        /// </summary>
        public IAMDataSourceEvents_OnPropertyChangingEventHandler m_OnPropertyChangingDelegate;

        public IAMDataSourceEvents_OnAppliedEventHandler m_OnAppliedDelegate;

        /// <summary>
        /// Advise cookie that the provider passes to Unadvise when this helper's handler is
        /// removed.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the property name and flag through unchanged; the meaning of lFlag is left to the
        /// handler.
        /// </summary>
        public void OnPropertyChanging(string bstrPropertyName, int lFlag) {
            if ((m_OnPropertyChangingDelegate != null)) {
                m_OnPropertyChangingDelegate(bstrPropertyName, lFlag);
            }
        }

        /// <summary>
        /// Same null-checked forwarding, for the applied slot.
        /// </summary>
        public void OnApplied() {
            if ((m_OnAppliedDelegate != null)) {
                m_OnAppliedDelegate();
            }
        }

        /// <summary>
        /// Starts with cookie 0 and no delegates; the provider fills them after Advise succeeds.
        /// </summary>
        internal IAMDataSourceEvents_SinkHelper() {
            m_dwCookie = 0;
            m_OnPropertyChangingDelegate = null;
            m_OnAppliedDelegate = null;
        }
    }

    internal sealed partial class IAMDataSourceEvents_EventProvider : IAMDataSourceEvents_Event, IDisposable {
        /// <summary>
        /// Weak so the provider does not keep the data source container alive.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Advised helpers; null before the first subscription and after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected; add accessors call Init when they see null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Same lookup as the wizard provider's Init, but the id in g selects the data source
        /// events interface.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            System.Guid g = new System.Guid(new byte[] { 125, 19, 217, 44, 64, 181, 66, 78, 157, 18, 172, 195, 100, 68, 25, 137 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref g, out tmp);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each added handler gets its own helper and cookie. Remove detaches the first helper
        /// whose delegate equals value and releases the connection point when that empties the
        /// list.
        /// </summary>
        public event IAMDataSourceEvents_OnPropertyChangingEventHandler OnPropertyChanging {
            add {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMDataSourceEvents_SinkHelper helper = new IAMDataSourceEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnPropertyChangingDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Under the same lock as add; a null list or a handler that is not found leaves
            // everything unchanged.
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_aEventSinkHelpers != null)) {
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMDataSourceEvents_SinkHelper helper = ((IAMDataSourceEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                if (((helper.m_OnPropertyChangingDelegate != null) 
                                            && (((helper.m_OnPropertyChangingDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Other helpers remain, so only this one is unadvised and the
                                    // connection stays open.
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    // The last helper is gone: release the wrapper and clear both
                                    // fields so the next add reconnects.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same add and remove logic as OnPropertyChanging, using the applied slot.
        /// </summary>
        public event IAMDataSourceEvents_OnAppliedEventHandler OnApplied {
            add {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    IAMDataSourceEvents_SinkHelper helper = new IAMDataSourceEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnAppliedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                try {
                    System.Threading.Monitor.Enter(this);
                    if ((m_aEventSinkHelpers != null)) {
                        int cnt = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < cnt)) {
                            do  {
                                IAMDataSourceEvents_SinkHelper helper = ((IAMDataSourceEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                if (((helper.m_OnAppliedDelegate != null) 
                                            && (((helper.m_OnAppliedDelegate.Equals(value) == true) 
                                            && (true == true)) 
                                            && (true != false)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                i = (i + 1);
                            }
                            while ((i < cnt));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Fails at construction with InvalidCastException if the object is not a connection point
        /// container.
        /// </summary>
        public IAMDataSourceEvents_EventProvider(object pContainer) {
            m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer)), false);
        }

        /// <summary>
        /// Runs Finalize through reflection, dispatching to the most derived override, then
        /// suppresses later finalization.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    [ComImport()]
    [Guid("B9A65821-B4CA-4696-8F3A-2A250DF364F7")]
    [TypeLibType((TypeLibTypeFlags.FHidden 
                | (TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FRestricted)))]
    [ComSourceInterfaces(typeof(IAMDataSourceEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class AMDataSourceClass : IAMDataSource3, AMDataSource, IAMDataSourceEvents_Event, IAMDataSource2, IAMDataSource, IAMExtensionHost2, IAMExtensionHost, IAMExtensionHostWrite {
        /// <summary>
        /// These extern members have no body; for a ComImport class the runtime forwards each call
        /// to the COM object. MarshalAs Struct marshals the return value as a VARIANT held in
        /// object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_PropertyValue([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName);

        /// <summary>
        /// The new value is passed by ref as a VARIANT, and the property name is passed as a BSTR.
        /// </summary>
        public virtual extern void set_PropertyValue([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Value);

        /// <summary>
        /// Reads the values of a whole property set by name; the result comes back as a VARIANT in
        /// object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_PropertySetValues([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertySetName);

        /// <summary>
        /// Writes the values of a whole property set, passed by ref as a VARIANT.
        /// </summary>
        public virtual extern void set_PropertySetValues([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertySetName, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Values);

        /// <summary>
        /// Forwarded to the COM object with no arguments; reached when called through the class
        /// reference.
        /// </summary>
        public virtual extern void ApplyPropertyValues();

        public virtual extern void RefreshPropertyValues();

        /// <summary>
        /// Reports whether the named property can be edited, as answered by the COM object.
        /// </summary>
        public virtual extern bool get_CanEditProperty([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_PropertyDef([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName);

        /// <summary>
        /// Explicit implementation, reachable only through an IAMDataSource2 reference; the indexer
        /// takes a property-set name and returns a VARIANT.
        /// </summary>
        extern object IAMDataSource2.this[[In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertySetName] {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Called instead of the public ApplyPropertyValues when the caller holds an IAMDataSource2
        /// reference.
        /// </summary>
        extern void IAMDataSource2.ApplyPropertyValues();

        /// <summary>
        /// Same explicit routing, for refresh through IAMDataSource2.
        /// </summary>
        extern void IAMDataSource2.RefreshPropertyValues();

        /// <summary>
        /// Indexer reachable only through an IAMDataSource reference, with the same set-name key
        /// and VARIANT result.
        /// </summary>
        extern object IAMDataSource.this[[In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertySetName] {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Explicit versions reached only through an IAMDataSource reference.
        /// </summary>
        extern void IAMDataSource.ApplyPropertyValues();

        extern void IAMDataSource.RefreshPropertyValues();

        /// <summary>
        /// Returned as IDispatch, so late-bound calls on the result go through dispatch ids.
        /// </summary>
        extern object IAMExtensionHost.CurrentObject {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// The handle is exposed as a 32-bit int.
        /// </summary>
        extern int IAMExtensionHost.hWnd {
            get;
        }

        /// <summary>
        /// Also returned as IDispatch and typed as object.
        /// </summary>
        extern object IAMExtensionHost.LogicExtensions {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// With ComImport and the Guid, new AMLoadObjectClass() asks COM to create the class with that
    /// CLSID; FCanCreate marks it as creatable.
    /// </summary>
    [ComImport()]
    [Guid("B86700D1-3846-11D3-9A9E-00104B42477D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AMLoadObjectClass : IAMLoadObject, AMLoadObject {
        /// <summary>
        /// DispId sets the id used for late-bound calls. The optional hParentWnd lets callers omit
        /// the window handle, which then passes 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object CreateObjectFromComRef([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMComRef lpAMComRef, [In()] [Optional()] [DefaultParameterValue(0)] int hParentWnd);

        /// <summary>
        /// Callers that omit VersionMS and VersionLS pass -1 for each, and an omitted hParentWnd
        /// passes 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object CreateObject([In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrClassID, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrURL, [In()] [Optional()] [DefaultParameterValue(-1)] int VersionMS, [In()] [Optional()] [DefaultParameterValue(-1)] int VersionLS, [In()] [Optional()] [DefaultParameterValue(0)] int hParentWnd);
    }

    /// <summary>
    /// Created through COM with the CLSID in the Guid attribute, the same way as AMLoadObjectClass.
    /// </summary>
    [Guid("CC3E9AF4-39B7-11D3-9AA0-00104B42477D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class AMExtensionInstallerClass : IAMExtensionInstaller, AMExtensionInstaller {
        /// <summary>
        /// Takes a parent window handle, a section object and a string, all forwarded unchanged to
        /// the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        public virtual extern void Init([In()] int hParentWnd, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMSection AMSection, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PortableExecutable);

        /// <summary>
        /// Takes the same window handle and section, plus an int index, all forwarded to the COM
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        public virtual extern void RegisterExtensions([In()] int hParentWnd, [In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMSection AMSection, [In()] int Indx);
    }

    /// <summary>
    /// Fifteen consecutive negative values, each one greater than the one above it, so an int code
    /// returned by the COM side can be cast to this enum and compared with these names.
    /// </summary>
    public enum AMM_OMCC_ERRORVALUES : int {

        AMINSTALLER_E_FILENOTFOUND = -2147201024,

        AMINSTALLER_E_INVALIDFILETYPE = -2147201023,

        AMINSTALLER_E_INVALIDSHARE = -2147201022,

        AMINSTALLER_E_NOACCESS_SHARE = -2147201021,

        AMINSTALLER_E_UPLOADFAILED = -2147201020,

        AMINSTALLER_E_SERVERBUSY = -2147201019,

        AMINSTALLER_E_NO_TYPELIB = -2147201018,

        AMINSTALLER_E_NO_HTMFILE = -2147201017,

        AMINSTALLER_E_DLLVERSION = -2147201016,

        AMLOADOBJECT_E_NOEXPERMISSION = -2147201015,

        AMUIPAGES_E_CANTAPPLY = -2147201014,

        AMOMLUI_E_PROPERTYREADONLY = -2147201013,

        AMOMLUI_E_INVALIDCOMMAND = -2147201012,

        AMUIPAGES_E_READONLY = -2147201011,

        AMOMLUI_E_EXTENSIONSINUSE = -2147201010,
    }

    /// <summary>
    /// Each member is a single bit: 1073741824 is 1 &lt;&lt; 30 and -2147483648 is the int sign bit
    /// 1 &lt;&lt; 31. Together they give -1073741824.
    /// </summary>
    public enum AMOFCLIFLAGS : int {

        AMOFCLI_NOTMDB = 1073741824,

        AMOFCLI_POSTPONEAPPLY = -2147483648,
    }

    /// <summary>
    /// AMEP_STYLE_TAB has the same value as AMEP_REGULAR, so formatting 0 may produce either name.
    /// </summary>
    public enum AMEP_STYLES : int {

        AMEP_REGULAR = 0,

        AMEP_WIZARD = 1,

        AMEP_STYLE_TAB = AMEP_REGULAR,
    }

    /// <summary>
    /// Powers of two that can be combined with OR; for example OK, CANCEL and APPLY together give
    /// 7.
    /// </summary>
    public enum AMPP_BUTTONS : int {

        AMPPB_OK = 1,

        AMPPB_CANCEL = 2,

        AMPPB_APPLY = 4,

        AMPPB_NEXT = 8,

        AMPPB_PREV = 16,

        AMPPB_FINISH = 32,

        AMPPB_EDIT = 64,
    }

    /// <summary>
    /// Dispatch ids for events. No member has the value 5, so casting 5 gives an unnamed enum
    /// value.
    /// </summary>
    public enum AMPSCTL_EVENTDISPIDS : int {

        AMPSCTL_EDID_ONOK = 1,

        AMPSCTL_EDID_ONCANCEL = 2,

        AMPSCTL_EDID_ONAPPLY = 3,

        AMPSCTL_EDID_ONEDIT = 4,

        AMPSCTL_EDID_ONPERM = 6,

        AMPSCTL_EDID_ONNAMECHANGED = 7,

        AMPSCTL_EDID_BEFOREOK = 8,

        AMPSCTL_EDID_AFTEROK = 9,

        AMPSCTL_EDID_BEFORECANCEL = 10,

        AMPSCTL_EDID_AFTERCANCEL = 11,

        AMPSCTL_EDID_BEFOREAPPLY = 12,

        AMPSCTL_EDID_AFTERAPPLY = 13,

        AMPSCTL_EDID_BEFOREEDIT = 14,

        AMPSCTL_EDID_AFTEREDIT = 15,

        AMPSCTL_EDID_VALIDATE = 16,
    }

    /// <summary>
    /// Single member with id 1.
    /// </summary>
    public enum AMEXPG_EVENTDISPIDS : int {

        AMEXPG_EDID_ONSZCHANGED = 1,
    }

    /// <summary>
    /// The AMECF members are distinct bits that can be combined, for example VISIBLE and ENABLED
    /// give 3, while ALLPAGES is 1 &lt;&lt; 12. The AMFATC members reuse the same values, with
    /// NOFLAGS as 0.
    /// </summary>
    public enum AMEXTCOM_FLAGS : int {

        AMECF_VISIBLE = 1,

        AMECF_ENABLED = 2,

        AMECF_CHECKED = 4,

        AMECF_SEPARATOR = 8,

        AMECF_ALLPAGES = 4096,

        AMFATC_NOFLAGS = 0,

        AMFATC_VISIBLE = AMECF_VISIBLE,

        AMFATC_ENABLED = AMECF_ENABLED,

        AMFATC_CHECKED = AMECF_CHECKED,

        AMFATC_SEPARATOR = AMECF_SEPARATOR,
    }
}
