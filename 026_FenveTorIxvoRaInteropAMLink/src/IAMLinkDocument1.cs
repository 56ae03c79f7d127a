/*
 * Repeats the document interface's methods and adds read-only strings for the file location,
 * hybrid part extensions, redline file and status name. It also adds a read-write DbaseLock flag.
 * A ComImport interface does not take its base's vtable layout, so every member is listed again
 * here, with the new ones placed between them in dispatch-id order. This declaration order, not
 * the base interface, fixes each slot.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), Guid("6D5436D1-4832-48D9-BE7A-88A0607ACAAD")]
  public interface IAMLinkDocument1 : IAMLinkDocument
  {
    /// <summary>
    /// This keeps dispatch id 2 and the CustomProperty name, matching the indexers on the address
    /// and attribute interfaces.
    /// </summary>
    [DispId(2), IndexerName("CustomProperty")]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    /// <summary>
    /// FileLocation is new, yet it comes before CreateWorkingCopy. Moving members to group old and
    /// new ones would shift the slots of every early-bound call.
    /// </summary>
    [DispId(12)]
    string FileLocation { [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// DbaseLock is read-write, while CacheLock below takes its flag as an argument and returns a
    /// BSTR.
    /// </summary>
    [DispId(14)]
    bool DbaseLock { [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool CreateWorkingCopy();
    [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool EditAMPropertiesDlg();
    [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
    [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void ApplayChangesToDbase([In] bool Commit = true);
    [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
    /// <summary>
    /// Dispatch ids 0x1b to 0x1d fill the gap between AttachHybridPartsDlg at 0x1a and CacheLock at
    /// 0x22. Adding a member with an id in that range still needs it placed at the matching
    /// position in this list.
    /// </summary>
    [DispId(0x1b)]
    string HybridPartsExtentions { [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    [DispId(0x1c)]
    string RedlineFile { [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    [DispId(0x1d)]
    string StatusName { [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// This is the last slot in this interface, repeated from IAMLinkDocument with the same
    /// dispatch id 0x22.
    /// </summary>
    [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string CacheLock([In] bool vfSet);
  }
}
