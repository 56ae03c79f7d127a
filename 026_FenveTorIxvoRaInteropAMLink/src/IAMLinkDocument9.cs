/*
 * Extends the document interface with one member, GetStreamByName, placed after OpenReadOnlyDlg.
 * Each member of IAMLinkDocument8 is declared again here with the same DispId and in the same
 * order, so the runtime can build the whole vtable from this interface alone. With the default
 * dual layout the slots follow IDispatch's in declaration order, so the list must keep the
 * server's order, with the new member last. Calls go straight to the unmanaged object, and a
 * failing HRESULT is thrown as an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// The Guid differs from IAMLinkDocument8's, so casting a wrapper to this interface issues its
    /// own QueryInterface. That cast throws InvalidCastException when the server object does not
    /// implement this level.
    /// </summary>
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("DE5CFA19-45EC-4397-97F8-0002ADF278F7")]
    [ComImport]
    public interface IAMLinkDocument9 : IAMLinkDocument8
    {
        /// <summary>
        /// This member must keep DispId 2 and its first position so that late-bound and vtable
        /// callers reach the same native member as through IAMLinkDocument8.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[MarshalAs(UnmanagedType.BStr), In] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)][DispId(2)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(2)][param: In][param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(12)]
        string FileLocation { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(12)]get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14)]get; [DispId(14)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        bool CreateWorkingCopy();

        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool EditAMPropertiesDlg();

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool ReplaceRefDocsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        /// <summary>
        /// A caller that omits the argument sends true, the same default as the earlier
        /// declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(26)]
        uint AttachHybridPartsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [return: MarshalAs(UnmanagedType.BStr)][DispId(27)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(28)]
        string RedlineFile { [return: MarshalAs(UnmanagedType.BStr)][DispId(28)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(29)]
        string StatusName { [return: MarshalAs(UnmanagedType.BStr)][DispId(29)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        string CacheLock([In] bool vfSet);

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReplaceDocContent([MarshalAs(UnmanagedType.BStr), In] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(39)]get; }

        [DispId(40)]
        bool IsWritable { [DispId(40)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(43)]get; }

        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(46)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// The result is marshaled as a raw IUnknown, so the caller receives a generic runtime
        /// wrapper and must cast it to the interface it expects. That cast runs QueryInterface and
        /// throws if the interface is not supported. The name is sent as a BSTR, and the two flags
        /// are passed through unchanged.
        /// </summary>
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object GetStreamByName([MarshalAs(UnmanagedType.BStr), In] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);
    }
}
