/*
 * Adds document operations to the base AMLink object interface: a working copy, property and
 * reference dialogs, a database commit and a cache lock. Both reference dialogs take an
 * AMLinkObjectCollection, such as one created through AMLinkObjectCollectionClass.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("9C7D30CA-C968-4E31-82A7-A228CFC4ABAD"), TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
  public partial interface IAMLinkDocument : IAMLinkObject
  {
    [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool CreateWorkingCopy();
    [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool EditAMPropertiesDlg();
    [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
    /// <summary>
    /// Commit is optional in C#, so omitting it passes true. The default is compiled into each
    /// caller, so changing it here affects only callers that are rebuilt.
    /// </summary>
    [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void ApplayChangesToDbase([In] bool Commit = true);
    [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
    [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string CacheLock([In] bool vfSet);
  }
}
