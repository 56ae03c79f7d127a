/*
 * Gives managed code a typed view of a native COM interface, matched by its GUID, that takes two
 * wide strings and two integers and hands back a GUID enumerator.
 */
namespace FenveTor.ICEdmCIClient.Interop
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Declaration order fixes each method's vtable slot after IUnknown's three slots, so
    /// reordering or inserting members would send native calls to the wrong methods.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImportAttribute()]
    [GuidAttribute("8DDBBF22-9A92-4E88-8F03-60EF867218E7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IICCIQuery
    {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Connect([InAttribute()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string Catalog, [InAttribute()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string VaultMachine);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Execute([InAttribute()] int Reserved);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void FetchResults([MarshalAsAttribute(UnmanagedType.Interface)] out IEnumGUID ppenum);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetFlags([InAttribute()] int Flags);
    }
}
