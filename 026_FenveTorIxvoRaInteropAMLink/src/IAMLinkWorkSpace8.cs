/*
 * Declares the next dual COM interface in the workspace chain, bound to its component by its GUID.
 * Every member here is marked new, so it adds nothing beyond IAMLinkWorkSpace7. It restates
 * inherited members so that its own slot layout matches the component. Declaration order therefore
 * mirrors the native layout and must not change, and each DispId must equal that of the base
 * declaration it hides.
 */
namespace FenveTor.IxvoRa.Interop.AMLink {
    /// <summary>
    /// Interface IAMLinkWorkSpace8
    /// </summary>
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("3D4438FE-852E-4382-9501-67299ED36B6D")]
    [ComImport()]
    public interface IAMLinkWorkSpace8 : IAMLinkWorkSpace7
    {
        #region IAMLinkWorkSpace4 Members

        /// <summary>
        /// Hides the base CustomProperty indexer while keeping DispId 2, so late-bound calls
        /// through either interface reach the same property.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        new object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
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

        /// <summary>
        /// Both arguments go to the component as BSTRs and the result comes back as one, converted
        /// to and from managed strings by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(14)]
        new string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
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

        /// <summary>
        /// Takes and returns nothing, so a failure reported by the component surfaces as an
        /// exception from the runtime rather than a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        new void Initialise();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        new int GetAMHookFlags();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        /// <summary>
        /// AllowURLs is optional and is sent as false when omitted; both paths and the result cross
        /// as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(29)]
        new string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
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
        /// <summary>
        /// Read-only: only a getter is declared, and its BSTR result arrives as a managed string.
        /// </summary>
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(37)]
        new string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// Returns an untyped IUnknown object, which a caller must cast to the interface it needs.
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
        /// Mirrors ShellOpenFile with the next DispId; the file name crosses as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        new void ShellCloseFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        #endregion
    }
}
