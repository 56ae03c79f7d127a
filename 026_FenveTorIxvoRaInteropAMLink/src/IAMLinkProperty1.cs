/*
 * Redeclares the property interface's members with new, in the server's slot order: the
 * CustomProperty indexer, the AppName and AMName strings, the VARIANT Value, two read-only flags
 * and Clear. Strings cross as BSTRs and Value as a VARIANT, so the runtime converts between .NET
 * types and variant types on every get and set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("74FAC5F5-FF11-4DC8-8444-AB41BEEA2AAC")]
    [ComImport]
    public interface IAMLinkProperty1 : IAMLinkProperty
    {
        [IndexerName("CustomProperty")]
        [DispId(2)]
        new object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(2)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(2)][param: In][param: MarshalAs(UnmanagedType.Struct)]set; }

        [DispId(11)]
        new string AppName { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(11)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(11)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(12)]
        new string AMName { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(12)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(12)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// UnmanagedType.Struct on an object means VARIANT. Assigning null sends an empty VARIANT,
        /// and reading an empty one back yields null.
        /// </summary>
        [DispId(14)]
        new object Value { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14)][param: In][param: MarshalAs(UnmanagedType.Struct)]set; }

        /// <summary>
        /// IsValid and IsChanged each have only a getter, so each takes one vtable slot. Adding a
        /// setter would add a slot and shift Clear.
        /// </summary>
        [DispId(15)]
        new bool IsValid { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(15)]get; }

        [DispId(16)]
        new bool IsChanged { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(16)]get; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        new void Clear();
    }
}
