/*
 * Declares version 18 of a dual COM document interface. Each member is an InternalCall declaration
 * with no managed body. The runtime-callable wrapper forwards a call either through the vtable
 * slot given by the member's position in this declaration or, for late-bound callers, through
 * IDispatch using the member's DispId. The interface derives from IAMLinkDocument17 but still
 * lists its full member set, because the runtime builds a ComImport interface's vtable only from
 * the members declared in that interface itself. Their order here therefore has to match the
 * native layout.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// This GUID is the interface ID the runtime passes to QueryInterface when a COM object is cast
  /// to this type, so a different value asks the object for a different interface.
  /// </summary>
  [Guid("AA213EF8-6105-4E5A-A63A-BCDB1913E404")]
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IAMLinkDocument18 : IAMLinkDocument17
  {
    /// <summary>
    /// IndexerName emits the indexer as a property named CustomProperty instead of Item. The value
    /// crosses as a VARIANT, so a get may return any boxed type, and a set wraps the managed value
    /// in a VARIANT.
    /// </summary>
    [IndexerName("CustomProperty")]
    [DispId(2)]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [param: In, MarshalAs(UnmanagedType.Struct)]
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
    /// <summary>
    /// With COM interop default marshaling, this bool, like the other bool parameters and results
    /// here, crosses as a VARIANT_BOOL.
    /// </summary>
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
    [DispId(15)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool CreateWorkingCopy();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(17)]
    bool EditAMPropertiesDlg();
    [DispId(18)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
    /// <summary>
    /// Commit is a C# default value, compiled into each calling site, so a call without an argument
    /// passes true.
    /// </summary>
    [DispId(25)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ApplayChangesToDbase([In] bool Commit = true);
    /// <summary>
    /// The collection is passed as a COM interface pointer, and the result arrives as an unsigned
    /// 32-bit integer.
    /// </summary>
    [DispId(26)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);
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
    /// <summary>
    /// The returned BSTR is converted to a managed string by the marshaler.
    /// </summary>
    [DispId(34)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string CacheLock([In] bool vfSet);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(37)]
    void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);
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
    /// SpecialName and the get_ prefix mark this as the getter of a property that takes an
    /// argument. C# can declare such a property only as an indexer, so C# callers use it as a
    /// method; CanLockInBFA is false when omitted.
    /// </summary>
    [DispId(41)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool get_CanEdit([In] bool CanLockInBFA = false);
    [DispId(42)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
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
    [DispId(46)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool OpenReadOnlyDlg();
    /// <summary>
    /// The result is a raw IUnknown wrapped as object, so the caller has to cast it to a specific
    /// COM interface before using it.
    /// </summary>
    [DispId(47)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object GetStreamByName([In, MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);
    [DispId(49)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void RevokeWorkflow();
    /// <summary>
    /// Both Arguments and the result are VARIANTs, so a managed array passed as Arguments travels
    /// as a SAFEARRAY inside the VARIANT.
    /// </summary>
    [DispId(52)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object EvaluateScript([In, MarshalAs(UnmanagedType.BStr)] string ProcName, [In, MarshalAs(UnmanagedType.Struct)] object Arguments);
    [DispId(53)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateRendition([In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool NewRevision = true);
    [DispId(54)]
    bool IsMyRevision
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(54)]
      get;
    }
    [DispId(55)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SynchronizeRefsFromFile();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(56)]
    void OnAfterReadMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);
    /// <summary>
    /// Because this is the last declaration, it takes the final vtable slot, and inserting any
    /// member above it shifts this slot and every slot after it.
    /// </summary>
    [DispId(57)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void OnBeforeWriteMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);
  }
}
