/*
 * Declares a COM dual interface of the workspace object, reached by casting a runtime-callable
 * wrapper to this type. Its member list, DispIds and order match IAMLinkWorkSpace11 exactly, so
 * only its interface ID sets it apart. Every call is forwarded to the COM object using BSTR
 * strings, VARIANT values for the custom property indexer and licence queries, and IDispatch or
 * IUnknown pointers for the event handler and licence manager.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// This type has its own interface ID, so a COM object that does not answer it cannot be cast
    /// to this type even if it implements IAMLinkWorkSpace11.
    /// </summary>
    [Guid("A745A67B-FB5E-4671-828C-0AB751758E91")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace12 : IAMLinkWorkSpace11
    {
        /// <summary>
        /// The indexer is exported as CustomProperty; reads return a VARIANT converted to object,
        /// and writes convert the assigned object to a VARIANT.
        /// </summary>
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

        /// <summary>
        /// Initialise takes no arguments and returns nothing, so any failure surfaces as a COM
        /// exception rather than as a return code.
        /// </summary>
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(45)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
    }
}
