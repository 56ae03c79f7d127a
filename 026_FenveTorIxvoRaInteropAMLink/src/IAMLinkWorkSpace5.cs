/*
 * Keeps the member list of IAMLinkWorkSpace4 and adds two entries after the restated members: a
 * read-only BroserCtrlProgID string and GetVaultAddressFromPath. Because they come last, their
 * vtable slots follow the existing ones. All members are runtime-implemented COM calls on the
 * object behind the wrapper, and their DispIds stay the same as in the base interfaces.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("D60A6883-B2DC-4A67-9C37-CA1CF0106803"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace5 : IAMLinkWorkSpace4
    {
        [DispId(2), IndexerName("CustomProperty")]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [DispId(15)]
        int EnableUI { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        void Initialise();
        /// <summary>
        /// Hook flags are read with GetAMHookFlags and written with PutAMHookFlags rather than
        /// through one property, and Remove defaults to false.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetAMHookFlags();
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)] [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        [DispId(0x1f)]
        object EventHandler { [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// DispId 0x24 is 36, which leaves a gap after EventHandler's 0x1f (31). Late binding goes
        /// by these ids and not by position, so the gap has no effect on dispatch calls.
        /// </summary>
        [DispId(0x24)]
        string BroserCtrlProgID { [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The Path argument and the returned address both cross as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }
}
