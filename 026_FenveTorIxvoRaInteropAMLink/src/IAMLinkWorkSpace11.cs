/*
 * Declares a further COM dual interface of the workspace object. It repeats every member of
 * IAMLinkWorkSpace10 with identical DispIds and order, and appends ReadPropertyMapFromFile as the
 * last slot. Callers reach it by casting the runtime-callable wrapper, and each call runs on the
 * COM object with strings passed as BSTRs and loosely typed values as VARIANTs. New members can
 * only go after the existing ones, because inserting one earlier would shift the vtable slots that
 * early-bound calls use.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// This is the interface ID that QueryInterface asks for when a wrapper is cast to this type.
    /// </summary>
    [Guid("81AFDE93-C96C-4467-8EAE-0D658F01960C")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace11 : IAMLinkWorkSpace10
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

        /// <summary>
        /// Remove is optional and defaults to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

        /// <summary>
        /// AllowURLs defaults to false, so omitting it in C# passes false to the COM method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

        /// <summary>
        /// Both get and set marshal the value as an IDispatch pointer rather than as a VARIANT.
        /// </summary>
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

        /// <summary>
        /// Takes a map file path and a section name as BSTRs and returns an AMLinkObjectCollection
        /// interface pointer wrapped for .NET; its DispId 45 leaves a gap after 41 in this list.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(45)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
    }
}
