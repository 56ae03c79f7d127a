/*
 * Declares the managed view of a dual COM interface, so .NET code can call an external workspace
 * object through a runtime-callable wrapper. Casting the wrapper to this type makes the runtime
 * query the object for the interface identified by the Guid. Every member is marked InternalCall
 * with runtime code type, so none has a managed body and each call becomes a COM call. The first
 * twelve members restate, in the same order, those declared by IAMLinkWorkSpace6, and six more
 * follow. Early-bound calls use declaration order as vtable slot order, while late-bound calls go
 * by DispId.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FDual lets callers bind either through the vtable or through IDispatch, and FNonExtensible
    /// means the dispatch interface carries only the listed members.
    /// </summary>
    [Guid("A61A604B-543F-4B4F-ACD1-70FEAA286FD7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace24 : IAMLinkWorkSpace23
    {
        /// <summary>
        /// The indexer is published under the name CustomProperty, so its accessors appear as
        /// get_CustomProperty and set_CustomProperty. Values travel as VARIANTs, so a read returns
        /// a boxed value whose runtime type depends on what the COM side stores.
        /// </summary>
        [DispId(2)]
        [IndexerName("CustomProperty")]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [DispId(15)]
        int EnableUI { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Initialise();
        [DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetAMHookFlags();
        /// <summary>
        /// The optional Remove argument lets C# callers pass only the flags. With no MarshalAs, a
        /// bool parameter on a COM interface method marshals as VARIANT_BOOL.
        /// </summary>
        [DispId(22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)] [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        [DispId(0x1f)]
        object EventHandler { [DispId(0x1f)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x1f)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x24)]
        string BroserCtrlProgID { [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x26)] [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShellOpenFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShellCloseFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// The returned interface pointer is wrapped as an AMLinkObjectCollection, so its items are
        /// reached through that COM wrapper and not as a managed list.
        /// </summary>
        [DispId(0x2d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In, MarshalAs(UnmanagedType.BStr)] string MapFile, [In, MarshalAs(UnmanagedType.BStr)] string Section);
        [DispId(50), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSharedWorkspace([In, MarshalAs(UnmanagedType.BStr)] string Location);
        /// <summary>
        /// HelpID is unsigned while TopicID in ShowHelpTopic is signed, so passing an int variable
        /// as HelpID needs an explicit cast in C#.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        bool GetHelpAvailable([In] uint HelpID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x36)]
        void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
    }
}
