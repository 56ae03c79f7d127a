/*
 * Exposes the dual COM interface with this Guid to managed callers and restates the inherited
 * workspace members, so the runtime can lay out vtable slots in declaration order. Every member is
 * implemented by the COM object and none in managed code.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("144B5E50-F176-49B6-8011-C63C7F3B439B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace3 : IAMLinkWorkSpace2
    {
        /// <summary>
        /// Object values marshal as VARIANT in both directions, so a setter call converts the
        /// managed value to a VARIANT before the COM side sees it.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// EnableUI has only a setter, so through this interface the value can be written but never
        /// read back.
        /// </summary>
        [DispId(15)]
        int EnableUI { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        void Initialise();
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetAMHookFlags();
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)] [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        /// <summary>
        /// Because of the IDispatch marshaling, any object assigned here must be exposable through
        /// IDispatch, and the getter returns it as a late-bound object.
        /// </summary>
        [DispId(0x1f)]
        object EventHandler { [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
    }
}
