/*
 * Declares the document-collection interface as a dual COM interface. Its members shadow those of
 * IAMLinkObjectCollection with new, so this interface gets its own vtable in the listed order.
 * Items go in and come out as AMLinkObject, and a custom marshaler bridges enumeration to .NET.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("22660550-1015-47E4-A281-C93B270E30BC")]
    [ComImport]
    public interface IAMLinkDocumentCollection : IAMLinkObjectCollection
    {
        /// <summary>
        /// DispId -4 is the standard new-enum ID. The marshaler wraps the server's IEnumVARIANT as
        /// an IEnumerator so that foreach works over the collection.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [SpecialName]
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new AMLinkObject get_Item([In] int lIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        new void Add([MarshalAs(UnmanagedType.Interface), In] AMLinkObject pItem);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Remove([In] int lIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        new void RemoveAll();
    }
}
