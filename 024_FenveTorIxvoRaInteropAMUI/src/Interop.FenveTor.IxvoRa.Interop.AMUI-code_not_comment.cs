/*
 * Declares COM interop contracts for unmanaged components: an error object, an image control with
 * a double-click event source, a security editor, and the enums they use. The interfaces are
 * ComImport declarations with no managed bodies, so every call goes to the COM object. For the
 * dual interfaces, both member order and DispId values must match the component's type library.
 */
namespace FenveTor.IxvoRa.Interop.AMUI
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3601A081-06BB-11D2-9F31-008048EC4CE4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Number"), ComImport]
    public interface IAMErrObject
    {
        [DispId(7)]
        void Clear();
        /// <summary>
        /// Only err is optional, so callers pass it first and then any of the number, source and
        /// description defaults (0 and empty strings).
        /// </summary>
        [DispId(8)]
        void RaiseOnError([Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object err, [In] int Number = 0, [In, MarshalAs(UnmanagedType.BStr)] string Source = "", [In, MarshalAs(UnmanagedType.BStr)] string Description = "");
        [DispId(9)]
        FenveTor.IxvoRa.Interop.AMUI.AMMBB ShowOnError([Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object err, [In] int Number = 0, [In, MarshalAs(UnmanagedType.BStr)] string Source = "", [In, MarshalAs(UnmanagedType.BStr)] string Description = "", [In] FenveTor.IxvoRa.Interop.AMUI.EBBS EBBS = FenveTor.IxvoRa.Interop.AMUI.EBBS.EBBS_OKOnly);
        [DispId(10)]
        void Raise([In] int errnr = 0, [In, MarshalAs(UnmanagedType.BStr)] string errdesc = "");
        [DispId(13)]
        void CopyError([In, MarshalAs(UnmanagedType.IDispatch)] object err);
        /// <summary>
        /// The variant is passed in and out, so the callee may fill or replace the object and the
        /// caller sees the new reference.
        /// </summary>
        [DispId(14)]
        void FillError([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object err);
        [DispId(15)]
        void AppendError([In, MarshalAs(UnmanagedType.BStr)] string Description);
    }

    [Guid("9AD9429B-3CCD-4966-B0C2-12DCE8F4F4FA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport]
    public interface IAMImageCtrl
    {
        [DispId(4)]
        void Clear();
    }

    [Guid("08076A3D-E2CF-11D3-8310-00E02944A7CD"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport]
    public interface IAMSecurityEditor
    {
        [DispId(8)]
        void SetAccessRights([In, MarshalAs(UnmanagedType.Struct)] ref object GenericMask, [In, MarshalAs(UnmanagedType.Struct)] ref object AccessRights, [In] int DefaultItem = 0);
        [DispId(9)]
        void SetDefaults();
        /// <summary>
        /// The window handle is declared as a 32-bit int, and the security data travels as an
        /// in/out VARIANT.
        /// </summary>
        [DispId(10)]
        bool EditSecurity([In] int hWndParent, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object vSecurityData);
        /// <summary>
        /// Both replace flags are out parameters, so the component always assigns them.
        /// </summary>
        [DispId(11)]
        bool EditContainerSecurity([In] int hWndParent, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object vSecurityData, out bool ReplaceOnFiles, out bool ReplaceOnSubDirs);
    }

    /// <summary>
    /// Members take the implicit values 0, 1 and 2.
    /// </summary>
    public enum IMGCTRL_MODE
    {
        IMGCTRL_MODE_DEFAULT,
        IMGCTRL_MODE_STRETCH,
        IMGCTRL_MODE_FIT
    }

    public enum _AMIMGCTL_EVENTDISPIDS
    {
        AMIMGCTL_EDID_ONDBLCLC = 1
    }

    /// <summary>
    /// Dispatch-only, so the event binds by DispId alone; 1 here matches AMIMGCTL_EDID_ONDBLCLC.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("21F64E44-E604-11D3-8318-00E02944A7CD"), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _IAMImageCtrlEvents
    {
        [PreserveSig, DispId(1)]
        void OnDblClick();
    }

    /// <summary>
    /// Parameterless void signature mirrors OnDblClick, so handlers receive no event data.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IAMImageCtrlEvents_OnDblClickEventHandler();

    /// <summary>
    /// Same names and values 0 to 2 as IMGCTRL_MODE.
    /// </summary>
    public enum _IMGCTRL_MODE
    {
        IMGCTRL_MODE_DEFAULT,
        IMGCTRL_MODE_STRETCH,
        IMGCTRL_MODE_FIT
    }
}
