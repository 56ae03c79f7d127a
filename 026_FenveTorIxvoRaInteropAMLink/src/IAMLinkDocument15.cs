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
  [Guid("B682C95A-FC8C-489D-9B2B-AF83E94258E8")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IAMLinkDocument15  : IAMLinkDocument14 {

    /// <summary>
    /// All members of IAMLinkDocument14 are declared again in the same order, because COM import
    /// interfaces do not inherit vtable slots; any change in order misroutes calls.
    /// </summary>
    [IndexerName("CustomProperty")]
    [DispId(2)]
    object this[[In] [MarshalAs(UnmanagedType.BStr)] string bsPropName]
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }

    /// <summary>
    /// DispIds must match the type library numbers that late-bound clients dispatch on.
    /// </summary>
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

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(25)]
    void ApplayChangesToDbase([In] bool Commit = true);

    /// <summary>
    /// The unsigned result can exceed int.MaxValue when it is converted.
    /// </summary>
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
    /// A parameterized property is declared as a get_ method with SpecialName; renaming it or
    /// dropping the attribute breaks the property binding.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(41)]
    bool get_CanEdit([In] bool CanLockInBFA = false);

    /// <summary>
    /// This follows the same pattern as get_CanEdit, and the default false is fixed at each call
    /// site.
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
    /// The stream is returned as an IUnknown, so the caller casts it to the stream interface it
    /// needs.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(47)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetStreamByName([In] [MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(49)]
    void RevokeWorkflow();

    // Summary:
    //   Evaluates a script method from a document. The method is defined in the script
    //   that is visible for the user. That is the latest version of the document that
    //   has been released. If the document already has a working copy, EvaluateScript
    //   evaluates the method from the working copy document.
    //
    // Parameters:
    //   ProcName:
    //     The name of the script method to evaluate.
    //
    //   Arguments:
    //     Arguments to pass to the evaluated method. Multiple arguments must be stored
    //     in a variant array.
    //
    // Returns:
    //     A variant that stores the result by some script methods that return a result
    //     to the calling client. In cases when there is no result to return, this output
    //     parameter is set to VT_EMPTY.
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(52)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object EvaluateScript([In] [MarshalAs(UnmanagedType.BStr)] string ProcName, [In] [MarshalAs(UnmanagedType.Struct)] object Arguments);

    /// <summary>
    /// This is the only member new to this interface, and it must stay after EvaluateScript so the
    /// earlier slots keep their positions. The default of true for NewRevision is compiled into
    /// callers, so they have to be rebuilt to pick up a change.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(53)]
    void UpdateRendition([In] [MarshalAs(UnmanagedType.BStr)] string File, [In] bool NewRevision = true);

  }
}
