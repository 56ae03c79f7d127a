/*
 * Declares early-bound COM interop views of a document object reached through an external
 * automation server, with no managed implementation: the runtime turns each call into a COM call
 * on the object's vtable or, through IDispatch, on the listed dispatch ids. The three interfaces
 * form version steps. IAMLinkDocument3 extends IAMLinkDocument2, and IAMLinkDocument20 and
 * IAMLinkDocument21 extend their predecessors. Each interface repeats a common block of members
 * with identical dispatch ids, and the later versions add more members after it. A caller gets one
 * of these interfaces by casting a COM object it already holds, which triggers QueryInterface on
 * that object's GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace FenveTor.IxvoRa.Interop.AMLink {
    /// <summary>
    /// The GUID must match the server's interface id exactly, or the cast from a COM object fails
    /// with InvalidCastException. FDual means calls may go through the vtable, so declaration order
    /// fixes the slot each member uses. The runtime does not lay inherited members into this
    /// vtable, which is why the members appear again here. Reordering, inserting or removing one
    /// shifts every later slot.
    /// </summary>
    [Guid("C8C7C414-40DB-45E9-B4B9-0EEE8154459E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    [ComImport]
    public interface IAMLinkDocument20 : IAMLinkDocument19 {
        /// <summary>
        /// IndexerName exposes this indexer under the name CustomProperty. Both accessors share
        /// dispatch id 2, so late binding separates reads from writes by the property get or put
        /// flag. Values travel as VARIANTs because of UnmanagedType.Struct on an object.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Strings in this interface are marshalled as BSTRs: the callee allocates the returned one
        /// and the marshaller frees it after copying it into a managed string.
        /// </summary>
        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] [param: In] set; }

        /// <summary>
        /// InternalCall marks the body as supplied by the runtime's COM stub, so no managed code
        /// runs here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        bool EditAMPropertiesDlg();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        /// <summary>
        /// C# callers that omit the argument pass true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// A string result that depends on a boolean input. Both cross as BSTR and VARIANT_BOOL
        /// values under the marshaller's default rules for COM interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        /// <summary>
        /// The common block ends with this member at dispatch id 37. IAMLinkDocument3 stops here,
        /// and the members below exist only from this interface onward.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall), DispId(39)] get; }

        [DispId(40)]
        bool IsWritable { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

        /// <summary>
        /// SpecialName with a get_ prefix declares a COM property getter that takes an argument. C#
        /// can only declare parameterized properties as indexers, so this one is written as a
        /// method with dispatch id 41.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        /// <summary>
        /// Same pattern as get_CanEdit, with dispatch id 42. C# callers that omit the argument pass
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall), DispId(43)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(46)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// The result comes back as a raw IUnknown in a plain object. Callers cast it to the
        /// interface they need, which queries the server for it, and the cast throws if the server
        /// lacks that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(47)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStreamByName([In, MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(49)]
        void RevokeWorkflow();

        /// <summary>
        /// Arguments crosses as one VARIANT. A managed object array passed here becomes a VARIANT
        /// holding a SAFEARRAY of VARIANTs, and the result is unpacked from a VARIANT the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(52)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object EvaluateScript([In, MarshalAs(UnmanagedType.BStr)] string ProcName, [In, MarshalAs(UnmanagedType.Struct)] object Arguments);

        /// <summary>
        /// C# callers that omit the second argument pass true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(53)]
        void UpdateRendition([In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool NewRevision = true);

        [DispId(54)]
        bool IsMyRevision { [MethodImpl(MethodImplOptions.InternalCall), DispId(54)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(55)]
        void SynchronizeRefsFromFile();

        /// <summary>
        /// Both this and the next member take their argument as a raw IUnknown, so any COM object
        /// can be passed without a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(56)]
        void OnAfterReadMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(57)]
        void OnBeforeWriteMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);
    }

    /// <summary>
    /// A later version with its own GUID. It repeats every member of IAMLinkDocument20 with the
    /// same dispatch ids and in the same order, so its vtable keeps the same slot layout.
    /// </summary>
    [ComImport, Guid("F3A8A254-7D23-4DCF-939E-A130063E817C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IAMLinkDocument21 : IAMLinkDocument20 {
        /// <summary>
        /// Dispatch id 2 matches the indexer in IAMLinkDocument20, so late-bound callers reach the
        /// same server member through either interface.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] [param: In] set; }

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
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall), DispId(39)] get; }

        [DispId(40)]
        bool IsWritable { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

        /// <summary>
        /// From here on the dispatch ids are written in hex but equal those in IAMLinkDocument20:
        /// 0x29 is 41 and 0x2a is 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x29)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x2a)]
        bool get_IsReleased([In] bool InThisArea = false);

        /// <summary>
        /// 0x2b is 43 and 0x2c is 44, so dispatch ids 45 and 48 are skipped here just as in the
        /// earlier interface.
        /// </summary>
        [DispId(0x2b)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2c)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// 0x2f is 47, matching GetStreamByName in IAMLinkDocument20.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2f)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStreamByName([In, MarshalAs(UnmanagedType.BStr)] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x31)]
        void RevokeWorkflow();

        /// <summary>
        /// 0x34 is 52 and 0x35 is 53. Dispatch ids 50 and 51 are not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x34)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object EvaluateScript([In, MarshalAs(UnmanagedType.BStr)] string ProcName, [In, MarshalAs(UnmanagedType.Struct)] object Arguments);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x35)]
        void UpdateRendition([In, MarshalAs(UnmanagedType.BStr)] string File, [In] bool NewRevision = true);

        [DispId(0x36)]
        bool IsMyRevision { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x36)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x37)]
        void SynchronizeRefsFromFile();

        /// <summary>
        /// 0x38 is 56 and 0x39 is 57, the last ids in this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x38)]
        void OnAfterReadMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x39)]
        void OnBeforeWriteMTBProperties([MarshalAs(UnmanagedType.IUnknown)] object mtbProperties);
    }

    /// <summary>
    /// An early version that extends IAMLinkDocument2. It carries only the common block, with
    /// dispatch ids 2 through 37.
    /// </summary>
    [Guid("0C31C508-0C95-42AE-AEDF-4A6D2F92E184"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IAMLinkDocument3 : IAMLinkDocument2 {
        /// <summary>
        /// Same dispatch id and VARIANT marshalling as the CustomProperty indexer in the later
        /// interfaces.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] [param: In] set; }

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
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        /// <summary>
        /// The four arguments are passed by value: one BSTR path and three VARIANT_BOOL flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);
    }
}
