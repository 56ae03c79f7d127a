/*
 * Declares a later COM dual interface of the same workspace object, used from .NET through a
 * runtime-callable wrapper cast. It repeats every member of IAMLinkWorkSpace1 with the same
 * DispIds. It then adds a read-only browser-control ProgID, a path-to-vault-address lookup,
 * licence-manager and licence-user queries that take a VARIANT enclosure, and shell open and close
 * calls by file name. Declaration order fixes the vtable slots, so members must keep this order
 * for early-bound calls to reach the right method.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// This interface ID differs from those of the other workspace interfaces, so each version is
    /// obtained by its own cast.
    /// </summary>
    [Guid("398F16B8-033D-4885-A942-1674E8F1A1D3")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace10 : IAMLinkWorkSpace9
    {
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] [param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(14)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

        [DispId(15)]
        int EnableUI
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void Initialise();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        int GetAMHookFlags();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

        [DispId(31)]
        object EventHandler
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(31)]
            get;
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Getter only, returning a BSTR that is converted to a .NET string.
        /// </summary>
        [DispId(36)]
        string BroserCtrlProgID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(36)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(37)]
        string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);

        /// <summary>
        /// The licence manager comes back as a raw IUnknown object, so callers must cast it to a
        /// specific interface before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(38)]
        object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(39)]
        string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);
    }
}
