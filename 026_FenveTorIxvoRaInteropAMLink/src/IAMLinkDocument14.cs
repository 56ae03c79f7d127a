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
  [Guid("65A2811C-AC61-47EB-BE6C-F3A58DC7BCB0")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IAMLinkDocument14 : IAMLinkDocument13
  {
    /// <summary>
    /// As in the previous version, the inherited members are declared again in the same vtable
    /// order; only members appended after them are new to this interface.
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
    /// Each DispId must equal the type library value, because IDispatch callers use the number and
    /// not the name.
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

    /// <summary>
    /// The default Commit value is baked into call sites at compile time.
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
    /// A parameterized property getter; the name and SpecialName keep the property binding, and the
    /// default false is compiled into callers.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(41)]
    bool get_CanEdit([In] bool CanLockInBFA = false);

    /// <summary>
    /// Same pattern as get_CanEdit; its position in the vtable must not move.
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
    /// The result is an IUnknown and must be cast by the caller; the mode flags are passed as plain
    /// booleans.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(47)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetStreamByName([In] [MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

    /// <summary>
    /// This is the last inherited slot; the new member has to follow it so the base layout stays a
    /// prefix of this one.
    /// </summary>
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
  }
}
