/*
 * Describes, as a dual COM interface, a document address made of a named custom property bag plus
 * string fields and a timestamp, all readable and writable. Members have no .NET body, and the
 * runtime forwards each get or set to the COM object. Strings are marshalled as BSTRs and the
 * indexer's values as VARIANTs.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), Guid("C18F1EB3-9129-4EEB-9CF3-A674685B44D9")]
  public interface IAMLinkDocAddress1 : IAMLinkDocAddress
  {
    /// <summary>
    /// IndexerName exposes this indexer as CustomProperty rather than Item. Values go in and out as
    /// VARIANTs keyed by a BSTR property name.
    /// </summary>
    [IndexerName("CustomProperty"), DispId(2)]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// The declaration order of these members sets their vtable slots for early-bound calls.
    /// Reordering members or inserting one between them would make calls land on the wrong COM
    /// method.
    /// </summary>
    [DispId(11)]
    string VaultAddress { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(12)]
    string DocumentPath { [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(13)]
    string DocumentID { [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(14)]
    string WorkAria { [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// Crosses as an OLE Automation DATE, which carries no time zone, so both sides must agree on
    /// whether a value is local or UTC.
    /// </summary>
    [DispId(15)]
    DateTime Moment { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
  }
}
