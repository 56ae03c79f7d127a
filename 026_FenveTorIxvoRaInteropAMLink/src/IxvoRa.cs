/*
 * Declares three dual COM interfaces for an AMLink workspace object. They are chained by
 * inheritance, and managed code uses them to read and write workspace properties, convert paths,
 * manage hook flags, and open files and help topics. No member has a managed body: ComImport and
 * InternalCall make the runtime route each call to the native object behind a runtime callable
 * wrapper, either through the vtable or through IDispatch by DispId. Strings cross as BSTRs and
 * object values as VARIANTs unless a MarshalAs says otherwise. IAMLinkWorkSpace20 declares the
 * same members as IAMLinkWorkSpace19, and IAMLinkWorkSpace2 declares a subset of them, each under
 * its own GUID.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    #region IAMLinkWorkSpace19 Interface

    /// <summary>
    /// A cast of a COM object to this interface triggers a QueryInterface for this GUID and fails
    /// if the object refuses it. For early-bound calls the runtime builds vtable slots from the
    /// members in the order declared here, so moving, adding or removing one shifts which native
    /// method each call reaches.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("904544C9-4301-4C43-BB5F-A1A4B73DECEF")]
    public interface IAMLinkWorkSpace19 : IAMLinkWorkSpace18
    {
        /// <summary>
        /// IndexerName makes this C# indexer appear as a property named CustomProperty. The name
        /// goes as a BSTR and the value travels as a VARIANT both ways, so the getter hands back a
        /// boxed object that callers must cast.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Both arguments go as BSTRs, and the marshaler turns the returned BSTR into a managed
        /// string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// Write-only: the interface declares a setter but no getter, so the current value cannot
        /// be read back through it.
        /// </summary>
        [DispId(15)]
        int EnableUI { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void Initialise();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        int GetAMHookFlags();
        /// <summary>
        /// Remove defaults to false, which the C# compiler fills in when the caller omits it. The
        /// bool is marshaled as a VARIANT_BOOL, the default for COM interop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        /// <summary>
        /// AllowURLs likewise defaults to false when omitted. Both paths go as BSTRs and the result
        /// comes back as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        /// <summary>
        /// The value is passed and returned as an IDispatch pointer, so a managed handler must be
        /// exposable through IDispatch for the setter to marshal it, and the getter yields an
        /// untyped wrapper.
        /// </summary>
        [DispId(31)]
        object EventHandler { [DispId(31)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(31)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(36)]
        string BroserCtrlProgID { [DispId(36)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// Enclosure goes as a VARIANT while the result comes back as a bare IUnknown. The caller
        /// therefore gets an untyped runtime callable wrapper and must cast it to a known interface
        /// before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// The result is marshaled as a COM interface pointer and wrapped as
        /// AMLinkObjectCollection; MapFile and Section both go as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void SetSharedWorkspace([In][MarshalAs(UnmanagedType.BStr)] string Location);
        /// <summary>
        /// HelpID is unsigned here, matching its type in ShowHelpTopic; the bool result comes back
        /// as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        bool GetHelpAvailable([In] uint HelpID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
    }

    #endregion

    #region IAMLinkWorkSpace2 Interface

    /// <summary>
    /// Declares only the members with DispIds 2 to 31 and derives from IAMLinkWorkSpace1. Because
    /// its GUID differs from the other two, a native object can answer QueryInterface for one of
    /// these interfaces and not for another.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("688CE5AB-2897-4C0F-9977-ADD35E8BFFB8")]
    public interface IAMLinkWorkSpace2 : IAMLinkWorkSpace1
    {
        /// <summary>
        /// Uses DispId 2, as the indexer in the other two interfaces does, so IDispatch calls for
        /// it carry the same id whichever interface is used.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// As in the other interfaces, EnableUI is set-only and takes a plain int, not a bool.
        /// </summary>
        [DispId(15)]
        int EnableUI { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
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
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        /// <summary>
        /// EventHandler is the last member here, so this interface's own vtable ends at its get and
        /// put accessors.
        /// </summary>
        [DispId(31)]
        object EventHandler { [DispId(31)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(31)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    #endregion

    #region IAMLinkWorkSpace20 Interface

    /// <summary>
    /// Declares the same members, in the same order and with the same DispIds, as
    /// IAMLinkWorkSpace19, from which it derives, but under a different GUID. A cast to this
    /// interface therefore fails on an object that implements only IAMLinkWorkSpace19.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("F0E57AD8-C017-4D37-9A88-96A49DEB6656")]
    public interface IAMLinkWorkSpace20 : IAMLinkWorkSpace19
    {
        /// <summary>
        /// The get and set accessors share DispId 2, forming the property-get and property-put
        /// invocations of a single dispatch member.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [DispId(15)]
        int EnableUI { [DispId(15)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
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
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
        [DispId(31)]
        object EventHandler { [DispId(31)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(31)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Get-only; the BSTR the object returns is converted to a managed string.
        /// </summary>
        [DispId(36)]
        string BroserCtrlProgID { [DispId(36)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// As in IAMLinkWorkSpace19, the result is a bare IUnknown wrapper that the caller must
        /// cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);
        /// <summary>
        /// Nothing is returned, so a failure shows only as an exception the runtime raises from the
        /// failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void SetSharedWorkspace([In][MarshalAs(UnmanagedType.BStr)] string Location);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        bool GetHelpAvailable([In] uint HelpID);
        /// <summary>
        /// TopicID is a signed 32-bit value passed through unchanged, so a negative number reaches
        /// the native side as is, while HelpID stays unsigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
    }

    #endregion
}
