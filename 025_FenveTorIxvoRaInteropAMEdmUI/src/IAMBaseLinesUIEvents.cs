/*
 * Declares an IDispatch-only event interface with two notifications. Calls arrive through
 * IDispatch.Invoke, so the dispatch IDs, not the declaration order, select each method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("9B59F805-AEAF-11D2-B569-008048FC64E6")]
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FDispatchable)]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IAMBaseLinesUIEvents
  {
    /// <summary>
    /// The flag arrives as an int rather than a bool, so test it against zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    void OnListEmpty(int bTrue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    void OnListDblClk();
  }
}
