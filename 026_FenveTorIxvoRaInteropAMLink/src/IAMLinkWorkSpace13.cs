/*
 * Declares a dual COM interface that lets managed code drive an external workspace object. The
 * runtime forwards every call to that object, since the interface has no managed implementation.
 * Strings cross as BSTRs, general values as VARIANTs, and the event handler as an IDispatch
 * pointer. The interface derives from IAMLinkWorkSpace12 but still restates its members here,
 * because a ComImport interface's vtable holds only the members it declares itself, in the order
 * they are written.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// Casting a COM object to this type makes the runtime call QueryInterface with the Guid below.
    /// If the object does not answer to that Guid, the cast throws InvalidCastException, so the
    /// Guid must stay exactly as it is.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("813EA96A-5973-4942-8772-32F6486975AD")]
    public interface IAMLinkWorkSpace13 : IAMLinkWorkSpace12
    {
        /// <summary>
        /// IndexerName exposes the indexer under the COM name CustomProperty, so C# writes
        /// ws["Name"]. The getter and setter share DispId 2 and differ only in invoke kind,
        /// property-get or property-put.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
        {
            // MarshalAs Struct carries the value as a VARIANT, so the object returned can be a
            // boxed string, a number or null, depending on what the COM side stored.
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
        /// Slots follow declaration order straight after IDispatch's methods. Moving, inserting or
        /// removing any member shifts every later slot, and vtable calls then land on the wrong
        /// method.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// EnableUI has only a setter, so its current value cannot be read back through this
        /// interface.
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

        /// <summary>
        /// C# bakes the default for Remove into each call site, so a call passing only lFlags sends
        /// false across the boundary.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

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
        /// The returned COM pointer is wrapped as AMLinkObjectCollection. A failing HRESULT from
        /// any member comes back as an exception instead of a return value.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
    }
}
