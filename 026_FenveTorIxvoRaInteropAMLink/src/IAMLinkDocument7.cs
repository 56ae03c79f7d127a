/*
 * Declares IAMLinkDocument7, which repeats the IAMLinkDocument6 members and adds the CanBeEdit
 * getter. In earlier steps new members came last, but here CanBeEdit sits between get_IsReleased
 * and ReleaseWorkingCopy, in DispId order. As a result, ReleaseWorkingCopy occupies a later vtable
 * slot in this interface than in IAMLinkDocument6. Early-bound callers must use the interface type
 * that matches the slot layout they expect.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A document object can be cast to this type only when it answers QueryInterface for this
    /// Guid; otherwise the cast throws an InvalidCastException.
    /// </summary>
    [ComImport, Guid("F8915A6B-EE5E-4A21-BAD9-6E3920776F7F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocument7 : IAMLinkDocument6
    {
        /// <summary>
        /// Reading passes the name as a BSTR and returns the native VARIANT unboxed into object.
        /// Assigning packs the value into a VARIANT, so only types that COM can represent can be
        /// stored.
        /// </summary>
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

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        /// <summary>
        /// 0x2b is 43, which falls between get_IsReleased (42) and ReleaseWorkingCopy (44). Unlike
        /// get_CanEdit, this getter takes no argument, so it is an ordinary C# property.
        /// </summary>
        [DispId(0x2b)]
        bool CanBeEdit { [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Because this follows CanBeEdit, adding a member above it shifts its slot. The
        /// declarations must mirror the native interface order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
        void ReleaseWorkingCopy();
    }
}
