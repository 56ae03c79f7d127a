/*
 * Declares a COM dual interface that .NET code gets by casting a runtime-callable wrapper, so it
 * can call a workspace object's members. These cover a string-keyed custom property store, path
 * and environment-file lookups, UI and hook-flag settings, initialisation and an IDispatch event
 * sink. Each call goes straight to the COM object, and nothing is held on the .NET side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// This GUID is the interface ID asked for through QueryInterface when a wrapper is cast to
    /// this type; if the object does not answer it, the cast throws InvalidCastException.
    /// </summary>
    [Guid("0613E07A-5E05-4353-9C57-0662C70401EC")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace1 : IAMLinkWorkSpace
    {
        /// <summary>
        /// IndexerName exposes this indexer as CustomProperty, and values cross as VARIANTs, so a
        /// boxed primitive, a string or a COM object can be stored under a BSTR name.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] [param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(14)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// EnableUI has only a setter, so its current value cannot be read back through this
        /// interface.
        /// </summary>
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
    }
}
