/*
 * Declares a single call, SendToPortal, that hands a document, a recipient name and ID, a
 * description and options to the COM object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("0767CA89-04A0-4D3E-B280-92B35FBCB407")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  public interface IAMBatchPortalService
  {
    /// <summary>
    /// Document is passed as an IDispatch pointer, while IncludeContent and Options are plain ints.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SendToPortal([In] [MarshalAs(UnmanagedType.IDispatch)] object Document, [In] [MarshalAs(UnmanagedType.BStr)] string Recipient, [In] [MarshalAs(UnmanagedType.BStr)] string RecipientId, [In] int IncludeContent, [In] [MarshalAs(UnmanagedType.BStr)] string Description, [In] int Options);
  }
}
