/*
 * Declares version 2 of the dual COM document interface, deriving from IAMLinkDocument1. It
 * declares thirteen members with the same order and DispIds as the first thirteen in
 * IAMLinkDocument18, from the CustomProperty indexer through ReplaceDocContent, so that part of
 * the vtable layout is shared. All members are InternalCall stubs that the runtime forwards to the
 * COM object.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The GUID identifies this interface version in QueryInterface when an object is cast to it.
  /// </summary>
  [Guid("2D78E346-EE6A-4404-A7EE-88611032FCF8")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface IAMLinkDocument2 : IAMLinkDocument1
  {
    /// <summary>
    /// Declared with IndexerName CustomProperty; the string key is sent as a BSTR, and the value
    /// crosses as a VARIANT in both directions.
    /// </summary>
    [IndexerName("CustomProperty")]
    [DispId(2)]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
    {
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In, MarshalAs(UnmanagedType.Struct)]
      set;
    }

    [DispId(12)]
    string FileLocation
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(12)]
      get;
    }

    /// <summary>
    /// The getter and setter of DbaseLock share DispId 14 but take two separate vtable slots.
    /// </summary>
    [DispId(14)]
    bool DbaseLock
    {
      [DispId(14)]
      [MethodImpl(MethodImplOptions.InternalCall)]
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
    bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    /// <summary>
    /// Commit defaults to true when left out.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(25)]
    void ApplayChangesToDbase([In] bool Commit = true);

    /// <summary>
    /// The collection goes over as a COM interface pointer, and the result is unsigned.
    /// </summary>
    [DispId(26)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    [DispId(27)]
    string HybridPartsExtentions
    {
      [DispId(27)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(28)]
    string RedlineFile
    {
      [DispId(28)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(29)]
    string StatusName
    {
      [DispId(29)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// The BSTR result is marshaled into a managed string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(34)]
    string CacheLock([In] bool vfSet);

    /// <summary>
    /// The path crosses as a BSTR and the three flags as VARIANT_BOOLs; as the last declaration,
    /// this member takes the final vtable slot.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(37)]
    void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);
  }
}
