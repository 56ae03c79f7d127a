/*
 * Lets .NET code create and drive a COM collection object. The class is marked ComImport with a
 * class GUID, so constructing it asks COM for that object. Every member is extern, so each call
 * goes through the runtime to the COM side. No class interface is generated, so callers reach the
 * object only through the interfaces it lists.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, ClassInterface(ClassInterfaceType.None), Guid("C5A63CE2-2CD4-43E6-BB97-6FBF23D7CBA7")]
  public partial class AMLinkObjectCollectionClass : AMLinkObjectCollection, IAMLinkObjectCollection, IEnumerable
  {
    /// <summary>
    /// Dispatch id -4 is the standard COM enumerator id. The custom marshaler wraps the returned
    /// COM enumerator as an IEnumerator, which lets foreach walk the collection.
    /// </summary>
    [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern IEnumerator GetEnumerator();
    /// <summary>
    /// Dispatch id 0 makes the indexer the collection's default member for late-bound callers. Each
    /// item comes back as an interface pointer.
    /// </summary>
    [DispId(0)]
    public virtual extern AMLinkObject this[[In] int lIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] AMLinkObject pItem);
    [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void Remove([In] int lIndex);
    [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void RemoveAll();
  }
}
