/*
 * Declares one COM call, UpdateRendition, which passes a document and a services object, both as
 * IDispatch pointers, to the implementing object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("0243F673-6977-44FA-9988-31CBC426CA9A")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  [ComImport]
  public interface IAMBatchRendition
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateRendition([In] [MarshalAs(UnmanagedType.IDispatch)] object Document, [In] [MarshalAs(UnmanagedType.IDispatch)] object Services);
  }
}
