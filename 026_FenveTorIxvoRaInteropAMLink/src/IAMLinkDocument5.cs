/*
 * Declares IAMLinkDocument5, which keeps the members of IAMLinkDocument4 and adds the IsRetired
 * and IsWritable getters and a parameterized CanEdit query. Repeated members keep their DispIds.
 * Their declaration order sets the vtable slots that early-bound calls use, so moving or dropping
 * one would send later calls to the wrong native method. Every call goes through the runtime's COM
 * wrapper; strings cross as BSTRs and bools as the default COM boolean.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This interface ID differs from IAMLinkDocument4's. Casting a document object to this type
    /// succeeds only if the native object answers QueryInterface for this Guid.
    /// </summary>
    [ComImport, Guid("6EC41599-FACE-45AD-B11F-C22A897199C9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocument5 : IAMLinkDocument4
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

        /// <summary>
        /// COM exposes CanEdit as a property that takes an argument, which a C# property cannot
        /// express. It therefore appears as a method named like a getter and marked SpecialName,
        /// and calling it without an argument sends false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);
    }
}
