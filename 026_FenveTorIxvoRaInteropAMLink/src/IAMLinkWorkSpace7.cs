/*
 * Declares a dual COM interface that the runtime binds to an existing component by its GUID. It
 * adds path, licence and shell-file operations to IAMLinkWorkSpace6. Inherited members are
 * declared again with new because a ComImport interface lays out its own slots in declaration
 * order. Reordering them would misalign calls, and each DispId must match the component's dispatch
 * table.
 */
namespace FenveTor.IxvoRa.Interop.AMLink {
    /// <summary>
    /// Interface IAMLinkWorkSpace7
    /// </summary>
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("E46946F7-2531-41C2-8615-12D5891E1BA6")]
    [ComImport()]
    public interface IAMLinkWorkSpace7 : IAMLinkWorkSpace6
    {
        #region IAMLinkWorkSpace4 Members

        /// <summary>
        /// Seen from C# as an indexer but named CustomProperty for COM and late-bound callers. The
        /// getter and setter share DispId 2 and are told apart by invocation kind.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        new object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
            // Struct marshaling carries the property value as a VARIANT in both directions.
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        #endregion
        #region IAMLinkWorkSpace5 Members

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(14)]
        new string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// Write-only: only a setter is declared, so the current value cannot be read back through
        /// this interface.
        /// </summary>
        [DispId(15)]
        new int EnableUI
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [param: In]
            set;
        }

        #endregion
        #region IAMLinkWorkSpace6 Members

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        new void Initialise();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        new int GetAMHookFlags();
        /// <summary>
        /// Remove defaults to false, so a C# caller that omits it sends false to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        new string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        [DispId(31)]
        new object EventHandler
        {
            // The value crosses as an IDispatch pointer both ways, so an assigned object needs a
            // dispatch interface.
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(31)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(31)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(36)]
        new string BroserCtrlProgID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(36)]
            get;
        }


        #endregion
        #region IAMLinkWorkSpace7 Members

        /// <summary>
        /// The members from here on are the ones this interface introduces, so they carry no new
        /// modifier.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(37)]
        string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// Enclosure travels as a VARIANT and the result arrives as an untyped IUnknown object,
        /// which a caller casts to a specific interface before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(38)]
        object GetLicenseManager([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(39)]
        string GetLicenseUser([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void ShellOpenFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        void ShellCloseFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        #endregion
    }
}
