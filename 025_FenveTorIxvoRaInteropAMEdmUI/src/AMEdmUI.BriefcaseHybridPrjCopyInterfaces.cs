/*
 * Declares COM interop interfaces through which .NET code and a native COM server exchange
 * briefcase, hybrid-document and project-copy calls, with no logic of its own. The CLR builds the
 * call bindings from the attributes alone. The three dual interfaces bind both by DispId and by
 * vtable slot, while the two IUnknown-only interfaces bind by declaration order alone. Each
 * derived interface redeclares every base member ahead of its new ones so that its vtable begins
 * with the base slots, and warning CS0108 is silenced around those copies for that reason. CS1591
 * is disabled because the public members carry no XML documentation.
 */
#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Dual interface, so a caller may bind either through the vtable or late through IDispatch
    /// using the DispIds, which run consecutively in declaration order. Each method takes the
    /// briefcase as a late-bound IDispatch object rather than a typed interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual|TypeLibTypeFlags.FDispatchable)]
    [Guid("B4BBAC24-A5A5-4692-A667-F0D3B0644E09")]
    public interface IICBriefcaseExtension
    {
        
        /// <summary>
        /// Abort is declared ref with both In and Out, so the caller's value is passed in and
        /// whatever the implementation assigns is copied back after the call returns; the other
        /// Before methods use the same pattern.
        /// </summary>
        [DispId(1610743808)]
        void BeforeCreateBrc([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [Out] [In] ref bool Abort);
        
        [DispId(1610743809)]
        void BeforeOpenBrc([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [Out] [In] ref bool Abort);
        
        [DispId(1610743810)]
        void AfterOpenBrc([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        
        /// <summary>
        /// Both CheckOut and Abort round-trip, so an implementation can change either flag before
        /// returning, and AfterInclude later receives CheckOut by value only.
        /// </summary>
        [DispId(1610743811)]
        void BeforeInclude([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [Out] [In] ref bool CheckOut, [Out] [In] ref bool Abort);
        
        /// <summary>
        /// Value is marshaled as a VARIANT through UnmanagedType.Struct, so an implementation may
        /// replace it with any VARIANT-compatible object; PropertyName arrives as a BSTR.
        /// </summary>
        [DispId(1610743812)]
        void BeforeWriteProperty([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] [MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out] [In] [MarshalAs(UnmanagedType.Struct)] 
                                    ref object Value, [Out] [In] ref bool Abort);
        
        [DispId(1610743813)]
        void AfterInclude([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] bool CheckOut);
        
        /// <summary>
        /// Action is an int that round-trips like Abort; AfterImport gets the same kind of value by
        /// value, with no way to send it back.
        /// </summary>
        [DispId(1610743814)]
        void BeforeImport([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [Out] [In] ref int Action, [Out] [In] ref bool Abort);
        
        /// <summary>
        /// Mirrors BeforeWriteProperty: Value goes in and comes back as a VARIANT, so an
        /// implementation can rewrite what was read.
        /// </summary>
        [DispId(1610743815)]
        void AfterReadProperty([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] [MarshalAs(UnmanagedType.BStr)] string PropertyName, [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object Value, 
                                [Out] [In] ref bool Abort);
        
        [DispId(1610743816)]
        void AfterImport([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [In] int Action);
        
        [DispId(1610743817)]
        void AfterCreateTransmittalSheet([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        
        [DispId(1610743818)]
        void AfterUnlocked([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        
        [DispId(1610743819)]
        void BeforeSend([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase, [Out] [In] ref bool Abort);
        
        [DispId(1610743820)]
        void AfterSend([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
        
        /// <summary>
        /// Unlike the other Before methods, this signature carries no Abort flag, so returning
        /// gives the caller no value to act on.
        /// </summary>
        [DispId(1610743821)]
        void BeforeCloseBrc([In] [MarshalAs(UnmanagedType.IDispatch)] object BriefCase);
    }
    
    /// <summary>
    /// Dual hybrid-document interface whose part methods pass and return AMEdm.AMDocument as typed
    /// interface pointers rather than IDispatch.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual|TypeLibTypeFlags.FDispatchable)]
    [Guid("FC273FDE-0603-4689-9824-D42AAFD3E477")]
    public interface IICHybridExtender
    {
        
        /// <summary>
        /// ParentWindow is optional and defaults to 0 for callers that omit it; Services is
        /// optional and, through IDispatchConstant, has its default marked as an IDispatch
        /// constant.
        /// </summary>
        [DispId(1610743808)]
        void Init([In] [MarshalAs(UnmanagedType.Interface)] 
                AMEdm.IAMHybridDocument HybridDocument, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [IDispatchConstant] [MarshalAs(UnmanagedType.IDispatch)] object Services);
        
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument CreatePart([In] [Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] string PartName);
        
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument ImportPart([In] [MarshalAs(UnmanagedType.BStr)] string FilePath);
        
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument AttachPart([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument Document);
        
        /// <summary>
        /// Type is optional, so callers may leave it out and pass only the part.
        /// </summary>
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument DetachPart([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument Part, [In] [Optional] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocumentType Type);
        
        [DispId(1610743813)]
        void DeletePart([In] [MarshalAs(UnmanagedType.Interface)] 
                        AMEdm.AMDocument Part);
    }
    
    /// <summary>
    /// The redeclared members repeat the base interface's DispIds exactly, so a late-bound call
    /// reaches the same method whether it goes through this interface or the base one.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual|TypeLibTypeFlags.FDispatchable)]
    [Guid("F044BBDA-3020-49E5-A691-B12A5097D543")]
    public interface IICHybridExtender2 : IICHybridExtender
    {
        
        #pragma warning disable 108
        [DispId(1610743808)]
        void Init([In] [MarshalAs(UnmanagedType.Interface)] 
                AMEdm.IAMHybridDocument HybridDocument, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [IDispatchConstant] [MarshalAs(UnmanagedType.IDispatch)] object Services);
        
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument CreatePart([In] [Optional] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] string PartName);
        
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument ImportPart([In] [MarshalAs(UnmanagedType.BStr)] string FilePath);
        
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument AttachPart([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument Document);
        
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMDocument DetachPart([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument Part, [In] [Optional] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocumentType Type);
        
        [DispId(1610743813)]
        void DeletePart([In] [MarshalAs(UnmanagedType.Interface)] 
                        AMEdm.AMDocument Part);
        #pragma warning restore 108
        
        /// <summary>
        /// The only member new to this interface; its DispId sits outside the run used by the
        /// inherited members, so it cannot collide with them.
        /// </summary>
        [DispId(1610809344)]
        void Convert2Hybrid([In] [MarshalAs(UnmanagedType.IDispatch)] object DocTempate);
    }
    
    /// <summary>
    /// IUnknown-only interface, hidden and restricted in the type library, with no DispIds. Calls
    /// bind purely by vtable slot, so reordering, inserting or removing a member shifts every later
    /// slot.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden|TypeLibTypeFlags.FOleAutomation|TypeLibTypeFlags.FRestricted)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("70A7EAA6-691E-44C4-A267-67A996AABC09")]
    public interface IICPrjCopyEvents
    {
        
        /// <summary>
        /// The members come as Initialize, Before, After and Terminate groups per operation; their
        /// slot order, not their names, decides which native call reaches them.
        /// </summary>
        void InitializeReleaseToMaster();
        
        /// <summary>
        /// ProjectCopyChanged is passed by value, so nothing the implementation does to it returns
        /// to the caller.
        /// </summary>
        void BeforeReleaseToMaster([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        
        void AfterReleaseToMaster([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        
        void TerminateReleaseToMaster();
        
        void BeforeMasterUpdate([In] [MarshalAs(UnmanagedType.Interface)] 
                                AMEdm.AMDocument ProjectCopyDoc);
        
        void AfterMasterUpdate([In] [MarshalAs(UnmanagedType.Interface)] 
                                AMEdm.AMDocument ProjectCopyDoc);
        
        void InitializeDiscardFromProject();
        
        void BeforeDiscardFromProject();
        
        void AfterDiscardFromProject();
        
        void TerminateDiscardFromProject();
    }
    
    /// <summary>
    /// Repeats all ten base members in the base's order so that the first slots line up with
    /// IICPrjCopyEvents; any change to the base list has to be made here in the same position.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden|TypeLibTypeFlags.FOleAutomation|TypeLibTypeFlags.FRestricted)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4EECF919-00D1-424E-8E5E-6CD7619227A7")]
    public interface IICPrjCopyEvents2 : IICPrjCopyEvents
    {
        
        #pragma warning disable 108
        void InitializeReleaseToMaster();

        void BeforeReleaseToMaster([In] [MarshalAs(UnmanagedType.Interface)]
                                    AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);

        void AfterReleaseToMaster([In] [MarshalAs(UnmanagedType.Interface)]
                                    AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);

        void TerminateReleaseToMaster();

        void BeforeMasterUpdate([In] [MarshalAs(UnmanagedType.Interface)]
                                AMEdm.AMDocument ProjectCopyDoc);

        void AfterMasterUpdate([In] [MarshalAs(UnmanagedType.Interface)]
                                AMEdm.AMDocument ProjectCopyDoc);

        void InitializeDiscardFromProject();

        void BeforeDiscardFromProject();

        void AfterDiscardFromProject();

        void TerminateDiscardFromProject();
        #pragma warning restore 108
        
        /// <summary>
        /// New members start after the ten inherited slots, so their order here must stay in step
        /// with the native interface.
        /// </summary>
        void InitializeConfirmMerged();
        
        void BeforeConfirmMerged([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument MasterDoc);
        
        void AfterConfirmMerged([In] [MarshalAs(UnmanagedType.Interface)] 
                                    AMEdm.AMDocument MasterDoc);
        
        void TerminateConfirmMerged();
        
        void InitializeConfirmSuperseded();
        
        void BeforeConfirmSuperseded([In] [MarshalAs(UnmanagedType.Interface)] 
                                        AMEdm.AMDocument MasterDoc);
        
        void AfterConfirmSuperseded([In] [MarshalAs(UnmanagedType.Interface)] 
                                        AMEdm.AMDocument MasterDoc);
        
        void TerminateConfirmSuperseded();
        
        /// <summary>
        /// Link-to-master has only a Before and After pair, with no Initialize or Terminate members
        /// around it.
        /// </summary>
        void BeforeLinkToMaster([In] [MarshalAs(UnmanagedType.Interface)] 
                                AMEdm.AMDocument MasterDoc);
        
        void AfterLinkToMaster([In] [MarshalAs(UnmanagedType.Interface)] 
                                AMEdm.AMDocument MasterDoc);
    }
}
