/*
 * Declares the managed side of a COM service interface that creates and fetches items and hands
 * out query sets. It also exposes session-wide calls for sequences, evaluation flags, recovery
 * points, caching and compression, whose work happens in native code. NewQuery, NewQueryEx,
 * CopyQuery and QueryAllObjectsOfClass return IAMCompoundItemQuery objects, the entry point to the
 * chained set operations on that interface. As with the query interface, members bind by vtable
 * position, so their order here must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
  /// <summary>
  /// The Guid is the IID requested when a native object is cast to this interface.
  /// </summary>
  [ComImport, Guid("275D9383-A062-11D0-8697-00004B2068BC"), ComConversionLoss]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAMCompoundItemService
  {
    /// <summary>
    /// The item ID is passed by address. The returned IAMCompoundItem is wrapped by the runtime,
    /// and a failing HRESULT becomes a COMException instead of a null result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItem GetItem([In] ref GUIDVB __MIDL__IAMCompoundItemService0000);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItem NewItem([In] ref GUIDVB amid, [In] ref GUIDVB ramclsid);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItemQuery QueryAllObjectsOfClass([In] ref GUIDVB amClsID, [In] int fUseSecurityFilter);

    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItemQuery NewQuery();

    /// <summary>
    /// The source query crosses as its interface pointer, and the result comes back as a separate
    /// runtime wrapper.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItemQuery CopyQuery([In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery lpSourceQuery);

    /// <summary>
    /// This count is unsigned, unlike the int Count on IAMCompoundItemQuery, so comparisons with
    /// int values need a cast.
    /// </summary>
    [DispId(1610678277)]
    uint ItemCount {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// The indexer takes two arguments, so it is addressed as SequenceNumber from languages that
    /// use named indexed properties.
    /// </summary>
    // C# has no by-ref indexer: the getter of SequenceNumber, as a method.
    [DispId(1610678278)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int get_SequenceNumber([In] ref GUIDVB SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName);

    /// <summary>
    /// SequenceName is marshalled as a BSTR that the marshaller allocates for the call and frees
    /// afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    int get_NextSequenceNumber([In] ref GUIDVB SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ResetSequence([In] ref GUIDVB SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName, [In] int lNewSequenceNumber);

    /// <summary>
    /// ppSequenceList is an IntPtr passed by value, so nothing is copied back into it. The caller
    /// supplies an address, and results reach the caller only through the memory it points to.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetSequenceList([In] ref GUIDVB SequenceID, [In, MarshalAs(UnmanagedType.BStr)] string SequenceName, out int pCount, [Out] IntPtr ppSequenceList);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveHistory([In] double fBefore, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs, [In] int fIncludeLinks, [In, MarshalAs(UnmanagedType.Interface)] IAMCompoundItemQuery pObjects);

    /// <summary>
    /// SIDs marshals as the address of a single BSTR built from the caller's string. NumSIDs is
    /// passed separately.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetSecurityFilter([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In] int NumSIDs, [In, MarshalAs(UnmanagedType.BStr)] ref string SIDs);

    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetModuleID();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetRoleEvaluationFlags([In] ref GUIDVB Role, [In] int Flags);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetPropertyEvaluationFlags([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In] ushort OleType, [In] int Flags);

    /// <summary>
    /// GetPropertyFlags and GetLinkFlags follow the same pattern as GetSequenceList: a count comes
    /// back through out, and data comes back only through the caller-supplied address.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetPropertyFlags(out int pCount, [Out] IntPtr ppPropertyFlags);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetLinkFlags(out int pCount, [Out] IntPtr ppPropertyFlags);

    /// <summary>
    /// Each out BSTR is converted to a managed string, and the native string is released by the
    /// marshaller.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetDBDriverVersionInfo([MarshalAs(UnmanagedType.BStr)] out string DllName, [MarshalAs(UnmanagedType.BStr)] out string VersionNr, [MarshalAs(UnmanagedType.BStr)] out string Description);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void IntermediateCommit(int fFlushMetadata);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void LoadCache([In] int Flags, [In] uint hAbortEvent);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetRecoveryPoint();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ClearRecoveryPoint();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReturnToRecoveryPoint();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DBNOP();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetSessionIdentification([In, MarshalAs(UnmanagedType.BStr)] string SessionID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetBlindPoint();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UseSessionBatchcallTreshold([In] int fUse);

    /// <summary>
    /// lpAMProgress is marked Optional, so C# callers may leave it out.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    int CompressDatabase([In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress lpAMProgress);

    /// <summary>
    /// Unlike NewQuery, this method fixes the filter flags and context IDs when the query is
    /// created.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IAMCompoundItemQuery NewQueryEx([In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref GUIDVB pCtxIDs);
  }
}
