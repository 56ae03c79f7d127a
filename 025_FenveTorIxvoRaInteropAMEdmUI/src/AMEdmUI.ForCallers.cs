// Interfaces and coclasses of the AMEdmUI type library that this part did not ship and that the
// callers (015, 034, 044) use: the item-command UI, the document synchronisation, the briefcase,
// the work-area, version and file-in-vault extenders. Their members are the ones the callers call,
// with the parameter forms the calls take; no IIDs, CLSIDs or DispIds of them are in the shipped
// code, so fixed name-based GUIDs and DispIds in member order stand in.
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;

    /// <summary>
    /// The commands that apply to a set of items: their ids, states and names, and running one.
    /// </summary>
    [ComImport, Guid("FCB74198-930B-59F1-82E2-6B513356275F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmItemsUIMenu
    {
        /// <summary>
        /// DispIds are the IDispatch member ids used for late-bound calls. On a dual interface the
        /// vtable slots follow declaration order, so members here must keep both their order and
        /// their ids. CommandsCount gives the number of commands that the short Index of the get_
        /// members below selects among.
        /// </summary>
        [DispId(1)]
        short CommandsCount { get; }
        /// <summary>
        /// Struct marshalling makes this a VARIANT, so the value arrives as a plain object whose
        /// type the caller must test or cast.
        /// </summary>
        [DispId(2)]
        object LastResult { [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// This maps a command position to its verb value from AMEDMITEMS_VERBS.
        /// </summary>
        [DispId(3)]
        AMEDMITEMS_VERBS get_CommandID([In] short Index);
        /// <summary>
        /// The status comes back as a raw int. No meaning of its bits is defined in this
        /// declaration, so callers interpret it themselves.
        /// </summary>
        [DispId(4)]
        int get_CommandStatus([In] short Index);
        /// <summary>
        /// When a caller omits Type, the C# compiler inserts AMICT_NAME at the call site from this
        /// declaration's metadata. The result is a BStr turned into a managed string.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CommandString([In] short Index, [In] AMEDMITEMS_COMTYPES Type = AMEDMITEMS_COMTYPES.AMICT_NAME);
        /// <summary>
        /// Command is a plain int while get_CommandID returns AMEDMITEMS_VERBS, so a verb read from
        /// the menu has to be cast to int before it is passed here. hParentWnd carries a window
        /// handle as a 32-bit int.
        /// </summary>
        [DispId(6)]
        void InvokeCommand([In] int hParentWnd, [In] int Command);
    }

    /// <summary>
    /// Runs a command with arguments.
    /// </summary>
    [ComImport, Guid("51F87721-65B2-516A-BE7E-8A0DF4755E82"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmItemsUIMenu2 : IAMEdmItemsUIMenu
    {
        /// <summary>
        /// Id 7 continues after the base interface's 1 to 6, so the derived dual interface has no
        /// clashing ids. Args is an in/out VARIANT, so the callee can write a result back into the
        /// caller's variable.
        /// </summary>
        [DispId(7)]
        void InvokeCommandEx([In] int hParentWnd, [In] int Command, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Args);
    }

    /// <summary>
    /// Item commands run directly, without the menu.
    /// </summary>
    [ComImport, Guid("0208B014-1D1E-5ECA-9A5E-594BAB81B69D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmItemsUICommands
    {
        /// <summary>
        /// This interface numbers its ids from 1 again. Ids only need to be unique within one
        /// interface, and the coclass below repeats them per interface.
        /// </summary>
        [DispId(1)]
        void Add2Selection([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object Selection);
        [DispId(2)]
        void Add2WorkList([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object WorkList);
        /// <summary>
        /// The four texts travel as BStr. The target state is one DWF_STATES value.
        /// </summary>
        [DispId(3)]
        void ChangeWFState([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string Caption, [In] DWF_STATES State, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, MarshalAs(UnmanagedType.BStr)] string ToDoPerson);
        /// <summary>
        /// Both the work package and the transition are passed as IDispatch objects rather than
        /// typed interfaces.
        /// </summary>
        [DispId(4)]
        void OnChangeWAState([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object WorkPackage, [In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
    }

    /// <summary>
    /// Workflow transitions run on the items.
    /// </summary>
    [ComImport, Guid("C3D2EA70-0896-5591-B1EC-50E7DFF11249"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmItemsUICommands2 : IAMEdmItemsUICommands
    {
        [DispId(5)]
        void ExecuteCWFTransition([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string TransitionID, [In, MarshalAs(UnmanagedType.BStr)] string DefinitionID, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object ToDoPersons);
        [DispId(6)]
        void ExecutePWFTransition([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string TransitionID, [In, MarshalAs(UnmanagedType.BStr)] string DefinitionID, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Managers);
    }

    /// <summary>
    /// Binds the item UI to its object (a file system object, a document or a repository) and its options.
    /// </summary>
    [ComImport, Guid("2896F5BA-B7F2-5046-B2C8-68E5F59D7F56"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmItemsUIPersist
    {
        /// <summary>
        /// Init binds the UI to its object and must come before the commands are used on that
        /// object. If a caller omits Services, C# passes a null IDispatch in its place, as the
        /// IDispatchConstant attribute directs.
        /// </summary>
        [DispId(1)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Array, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        /// <summary>
        /// Leaving out DocsPerTransaction passes 30. That default is compiled into each call made
        /// through this interface type.
        /// </summary>
        [DispId(2)]
        void SetOptions([In] int Flags, [In] int DocsPerTransaction = 30);
        /// <summary>
        /// Value is an in/out VARIANT, so the option value can be returned changed.
        /// </summary>
        [DispId(3)]
        void SetNamedOption([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
    }

    /// <summary>
    /// This coclass interface carries the same IID as IAMEdmItemsUIMenu. Writing new AMEdmItemsUI()
    /// in C# creates an AMEdmItemsUIClass through the CoClass attribute and hands back this
    /// interface.
    /// </summary>
    [ComImport, Guid("FCB74198-930B-59F1-82E2-6B513356275F"), CoClass(typeof(AMEdmItemsUIClass))]
    public interface AMEdmItemsUI : IAMEdmItemsUIMenu { }

    /// <summary>
    /// ClassInterface None means no class interface is generated, and FCanCreate marks it
    /// creatable, so its Guid is the CLSID used to create the COM object. A single extern member
    /// serves each method of the five interfaces. Ids repeat across interfaces (1 appears three
    /// times) because each member copies the id of the interface it implements.
    /// </summary>
    [ComImport, Guid("5F4C6616-835B-5163-AECF-58896EE6CE27"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMEdmItemsUIClass : AMEdmItemsUI, IAMEdmItemsUIMenu2, IAMEdmItemsUICommands, IAMEdmItemsUICommands2, IAMEdmItemsUIPersist
    {
        [DispId(1)]
        public virtual extern short CommandsCount { get; }
        [DispId(2)]
        public virtual extern object LastResult { [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// InternalCall with Runtime code type tells the runtime to supply the body, which forwards
        /// the call to the COM object.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern AMEDMITEMS_VERBS get_CommandID([In] short Index);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_CommandStatus([In] short Index);
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_CommandString([In] short Index, [In] AMEDMITEMS_COMTYPES Type = AMEDMITEMS_COMTYPES.AMICT_NAME);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InvokeCommand([In] int hParentWnd, [In] int Command);
        /// <summary>
        /// This member implements the IAMEdmItemsUIMenu2 addition, with the same in/out Args as the
        /// interface.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InvokeCommandEx([In] int hParentWnd, [In] int Command, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Args);
        /// <summary>
        /// The IAMEdmItemsUICommands members start here, so the ids restart at 1.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Add2Selection([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object Selection);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Add2WorkList([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object WorkList);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ChangeWFState([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string Caption, [In] DWF_STATES State, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, MarshalAs(UnmanagedType.BStr)] string ToDoPerson);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void OnChangeWAState([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object WorkPackage, [In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
        /// <summary>
        /// These two implement the IAMEdmItemsUICommands2 additions.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ExecuteCWFTransition([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string TransitionID, [In, MarshalAs(UnmanagedType.BStr)] string DefinitionID, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object ToDoPersons);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ExecutePWFTransition([In] int hParentWnd, [In, MarshalAs(UnmanagedType.BStr)] string TransitionID, [In, MarshalAs(UnmanagedType.BStr)] string DefinitionID, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Managers);
        /// <summary>
        /// The IAMEdmItemsUIPersist members start here, with ids 1 to 3 again.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Array, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        /// <summary>
        /// A call made through the class type takes its default of 30 from this declaration, not
        /// from the interface's. The two defaults must therefore agree for calls through either
        /// type to behave alike.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetOptions([In] int Flags, [In] int DocsPerTransaction = 30);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetNamedOption([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
    }

    /// <summary>
    /// The manual rendition of the document, if one is associated.
    /// </summary>
    [ComImport, Guid("116D993F-F29E-5749-B037-7D7A2D1AAA64"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentUI6 : IAMDocumentUI5
    {
        /// <summary>
        /// This property comes after IAMDocumentUI5's members in the vtable. It is returned as a
        /// BStr path or name string and has no DispId attribute.
        /// </summary>
        string ManualRendition { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Synchronises a document with its file: title block fields and references.
    /// </summary>
    [ComImport, Guid("2085A7FF-F3CE-5629-AA26-641A215EC77D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentUISync2
    {
        /// <summary>
        /// This interface gives no DispIds, so its members are bound by vtable slot in declaration
        /// order.
        /// </summary>
        void ReadTitleBlockFields();
        /// <summary>
        /// UpdateReferences takes no arguments. It acts on the document the object is already bound
        /// to.
        /// </summary>
        void UpdateReferences();
        // 015 passes the flags as their unsigned bit pattern, 044 as AM_TITLE_BLOCK_UPDATE_FLAGS.
        void WriteTitleBlockFields([In] uint Flags);
        /// <summary>
        /// Each overload takes its own vtable slot in declaration order, so the two
        /// WriteTitleBlockFields declarations occupy consecutive slots and must stay in this order.
        /// </summary>
        void WriteTitleBlockFields([In] AM_TITLE_BLOCK_UPDATE_FLAGS Flags);
    }

    /// <summary>
    /// Briefcase with archiving; Archive returns the full path of the archive.
    /// </summary>
    [ComImport, Guid("F3C6C38A-CAD6-58A2-AD58-0E8EF48D341D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmBriefcase2 : IAMEdmBriefcase
    {
        /// <summary>
        /// This is called through the IAMEdmBriefcase2 interface. ArchiveFlags is a raw int, and
        /// the returned path is a BStr.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Archive([In] int ArchiveFlags);
    }

    /// <summary>
    /// Work area (work package) extender: documents in the work area and its transitions.
    /// </summary>
    [ComImport, Guid("08AA0E80-5C32-5233-93FE-F7E8FA0C7146"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMWPExtender
    {
        /// <summary>
        /// The document is passed as a typed interface pointer. ChangeState below instead takes its
        /// transition as IDispatch.
        /// </summary>
        [DispId(1)]
        void AddDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document);
        /// <summary>
        /// ReAssign is a bool, which COM interop marshals as VARIANT_BOOL by default on interface
        /// methods.
        /// </summary>
        [DispId(2)]
        void RemoveDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] bool ReAssign);
        [DispId(3)]
        void ReleaseDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] bool ReAssign);
        /// <summary>
        /// The transition is passed as IDispatch, so any automation object can be given here
        /// without a typed interface.
        /// </summary>
        [DispId(4)]
        void ChangeState([In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
    }

    /// <summary>
    /// Work area extender bound to its work package; ChangeStateEx runs in the security mode of the last transition.
    /// </summary>
    [ComImport, Guid("B699CEAF-4FA2-5045-A79B-DF6EC1057DD3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMWPExtender2 : IAMWPExtender
    {
        /// <summary>
        /// Ids 5 and 6 continue from IAMWPExtender's 1 to 4. Omitting Services passes a null
        /// IDispatch.
        /// </summary>
        [DispId(5)]
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object WorkPackage, [In] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        /// <summary>
        /// ChangeStateEx takes the same IDispatch transition as ChangeState.
        /// </summary>
        [DispId(6)]
        void ChangeStateEx([In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
    }

    /// <summary>
    /// This coclass interface shares its IID with IAMWPExtender, and new AMWPExtender() creates an
    /// AMWPExtenderClass.
    /// </summary>
    [ComImport, Guid("08AA0E80-5C32-5233-93FE-F7E8FA0C7146"), CoClass(typeof(AMWPExtenderClass))]
    public interface AMWPExtender : IAMWPExtender { }

    /// <summary>
    /// IAMWPExtender2 derives from IAMWPExtender, so these six members serve both the coclass
    /// interface and the extended one.
    /// </summary>
    [ComImport, Guid("1BA83DC1-A564-58E3-A40D-F6B508A997A8"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMWPExtenderClass : AMWPExtender, IAMWPExtender2
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void AddDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RemoveDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] bool ReAssign);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ReleaseDocument([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] bool ReAssign);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ChangeState([In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object WorkPackage, [In] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ChangeStateEx([In, MarshalAs(UnmanagedType.IDispatch)] object Transition);
    }

    /// <summary>
    /// Creating an AMVersionExtender with new goes through the CoClass attribute to
    /// AMVersionExtenderClass.
    /// </summary>
    [ComImport, Guid("79ED040B-E32B-5F3E-9634-BFCC995207D4"), CoClass(typeof(AMVersionExtenderClass))]
    public interface AMVersionExtender : IAMVersionExtender { }

    /// <summary>
    /// The ids fall into blocks: 0x60020000 to 0x6002000a, then 0x60030000, 0x60040000 and
    /// 0x60050000. Each block restarts its low word at 0, and each member keeps the id it was
    /// declared with.
    /// </summary>
    [ComImport, Guid("00E12303-E3A8-5A88-93E4-E8055EE27220"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMVersionExtenderClass : AMVersionExtender, IAMVersionExtenderEx, IAMVersionExtender2, IAMVersionExtender3
    {
        /// <summary>
        /// ParentWindow defaults to 0 through DefaultParameterValue. AMServices, if omitted,
        /// becomes a null IDispatch.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Init([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion, [In(), Optional(), DefaultParameterValue(0)] int ParentWindow, [In(), Optional(), IDispatchConstant(), MarshalAs(UnmanagedType.IDispatch)] object AMServices);
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CreateWorkingCopy([In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList);
        /// <summary>
        /// Submit and Revoke each take only the ReAssign flag.
        /// </summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SubmitWorkingCopy([In()] bool ReAssign);
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RevokeWorkingCopy([In()] bool ReAssign);
        [DispId(0x60020004)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RestoreVersion([In(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMVersionable AMVersion);
        [DispId(0x60020005)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void BeforeAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        [DispId(0x60020006)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void AfterAssignToWP([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage);
        /// <summary>
        /// ReAssign is passed in and out, so the callee can change it and the caller's variable
        /// holds the new value after the call.
        /// </summary>
        [DispId(0x60020007)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void BeforeRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        [DispId(0x60020008)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void AfterRelease([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
        /// <summary>
        /// This has the same in/out ReAssign contract as BeforeRelease.
        /// </summary>
        [DispId(0x60020009)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void BeforeDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In(), Out()] ref bool ReAssign);
        [DispId(0x6002000a)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void AfterDiscard([In(), MarshalAs(UnmanagedType.IDispatch)] object AMWorkPackage, [In()] bool ReAssign);
        /// <summary>
        /// VersionID is an out parameter, so a C# caller must pass a variable to receive it. The
        /// Comment default of "" applies when the argument is left out.
        /// </summary>
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void BeginDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string VersionID);
        /// <summary>
        /// Abort and ReAssign both default to false when omitted. ErrorRefDocumentID comes back
        /// through an out variable.
        /// </summary>
        [DispId(0x60030001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void EndDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
        /// <summary>
        /// RefLevel defaults to 0, both here and in EndDraftVersionWithRefs.
        /// </summary>
        [DispId(0x60040000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void BeginDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [In()] int RefLevel = 0);
        [DispId(0x60040001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void EndDraftVersionWithRefs([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [In(), Optional(), DefaultParameterValue(0)] int RefLevel, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
        /// <summary>
        /// Both strings default to "" when omitted.
        /// </summary>
        [DispId(0x60050000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void StartQuickChangeFor([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Person);
    }

    [ComImport, Guid("F877D53B-5DFE-5FE9-8A2B-6964B632BE9D"), CoClass(typeof(AMFileInVaultClass))]
    public interface AMFileInVault : IAMFileInVault { }

    /// <summary>
    /// This class implements only IAMFileInVault besides its coclass interface.
    /// </summary>
    [ComImport, Guid("19DDAEFA-0C79-5697-83D5-80AAC47D7543"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMFileInVaultClass : AMFileInVault, IAMFileInVault
    {
        /// <summary>
        /// The repository and services are both passed as IDispatch, and omitting lpServices passes
        /// a null IDispatch.
        /// </summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object lpServices);
        /// <summary>
        /// The location read from the vault is returned through an out BStr rather than as a return
        /// value.
        /// </summary>
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void ReadFromVault([In, MarshalAs(UnmanagedType.BStr)] string bstrWhat, [MarshalAs(UnmanagedType.BStr)] out string pbstrLocation);
        /// <summary>
        /// This takes the location written by ReadFromVault, or another path, together with the
        /// destination to write to.
        /// </summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void WriteToVault([In, MarshalAs(UnmanagedType.BStr)] string bstrLocation, [In, MarshalAs(UnmanagedType.BStr)] string bstrTo);
    }

    // Members the callers reach through earlier interfaces than the coclasses implement them for.
    public partial class AMDocumentUIClass
    {
        /// <summary>
        /// As an explicit interface implementation, this is reachable only through a reference
        /// typed IAMEdmUICache2. The class's own public members stay unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMEdmUICache2.get_Location([In] int SyncType);
        /// <summary>
        /// These four IAMDocumentUI4 properties are likewise callable only through that interface
        /// type. Their getters carry the runtime-binding attributes.
        /// </summary>
        extern BC_RENDITION_STATUS IAMDocumentUI4.RenditionStatus { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
        extern string IAMDocumentUI4.Rendition { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern string IAMDocumentUI4.RenditionRedlines { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern bool IAMDocumentUI4.HasRenditionRedlines { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }

    public partial class AMScriptObjectClass
    {
        /// <summary>
        /// The metadata object is returned as IDispatch, so callers receive a plain object.
        /// </summary>
        extern object IAMMetaDataService.MetaData { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    public partial class AMFolderUIClass
    {
        /// <summary>
        /// LastResult is a VARIANT here too, returned as object through IAMEdmUINew.
        /// </summary>
        extern object IAMEdmUINew.LastResult { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
