/*
 * Declares the COM interop contracts that a host calls on a version-extender object, in three
 * stacked interfaces: the first has Init, working-copy, restore and work-package before/after
 * hooks, the second adds draft-version calls, and the third adds one quick-change call. A caller
 * starts with Init on the object and then drives whichever hooks or draft calls it needs; no state
 * is held on the managed side, since every call goes straight to the COM object through these
 * declarations. Warning 1591 is turned off above so the public members can stay without XML
 * comments and restored at the end.
 */
#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means the runtime never builds this type itself; it only casts COM objects
    /// carrying this Guid to it, and calls go through the vtable in the order the methods are
    /// declared here, so members must not be reordered, removed or inserted.
    /// </summary>
    [TypeLibType(((short)(4176)))]
    [Guid("C8A1CD08-6C03-11d3-A439-00E0291B82AD")]
    [ComImport()]
    public interface IAMVersionExtender
    {
        
        /// <summary>
        /// AMServices carries IDispatchConstant, so when a caller omits it the default passed
        /// across is an IDispatch-wrapped null rather than a missing variant, and ParentWindow
        /// defaults to 0.
        /// </summary>
        [DispId(0x60020000)]
        void Init([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion, [In(), Optional(), DefaultParameterValue(0)] int ParentWindow, [In(), Optional(), IDispatchConstant(), MarshalAs(UnmanagedType.IDispatch)] object AMServices);
        
        /// <summary>
        /// The work list is optional and has no DefaultParameterValue, so an omitted argument
        /// arrives on the COM side as a null interface pointer.
        /// </summary>
        [DispId(0x60020001)]
        void CreateWorkingCopy([In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList);
        
        [DispId(0x60020002)]
        void SubmitWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020003)]
        void RevokeWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020004)]
        void RestoreVersion([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion);
        
        [DispId(0x60020005)]
        void BeforeAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        [DispId(0x60020006)]
        void AfterAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        /// <summary>
        /// ReAssign is marked In and Out and passed by ref, so the implementation both reads the
        /// caller's value and can change it, and the caller sees the new value after the call.
        /// BeforeDiscard follows the same pattern.
        /// </summary>
        [DispId(0x60020007)]
        void BeforeRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        /// <summary>
        /// Unlike the Before hooks, the After hooks take ReAssign by value, so the implementation
        /// only receives the flag in effect and cannot pass a change back.
        /// </summary>
        [DispId(0x60020008)]
        void AfterRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
        
        [DispId(0x60020009)]
        void BeforeDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        [DispId(0x6002000a)]
        void AfterDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
    }
    
    /// <summary>
    /// Derives from IAMVersionExtenderEx and yet lists every base method again with new, in the
    /// same order and with the same DispIds. An imported COM interface must spell out its full
    /// vtable, so new members can only follow the restated ones.
    /// </summary>
    [TypeLibType(((short)(4688)))]
    [Guid("64151678-154F-4d8c-808A-8AFDAC772165")]
    [ComImport()]
    public interface IAMVersionExtender2 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMVersionExtenderEx
    {
        
        /// <summary>
        /// These restated members carry the same signatures and DispIds as the first interface; a
        /// change to any parameter attribute here must be matched in IAMVersionExtender3, which
        /// repeats them once more.
        /// </summary>
        [DispId(0x60020000)]
        new void Init([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion, [In(), Optional(), DefaultParameterValue(0)] int ParentWindow, [In(), Optional(), IDispatchConstant(), MarshalAs(UnmanagedType.IDispatch)] object AMServices);
        
        [DispId(0x60020001)]
        new void CreateWorkingCopy([In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList);
        
        [DispId(0x60020002)]
        new void SubmitWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020003)]
        new void RevokeWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020004)]
        new void RestoreVersion([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion);
        
        [DispId(0x60020005)]
        new void BeforeAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        [DispId(0x60020006)]
        new void AfterAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        [DispId(0x60020007)]
        new void BeforeRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        [DispId(0x60020008)]
        new void AfterRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
        
        [DispId(0x60020009)]
        new void BeforeDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        [DispId(0x6002000a)]
        new void AfterDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);

        /// <summary>
        /// VersionID comes back as a BSTR out parameter; its DefaultParameterValue of "0" is only
        /// metadata, and the value the caller gets is whatever the COM side writes.
        /// </summary>
        [DispId(0x60030000)]
        void BeginDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string VersionID);
        
        /// <summary>
        /// Comment defaults to an empty string and Abort and ReAssign to false. The out string
        /// ErrorRefDocumentID is filled by the COM side on return.
        /// </summary>
        [DispId(0x60030001)]
        void EndDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
        
        /// <summary>
        /// RefLevel uses C# default syntax instead of the Optional and DefaultParameterValue pair
        /// used elsewhere; both forms record an optional parameter with default 0 in metadata, so
        /// the call behaves the same.
        /// </summary>
        [DispId(0x60040000)]
        void BeginDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [In()] int RefLevel = 0);
        
        /// <summary>
        /// Same parameters as EndDraftVersion plus RefLevel, placed before the out parameter so
        /// that position order matches the COM signature.
        /// </summary>
        [DispId(0x60040001)]
        void EndDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [In(), Optional(), DefaultParameterValue(0)] int RefLevel, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
    }
    
    /// <summary>
    /// Restates the whole IAMVersionExtender2 surface in the same order, then adds one method. Its
    /// DispIds keep the grouping already in use: 0x6002 for the first set, 0x6003 and 0x6004 for
    /// the draft calls, and 0x6005 for the member new here.
    /// </summary>
    [TypeLibType(((short)(4176)))]
    [Guid("4D8AF2C9-6371-4DF0-BAB8-209159FA3B08")]
    [ComImport()]
    public interface IAMVersionExtender3 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMVersionExtender2
    {
        
        [DispId(0x60020000)]
        new void Init([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion, [In(), Optional(), DefaultParameterValue(0)] int ParentWindow, [In(), Optional(), IDispatchConstant(), MarshalAs(UnmanagedType.IDispatch)] object AMServices);
        
        [DispId(0x60020001)]
        new void CreateWorkingCopy([In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList);
        
        [DispId(0x60020002)]
        new void SubmitWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020003)]
        new void RevokeWorkingCopy([In()] bool ReAssign);
        
        [DispId(0x60020004)]
        new void RestoreVersion([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion);
        
        [DispId(0x60020005)]
        new void BeforeAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        [DispId(0x60020006)]
        new void AfterAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        
        [DispId(0x60020007)]
        new void BeforeRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        [DispId(0x60020008)]
        new void AfterRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
        
        [DispId(0x60020009)]
        new void BeforeDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        
        [DispId(0x6002000a)]
        new void AfterDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);

        [DispId(0x60030000)]
        new void BeginDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string VersionID);
        
        [DispId(0x60030001)]
        new void EndDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
        
        [DispId(0x60040000)]
        new void BeginDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [In()] int RefLevel = 0);
        
        [DispId(0x60040001)]
        new void EndDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [In(), Optional(), DefaultParameterValue(0)] int RefLevel, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
        
        /// <summary>
        /// Both arguments are optional BSTRs that default to empty strings, so a caller may pass
        /// neither, only Comment, or both.
        /// </summary>
        [DispId(0x60050000)]
        void StartQuickChangeFor([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Person);
    }
}
#pragma warning restore 1591
