/*
 * Adds a writable custom property indexer to the document attributes interface, plus read-only
 * created and modified timestamps and a size. The runtime forwards each access to the COM object.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), Guid("D185A47F-36D2-4504-8595-E14AF29D1051")]
  public interface IAMLinkDocAttributes1 : IAMLinkDocAttributes
  {
    [DispId(2), IndexerName("CustomProperty")]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// Dates arrive as OLE Automation DATEs converted to DateTime, with no time zone attached.
    /// </summary>
    [DispId(11)]
    DateTime DocCreated { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    [DispId(12)]
    DateTime DocModified { [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    /// <summary>
    /// The value is unsigned 32-bit, so it runs from 0 to 4,294,967,295. The unit is whatever the
    /// COM side reports.
    /// </summary>
    [DispId(13)]
    uint DocSize { [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
  }
}
