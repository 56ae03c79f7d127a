/*
 * Redeclares the same members, DispIds and marshalling as IAMLinkWorkSpace13 and adds nothing new,
 * but under its own Guid, which makes it a separate interface. As with IAMLinkWorkSpace13, the
 * member list has to be restated in full and in the same order, because the runtime builds this
 * interface's vtable only from what is declared here. Callers reach it by casting a COM object
 * that answers QueryInterface for this Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// Having the same members as IAMLinkWorkSpace13 does not let a cast to this type succeed. The
    /// COM object must answer to this Guid itself, or the cast throws InvalidCastException.
    /// </summary>
    [ComImport]
    [Guid("6977C748-E91D-4B5F-8529-AAAAAC9C7EB6")]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkWorkSpace14 : IAMLinkWorkSpace13
    {
        /// <summary>
        /// The indexer's key is a BSTR property name, and its value goes both ways as a VARIANT.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;

            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// Both inputs are marshalled as BSTRs and the string result comes back as a BSTR. The
        /// marshaller frees the native BSTR after copying it into a managed string.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// EnableUI is write-only and takes a plain int, so nothing on the managed side limits
        /// which values can be sent.
        /// </summary>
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

        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

        /// <summary>
        /// AllowURLs defaults to false at the call site, so MakeRelativePath(a, b) sends false as
        /// the third argument.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

        /// <summary>
        /// EventHandler is passed as IDispatch in both directions. Any object assigned must be
        /// visible to COM as IDispatch, or marshalling throws.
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

        /// <summary>
        /// The result is marshalled as IUnknown and typed as object. Callers must cast it to a COM
        /// interface of their own, and a cast the object does not support fails at run time.
        /// </summary>
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// ReadPropertyMapFromFile holds the last slot; a member added below it would take a new
        /// slot without moving any existing one.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
    }
}
