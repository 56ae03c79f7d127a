/*
 * Declares a dual COM interface, callable through its vtable or through IDispatch, whose only
 * declared member, CreateNew, has dispatch ID 2.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("9B59F803-AEAF-11D2-B569-008048FC64E6")]
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
  [ComConversionLoss]
  public interface IAMBaseLinesUI
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    void CreateNew();
  }
}
