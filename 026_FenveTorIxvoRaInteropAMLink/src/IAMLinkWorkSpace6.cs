/*
 * Extends IAMLinkWorkSpace5 by appending GetLicenseManager and GetLicenseUser after the restated
 * members, and keeps every earlier DispId. Both new methods take an Enclosure argument marshaled
 * as a VARIANT, so any managed value is converted before the call. Callers that hold an
 * IAMLinkWorkSpace5 reference must cast to this type to reach the two license methods.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("9621C7B3-1E0A-4883-BBD2-15B20925890C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMLinkWorkSpace6 : IAMLinkWorkSpace5
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// Here the MethodImpl attribute comes before DispId on the setter. Attribute order carries
        /// no meaning, so the slot and the id match the other interfaces.
        /// </summary>
        [DispId(15)]
        int EnableUI { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)] [param: In] set; }
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Initialise();
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetAMHookFlags();
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)] [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        [DispId(0x1f)]
        object EventHandler { [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// BroserCtrlProgID is get-only, so code that assigns to it does not compile.
        /// </summary>
        [DispId(0x24)]
        string BroserCtrlProgID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x24)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// The result is marshaled as IUnknown, so the caller receives an untyped object wrapper
        /// and must cast it to a concrete COM interface to use it. The runtime issues
        /// QueryInterface at that cast.
        /// </summary>
        [DispId(0x26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
        /// <summary>
        /// Takes the same VARIANT Enclosure as GetLicenseManager and returns a BSTR, which the
        /// marshaler converts to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x27)] [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In, MarshalAs(UnmanagedType.Struct)] object Enclosure);
    }
}
