/*
 * Declares a hidden, restricted COM interface holding an error code and its description, both of
 * which can be read and written.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("33DA0D4C-8E7C-4CDA-AC79-56BBE1C938DA")]
  [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation)]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAMBatchOperationStatus
  {
    /// <summary>
    /// UnmanagedType.Error marshals the int as an HRESULT, so failure codes show up as negative
    /// values.
    /// </summary>
    [DispId(1610678272)]
    int Error { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Error)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Error)] set; }

    [DispId(1610678274)]
    string ErrorDescription { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
  }
}
