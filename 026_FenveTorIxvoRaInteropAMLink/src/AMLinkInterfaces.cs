/*
 * Declares COM interop interfaces for a document object described by a type library, chained so
 * that IAMLinkDocument12 extends IAMLinkDocument11, which extends IAMLinkDocument10, which extends
 * IAMLinkDocument9. Each interface is dual and dispatchable, so a call can bind through the vtable
 * or through IDispatch using the DispId on each member. The runtime lays out a ComImport
 * interface's vtable only from the members that interface declares itself. For that reason each
 * level repeats the inherited members, in the same order and with the same DispIds, before adding
 * its own. IAMLinkDocument11 adds RevokeWorkflow, and IAMLinkDocument12 repeats
 * IAMLinkDocument11's members without adding any.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// Interface IAMLinkDocument12
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("ACA98C36-C4AF-49CF-8D82-E996A3808BB6")]
    public interface IAMLinkDocument12 : IAMLinkDocument11
    {
        #region IDocument

        /// <summary>
        /// C# callers use this indexer as doc["Name"], but its metadata name is CustomProperty.
        /// Both accessors carry DispId 2, so a late-bound caller sees one COM property with a get
        /// and a put.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[MarshalAs(UnmanagedType.BStr), In] string bsPropName]
        {
            // The value comes back as a VARIANT and is unboxed into an object, so its runtime type
            // depends on what the COM side stored under that name.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

            // The assigned object is converted to a VARIANT before the call, so a value with no
            // VARIANT representation fails during marshalling, before the COM object is reached.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            set;
        }

        /// <summary>
        /// The COM side allocates the BSTR. The marshaller copies it into a managed string and then
        /// frees the BSTR, so callers own only the managed copy.
        /// </summary>
        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The getter and setter share DispId 14, so late-bound access treats them as one
        /// read-write property rather than two methods.
        /// </summary>
        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] set; }

        /// <summary>
        /// In a ComImport interface a bool return is marshalled as VARIANT_BOOL by default, so any
        /// nonzero value from COM reads as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        /// <summary>
        /// Returns the dialog result as a bool. A failing HRESULT from the call surfaces as an
        /// exception, not as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool EditAMPropertiesDlg();

        /// <summary>
        /// The collection is passed as an interface pointer in one direction only. Changes the COM
        /// side makes to it are visible only through that same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        bool ReplaceRefDocsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        //IDocument2 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        /// <summary>
        /// The unsigned result is passed through from the COM side unchanged; no conversion or
        /// range check happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        uint AttachHybridPartsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        /// <summary>
        /// Read-only string property with no setter declared, so assigning it from C# does not
        /// compile.
        /// </summary>
        [DispId(27)]
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        //IDocument3 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        //IDocument4 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        void ReplaceDocContent([MarshalAs(UnmanagedType.BStr), In] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        /// <summary>
        /// Read-only flag read live from the COM object on each access. Nothing is cached on the
        /// managed side.
        /// </summary>
        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall), DispId(39)] get; }

        [DispId(40)]
        bool IsWritable { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

        /// <summary>
        /// C# cannot declare a property that takes arguments. The getter of the parameterized COM
        /// property 41 is therefore declared as a method named get_CanEdit and marked SpecialName.
        /// Callers invoke it as a method, and calling get_CanEdit() passes false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        /// <summary>
        /// Same parameterized-getter pattern as get_CanEdit, on DispId 42. Omitting the argument
        /// passes false for InThisArea.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        /// <summary>
        /// CanBeEdit is a separate argument-less property on its own DispId 43, distinct from the
        /// parameterized get_CanEdit on 41.
        /// </summary>
        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall), DispId(43)] get; }

        /// <summary>
        /// No return value, so the only sign of failure is an exception raised from the returned
        /// HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void ReleaseWorkingCopy();

        /// <summary>
        /// Dialog call returning a VARIANT_BOOL-marshalled result, like the other dialog methods
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// The result is marshalled as a bare IUnknown and arrives as a plain object. The caller
        /// must cast it to the interface it needs, and that cast performs a QueryInterface on the
        /// wrapper, which throws if the object does not support the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStreamByName([MarshalAs(UnmanagedType.BStr), In] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

        #endregion IDocument

        #region IDocument11

        //IDocument11
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        void RevokeWorkflow();

        #endregion
    }

    /// <summary>
    /// Interface IAMLinkDocument10
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("F21CF901-7743-4BE3-A067-46122B241390")]
    public interface IAMLinkDocument10 : IAMLinkDocument9
    {
        #region IDocument

        /// <summary>
        /// Repeats the indexer with the same metadata name and DispId. A reference typed as
        /// IAMLinkDocument10 binds here, while references typed as a derived interface bind to that
        /// interface's copy, and both reach the same COM property.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[MarshalAs(UnmanagedType.BStr), In] string bsPropName]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            set;
        }

        /// <summary>
        /// Keeping these declarations in the same order as in the derived interfaces keeps their
        /// vtable slots aligned with the type library.
        /// </summary>
        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool EditAMPropertiesDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        bool ReplaceRefDocsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        //IDocument2 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        /// <summary>
        /// Same unsigned result as in the derived interfaces; the caller interprets the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        uint AttachHybridPartsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        //IDocument3 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        //IDocument4 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        void ReplaceDocContent([MarshalAs(UnmanagedType.BStr), In] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall), DispId(39)] get; }

        [DispId(40)]
        bool IsWritable { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

        /// <summary>
        /// Parameterized getter again declared as a SpecialName method so that it takes the
        /// optional bool argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall), DispId(43)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// Returns an untyped IUnknown wrapper that must be cast before use, as in the derived
        /// interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStreamByName([MarshalAs(UnmanagedType.BStr), In] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

        #endregion IDocument
    }

    /// <summary>
    /// Interface IAMLinkDocument11
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("2D366471-E928-4E58-BD47-3920EAF26199")]
    public interface IAMLinkDocument11 : IAMLinkDocument10
    {
        #region IDocument

        /// <summary>
        /// IAMLinkDocument11 repeats the full member set of IAMLinkDocument10 and then appends
        /// RevokeWorkflow at DispId 49. IAMLinkDocument12 redeclares both parts in that order.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[MarshalAs(UnmanagedType.BStr), In] string bsPropName]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

            // As in the other copies, the setter's value is marshalled to a VARIANT under DispId
            // 2.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [DispId(2)]
            set;
        }

        [DispId(12)]
        string FileLocation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool EditAMPropertiesDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        bool ReplaceRefDocsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        //IDocument2 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        uint AttachHybridPartsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        //IDocument3 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        //IDocument4 und spätere

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        void ReplaceDocContent([MarshalAs(UnmanagedType.BStr), In] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [MethodImpl(MethodImplOptions.InternalCall), DispId(39)] get; }

        [DispId(40)]
        bool IsWritable { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

        /// <summary>
        /// Calling get_CanEdit() with no argument passes false for CanLockInBFA, through the
        /// optional parameter's default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(41)]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(42)]
        bool get_IsReleased([In] bool InThisArea = false);

        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall), DispId(43)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        bool OpenReadOnlyDlg();

        /// <summary>
        /// Both flags are passed by value as VARIANT_BOOL, and the string name is passed as a BSTR
        /// owned by the marshaller for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStreamByName([MarshalAs(UnmanagedType.BStr), In] string bstName, [In] bool vfCreateNew, [In] bool vfReadOnly);

        #endregion IDocument

        #region IDocument11

        //IDocument11
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        void RevokeWorkflow();

        #endregion
    }
}
