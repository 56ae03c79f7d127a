/*
 * Redeclares, under another Guid, the same members, DispIds and marshalling found in
 * IAMLinkWorkSpace14, again without adding any. Declaration order sets the vtable layout for
 * early-bound calls, while the DispIds route late-bound IDispatch calls. Keeping both unchanged
 * lets code compiled against either path keep reaching the same native methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// The TypeLibType flags mark the interface as dual, dispatchable and non-extensible, so
    /// callers may use vtable or IDispatch binding but cannot add members at run time.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("1DF3035A-B606-44EF-89DA-B5CCFEFCAFB6")]
    public interface IAMLinkWorkSpace15 : IAMLinkWorkSpace14
    {
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;

            // The setter takes its value as an input VARIANT, so a managed string, number or null
            // is converted before the call.
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// GetAMEnvironmentFile takes two BSTR arguments in the order bsVaultAddress, bsFileName.
        /// Swapping them still compiles, because both are strings.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

        [DispId(15)]
        int EnableUI
        {
            [param: In]
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Initialise();

        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int GetAMHookFlags();

        /// <summary>
        /// Remove defaults to false. Callers who omit it get the same call as PutAMHookFlags(flags,
        /// false).
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

        /// <summary>
        /// Passing null for EventHandler hands a null IDispatch pointer to the COM object.
        /// </summary>
        [DispId(31)]
        object EventHandler
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;

            [param: MarshalAs(UnmanagedType.IDispatch)]
            [param: In]
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// BroserCtrlProgID only has a getter; the spelling of the name is part of the declared
        /// member and matches DispId 36.
        /// </summary>
        [DispId(36)]
        string BroserCtrlProgID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(36)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        /// <summary>
        /// Enclosure is sent as a VARIANT, so any managed value that the marshaller can convert to
        /// a VARIANT is accepted here and in GetLicenseManager.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// ShellOpenFile and ShellCloseFile both return nothing. A failure reported by the COM
        /// object surfaces only as an exception.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
    }
}
