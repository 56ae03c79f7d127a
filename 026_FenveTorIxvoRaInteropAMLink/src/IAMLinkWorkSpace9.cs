/*
 * Declares a further dual COM interface in the workspace chain, located by its GUID when the
 * runtime binds to the component. All of its members carry new, so it offers nothing beyond
 * IAMLinkWorkSpace8. It redeclares the inherited members so that its own slot table lines up with
 * the native one. Keeping the order and every DispId unchanged is what keeps early-bound and
 * late-bound calls reaching the right member.
 */
namespace FenveTor.IxvoRa.Interop.AMLink {
    /// <summary>
    /// Interface IAMLinkWorkSpace9
    /// </summary>
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("B78CA709-0134-4BB5-92FC-64EC00A8F171")]
    [ComImport()]
    public interface IAMLinkWorkSpace9 : IAMLinkWorkSpace8
    {
        #region IAMLinkWorkSpace4 Members

        /// <summary>
        /// Keeps the CustomProperty name and DispId 2 of the indexer it hides, so a property read
        /// or write through this interface reaches the same slot as through its bases.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        new object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            // The assigned value is marshaled as a VARIANT, as the getter's result is.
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
        /// Only a setter exists, so the UI flag can be changed here but not queried.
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
        /// lFlags is passed by value as a 32-bit integer; omitting Remove sends false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        new string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        /// <summary>
        /// Exchanged as an IDispatch pointer in both directions, so a value assigned here must
        /// expose a dispatch interface.
        /// </summary>
        [DispId(31)]
        new object EventHandler
        {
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
        /// Path goes in and the result comes out as a BSTR, converted from and to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(37)]
        new string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// The object returned as IUnknown is untyped until a caller casts it; Enclosure crosses as
        /// a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(38)]
        new object GetLicenseManager([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(39)]
        new string GetLicenseUser([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        new void ShellOpenFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Paired with ShellOpenFile at the next DispId, taking the same kind of BSTR file name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        new void ShellCloseFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        #endregion
    }
}
