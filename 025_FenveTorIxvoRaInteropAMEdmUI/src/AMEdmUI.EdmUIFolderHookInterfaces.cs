/*
 * Declares COM interop interfaces that let .NET code call, or implement, components for creating,
 * scanning, importing and copying documents, initializing UI objects, moving, copying and retyping
 * folders, moving files to and from a vault, and setting per-process dialog flags. None of it
 * holds logic: each ComImport interface binds its Guid (the COM interface ID) to .NET signatures,
 * and the runtime builds the calls. Strings cross as BSTRs, ref object parameters marked Struct as
 * VARIANTs, and object results marked IDispatch as dispatch pointers that callers cast themselves.
 * Dual interfaces can be called through the vtable or by DispId through IDispatch. Interfaces
 * declared InterfaceIsIUnknown are vtable-only, so the order of their members fixes their slots
 * and must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    /// <summary>
    /// Dual, dispatchable interface whose own members use DispIds 0x60020000 to 0x60020006, so
    /// late-bound callers reach each one by that number whatever its position.
    /// </summary>
    [Guid("DA5CF3BD-062C-4577-A537-B04A329DA748")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmUINewEx : IAMEdmUINew
    {
        /// <summary>
        /// Every parameter carries Optional and DefaultParameterValue, so an omitted argument is
        /// sent as 0, an empty BSTR, a VARIANT holding null or AMEDMUI_NODLG; lpFlags is out-only
        /// and is filled by the callee, and the new document comes back as an untyped dispatch
        /// object.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NewDocument([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrFileToImport, [In, Optional, DefaultParameterValue(AMUINEWDLGTYPES.AMEDMUI_NODLG), ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUINEWDLGTYPES")] AMUINEWDLGTYPES DlgType, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle, [Optional, DefaultParameterValue(0)] out int lpFlags);

        /// <summary>
        /// The file list travels as a VARIANT by reference; SelectionID uses a C# default, which is
        /// stored in metadata like DefaultParameterValue, so omitting it sends an empty BSTR.
        /// </summary>
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ImportFiles([In] int hParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object lpvFileNamesArray, [In, MarshalAs(UnmanagedType.BStr)] string SelectionID = "");

        /// <summary>
        /// Unlike NewDocument, hParentWnd has no default and must be passed; boolLeaveInDraft
        /// defaults to true, and like all bool parameters in a COM interface it marshals by default
        /// as VARIANT_BOOL, so true crosses as -1.
        /// </summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ScanDocument([In] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In] bool boolLeaveInDraft = true);

        /// <summary>
        /// lpAMSelection is in/out: IDispatchConstant makes its default a DispatchWrapper around
        /// null, so omitting it passes a null dispatch pointer, and whatever the callee writes back
        /// is returned through the ref.
        /// </summary>
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BatchScan([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(true)] bool boolShowDialog, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(false)] bool boolImportImmediately, [In, Optional, DefaultParameterValue(true)] bool boolLeaveInDraft, [In, Optional, DefaultParameterValue(false)] bool boolAddToSelection, [In, Optional, Out, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] ref object lpAMSelection);

        /// <summary>
        /// amifFlags is required; lDocsPerTransaction defaults to 0x1e, which is 30, when left out.
        /// </summary>
        [DispId(0x60020004)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetOptions([In] int amifFlags, [In] int lDocsPerTransaction = 0x1e);

        /// <summary>
        /// Read-only property whose getter converts the returned VARIANT to an object; the same
        /// DispId sits on the property and its getter so both binding routes agree.
        /// </summary>
        [DispId(0x60020005)]
        object LastResult { [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Document IDs arrive as one VARIANT passed by reference, so the array must be wrapped in
        /// an object before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020006)]
        void CopyDocuments([In] int ParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object DocIDArray);
    }

    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("64C26B66-E3F2-11D1-B8EC-000021705370")]
    public interface IAMEdmUIPersist
    {
        /// <summary>
        /// lpAMServices is optional; when omitted, IDispatchConstant makes it a null dispatch
        /// pointer rather than a missing VARIANT.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object lpDispatch, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object lpAMServices);

        /// <summary>
        /// lpvOption is an optional VARIANT by reference; hContainerWnd must be supplied.
        /// </summary>
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void New([In] int hContainerWnd, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object lpvOption);

        /// <summary>
        /// The result arrives as VARIANT_BOOL and is turned into a .NET bool.
        /// </summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsEmpty();
    }

    [ComImport]
    [Guid("7136E3C1-F68A-11D3-A4F5-00E0291B82AD")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEnvironmentService
    {
        /// <summary>
        /// Takes the environment as a typed interface pointer rather than IDispatch, so the caller
        /// must pass an object that implements AMEDMEnvironment.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMEDMEnvironment Environment);
        /// <summary>
        /// DispId 2 breaks from the 0x6002xxxx numbering used elsewhere in this interface; Name
        /// defaults to the string "0", not the number zero.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateLookupList([In, MarshalAs(UnmanagedType.BStr)] string Name = "0");
    }

    /// <summary>
    /// Vtable-only interface: FOleAutomation limits it to automation-compatible types, but without
    /// IDispatch the DispId on Options is not used for calls, and its slots run Options get,
    /// Options set, GetExtensions.
    /// </summary>
    [Guid("BA6CCE2E-F355-4886-B925-FAB683FA79DA")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IAMExtenderOptions
    {
        [DispId(0x60010000)]
        int Options { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In]
            set; }

        /// <summary>
        /// The client goes in and the result comes out as dispatch pointers; neither has a default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetExtensions([In, MarshalAs(UnmanagedType.IDispatch)] object Client);
    }

    [ComImport]
    [Guid("61F3D743-C612-4A12-9CCF-58CF43056947")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IAMFileInVault
    {
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object lpServices);

        /// <summary>
        /// pbstrLocation is out-only: the callee allocates the BSTR, and the marshaller copies it
        /// into a .NET string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020001)]
        void ReadFromVault([In, MarshalAs(UnmanagedType.BStr)] string bstrWhat, [MarshalAs(UnmanagedType.BStr)] out string pbstrLocation);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020002)]
        void WriteToVault([In, MarshalAs(UnmanagedType.BStr)] string bstrLocation, [In, MarshalAs(UnmanagedType.BStr)] string bstrTo);
    }

    [ComImport()]
    [Guid("92CFA7D6-F8C4-487B-A30D-DB9B0492DA1C")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IAMFolderExtender
    {
        /// <summary>
        /// Only Folder is required; ParentWindow defaults to 0 and Services to a null dispatch
        /// pointer.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder Folder, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);

        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Move([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
    }

    /// <summary>
    /// Base members are redeclared with new, in the same order and with the same DispIds, because a
    /// COM import interface does not inherit its base's vtable slots; dropping or reordering them
    /// would shift BeforeCopy and AfterCopy into the wrong slots.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [Guid("BD22808E-6A11-4B9E-BF8F-3A6B73FBEAA7")]
    public interface IAMFolderExtender2 : IAMFolderExtender
    {
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder Folder, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020001)]
        new void Move([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);

        /// <summary>
        /// The copy hooks start a new DispId range at 0x60030000, so they cannot collide with the
        /// inherited 0x60020000 members.
        /// </summary>
        [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030001)]
        void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [Guid("2ECBA062-12FF-4561-9CA8-82CE1F3B3D87")]
    public interface IAMFolderExtender3 : IAMFolderExtender2
    {
        /// <summary>
        /// Again every member of IAMFolderExtender2 is repeated, in order, ahead of the one new
        /// method, to keep the slot layout of both base interfaces.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder Folder, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020001)]
        new void Move([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030000)]
        new void BeforeCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030001)]
        new void AfterCopy([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);

        /// <summary>
        /// The one method added at this level, under DispId 0x60040000; it takes the new folder
        /// type and returns the folder as a typed AMConfigurableFolder interface, not a dispatch
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60040000)]
        FenveTor.IxvoRa.Interop.AMEdm.AMConfigurableFolder ChangeFolderType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMFolderType NewType);
    }

    [Guid("11141E0F-990A-42C5-8D29-E6A10015CD1B")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMFolderExtension
    {
        /// <summary>
        /// Abort is passed by reference in both directions, so the value the implementer leaves in
        /// it is marshalled back to the caller as VARIANT_BOOL.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMove([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In, Out] ref bool Abort);
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterMove([MarshalAs(UnmanagedType.Interface), In] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
    }

    /// <summary>
    /// Restricted, hidden and vtable-only, with no DispIds: the six methods are reached only
    /// through their slots, in the order they are declared.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
    [Guid("2AFAF1E5-0365-44A7-B1E1-47D71F1B92C2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IAMFolderGenericEvents
    {
        /// <summary>
        /// The enum crosses as its integer value; ComAliasName only records the type-library name
        /// of the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeNewFolder([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterNewFolder([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeChangeFolderType();

        /// <summary>
        /// The before-change call receives the type being switched to, and the after-change call
        /// receives the type that was replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeChangeFolderType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMFolderType NewType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterChangeFolderType([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMFolderType OldType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateChangeFolderType();
    }

    /// <summary>
    /// Plain IUnknown interface with no type-library flags; its three methods are reached only by
    /// slot order.
    /// </summary>
    [Guid("1D67CC7F-F5CA-11D3-9795-008048C78564")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMHookSetup
    {
        /// <summary>
        /// vtlLink is passed as a dispatch pointer, while lFlags is a plain 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefProcessNameContext([In, MarshalAs(UnmanagedType.BStr)] string bstrProcessName, [In] int lFlags, [In, MarshalAs(UnmanagedType.IDispatch)] object vtlLink);

        /// <summary>
        /// Dialog flags are keyed by process name; RemoveProcessDialogFlags takes only that name
        /// and no flag value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess, [In] int Flgs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveProcessDialogFlags([In, MarshalAs(UnmanagedType.BStr)] string bstrProcess);
    }
}
