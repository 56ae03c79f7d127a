/*
 * Extends the document address interface with three more strings: CompName, DataStore and User. A
 * ComImport interface does not take its base's vtable layout, so every member of
 * IAMLinkDocAddress1 is declared again here with the same dispatch ids. The new members follow
 * them, and calls on this interface reach the COM slots by position.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("26C1AD7D-329E-4F7E-9BA1-9E1AD11D24D3"), TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
  public interface IAMLinkDocAddress2 : IAMLinkDocAddress1
  {
    /// <summary>
    /// This has the same dispatch id 2 and the same shape as in IAMLinkDocAddress1. A late-bound
    /// CustomProperty call therefore resolves to the same COM member through either interface.
    /// </summary>
    [IndexerName("CustomProperty"), DispId(2)]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(11)]
    string VaultAddress { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(12)]
    string DocumentPath { [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(13)]
    string DocumentID { [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(14)]
    string WorkAria { [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// Marshalled as an OLE Automation DATE with no time zone, just like the repeated base member.
    /// </summary>
    [DispId(15)]
    DateTime Moment { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// This is the first slot past the repeated base members. New members must be added below this
    /// block, never between the repeated ones, or every later slot shifts.
    /// </summary>
    [DispId(16)]
    string CompName { [DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(17)]
    string DataStore { [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// Dispatch ids 16 to 18 continue the run that ends at 15, so late-bound and early-bound
    /// callers agree on these three members.
    /// </summary>
    [DispId(18)]
    string User { [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
  }
}
