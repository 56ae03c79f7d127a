/*
 * Declares managed views of COM interfaces for a namespace object, an object browser and object
 * extenders, so .NET code can call native objects that implement them. No member has a managed
 * body: InternalCall with the Runtime code type makes the runtime forward each call to the COM
 * object. Strings are marshaled as BSTR, object results as IDispatch or VARIANT, and DateTime as
 * an OLE Automation DATE. The dual interfaces can be reached by vtable or by DispId. The
 * IUnknown-based extender interfaces are reached only by vtable slot, so their declaration order
 * is part of the contract.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMVault;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID the runtime requests through QueryInterface when a wrapper is
    /// cast to this type, and a different value makes that cast fail. The DispIds must match the
    /// native type library, because late-bound callers look members up by these numbers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("3EB1FE8F-7F68-4C65-88B3-6AD2038E8C4E")]
    public interface IAMNameSpace5 : IAMNameSpace4
    {
        /// <summary>
        /// Takes a string and returns a DateTime; the marshaler converts the native OLE Automation
        /// DATE into the managed value.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        DateTime ContextToDate([In, MarshalAs(UnmanagedType.BStr)] string bstrContext);
        /// <summary>
        /// This is the reverse of ContextToDate. The returned BSTR is copied into a managed string,
        /// and the marshaler then frees it.
        /// </summary>
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string DateToContext([In] DateTime Date);
        /// <summary>
        /// Read/write property: both accessors share one DispId, and the setter passes the value in
        /// as a BSTR.
        /// </summary>
        [DispId(0x60020002)]
        string WorkspaceRoot { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Has the same get/set marshaling as WorkspaceRoot.
        /// </summary>
        [DispId(0x60020004)]
        string BaselinesRoot { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Reposition and RepositionFromAddress have the same signature, string in and string out,
        /// and differ only in DispId, so which native method runs depends on which member is
        /// called.
        /// </summary>
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Reposition([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress);
        [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RepositionFromAddress([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress);
        /// <summary>
        /// Takes a reposition name, the same kind of string that CreateReposition, DeleteReposition
        /// and RenameReposition accept as their first argument.
        /// </summary>
        [DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SectionAddress([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName);
        /// <summary>
        /// Returned as a VARIANT (UnmanagedType.Struct), so the managed object's runtime type
        /// depends on what the native side puts there, and callers must test it before casting.
        /// </summary>
        [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object RepositionsList();
        /// <summary>
        /// Returns nothing. Because the signature is not PreserveSig, a failing HRESULT arrives as
        /// a COMException rather than as a return value.
        /// </summary>
        [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CreateReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName, [In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress, [In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayName);
        [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeleteReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName);
        [DispId(0x6002000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RenameReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string bstrNewDisplayName);
        /// <summary>
        /// vbUserMode is true when a C# caller omits it. The result is a bare IDispatch object, so
        /// callers must cast it or use dynamic to reach its members.
        /// </summary>
        [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateRepository([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress, [In] DateTime Date, [In, MarshalAs(UnmanagedType.BStr)] string bstrWorkPackageID, [In] bool vbUserMode = true);
        [DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        /// <summary>
        /// Omitting SyncType passes AMUICACHE_DEFAULT. ComAliasName only records the native enum
        /// typedef name for tools and does not change how the enum is marshaled.
        /// </summary>
        [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UpdateDocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUICACHESYNCTYPES")] AMUICACHESYNCTYPES SyncType = AMUICACHESYNCTYPES.AMUICACHE_DEFAULT);
        [DispId(0x60020010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayName([In, MarshalAs(UnmanagedType.BStr)] string bstrRealName);
        /// <summary>
        /// A bool on a COM interface method crosses as a VARIANT_BOOL, so on the native side true
        /// is -1 and false is 0.
        /// </summary>
        [DispId(0x60020011)]
        bool IsAmfsEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Unlike DocumentFromPath, the result is marshaled as a typed interface, so the runtime
        /// hands back an AmVaultLink wrapper rather than an untyped IDispatch object.
        /// </summary>
        [DispId(0x60020012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AmVaultLink LinkFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        /// <summary>
        /// Yields two objects: the result and a repository through the out parameter. Both are
        /// IDispatch pointers that the runtime wraps.
        /// </summary>
        [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath2([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [MarshalAs(UnmanagedType.IDispatch)] out object Repository);
        /// <summary>
        /// Takes the repository as input instead of producing it. Its type and marshaling match the
        /// out parameter of DocumentFromPath2, so that value can be passed here unchanged.
        /// </summary>
        [DispId(0x60040000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath3([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, MarshalAs(UnmanagedType.IDispatch)] object Repository);
        /// <summary>
        /// Get-only: no setter is declared, so assigning ClientLockID does not compile.
        /// </summary>
        [DispId(0x60050000)]
        string ClientLockID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Vault is Optional with no DefaultParameterValue, so a C# caller may leave it out and the
        /// compiler supplies a default.
        /// </summary>
        [DispId(0x60050001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetUseAMFS([Optional, In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Vault);
        /// <summary>
        /// Both bool arguments cross as VARIANT_BOOL.
        /// </summary>
        [DispId(0x60060000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetWorkspace([In, MarshalAs(UnmanagedType.BStr)] string Location, [In] bool NoUserName);
        [DispId(0x60060001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShareWorkspace([In] bool Sws);
    }

    [ComImport, Guid("DFC544C3-B9DC-11D3-8396-0000E85CB16F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMObjectBrowser
    {
        /// <summary>
        /// Base declaration of DispId 9. lContainerWnd is 0 when omitted.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [In] int lContainerWnd = 0);
    }

    /// <summary>
    /// Derived browser interface. The runtime lays out its vtable from this interface's own
    /// declarations in order, which is why the inherited method is redeclared below after the
    /// properties. Late-bound calls use the DispIds instead.
    /// </summary>
    [ComImport, Guid("73BB3D5C-5B97-4423-AD7B-67A740E14FDA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMObjectBrowser2 : IAMObjectBrowser
    {
        [DispId(1)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Set-only property: SelectedVault accepts an IDispatch object but cannot be read back,
        /// whereas Repository below has both accessors.
        /// </summary>
        [DispId(3)]
        object SelectedVault { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// Options is a plain 32-bit integer, not an enum, so the compiler does not constrain the
        /// values a caller may assign.
        /// </summary>
        [DispId(4)]
        int Options { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Returns a VARIANT, so its managed type depends on the native side, whereas
        /// SelectedItemID always comes back as a string.
        /// </summary>
        [DispId(6)]
        object Selection { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(7)]
        string SelectedItemID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(8)]
        object Repository { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// Same DispId and signature as the base member. The new keyword hides the inherited
        /// declaration, so this interface gets its own slot for it after the properties.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new bool SelectObjectDlg([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [In] int lContainerWnd = 0);
        /// <summary>
        /// When omitted, lContainerWnd is 0 and Services is a null dispatch object, which is what
        /// IDispatchConstant marks.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SelectObjectDlgEx([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMOB_DLGTYPES")] AMOB_DLGTYPES DlgType, [In, Optional, DefaultParameterValue(0)] int lContainerWnd, [In, Optional, MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object Services);
        /// <summary>
        /// A method that takes a string value for the ID that the get-only SelectedItemID property
        /// returns.
        /// </summary>
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSelectedItemID([In, MarshalAs(UnmanagedType.BStr)] string Val);
    }

    /// <summary>
    /// Hidden in the type library, so object browsers do not list it, yet it remains a dual
    /// interface callable by vtable or by DispId.
    /// </summary>
    [ComImport, Guid("D7500170-FA87-11D3-A4FB-00E0291B82AD"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IAMObjectExtender
    {
        /// <summary>
        /// Object is required. ParentWindow defaults to 0 and AMServices to a null dispatch object
        /// when omitted.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object AMServices);
        /// <summary>
        /// Returns a plain int. Failures still arrive as a COMException, because the signature is
        /// not PreserveSig.
        /// </summary>
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int RunNewWizard();
        [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Rename([MarshalAs(UnmanagedType.BStr)] string NewName);
        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeDelete();
        [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterDelete();
        /// <summary>
        /// Verb is passed as a VARIANT, so any automation type fits, while
        /// IAMObjectExtenderEx.AfterInvoke takes its verb as a BSTR.
        /// </summary>
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeInvoke([In, MarshalAs(UnmanagedType.Struct)] object Verb);
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterInvoke();
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden), Guid("F209ED60-86BC-4D8C-902D-04EF0E400BCB")]
    public interface IAMObjectExtenderBase
    {
        /// <summary>
        /// Has the same DispId, parameters and defaults as IAMObjectExtender.Init, so a late-bound
        /// call to that DispId reaches Init through either interface.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object AMServices);
    }

    /// <summary>
    /// IUnknown-based: there is no IDispatch, so no DispIds and no late binding. Each call goes to
    /// the vtable slot given by declaration order after the three IUnknown methods.
    /// </summary>
    [ComImport, Guid("2F86C460-9A91-4A50-9BC9-A51B4906319A"), TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectExtenderEx
    {
        /// <summary>
        /// An omitted NewName sends the string "0", not null or empty. ParentFolder may be omitted,
        /// and OldDocStateFlags defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [Optional, In, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        /// <summary>
        /// PrinterSetup crosses as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterEditRedline();
        /// <summary>
        /// Takes the verb as a BSTR, unlike the VARIANT that IAMObjectExtender.BeforeInvoke
        /// accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string CalculateFileName();
        /// <summary>
        /// NewType is marshaled as a typed interface pointer rather than as IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        /// <summary>
        /// Hidden and restricted for type library consumers, yet it still occupies a vtable slot,
        /// so moving it shifts every later slot.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforePrint();
    }

    /// <summary>
    /// The runtime builds an IUnknown interface's vtable from its own declarations only, so every
    /// base method is redeclared with new, in the same order, before the two added methods.
    /// Reordering or dropping one would send calls to the wrong native slot.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2275D3FB-2C39-41FD-BDE7-279365B29C08"), TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    public interface IAMObjectExtenderEx2 : IAMObjectExtenderEx
    {
        /// <summary>
        /// Repeats the base signature exactly, including the "0" default for NewName, so callers
        /// see the same behavior through either interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new int RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [Optional, In, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new string CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        /// <summary>
        /// Keeps the hidden and restricted flags of the base declaration and its position, as the
        /// eighth redeclared slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        new void BeforePrint();
        /// <summary>
        /// First slot beyond the base layout. IsPreview crosses as a VARIANT_BOOL.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforePrintEx([In] bool IsPreview);
        /// <summary>
        /// Last declared slot. Members inserted before it would shift its position and misroute
        /// calls.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AfterPrint();
    }
}
