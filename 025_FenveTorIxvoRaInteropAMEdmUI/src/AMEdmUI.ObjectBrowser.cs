namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("14FFBC9F-E917-11D4-BA0E-0000E8D96871"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface AMObjectBrowser
    {
        /// <summary>
        /// The interface is IUnknown-based, so calls bind by vtable position, not by this DispId.
        /// The DispId matters only to late-bound callers.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd);
    }

    // Left out of the build: a repeat of IAMObjectBrowser2 in AMEdmUI_net.cs (IID 73BB3D5C, based on
    // IAMObjectBrowser), which is the one the callers (015) use and AMObjectBrowserClass implements.
#if AMOBJECTBROWSER2_A9909EC1
    [ComImport, Guid("A9909EC1-A81B-11D6-BA14-0000E8D96871"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectBrowser2 : AMObjectBrowser
    {
        /// <summary>
        /// For an IUnknown-based interface, the order of declaration sets the vtable slots.
        /// Reordering, inserting or removing any member here will silently call the wrong native
        /// method.
        /// </summary>
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Description { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// This property has only a setter, so the vault cannot be read back through this
        /// interface.
        /// </summary>
        object SelectedVault { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        int Options { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

        /// <summary>
        /// The value is marshaled as a VARIANT, so the runtime type depends on what the dialog
        /// returned. Callers must check the type before casting.
        /// </summary>
        object Selection { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        string SelectedItemID { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        object Repository { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// The `new` redeclaration is required because a ComImport interface does not inherit its
        /// base's vtable slots. This copy fills the slot after the IUnknown methods that
        /// AMObjectBrowser owns. Removing it would shift every later member by one slot.
        /// </summary>
        new bool SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd);

        /// <summary>
        /// Services defaults to null when omitted and is passed as an IDispatch pointer.
        /// lContainerWnd defaults to 0.
        /// </summary>
        [DispId(0x3b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SelectObjectDlgEx([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd, [In, Optional, MarshalAs(UnmanagedType.IDispatch), DefaultParameterValue(null)] object Services);

        [DispId(0x3e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSelectedItemID([In] [MarshalAs(UnmanagedType.BStr)] string Val);
    }
#endif

    /// <summary>
    /// Creating this class with `new` activates the COM object registered under this CLSID. Its
    /// members forward to the native implementation and have no managed bodies.
    /// </summary>
    [ComImport, Guid("DFC544C4-B9DC-11D3-8396-0000E85CB16F"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class AMObjectBrowserClass : IAMObjectBrowser, AMObjectBrowser, IAMObjectBrowser2
    {
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd);
        extern string IAMObjectBrowser2.Caption { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern string IAMObjectBrowser2.Description { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern object IAMObjectBrowser2.SelectedVault { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern int IAMObjectBrowser2.Options { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern object IAMObjectBrowser2.Selection { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAMObjectBrowser2.SelectedItemID { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAMObjectBrowser2.Repository { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IAMObjectBrowser2.SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd);
        /// <summary>
        /// IDispatchConstant makes an omitted Services argument reach the native side as a null
        /// IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool SelectObjectDlgEx([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [DefaultParameterValue(0), In, Optional] int lContainerWnd, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSelectedItemID([In, MarshalAs(UnmanagedType.BStr)] string Val);
    }

    /// <summary>
    /// These values cross to native code as plain integers. Each number must stay equal to the
    /// native constant, so do not renumber or reorder them.
    /// </summary>
    public enum AMOB_DLGTYPES
    {
        AMOB_DLGTYPE_FOLDER = 0,
        AMOB_DLGTYPE_ASSIGN2WA = 1,
        AMOB_DLGTYPE_UNDELETE = 2,
        AMOB_DLGTYPE_SELECTDOCREFS = 3,
        AMOB_DLGTYPE_SELECTSINGLEDOC = 4,
        AMOB_DLGTYPE_FOLDER_RO = 5,
        AMOB_DLGTYPE_PROJECT = 6,
        AMOB_DLGTYPE_SELECTDOCSFORTRANSMITTAL = 7,
        AMOB_DLGTYPE_SELECTDOCSFORSUBMISSION = 8
    }
}
