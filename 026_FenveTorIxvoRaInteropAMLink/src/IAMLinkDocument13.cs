/*
 * Declares a dual COM interface, bound by its GUID, through which managed code calls an unmanaged
 * document object. It extends IAMLinkDocument12 and lists each member with a fixed DispId, so both
 * vtable calls and late-bound dispatch reach the same member. Each member is InternalCall with no
 * managed body, and the runtime forwards the call across COM. Strings cross as BSTRs and object
 * values as VARIANTs.
 */
using System;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
  // Summary:
  //     The IAMLinkDocument interface provides methods and properties for working with
  //     document objects.
  [ComImport]
  [Guid("5AB68112-127C-41C5-BB63-6D64C736C773")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IAMLinkDocument13 : IAMLinkDocument12
  {
    /// <summary>
    /// IndexerName puts this indexer into metadata as the property CustomProperty, so COM and other
    /// languages see that name. C# callers still use doc["name"].
    /// </summary>
    [IndexerName("CustomProperty")]
    [DispId(2)]
    object this[[In] [MarshalAs(UnmanagedType.BStr)] string bsPropName]
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      // The setter shares DispId 2 with the getter, and dispatch tells the two apart by
      // property-get versus property-put. The assigned value is marshaled as a VARIANT, so any
      // value a VARIANT can carry may be passed.
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    [DispId(12)]
    string FileLocation
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(12)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(14)]
    bool DbaseLock
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(14)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(14)]
      [param: In]
      set;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    bool CreateWorkingCopy();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(17)]
    bool EditAMPropertiesDlg();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(18)]
    bool ReplaceRefDocsDlg([In] [MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    /// <summary>
    /// Commit defaults to true, so ApplayChangesToDbase() with no argument passes true.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(25)]
    void ApplayChangesToDbase([In] bool Commit = true);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(26)]
    uint AttachHybridPartsDlg([In] [MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    [DispId(27)]
    string HybridPartsExtentions
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(27)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(28)]
    string RedlineFile
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(28)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(29)]
    string StatusName
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(29)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(34)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string CacheLock([In] bool vfSet);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(37)]
    void ReplaceDocContent([In] [MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

    [DispId(39)]
    bool IsRetired
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(39)]
      get;
    }

    [DispId(40)]
    bool IsWritable
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(40)]
      get;
    }

    /// <summary>
    /// SpecialName together with the get_ prefix marks a parameterized property getter, which C#
    /// cannot express as a property, so callers invoke it as a method. CanLockInBFA defaults to
    /// false.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(41)]
    bool get_CanEdit([In] bool CanLockInBFA = false);

    /// <summary>
    /// This is the same kind of parameterized getter as get_CanEdit. Leaving out InThisArea passes
    /// false.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(42)]
    bool get_IsReleased([In] bool InThisArea = false);

    [DispId(43)]
    bool CanBeEdit
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(43)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(44)]
    void ReleaseWorkingCopy();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(46)]
    bool OpenReadOnlyDlg();

    /// <summary>
    /// The result is marshaled as IUnknown, so the caller gets a plain object and must cast it to
    /// the interface it needs.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(47)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetStreamByName([In] [MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(49)]
    void RevokeWorkflow();
  }
}
