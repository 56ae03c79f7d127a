/*
 * Adds the VARIANT-valued CustomProperty indexer and a Count getter to the document collection.
 * The remaining collection members are redeclared with new so that this interface's own vtable
 * lists them in the server's order. The indexer comes before the enumerator, and Count sits
 * between get_Item and Add, so moving or inserting a member here changes which native slot each
 * call reaches.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("719CFF3D-102E-4B48-AF28-DFE828011076")]
    [ComImport]
    public interface IAMLinkDocumentCollection1 : IAMLinkDocumentCollection
    {
        [IndexerName("CustomProperty")]
        [DispId(2)]
        new object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
        { [return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(2)]get; [DispId(2)][param: In][param: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 marks the default member, so late-bound callers can index the collection
        /// directly. The server decides the index convention, and an index it rejects comes back as
        /// an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        [DispId(0)]
        new AMLinkObject get_Item([In] int lIndex);

        /// <summary>
        /// IAMLinkDocumentCollection declares no Count, so a caller that needs the size must hold
        /// this interface.
        /// </summary>
        [DispId(11)]
        new int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(11)]get; }

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Add([MarshalAs(UnmanagedType.Interface), In] AMLinkObject pItem);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        new void Remove([In] int lIndex);

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void RemoveAll();
    }
}
