/*
 * Declares COM interfaces through which managed code calls native objects: a service provider that
 * hands out session objects and raw interface pointers, a server that creates sessions and runs
 * backup, load, import and registry-key operations, a chain of security-context interfaces
 * carrying client tokens and user names, and a stream service that opens, lists and compresses
 * streams. Each interface is bound by its Guid and called through its vtable, so the declared
 * method order is the native slot order. Each derived security interface repeats every inherited
 * method first, in base order, before adding its own.
 */
#pragma warning disable CS1591

namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The runtime binds this interface by its Guid attribute, not its C# name. No method uses
    /// PreserveSig, so a failing HRESULT surfaces as an exception and each C# return value is the
    /// native method's final out parameter.
    /// </summary>
    [Guid("CD277A23-A062-11D0-8697-00004B2068BC")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMServiceProvider
    {
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetServiceUnknown([In] ref GUIDVB riid);
        
        /// <summary>
        /// Unlike GetServiceUnknown, the pointer comes back as a bare IntPtr with no runtime
        /// wrapper around it, so releasing any reference it carries falls to the caller.
        /// </summary>
        IntPtr GetService([In] ref Guid riid);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSession GetServiceSession([In] uint Index);
    }
    
    /// <summary>
    /// The vtable slots follow this declaration order. The interface imposes no sequence between
    /// its transaction calls, so any required ordering is not checked on the managed side.
    /// </summary>
    [Guid("CD277A22-A062-11D0-8697-00004B2068BC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IAMSession
    {
        void BeginTrans();
        
        void ReadyToCommit();
        
        void Commit();
        
        void Rollback();
    }
    
    /// <summary>
    /// Moving, inserting or removing any method here shifts every later vtable slot, and calls
    /// would then land on the wrong native method.
    /// </summary>
    [Guid("CD277A20-A062-11D3-8697-00004B2068BC")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMServiceServer
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSession CreateServiceSession([MarshalAs(UnmanagedType.Interface)] [In] IAMServiceProvider __MIDL__IAMServiceServer0000, [In] TRANSACTIONMODE TRANSACTIONMODE);
        
        /// <summary>
        /// LPWStr passes a plain null-terminated UTF-16 pointer, while the DumpLocation parameters
        /// below go as length-prefixed BSTRs; LoadBackup mixes both kinds in one call.
        /// </summary>
        void Connect([MarshalAs(UnmanagedType.LPWStr)] [In] string lpRegistryKey);
        
        /// <summary>
        /// The progress callback is optional; a C# caller that omits it passes a null interface
        /// pointer.
        /// </summary>
        void IncrementalBackup([MarshalAs(UnmanagedType.BStr)] [In] string DumpLocation, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        void FullBackup([MarshalAs(UnmanagedType.BStr)] [In] string DumpLocation, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        void LoadBackup([MarshalAs(UnmanagedType.LPWStr)] [In] string lpRegistryKey, [MarshalAs(UnmanagedType.BStr)] [In] string DumpLocation, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        /// <summary>
        /// The ref passes the caller's struct by address. fImportStreams travels as a plain 32-bit
        /// int rather than a marshaled bool.
        /// </summary>
        void Import([MarshalAs(UnmanagedType.Interface)] [In] IAMDataServer SourceDataServer, [In] ref GUIDVB SrcDatabaseRootObject, [In] int fImportStreams, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        void Remove([MarshalAs(UnmanagedType.LPWStr)] [In] string lpRegistryKey);
        
        void PrepareForBackup([MarshalAs(UnmanagedType.BStr)] [In] string DumpLocation, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        void Create([MarshalAs(UnmanagedType.LPWStr)] [In] string lpRegistryKey);
    }
    
    /// <summary>
    /// The FHidden flag only marks the type in type-library terms and does not change calls made
    /// from C#.
    /// </summary>
    [ComImport()]
    [Guid("77CB6B13-B4AD-31D0-A75C-002018345407")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMSecurityContext
    {
        /// <summary>
        /// The marshaler builds a temporary native BSTR copy of bstrPassWord for the call and frees
        /// it afterwards.
        /// </summary>
        void SetClientToken([In] uint hClientToken, [In] uint dwProcessID, [MarshalAs(UnmanagedType.BStr)] [In] string bstrPassWord);
        
        void GetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
        
        /// <summary>
        /// The token comes back through the out parameter as a 32-bit value, because the native
        /// method returns only its HRESULT.
        /// </summary>
        void GetClientToken([In] uint dwProcessID, out uint hClientToken);
        
        void SetSecurityToken([In] uint hClientToken, [In] uint dwProcessID, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
    }
    
    /// <summary>
    /// COM interop does not lay out inherited C# members as vtable slots, so the four base methods
    /// are declared again here in the same order. Without them, SetCopiedClientToken would occupy
    /// SetClientToken's slot.
    /// </summary>
    [ComImport()]
    [Guid("77CB6B13-B4AD-31D1-A75C-002018345407")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IAMSecurityContext2 : IAMSecurityContext
    {
        void SetClientToken([In] uint hClientToken, [In] uint dwProcessID, [MarshalAs(UnmanagedType.BStr)] [In] string bstrPassWord);
        
        void GetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
        
        void GetClientToken([In] uint dwProcessID, out uint hClientToken);
        
        void SetSecurityToken([In] uint hClientToken, [In] uint dwProcessID, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedClientToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedSecurityToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        /// <summary>
        /// The uint is the native method's retval parameter, not its HRESULT.
        /// </summary>
        uint GetProcessID();
    }
    
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    [Guid("77CB6B13-B4AD-31D2-A75C-002018345407")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IAMSecurityContext3 : IAMSecurityContext2
    {
        void SetClientToken([In] uint hClientToken, [In] uint dwProcessID, [MarshalAs(UnmanagedType.BStr)] [In] string bstrPassWord);
        
        void GetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
        
        void GetClientToken([In] uint dwProcessID, out uint hClientToken);
        
        void SetSecurityToken([In] uint hClientToken, [In] uint dwProcessID, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedClientToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedSecurityToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        uint GetProcessID();
        
        /// <summary>
        /// The Optional and DefaultParameterValue attributes let C# callers leave out
        /// UserWorkListName, in which case the declared default is sent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserAccountName([Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] [In] string UserWorkListName);
    }
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("77CB6B13-B4AD-31D3-A75C-002018345407")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IAMSecurityContext4 : IAMSecurityContext3
    {
        void SetClientToken([In] uint hClientToken, [In] uint dwProcessID, [MarshalAs(UnmanagedType.BStr)] [In] string bstrPassWord);
        
        void GetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
        
        void GetClientToken([In] uint dwProcessID, out uint hClientToken);
        
        void SetSecurityToken([In] uint hClientToken, [In] uint dwProcessID, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedClientToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedSecurityToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        uint GetProcessID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserAccountName([Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] [In] string UserWorkListName);
        
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, which the runtime converts to a
        /// managed value. A VARIANT holding a SAFEARRAY, for example, arrives as a managed array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUserGroups([Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] [In] string UserWorkListName, [Optional] [DefaultParameterValue(true)] [In] bool IncludeIndirect);
    }
    
    /// <summary>
    /// All nine methods of IAMSecurityContext4 are repeated in order before the two new ones, which
    /// keeps the new methods in slots after the inherited ones.
    /// </summary>
    [Guid("DFBA75AA-8251-4E09-A2D0-70D86AF4ABE4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComImport()]
    public interface IAMSecurityContext5 : IAMSecurityContext4
    {
        void SetClientToken([In] uint hClientToken, [In] uint dwProcessID, [MarshalAs(UnmanagedType.BStr)] [In] string bstrPassWord);
        
        void GetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
        
        void GetClientToken([In] uint dwProcessID, out uint hClientToken);
        
        void SetSecurityToken([In] uint hClientToken, [In] uint dwProcessID, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedClientToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        void SetCopiedSecurityToken([In] uint hClientToken, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPassWord);
        
        uint GetProcessID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserAccountName([Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] [In] string UserWorkListName);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUserGroups([Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] [In] string UserWorkListName, [Optional] [DefaultParameterValue(true)] [In] bool IncludeIndirect);
        
        void SetUserAndDomainName([MarshalAs(UnmanagedType.BStr)] [In] string UserName, [MarshalAs(UnmanagedType.BStr)] [In] string DomainName, [MarshalAs(UnmanagedType.BStr)] [In] string PassWord);
        
        /// <summary>
        /// The first out value arrives as a 32-bit int, not a marshaled bool. Both names come back
        /// as BSTRs that the runtime converts to managed strings.
        /// </summary>
        void GetIdentifiedWithUserDomainName(out int IdentifiedWithUserDomainName, [MarshalAs(UnmanagedType.BStr)] out string UserName, [MarshalAs(UnmanagedType.BStr)] out string DomainName);
    }
    
    [ComImport()]
    [Guid("164E69E1-45D2-11D3-BBFD-008048C2A9C2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMStreamService
    {
        /// <summary>
        /// The returned object wraps an IUnknown. Casting it to the managed interface matching
        /// riidStream makes the runtime call QueryInterface, and the cast fails if the native
        /// object does not support it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([In] ref GUIDVB amid, [MarshalAs(UnmanagedType.LPWStr)] [In] string wszStreamName, [In] uint grfMode, [In] ref Guid riidStream);
        
        /// <summary>
        /// The return and the ref value come from one call. A caller treating them as low and high
        /// halves of a 64-bit count would combine them as ((ulong)high &lt;&lt; 32) | low; for
        /// example, high 1 and low 0 give 4294967296.
        /// </summary>
        uint GetFreeDiskSpace([In] [Out] [Optional] [DefaultParameterValue(0u)] ref uint lpdwFreeDiskSpaceHigh);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMSTREAM EnumStreams([In] uint grfMode, [Optional] [MarshalAs(UnmanagedType.Interface)] [In] IAMProgress lpAMProgress);
        
        void CompressStream([In] ref GUIDVB amid, [MarshalAs(UnmanagedType.LPWStr)] [In] string wszStreamName, [Optional] [DefaultParameterValue(true)] [In] bool vbCompress);
        
        /// <summary>
        /// One call yields four values: three written through the ref parameters and one returned.
        /// Every ref parameter starts at 0u when a C# caller omits it.
        /// </summary>
        uint GetDiskSizes([In] [Out] [Optional] [DefaultParameterValue(0u)] ref uint lpdwTotalAllocationSizeHigh, [In] [Out] [Optional] [DefaultParameterValue(0u)] ref uint lpdwTotalAllocationSizeLow, [In] [Out] [Optional] [DefaultParameterValue(0u)] ref uint lpdwAvailableAllocationSizeHigh);
        
        /// <summary>
        /// With no PreserveSig, any success code other than the default is dropped by the
        /// marshaler. A C# caller sees only normal completion or an exception.
        /// </summary>
        void IsStreamCompressed([In] ref GUIDVB amid, [MarshalAs(UnmanagedType.LPWStr)] [In] string wszStreamName);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMSTREAM EnumStreamsEx([In] ref GUIDVB amid, [In] uint grfMode);
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetFTIStream([In] ref GUIDVB amid, [In] FTI_STM_TYPE ftiStmType);
        
        /// <summary>
        /// Both directions use a SAFEARRAY of BSTR. Because the parameter is ref, the native side
        /// may replace the caller's array, so read StreamPath again after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
        Array LongIDFromFTIStreamPath([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] [In] ref Array StreamPath);
        
        /// <summary>
        /// These TypeLibFunc flags are informational metadata only and do not stop C# code from
        /// calling the method.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        Guid ShortIDFromFTIStreamPath([In] uint celtStreamPath, [MarshalAs(UnmanagedType.BStr)] [In] ref string StreamPath, out uint pceltShortID);
        
        [System.Runtime.InteropServices.TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        void RemoveStreamsAt([MarshalAs(UnmanagedType.LPWStr)] [In] string StreamLocation);
    }
}
