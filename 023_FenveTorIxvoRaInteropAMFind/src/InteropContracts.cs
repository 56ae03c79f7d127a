/*
 * Declares managed views of COM find and search components so .NET code can call them through
 * runtime wrappers: a find dialog family (IAMFindUI, extended by IAMFindUI2 and IAMFindUIEx), a
 * folder search query UI, a global search object and an auto-sizing property filter control. Every
 * interface here is ComImport and has no managed body, so each call goes to the COM object, with
 * each argument converted as its MarshalAs attribute says. The find dialog reports back through
 * IAMFindUIEvents, and the delegates give those two events managed handler shapes. The enums hold
 * numeric codes shared with the components: find commands, event DispIds and error values.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMFind
{
    /// <summary>
    /// IAMFindUI Interface
    /// </summary>
    [Guid("A7E87239-C002-11D2-B579-008048FC64E6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMFindUI
    {
        /// <summary>
        /// Dual interface, so early-bound calls use vtable slots in declaration order, and
        /// reordering members breaks that mapping even when the DispIds stay right. The BSTR result
        /// becomes a managed string, and bool travels as VARIANT_BOOL, the default for COM
        /// interface methods.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
        /// <summary>
        /// Read-only; the getter returns a VARIANT that arrives as a boxed object whose actual type
        /// the component decides.
        /// </summary>
        [DispId(1)]
        object ChangedDocuments { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)]get; }
    }

    /// <summary>
    /// IAMFindUI2 Interface
    /// </summary>
    [Guid("ABCE56A7-F0FD-41F7-B658-F55BD6A75234")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMFindUI2 : IAMFindUI
    {
        /// <summary>
        /// Repeated from IAMFindUI because a ComImport interface does not gain its base members as
        /// vtable slots. The derived interface's own list must start with the base members in the
        /// same order and with the same DispIds, so these two stay first.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
        [DispId(1)]
        object ChangedDocuments { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]get; }
        /// <summary>
        /// Added after the inherited slots; takes the same window, repository and services
        /// arguments as MakeSelection but returns nothing.
        /// </summary>
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MakeQuery([In] int lWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object pRep, [In, MarshalAs(UnmanagedType.IDispatch)] object pServices);
        /// <summary>
        /// Sends one find command; ComAliasName keeps the type library name of the enum for tools
        /// that read it.
        /// </summary>
        [DispId(0x60030001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCommand([In, ComAliasName("FenveTor.IxvoRa.Interop.AMFind.AMFNDCTL_COMMANDS")] AMFNDCTL_COMMANDS eCommand);
    }

    /// <summary>
    /// IAMFindUIEvents Interface
    /// </summary>
    [Guid("8FC8E5E9-70CE-401F-91E5-03CFDE7D4B85")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IAMFindUIEvents
    {
        /// <summary>
        /// Pure dispatch interface: the component raises these events through IDispatch by DispId,
        /// so member order does not matter here, but the DispIds must stay 1 and 2, the values
        /// listed in _AMFNDCTL_EVENTDISPIDS.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnQueryReady([In] int lWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object pQuery, [In, MarshalAs(UnmanagedType.IDispatch)] object pScope, [In] int lSortType);
        /// <summary>
        /// Receives the same command enum type that DoCommand sends, along with its parameters as a
        /// BSTR.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnCommand([In] int lWnd, [In, ComAliasName("FenveTor.IxvoRa.Interop.AMFind.AMFNDCTL_COMMANDS")] AMFNDCTL_COMMANDS eCommand, [In, MarshalAs(UnmanagedType.BStr)] string bsParams = "");
    }
    /// <summary>
    /// IAMFindUIEvents_OnCommandEventHandler Delegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMFindUIEvents_OnCommandEventHandler([In] int lWnd, [In, ComAliasName("FenveTor.IxvoRa.Interop.AMFind.AMFNDCTL_COMMANDS")] AMFNDCTL_COMMANDS eCommand, [In, MarshalAs(UnmanagedType.BStr)] string bsParams = "");

    /// <summary>
    /// IAMFindUIEvents_OnQueryReadyEventHandler Delegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMFindUIEvents_OnQueryReadyEventHandler([In] int lWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object pQuery, [In, MarshalAs(UnmanagedType.IDispatch)] object pScope, [In] int lSortType);

    /// <summary>
    /// IAMFindUIEx Interface
    /// </summary>
    [Guid("0B0B6CF1-4305-4B34-9CDD-EEF5C219976E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMFindUIEx : IAMFindUI
    {
        /// <summary>
        /// Redeclared so the derived interface lists the inherited method under the same DispId.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
        /// <summary>
        /// get_Query and set_Query share DispId 0x60030000 because they are the get and put halves
        /// of one COM property. They are written as plain methods because the put takes its VARIANT
        /// by reference, which a C# property setter cannot do.
        /// </summary>
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Query();
        /// <summary>
        /// Passing by ref gives the component a pointer to the caller's VARIANT; the parameter is
        /// marked In only, so the marshaler is not asked to copy changes back.
        /// </summary>
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_Query([In, MarshalAs(UnmanagedType.Struct)] ref object pQuery);
    }

    /// <summary>
    /// Implemented entirely by the COM object; early-bound calls map by vtable order and late-bound
    /// calls by DispId.
    /// </summary>
    [Guid("6DEB8736-8CB8-4CD6-B6B2-F30FA6C34C60")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IBCFolderSearchQueryUI
    {
        [DispId(1)]
        string DisplayNameWildCard { [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)]get; }
        
        /// <summary>
        /// The query is passed In and Out by reference, so the component may update or replace the
        /// IAMFolderSearchQuery2 the caller holds; Repository is marked Optional.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void UpdateFolderSearchQuery([In, Out, MarshalAs(UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolderSearchQuery2 ppSQ, [Optional, In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository);
        /// <summary>
        /// Write-only: the services object can be set but not read back through this interface.
        /// </summary>
        [DispId(5)]
        object Services { [param: In, MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; }
        [DispId(11)]
        string ScopeID { [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }
        /// <summary>
        /// DefaultWidth and DefaultHeight are read-only; IAMGlobalSearch declares the same pair
        /// under the same DispIds 15 and 16.
        /// </summary>
        [DispId(15)]
        int DefaultWidth { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        [DispId(16)]
        int DefaultHeight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        /// <summary>
        /// A property setter that takes an extra bool argument, so it is written as a method;
        /// DispId 17 has no matching getter on this interface.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_Repository([In, MarshalAs(UnmanagedType.IDispatch)] object newVal, bool p1);
    }


    /// <summary>
    /// AMFNDCTL_COMMANDS Enumeration
    /// </summary>
    public enum _AMFNDCTL_COMMANDS
    {
        /// <summary>
        /// Values cross the COM boundary as plain integers, so each explicit number must match the
        /// component's code. Adding or reordering members must not change them.
        /// </summary>
        AMFNDCTL_CMD_CLOSE = 0,
        AMFNDCTL_CMD_FIND = 1,
        AMFNDCTL_CMD_STOP = 2,
        AMFNDCTL_CMD_SAVE = 3,
        AMFNDCTL_CMD_NEWSEARCH = 4,
        AMFNDCTL_CMD_GOTO = 5,
        AMFNDCTL_CMD_MORE = 6,
        AMFNDCTL_CMD_SEARCH_FINISHED = 7
    }

    /// <summary>
    /// AMFNDCTL_EVENTDISPIDS Enumeration
    /// </summary>
    public enum _AMFNDCTL_EVENTDISPIDS
    {
        /// <summary>
        /// These are the DispIds the component uses when raising events: 1 reaches
        /// IAMFindUIEvents.OnQueryReady and 2 reaches OnCommand.
        /// </summary>
        AMFNDCTL_EDID_ONQUERYREADY = 1,
        AMFNDCTL_EDID_ONCOMMAND = 2
    }

    /// <summary>
    /// BCM_CC_ERRORVALUES Enumeration
    /// </summary>
    public enum BCM_CC_ERRORVALUES
    {
        /// <summary>
        /// Each value is negative, so its high bit, the HRESULT failure bit, is set; code catching
        /// a COMException can compare its HResult with these three consecutive values.
        /// </summary>
        BCM_CC_E_NOMATCHINGFOLDERTYPE = -2147196142,
        BCM_CC_E_NOMATCHINGDOCTYPE = -2147196141,
        BCM_CC_E_NOMATCHINGPROPERTY = -2147196140
    }
    
    /// <summary>
    /// IAMGlobalSearch Interface
    /// </summary>
    [Guid("A51FF762-7EA3-4FE1-B4D6-AEEB464FA80D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMGlobalSearch
    {
        [DispId(1)]
        string DisplayNameWildCard { [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall)]set; [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall)]get; }
        /// <summary>
        /// A C# indexer is the only way to declare a property with a parameter. IndexerName sets
        /// its metadata name to PropertyFilters, so the getter is get_PropertyFilters and takes the
        /// optional repository.
        /// </summary>
        [DispId(2)]
        [IndexerName("PropertyFilters")]
        FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilter this[[Optional, In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository] { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]get; }
        /// <summary>
        /// Parameterized getters are written as methods because C# allows only one indexer per
        /// parameter list, and this one has the same parameter list as PropertyFilters.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentFilter get_DocumentTypeFilters([Optional, In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMEdm.IAMDocRefView get_ReferenceFilters([Optional, In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository);
        /// <summary>
        /// get_VaultList and set_VaultList share DispId 6 and form one property; the setter
        /// receives its VARIANT by reference.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_VaultList();
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_VaultList([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        [DispId(15)]
        int DefaultWidth { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        [DispId(16)]
        int DefaultHeight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        /// <summary>
        /// In and Out by ref: the component writes its XML result into the caller's VARIANT, and
        /// the marshaler copies it back into pResult.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SaveAsXML([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pResult);
        /// <summary>
        /// Takes the XML as a VARIANT by ref but In only, so nothing is copied back.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void LoadFromXML([In, MarshalAs(UnmanagedType.Struct)] ref object pXML);
        /// <summary>
        /// Like PutPreferredProperties below, it takes a VARIANT of data by reference, In only.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PutAllProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PutPreferredProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
    }
    
    /// <summary>
    /// IICAutoPropertyFiltersUI Interface
    /// </summary>
    [Guid("D7BF4B4A-8341-4CF8-8D7B-8EF757A302D1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IICAutoPropertyFiltersUI : IAMPropertyFiltersUI
    {
        /// <summary>
        /// DispIds -500, -514, -515 and -516 are the standard OLE stock property ids for AutoSize,
        /// Enabled, the window handle and TabStop.
        /// </summary>
        [DispId(-500)]
        bool AutoSize { [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; [MethodImpl(MethodImplOptions.InternalCall)]get; }
        /// <summary>
        /// LONG_PTR is pointer-sized, so IntPtr keeps the handle whole in both 32-bit and 64-bit
        /// processes, unlike the int window arguments of the find interfaces.
        /// </summary>
        [DispId(-515)]
        [ComAliasName("FenveTor.IxvoRa.Interop.AMFind.LONG_PTR")]
        IntPtr Window { [return: ComAliasName("FenveTor.IxvoRa.Interop.AMFind.LONG_PTR")][MethodImpl(MethodImplOptions.InternalCall)]get; }
        [DispId(-516)]
        bool TabStop { [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; [MethodImpl(MethodImplOptions.InternalCall)]get; }
        [DispId(-514)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; [MethodImpl(MethodImplOptions.InternalCall)]get; }
        /// <summary>
        /// Write-only; the repository is passed as an interface pointer rather than as IDispatch.
        /// </summary>
        [DispId(2)]
        FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository { [param: In, MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall)]set; }
        [DispId(1)]
        object PropertyFilters { [param: In, MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall)]set; [return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall)]get; }
        /// <summary>
        /// Takes the filters and services objects as IDispatch; the filters argument is marshaled
        /// the same way as the PropertyFilters setter's value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object PropFilters, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
    }

}
