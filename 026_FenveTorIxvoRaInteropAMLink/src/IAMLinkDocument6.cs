/*
 * Declares IAMLinkDocument6, which keeps every member of IAMLinkDocument5 at the same DispId and
 * in the same order, and adds an IsReleased query and ReleaseWorkingCopy. Declaration order fixes
 * each member's vtable slot, so the new members come after the repeated ones. Each call runs
 * through a runtime-generated wrapper; no managed code runs here.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Casting to this type queries the native object for this Guid. An object that implements only
    /// earlier interfaces in the chain fails the cast with an InvalidCastException.
    /// </summary>
    [ComImport, Guid("91AB1F0F-283C-430C-9D80-D09FE844DBC1"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocument6 : IAMLinkDocument5
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(12)]
        string FileLocation { [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        bool EditAMPropertiesDlg();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        /// <summary>
        /// The collection crosses as a COM interface pointer. The result is an unsigned 32-bit
        /// integer, which maps to the C# uint without any change of sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [DispId(27), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [DispId(28), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [DispId(29), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [DispId(39), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(40)]
        bool IsWritable { [DispId(40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        /// <summary>
        /// Like get_CanEdit, this is a parameterized COM property surfaced as a getter-named
        /// method. Calling it without an argument passes false for InThisArea, and late-bound calls
        /// use DispId 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        /// <summary>
        /// This method takes and returns nothing. A failing HRESULT from the native side reaches
        /// the caller as an exception thrown by the runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
        void ReleaseWorkingCopy();
    }
}
