/*
 * Declares an IUnknown-based COM interface for compound items: fetching and creating items by
 * GUIDVB, building and copying item queries, managing named sequences, and controls such as
 * commits, cache loading, recovery points and compression. Because it derives from IUnknown only,
 * every call binds by vtable slot in declaration order, and the DispId attributes on some members
 * do not change that. GUIDVB identifiers always travel by reference. Several outputs arrive as raw
 * IntPtr values and need manual marshalling.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{

    [ComImport]
    [Guid("275D9383-A062-11D0-8697-00004B2068BC")]
    [ComConversionLoss]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    internal interface _IAMCompoundItemService : IDisposable
    {
        /// <summary>
        /// The GUIDVB is passed by reference as input, so the caller must supply a variable, not a
        /// temporary value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItem GetItem([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB __MIDL__IAMCompoundItemService0000);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItem NewItem([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB amid, [In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB ramclsid);
        /// <summary>
        /// fUseSecurityFilter is a plain 32-bit int, not bool, so it is passed as is with no
        /// bool-to-BOOL conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery QueryAllObjectsOfClass([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB amClsID, [In] int fUseSecurityFilter);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery NewQuery();
        /// <summary>
        /// Takes an existing query object and returns a separate query interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery CopyQuery([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery lpSourceQuery);
        /// <summary>
        /// The read-only uint property still takes a vtable slot for its getter at this position,
        /// directly after CopyQuery.
        /// </summary>
        [DispId(1610678277)]
        uint ItemCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Declared as plain methods rather than an indexed property. SequenceName has no
        /// MarshalAs, so it marshals as a BSTR, the default for strings on COM interfaces.
        /// SequenceID has no [In], so by default it is copied both ways.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678278)]
        int get_Item(ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB SequenceID, string SequenceName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678279)]
        int get_Item2(ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB SequenceID, string SequenceName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetSequence([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB SequenceID, [In][MarshalAs(UnmanagedType.BStr)] string SequenceName, [In] int lNewSequenceNumber);
        /// <summary>
        /// pCount and ppSequenceList are both out values. The list arrives as a raw IntPtr that
        /// callers read with manual marshalling, using pCount for the length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSequenceList([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB SequenceID, [In][MarshalAs(UnmanagedType.BStr)] string SequenceName, out int pCount, out IntPtr ppSequenceList);
        /// <summary>
        /// pCtxIDs passes the address of one GUIDVB by reference, and lNumCtx travels beside it as
        /// a separate count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveHistory([In] double fBefore, [In] int lNumCtx, [In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB pCtxIDs, [In] int fIncludeLinks, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery pObjects);
        /// <summary>
        /// SIDs is a single BSTR passed by reference, with NumSIDs given as a separate count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSecurityFilter([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In] int NumSIDs, [In][MarshalAs(UnmanagedType.BStr)] ref string SIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModuleID();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetRoleEvaluationFlags([In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB Role, [In] int Flags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPropertyEvaluationFlags([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In] ushort OleType, [In] int Flags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPropertyFlags(out int pCount, [Out] IntPtr ppPropertyFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetLinkFlags(out int pCount, [Out] IntPtr ppPropertyFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDBDriverVersionInfo([MarshalAs(UnmanagedType.BStr)] out string DllName, [MarshalAs(UnmanagedType.BStr)] out string VersionNr, [MarshalAs(UnmanagedType.BStr)] out string Description);
        /// <summary>
        /// fFlushMetadata is passed as a raw int, with no [In] marker.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IntermediateCommit(int fFlushMetadata);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadCache([In] int Flags, [In] uint hAbortEvent);
        /// <summary>
        /// These three methods take no arguments, so any recovery state they share lives behind the
        /// interface, not in the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetRecoveryPoint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearRecoveryPoint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReturnToRecoveryPoint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DBNOP();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSessionIdentification([In][MarshalAs(UnmanagedType.BStr)] string SessionID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBlindPoint();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UseSessionBatchcallTreshold([In] int fUse);
        /// <summary>
        /// Returns an int, and the progress interface parameter is marked Optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int CompressDatabase([Optional][In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMProgress lpAMProgress);
        /// <summary>
        /// Unlike NewQuery, this takes the security and effectivity switches as ints plus a context
        /// list passed as in RemoveHistory: one GUIDVB by reference with the count lNumCtx.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery NewQueryEx([In] int fUseSecurityFilter, [In] int fUseEffectivity, [In] int lNumCtx, [In] ref FenveTor.IxvoRa.Interop.AMOm.GUIDVB pCtxIDs);
    }
}
