/*
 * Declares version 19 of the dual COM document interface, deriving from IAMLinkDocument18. It
 * declares the same members as IAMLinkDocument18, in the same order and with the same DispIds, and
 * adds none, so its vtable layout repeats the earlier one. The two differ only in GUID, which lets
 * a caller obtain this version by casting. Every member is an InternalCall stub, so the runtime
 * wrapper dispatches it either by vtable slot or, for late-bound use, through IDispatch by DispId.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// FDual means the interface can be called through both its vtable and IDispatch, so the
  /// declaration order and the DispIds must both stay aligned with the native definition.
  /// </summary>
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  [Guid("A2E1F9C6-0997-4EBB-AD4F-F53E827FD244")]
  public interface IAMLinkDocument19 : IAMLinkDocument18
  {
    /// <summary>
    /// The setter wraps the value in a VARIANT, and the getter unwraps the VARIANT result into a
    /// boxed object, with the string key sent as a BSTR.
    /// </summary>
    [IndexerName("CustomProperty")]
    [DispId(2)]
    object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName]
    {
      [return: MarshalAs(UnmanagedType.Struct)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [param: In, MarshalAs(UnmanagedType.Struct)]
      set;
    }

    [DispId(12)]
    string FileLocation
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(12)]
      get;
    }

    /// <summary>
    /// DbaseLock has a getter and a setter, which take separate vtable slots in the order written,
    /// so swapping the accessors would swap the slots.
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

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    bool CreateWorkingCopy();

    [DispId(17)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool EditAMPropertiesDlg();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(18)]
    bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    /// <summary>
    /// When Commit is omitted, the compiler inserts true at the call site.
    /// </summary>
    [DispId(25)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ApplayChangesToDbase([In] bool Commit = true);

    [DispId(26)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

    [DispId(27)]
    string HybridPartsExtentions
    {
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(27)]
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
    /// vfSet crosses as a VARIANT_BOOL, and the BSTR result becomes a managed string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(34)]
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
    /// C# sees this SpecialName accessor as a plain method; CanLockInBFA defaults to false when no
    /// argument is given.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(41)]
    bool get_CanEdit([In] bool CanLockInBFA = false);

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

    [DispId(44)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReleaseWorkingCopy();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(46)]
    bool OpenReadOnlyDlg();

    /// <summary>
    /// The IUnknown result must be cast to a concrete COM interface before use, and the three
    /// arguments cross as a BSTR and two VARIANT_BOOLs.
    /// </summary>
    [DispId(47)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetStreamByName([In, MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(49)]
    void RevokeWorkflow();

    /// <summary>
    /// Arguments goes in as a VARIANT, so multiple values have to be packed into one object such as
    /// an array.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(52)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object EvaluateScript([In, MarshalAs(UnmanagedType.BStr)] string ProcName, [In, MarshalAs(UnmanagedType.Struct)] object Arguments);

    /// <summary>
    /// When the argument is omitted, NewRevision is true.
    /// </summary>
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

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(55)]
    void SynchronizeRefsFromFile();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(56)]
    void OnAfterReadMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);

    /// <summary>
    /// This member, like OnAfterReadMTBProperties, takes its argument as an IUnknown pointer and
    /// closes the vtable layout.
    /// </summary>
    [DispId(57)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void OnBeforeWriteMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);
  }
}
