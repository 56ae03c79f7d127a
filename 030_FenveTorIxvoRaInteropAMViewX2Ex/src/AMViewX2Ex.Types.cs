// Types of the AMViewX2Ex type library (viewer and compare ActiveX controls) that this part's
// classes and 002's AxHost wrappers use but that were not shipped with it: the compare control's
// interface and coclass interface, the viewer control's interface, coclass interface and coclass,
// the command and error-info interfaces the events carry, and the .NET event views of both source
// interfaces (their events are those the event providers implement).
// Where the shipped code gives no IID or CLSID, a fixed name-based one stands in.
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // The compare control's dual interface: the members AxAMCompare forwards to, with its DispIds.
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E05"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICompareControlEx
    {
        /// <summary>
        /// ComImport with no InterfaceType makes this a dual interface, so declaration order is the
        /// vtable order (a get and a set take one slot each); adding, removing or reordering
        /// members shifts every later slot, while the DispIds serve late-bound calls.
        /// </summary>
        [DispId(1)] string AppName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)] string CompanyName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)] string HelpFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(4)] string LeftDocPath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5)] string RightDocPath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6)] string ViewOptProfile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(7)] string LeftDisplayName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(8)] string RightDisplayName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Typed int rather than bool, so these two pass the control's integer value as is, while
        /// the bool properties below cross as VARIANT_BOOL, the COM interop default for bool.
        /// </summary>
        [DispId(9)] int BrowseButtonsVisible { get; [param: In] set; }
        [DispId(10)] int OLEDropAllowed { get; [param: In] set; }
        /// <summary>
        /// PrintDiff and Compare take plain int flags; which values the control accepts is not
        /// checked here.
        /// </summary>
        [DispId(11)] void PrintDiff([In] int pdf);
        [DispId(12)] void Compare(int lFlags);
        /// <summary>
        /// The enumerator comes back through an out parameter as an interface pointer;
        /// IEnumCommands declares no members, so through these types it can only be held or passed
        /// on.
        /// </summary>
        [DispId(13)] void EnumCommands([In] int lCmdID, [MarshalAs(UnmanagedType.Interface)] out IEnumCommands ppCommands);
        /// <summary>
        /// Parameters and result travel as VARIANTs (MarshalAs Struct on object); the ref and out
        /// forms mean a caller passes variables, e.g. object p = null; ExecuteCmd(cmd, ref p, out
        /// object r);.
        /// </summary>
        [DispId(14)] void ExecuteCmd([In] uint nCmd, [In, MarshalAs(UnmanagedType.Struct)] ref object pvarParams, [MarshalAs(UnmanagedType.Struct)] out object pvarResult);
        [DispId(15)] int ActivePane { get; [param: In] set; }
        [DispId(16)] bool ViewerToolbarVisible { get; [param: In] set; }
        /// <summary>
        /// PutProperty and GetProperty address a property by a VARIANT ID value rather than by a
        /// DispId.
        /// </summary>
        [DispId(17)] void PutProperty([In, MarshalAs(UnmanagedType.Struct)] ref object pvarID, [In, MarshalAs(UnmanagedType.Struct)] ref object pvarValue);
        /// <summary>
        /// Optional lets a caller leave pvarDefault out; for an object parameter of a COM interface
        /// the C# compiler then passes Type.Missing.
        /// </summary>
        [DispId(18)] [return: MarshalAs(UnmanagedType.Struct)] object GetProperty([In, MarshalAs(UnmanagedType.Struct)] ref object pvarID, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object pvarDefault);
        /// <summary>
        /// Each DispId here must equal the one the control uses for the member; AMCompareClass
        /// repeats the same numbers, so the two lists must be changed together.
        /// </summary>
        [DispId(0x60020000)] int Index { get; [param: In] set; }
        /// <summary>
        /// Negative DispIds are the OLE stock-property IDs, which containers use for standard
        /// properties such as TabStop and Enabled.
        /// </summary>
        [DispId(-516)] bool TabStop { get; [param: In] set; }
        [DispId(-514)] bool Enabled { get; [param: In] set; }
        /// <summary>
        /// Typed uint, so a color crosses as its raw 32-bit value with no conversion from
        /// System.Drawing.Color.
        /// </summary>
        [DispId(-501)] uint BackColor { get; [param: In] set; }
        [DispId(-504)] int BorderStyle { get; [param: In] set; }
        [DispId(-505)] int BorderWidth { get; [param: In] set; }
        /// <summary>
        /// Read-only; IntPtr keeps the window handle at pointer width in both 32-bit and 64-bit
        /// processes.
        /// </summary>
        [DispId(-515)] IntPtr HWND { get; }
        [DispId(-519)] bool BorderVisible { get; [param: In] set; }
    }

    /// <summary>
    /// Same IID as ICompareControlEx, so casting an object to AMCompare queries for that interface;
    /// CoClass lets new AMCompare() create AMCompareClass, and _IAMCompareEvents_Event adds the
    /// control's events to the type.
    /// </summary>
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E05"), CoClass(typeof(AMCompareClass))]
    public interface AMCompare : ICompareControlEx, _IAMCompareEvents_Event { }

    // The members of ICompareControlEx and _IAMCompareEvents_Event that the shipped coclass does not list.
    public partial class AMCompareClass
    {
        /// <summary>
        /// These properties repeat ICompareControlEx name for name with the same DispIds and
        /// marshalling; extern with InternalCall means they have no managed body.
        /// </summary>
        [DispId(1)] public virtual extern string AppName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)] public virtual extern string CompanyName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)] public virtual extern string HelpFile { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(4)] public virtual extern string LeftDocPath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5)] public virtual extern string RightDocPath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6)] public virtual extern string ViewOptProfile { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(7)] public virtual extern string LeftDisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(8)] public virtual extern string RightDisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(9)] public virtual extern int BrowseButtonsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(10)] public virtual extern int OLEDropAllowed { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(15)] public virtual extern int ActivePane { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(16)] public virtual extern bool ViewerToolbarVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x60020000)] public virtual extern int Index { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-516)] public virtual extern bool TabStop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-514)] public virtual extern bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-501)] public virtual extern uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-504)] public virtual extern int BorderStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-505)] public virtual extern int BorderWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(-515)] public virtual extern IntPtr HWND { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(-519)] public virtual extern bool BorderVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        // The control's events, added and removed through _IAMCompareEvents_EventProvider.
        public virtual extern event _IAMCompareEvents_HelpGenerateEventHandler HelpGenerate;
        /// <summary>
        /// With HelpGenerate above, these thirteen events match _IAMCompareEvents_Event in name,
        /// delegate type and order; an event added there needs a matching line here.
        /// </summary>
        public virtual extern event _IAMCompareEvents_LeftBrowseButtonClickedEventHandler LeftBrowseButtonClicked;
        public virtual extern event _IAMCompareEvents_RightBrowseButtonClickedEventHandler RightBrowseButtonClicked;
        public virtual extern event _IAMCompareEvents_CompareCompletedEventHandler CompareCompleted;
        public virtual extern event _IAMCompareEvents_SubFileOperationEventHandler SubFileOperation;
        public virtual extern event _IAMCompareEvents_BeforeContextMenuEventHandler BeforeContextMenu;
        public virtual extern event _IAMCompareEvents_AfterContextMenuEventHandler AfterContextMenu;
        public virtual extern event _IAMCompareEvents_ChangingActivePaneEventHandler ChangingActivePane;
        public virtual extern event _IAMCompareEvents_ChangeActivePaneEventHandler ChangeActivePane;
        public virtual extern event _IAMCompareEvents_ChangeCmdInfoEventHandler ChangeCmdInfo;
        public virtual extern event _IAMCompareEvents_ViewCompletedEventHandler ViewCompleted;
        public virtual extern event _IAMCompareEvents_DataPathChangedEventHandler DataPathChanged;
        public virtual extern event _IAMCompareEvents_OnDropFileEventHandler OnDropFile;
    }

    // The viewer control. No caller uses a member of its own interface; its events reach AxAMViewX
    // through _IAMViewXEvents.
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E01"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMViewX
    {
    }

    /// <summary>
    /// Carries IAMViewX's IID, so a cast queries for that interface; CoClass makes new AMViewX()
    /// instantiate AMViewXClass, and _IAMViewXEvents_Event supplies the viewer's events.
    /// </summary>
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E01"), CoClass(typeof(AMViewXClass))]
    public interface AMViewX : IAMViewX, _IAMViewXEvents_Event { }

    /// <summary>
    /// This GUID differs from the interfaces' and identifies the class; ClassInterface None gives
    /// it no generated class interface, and ComSourceInterfaces names _IAMViewXEvents as the
    /// interface its events come through.
    /// </summary>
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E02"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(_IAMViewXEvents))]
    public class AMViewXClass
    {
    }

    // A command of the controls (ChangeCmdInfo events) and the enumerator EnumCommands returns.
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E03"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommandInfo
    {
    }

    /// <summary>
    /// IEnumCommands and ICommandInfo derive from IUnknown only and declare no members, so they
    /// serve as typed handles passed between the control and its callers.
    /// </summary>
    [ComImport, Guid("6C3B1E62-4A0F-5D3B-8E21-0B7C9A4D2E04"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumCommands
    {
    }

    // The OLE error object that OperationCompleted carries.
    [ComImport, Guid("1CF2B120-547D-101B-8E65-08002B2BD119"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IErrorInfo
    {
    }

    /// <summary>
    /// ComEventInterface tells the runtime to use _IAMViewXEvents_EventProvider for adding and
    /// removing these events on the COM object; ComVisible(false) keeps this .NET-only view out of
    /// COM, and FHidden marks it hidden in type library tools.
    /// </summary>
    [ComEventInterface(typeof(_IAMViewXEvents), typeof(_IAMViewXEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IAMViewXEvents_Event
    {
        /// <summary>
        /// These 34 events are the viewer's source events; each delegate's signature must match the
        /// method of the same name on _IAMViewXEvents.
        /// </summary>
        event _IAMViewXEvents_SubFileOperationEventHandler SubFileOperation;
        event _IAMViewXEvents_HelpGenerateEventHandler HelpGenerate;
        event _IAMViewXEvents_DataPathChangeEventHandler DataPathChange;
        event _IAMViewXEvents_FormatDetectedEventHandler FormatDetected;
        event _IAMViewXEvents_RedlineEditModeStartEventHandler RedlineEditModeStart;
        event _IAMViewXEvents_RedlineEditModeStopEventHandler RedlineEditModeStop;
        event _IAMViewXEvents_FileClosedEventHandler FileClosed;
        event _IAMViewXEvents_BeforePrintEventHandler BeforePrint;
        event _IAMViewXEvents_BeforePreviewEventHandler BeforePreview;
        event _IAMViewXEvents_ThumbnailReadyEventHandler ThumbnailReady;
        event _IAMViewXEvents_MetafileReadyEventHandler MetafileReady;
        event _IAMViewXEvents_ClipboardReadyEventHandler ClipboardReady;
        event _IAMViewXEvents_ProgressChangedEventHandler ProgressChanged;
        event _IAMViewXEvents_ClickOldEventHandler ClickOld;
        event _IAMViewXEvents_DblClickOldEventHandler DblClickOld;
        event _IAMViewXEvents_PrintCompletedEventHandler PrintCompleted;
        event _IAMViewXEvents_ThumbnailReady2EventHandler ThumbnailReady2;
        event _IAMViewXEvents_PrintProgressChangedEventHandler PrintProgressChanged;
        event _IAMViewXEvents_ThumbnailProgressChangedEventHandler ThumbnailProgressChanged;
        event _IAMViewXEvents_ViewCompletedEventHandler ViewCompleted;
        event _IAMViewXEvents_PreviewCompletedEventHandler PreviewCompleted;
        event _IAMViewXEvents_OperationProgressChangedEventHandler OperationProgressChanged;
        event _IAMViewXEvents_OperationCompletedEventHandler OperationCompleted;
        event _IAMViewXEvents_OnDropFileEventHandler OnDropFile;
        event _IAMViewXEvents_ViewChangedEventHandler ViewChanged;
        event _IAMViewXEvents_ChangeCmdInfoEventHandler ChangeCmdInfo;
        event _IAMViewXEvents_BeforeContextMenuEventHandler BeforeContextMenu;
        event _IAMViewXEvents_AfterContextMenuEventHandler AfterContextMenu;
        event _IAMViewXEvents_HotSpotEditModeStartEventHandler HotSpotEditModeStart;
        event _IAMViewXEvents_HotSpotEditModeStopEventHandler HotSpotEditModeStop;
        event _IAMViewXEvents_HotSpotGetLinkInfoEventHandler HotSpotGetLinkInfo;
        event _IAMViewXEvents_OnClickEventHandler OnClick;
        event _IAMViewXEvents_ReadyStateChangeEventHandler ReadyStateChange;
        event _IAMViewXEvents_DblClickEventHandler DblClick;
    }

    /// <summary>
    /// Same pattern for the compare control: _IAMCompareEvents_EventProvider adds and removes these
    /// thirteen events.
    /// </summary>
    [ComEventInterface(typeof(_IAMCompareEvents), typeof(_IAMCompareEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IAMCompareEvents_Event
    {
        event _IAMCompareEvents_HelpGenerateEventHandler HelpGenerate;
        event _IAMCompareEvents_LeftBrowseButtonClickedEventHandler LeftBrowseButtonClicked;
        event _IAMCompareEvents_RightBrowseButtonClickedEventHandler RightBrowseButtonClicked;
        event _IAMCompareEvents_CompareCompletedEventHandler CompareCompleted;
        event _IAMCompareEvents_SubFileOperationEventHandler SubFileOperation;
        event _IAMCompareEvents_BeforeContextMenuEventHandler BeforeContextMenu;
        event _IAMCompareEvents_AfterContextMenuEventHandler AfterContextMenu;
        event _IAMCompareEvents_ChangingActivePaneEventHandler ChangingActivePane;
        event _IAMCompareEvents_ChangeActivePaneEventHandler ChangeActivePane;
        event _IAMCompareEvents_ChangeCmdInfoEventHandler ChangeCmdInfo;
        event _IAMCompareEvents_ViewCompletedEventHandler ViewCompleted;
        event _IAMCompareEvents_DataPathChangedEventHandler DataPathChanged;
        event _IAMCompareEvents_OnDropFileEventHandler OnDropFile;
    }

    // The cleanup that Dispose runs: every sink still advised is disconnected and the connection
    // point is released.
    internal sealed partial class _IAMViewXEvents_EventProvider
    {
        /// <summary>
        /// Disconnects every advised sink and releases the connection point, leaving both fields
        /// null so a later call finds nothing to do.
        /// </summary>
        private void DisconnectAllSinks()
        {
            // lock(this) takes the provider's own monitor, so any other code that locks on the
            // provider waits until the sink list has been walked and cleared.
            lock (this)
            {
                // Exceptions are swallowed so cleanup never throws; if one Unadvise fails, the
                // remaining ones, the release and the nulling are skipped and the fields keep
                // their values.
                try
                {
                    // Null once cleanup has run, because it is set to null below, which makes a
                    // second call a no-op.
                    if (m_ConnectionPoint != null)
                    {
                        // Unadvise identifies each connection by the cookie its sink helper
                        // stores; with two helpers, two Unadvise calls run before the release.
                        foreach (_IAMViewXEvents_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // ReleaseComObject drops this wrapper's reference to the connection point;
                        // the field is cleared next so the released wrapper is not used again.
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        // Clearing the list drops the provider's references to the sink helpers so
                        // they can be collected.
                        m_aEventSinkHelpers = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    internal sealed partial class _IAMCompareEvents_EventProvider
    {
        /// <summary>
        /// Runs the same steps as _IAMViewXEvents_EventProvider.DisconnectAllSinks above, casting
        /// each list item to _IAMCompareEvents_SinkHelper.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        foreach (_IAMCompareEvents_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        // Setting both fields to null is what turns a repeated call into a no-op
                        // through the null check above.
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
