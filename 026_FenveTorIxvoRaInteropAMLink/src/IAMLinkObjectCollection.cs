/*
 * Declares the base COM collection interface. It inherits IAMLinkObject and IEnumerable, so a
 * wrapper can be used in foreach. GetEnumerator is redeclared with new so that it calls the
 * server's DispId -4 enumerator instead of a managed implementation. Items are added, read by int
 * index and removed as AMLinkObject references.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("2E69107C-1C43-4FED-97BE-E5C6C377A0D5")]
    [ComImport]
    public interface IAMLinkObjectCollection : IAMLinkObject, IEnumerable
    {
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// The index is passed through unchanged. Any range check happens in the server, and a
        /// failing HRESULT from it is raised as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        [SpecialName]
        new AMLinkObject get_Item([In] int lIndex);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Add([MarshalAs(UnmanagedType.Interface), In] AMLinkObject pItem);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        new void Remove([In] int lIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        new void RemoveAll();
    }
}
