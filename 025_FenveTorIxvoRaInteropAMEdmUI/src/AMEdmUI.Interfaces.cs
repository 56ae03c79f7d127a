// Interfaces of the AMEdmUI type library that the coclasses in this part implement but that were
// not shipped with it. Each one is derived from the members its coclass implements for it (explicit
// members, or public members in that interface's place in the class) and from what the callers use.
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;

    /// <summary>
    /// The runtime treats this ComImport interface as dual. Early-bound C# calls go through vtable
    /// slots that follow the IDispatch methods in declaration order, so adding, removing or
    /// reordering a member moves every later slot and sends calls to the wrong native method.
    /// Casting a COM object to this type queries it for the Guid above, and the cast throws
    /// InvalidCastException if the object does not answer to that Guid.
    /// </summary>
    [ComImport, Guid("9AC289FC-1D16-5A85-B4B3-CB061922081F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmComDlg
    {
        /// <summary>
        /// The DispIds rise by one per member in declaration order and are used only by callers
        /// that bind late through IDispatch. AMServices carries IDispatchConstant, so a C# caller
        /// that omits it passes a null IDispatch rather than a missing-argument marker. Flags
        /// defaults to 0.
        /// </summary>
        [DispId(0x60020000)]
        void Properties([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// The result is an IDispatch that comes back as a runtime-callable wrapper, or null if the
        /// callee returns a null pointer. Type selects the dialog from AMEDM_DLG_TYPE. HostObject
        /// and ParentWindow are required, and AMServices and Flags follow the same optional pattern
        /// as Properties.
        /// </summary>
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RunDialog([In, MarshalAs(UnmanagedType.IDispatch)] object HostObject, [In] AMEDM_DLG_TYPE Type, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// The repository is passed as a typed AMEdm interface pointer rather than as IDispatch,
        /// and the extension file as a BSTR. None of the three arguments is optional, so every call
        /// must supply all of them.
        /// </summary>
        [DispId(0x60020002)]
        void RegisterExtensions([In] int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)] string ExtDllFile);
        /// <summary>
        /// Only the object and the parent window are taken; this member has no AMServices or Flags
        /// argument.
        /// </summary>
        [DispId(0x60020003)]
        void Permissions([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow);
        /// <summary>
        /// Same shape as View and DraftPrint: a required IDispatch document, the window, an
        /// optional services object that falls back to a null IDispatch, and Flags defaulting to 0.
        /// </summary>
        [DispId(0x60020004)]
        void References([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// ParentWindow comes first here, unlike the document-first members around it, so
        /// positional callers must not assume the usual order. Both documents are optional ref
        /// VARIANTs defaulting to null, and C# may omit them in a COM call by passing a temporary.
        /// They are marked In only, so the callee's changes are not copied back to the caller's
        /// variables.
        /// </summary>
        [DispId(0x60020005)]
        void Compare([In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// The document must be an IDispatch object; use ViewEx in IAMEdmComDlg5 when it has to
        /// travel as a VARIANT instead.
        /// </summary>
        [DispId(0x60020006)]
        void View([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// Shares the View signature exactly, so the two differ only in their slot and DispId.
        /// </summary>
        [DispId(0x60020007)]
        void DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// Last member of this interface. Its slot and DispId end the sequence that the
        /// redeclarations in the derived dialog interfaces repeat.
        /// </summary>
        [DispId(0x60020008)]
        void Revisions([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
    }

    /// <summary>
    /// A .NET declaration of a COM interface does not inherit its base interface's vtable slots.
    /// That is why every IAMEdmComDlg member is declared again here, in the same order, ahead of
    /// the six new ones. Each redeclaration hides the base member of the same name, and the runtime
    /// builds this interface's vtable from this list alone. A change to one copy's signature or
    /// marshaling does not carry over, so all copies have to be edited together.
    /// </summary>
    [ComImport, Guid("1603B5DD-8964-5FE5-A380-1276CB8266CF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmComDlg2 : IAMEdmComDlg
    {
        /// <summary>
        /// The redeclared members carry no DispIds. Early-bound calls reach them purely by
        /// position, so these nine lines must keep the base order and signatures.
        /// </summary>
        void Properties([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RunDialog([In, MarshalAs(UnmanagedType.IDispatch)] object HostObject, [In] AMEDM_DLG_TYPE Type, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void RegisterExtensions([In] int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)] string ExtDllFile);
        void Permissions([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow);
        void References([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void Compare([In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void View([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void Revisions([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// This is the first of the six members added here. It and the next three return an
        /// IDispatch and use the Properties argument shape: a required object, the window, an
        /// optional services object sent as a null IDispatch when omitted, and Flags defaulting to
        /// 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Collections([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// Same argument shape as Collections. The returned IDispatch may be null if the callee
        /// returns no object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Users([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// Same argument shape as Collections and Users, in the next slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Baselines([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// Same argument shape as the three members before it. It is the last of the
        /// object-returning group.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocTypes([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        /// <summary>
        /// PageName is the only trailing BSTR among these members. It defaults to the string "0"
        /// when omitted, and it comes after Flags, so naming it requires Flags to be passed or
        /// named too. The window parameter is spelled hParentWindow here but is the same 32-bit
        /// int.
        /// </summary>
        void PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)] string PageName = "0");
        /// <summary>
        /// Takes only the object and the window, like Permissions. RolesEx in IAMEdmComDlg5 adds
        /// the optional services argument.
        /// </summary>
        void Roles([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int hParentWindow);
    }

    /// <summary>
    /// The members first listed in IAMEdmComDlg and IAMEdmComDlg2 are declared again here, in their
    /// order, ahead of Reports, RolesEx, RunDialogEx and ViewEx. The runtime lays out this
    /// interface's vtable from this list alone, so the slot of each added member depends on how
    /// many members precede it in this declaration.
    /// </summary>
    [ComImport, Guid("B79F63FA-5A44-5796-942B-426AB3E9FA5C"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmComDlg5 : IAMEdmComDlg4
    {
        /// <summary>
        /// This is the third copy of the IAMEdmComDlg signature in the file. It has to stay
        /// identical to the others, including the IDispatchConstant on AMServices and the 0 default
        /// on Flags.
        /// </summary>
        void Properties([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RunDialog([In, MarshalAs(UnmanagedType.IDispatch)] object HostObject, [In] AMEDM_DLG_TYPE Type, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void RegisterExtensions([In] int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)] string ExtDllFile);
        void Permissions([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow);
        void References([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void Compare([In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void View([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void Revisions([In, MarshalAs(UnmanagedType.IDispatch)] object Document, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Collections([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Users([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Baselines([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocTypes([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
        void PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)] string PageName = "0");
        void Roles([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int hParentWindow);
        /// <summary>
        /// Flags here is declared with Optional and DefaultParameterValue(0) rather than a C#
        /// default. Scope is an optional VARIANT with no default value, so a C# caller that omits
        /// it passes Type.Missing, which reaches the callee as a missing-parameter VARIANT. The
        /// repository is typed only as IDispatch, unlike RegisterExtensions, which takes the AMEdm
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Reports([In, MarshalAs(UnmanagedType.IDispatch)] object Repository, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [Optional, In, DefaultParameterValue(0)] int Flags, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Scope);
        /// <summary>
        /// Roles plus an optional services object. It is a separate member, so Roles keeps its
        /// two-argument form and its slot.
        /// </summary>
        void RolesEx([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In] int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices);
        /// <summary>
        /// Unlike RunDialog, this returns nothing and hands its result back through pvar, a VARIANT
        /// passed In and Out. Whatever the caller places in pvar reaches the callee, and the
        /// callee's replacement is copied back after the call. AMServices and Flags are both
        /// required here.
        /// </summary>
        void RunDialogEx([In, MarshalAs(UnmanagedType.IDispatch)] object HostObject, [In] AMEDM_DLG_TYPE Type, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object AMServices, [In] int Flags, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvar);
        /// <summary>
        /// The object goes as a ref VARIANT rather than as IDispatch, so the argument is not
        /// limited to a COM object. It is In only, so the caller's variable is left as it was.
        /// AMServices and Flags keep their usual defaults.
        /// </summary>
        void ViewEx([In, MarshalAs(UnmanagedType.Struct)] ref object Object, [In] int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In] int Flags = 0);
    }

    /// <summary>
    /// These members carry no DispIds, while the derived IICPrjWFExtender2 adds them. Attributes
    /// here are written In() with empty parentheses, which is the same attribute as In.
    /// </summary>
    [ComImport, Guid("80F28EF8-1E13-527B-B5DA-0C0F37B9CBE2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICPrjWFExtender
    {
        /// <summary>
        /// Only Project must be supplied. ParentWindow defaults to 0, and Services carries
        /// IDispatchConstant, so an omitted Services goes out as a null IDispatch. Project is
        /// marshaled as the AMEdm interface pointer, not as IDispatch.
        /// </summary>
        void Init([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow Project, [Optional()] [DefaultParameterValue(0), In()] int ParentWindow, [Optional()] [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant()] [In()] object Services);
        /// <summary>
        /// Comments and Managers are optional ref VARIANTs marked In only: they carry values into
        /// the call and are not updated afterwards. Neither has a DefaultParameterValue, so when
        /// omitted they reach the callee as missing arguments rather than as 0 or null.
        /// </summary>
        void ExecuteTransition([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
        /// <summary>
        /// Managers is required and Comment optional. Both are In-only VARIANTs, so the caller
        /// learns nothing back through them.
        /// </summary>
        void AssignManagers([MarshalAs(UnmanagedType.Struct), In()] ref object Managers, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comment);
        /// <summary>
        /// The transition comes back as the typed AMEdm interface, and the result may be null. All
        /// four inputs are required, and Equi is taken from the AMEdm
        /// WORKFLOW_TRANSITION_EQUIVALENCE enum.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition GetEquivalentTransition([MarshalAs(UnmanagedType.BStr), In()] string PrjDefID, [MarshalAs(UnmanagedType.BStr), In()] string PrjWFTranID, [In()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [MarshalAs(UnmanagedType.BStr), In()] string EquiData);
        /// <summary>
        /// Flags and the three VARIANTs are all In, Out, so results come back by being written into
        /// the caller's variables. Flags must always be passed by ref. The three VARIANTs default
        /// to a boxed 0 when omitted, and anything written to such a temporary is lost.
        /// </summary>
        void GetTransitionManagers([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        /// <summary>
        /// Takes only the transition. There is no window or services argument, so any window
        /// context has to be set earlier through Init.
        /// </summary>
        void RunTransitionWizard([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT);
        /// <summary>
        /// Same In, Out pattern as GetTransitionManagers, without the transition argument. Flags is
        /// required by ref, and the three VARIANTs are optional and default to a boxed 0.
        /// </summary>
        void GetStateManagers([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
    }

    /// <summary>
    /// The seven IICPrjWFExtender members are repeated here in their order, now with DispIds,
    /// before GetStateManagersEx and Reroute. The vtable again comes from this list alone, while
    /// the DispIds serve callers that bind through IDispatch.
    /// </summary>
    [ComImport, Guid("6EA5A05D-5847-57B2-84BB-48C2B1838128"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICPrjWFExtender2 : IICPrjWFExtender
    {
        /// <summary>
        /// The repeated members take consecutive DispIds from 1610743808 in declaration order, and
        /// the two added members start a separate run at 1610809344. Every DispId must stay unique
        /// within the interface for late-bound calls to reach the right member.
        /// </summary>
        [DispId(1610743808)]
        void Init([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow Project, [Optional()] [DefaultParameterValue(0), In()] int ParentWindow, [Optional()] [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant()] [In()] object Services);
        [DispId(1610743809)]
        void ExecuteTransition([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
        [DispId(1610743810)]
        void AssignManagers([MarshalAs(UnmanagedType.Struct), In()] ref object Managers, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comment);
        /// <summary>
        /// The return marshaling and the DispId both apply to GetEquivalentTransition. The
        /// signature repeats the base declaration exactly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743811)]
        FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition GetEquivalentTransition([MarshalAs(UnmanagedType.BStr), In()] string PrjDefID, [MarshalAs(UnmanagedType.BStr), In()] string PrjWFTranID, [In()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [MarshalAs(UnmanagedType.BStr), In()] string EquiData);
        /// <summary>
        /// The In, Out flags and VARIANTs behave as in the base declaration: the callee writes
        /// results into them and the caller's variables are updated.
        /// </summary>
        [DispId(1610743812)]
        void GetTransitionManagers([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        /// <summary>
        /// The DispId is the sixth in the repeated run, matching this member's position among the
        /// repeated members.
        /// </summary>
        [DispId(1610743813)]
        void RunTransitionWizard([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT);
        /// <summary>
        /// This is the last repeated member. GetStateManagersEx below extends its argument list
        /// rather than replacing it, so both stay callable.
        /// </summary>
        [DispId(1610743814)]
        void GetStateManagers([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        /// <summary>
        /// A fifth In, Out VARIANT, WFTargetState, is added after the four GetStateManagers
        /// arguments. Like them it defaults to a boxed 0 when omitted, and anything the callee
        /// writes to it returns to the caller's variable.
        /// </summary>
        [DispId(1610809344)]
        void GetStateManagersEx([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object WFTargetState);
        /// <summary>
        /// All three arguments are optional In-only ref VARIANTs, so Reroute can be called with
        /// none of them. Nothing the callee writes to them is copied back.
        /// </summary>
        [DispId(1610809345)]
        void Reroute([Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object NewState, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
    }

    /// <summary>
    /// A two-member dual interface. Run and ImportFile both take the container window as their
    /// first argument.
    /// </summary>
    [ComImport, Guid("0663B37A-AD59-59DC-9C54-DC47D897A722"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmUIEdit
    {
        /// <summary>
        /// The window is the only argument and is carried as a 32-bit int.
        /// </summary>
        void Run([In()] int hContainerWnd);
        /// <summary>
        /// boolShowDialog defaults to true, and both strings default to empty. In COM interop a
        /// bool parameter marshals by default as a VARIANT_BOOL, not as a one-byte value.
        /// </summary>
        void ImportFile([In()] int hContainerWnd, [In()] bool boolShowDialog = true, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In()] [MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle = "");
    }

    [ComImport, Guid("3D9095E9-BC31-5D45-A7FE-262055C78E27"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMEdmUICache
    {
        /// <summary>
        /// SyncType defaults to 0 when omitted.
        /// </summary>
        void Sync([In()] int SyncType = 0);
        /// <summary>
        /// Takes no arguments and returns nothing. Any failure surfaces only as a COMException
        /// raised from the returned HRESULT.
        /// </summary>
        void Empty();
    }

    /// <summary>
    /// The cache members are declared again here, but in a new order, with Sync and Empty after the
    /// indexer and Status. The slot positions of Sync and Empty therefore differ from those in
    /// IAMEdmUICache, and each interface must be called through the reference it was obtained as.
    /// </summary>
    [ComImport, Guid("375AFBB9-3E30-57AB-BC5C-1C7B0039B507"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmUICache2 : IAMEdmUICache
    {
        /// <summary>
        /// Without an IndexerName attribute the indexer gets the CLR name Item and is read as
        /// cache[syncType]. The string comes back as a BSTR, and the SyncType index defaults to 0.
        /// </summary>
        string this[[In()] int SyncType = 0] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// A read-only int. The code gives no range for it.
        /// </summary>
        int Status { get; }
        /// <summary>
        /// Same signature as in IAMEdmUICache. Only its slot position differs, because of the
        /// members declared before it.
        /// </summary>
        void Sync([In()] int SyncType = 0);
        void Empty();
        /// <summary>
        /// A read-only property returned as a VARIANT_BOOL, which the marshaler turns into a .NET
        /// bool.
        /// </summary>
        bool IsAmfs { get; }
        /// <summary>
        /// LockType is an AMLOCKTYPE. ComAliasName only records the type-library alias name and
        /// does not change marshaling. Reserved defaults to 0.
        /// </summary>
        void SetLock([In()] [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")] AMLOCKTYPE LockType, [In()] int Reserved = 0);
        /// <summary>
        /// The lock type comes back as the return value and the lock identifier through an out
        /// BSTR, so callers must supply an out variable even when they need only the type.
        /// </summary>
        [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")]
        AMLOCKTYPE GetLockInfo([Out()] [MarshalAs(UnmanagedType.BStr)] out string LockID);
        /// <summary>
        /// ParentWnd is required, and Reserved defaults to 0 as in SetLock.
        /// </summary>
        void ShowStatus([In()] int ParentWnd, [In()] int Reserved = 0);
        // The callers (015) read the Location indexer by its accessor name.
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Location([In] int SyncType = 0);
    }

    /// <summary>
    /// The IAMEdmUICache2 members from the indexer to ShowStatus are repeated here in the same
    /// order, but get_Location is not, so this list ends at ShowStatus. The interface adds no
    /// member of its own and differs from IAMEdmUICache2 in its Guid and in that missing final
    /// method.
    /// </summary>
    [ComImport, Guid("B08556DB-C536-5C3F-B462-F18B168B9D87"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmUICache3 : IAMEdmUICache2
    {
        /// <summary>
        /// Each member here hides its namesake in IAMEdmUICache2. Code holding an IAMEdmUICache3
        /// reference calls these declarations and their slots.
        /// </summary>
        string this[[In()] int SyncType = 0] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int Status { get; }
        void Sync([In()] int SyncType = 0);
        void Empty();
        bool IsAmfs { get; }
        void SetLock([In()] [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")] AMLOCKTYPE LockType, [In()] int Reserved = 0);
        [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")]
        AMLOCKTYPE GetLockInfo([Out()] [MarshalAs(UnmanagedType.BStr)] out string LockID);
        void ShowStatus([In()] int ParentWnd, [In()] int Reserved = 0);
    }

    /// <summary>
    /// The runtime builds this vtable from this list alone. The four rendition properties placed
    /// after SetRenditionRedlines therefore take the last slots here, while IAMDocumentUI5 declares
    /// the same properties at earlier positions. Members reached through one interface must not be
    /// assumed to share slots with the other.
    /// </summary>
    [ComImport, Guid("54359DDD-F2D6-541A-8971-E78B63CE119F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentUI4 : IAMDocumentUI3
    {
        /// <summary>
        /// A two-index indexer named Item, read as doc[hWnd, flags]. The result is marshaled as
        /// IUnknown, so it can be any COM object and need not support IDispatch.
        /// </summary>
        object this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        /// <summary>
        /// AssID defaults to 0. hWnd and UF must be given, with UF taken from AMTMBUP_FLAGS.
        /// </summary>
        void UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        /// <summary>
        /// A read-write BSTR property. Its setter parameter carries Optional, but a C# assignment
        /// always supplies the value.
        /// </summary>
        string RedFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In()] [param: Optional()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// A read-only property returned as VARIANT_BOOL.
        /// </summary>
        bool IsRedlinesEmpty { get; }
        /// <summary>
        /// The hWnd argument is required, and the new name comes back as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string AutoRename([In()] int hWnd);
        /// <summary>
        /// A write-only int property: it can be assigned through this interface but never read.
        /// </summary>
        int Parent { [param: In()] [param: Optional()] set; }
        /// <summary>
        /// Both arguments are required IDispatch objects, and the result is returned as IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        /// <summary>
        /// The input is an In-only ref VARIANT and the output a separate VARIANT. The signature
        /// fixes no array shape for either, so callers must check the returned value's type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        /// <summary>
        /// A stream name goes in as a BSTR and a BSTR comes back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName);
        /// <summary>
        /// Both arguments are required BSTRs. The Ex form below adds the revision choice.
        /// </summary>
        void PutStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File);
        /// <summary>
        /// Takes the PutStreamFile arguments plus a NewRevision flag. Unlike AddRendition, this
        /// flag has no default, so it must always be passed.
        /// </summary>
        void PutStreamFileEx([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision);
        /// <summary>
        /// NewRevision defaults to true when omitted.
        /// </summary>
        void AddRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision = true);
        /// <summary>
        /// Takes no arguments. There is no rendition name to pass.
        /// </summary>
        void DeleteRendition();
        /// <summary>
        /// Takes no arguments, like DeleteRendition.
        /// </summary>
        void UpdateRendition();
        /// <summary>
        /// The target file is a required BSTR.
        /// </summary>
        void ExportRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File);
        /// <summary>
        /// File defaults to the string "0" and NewRevision to true, so both can be left out.
        /// </summary>
        void SetRenditionRedlines([In()] [MarshalAs(UnmanagedType.BStr)] string File = "0", [In()] bool NewRevision = true);
        // The rendition properties as the callers (015) reach them through this interface.
        BC_RENDITION_STATUS RenditionStatus { get; }
        /// <summary>
        /// A read-only BSTR property.
        /// </summary>
        string Rendition { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// A read-only BSTR property. HasRenditionRedlines below reports the same topic as a bool.
        /// </summary>
        string RenditionRedlines { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// A read-only property returned as VARIANT_BOOL.
        /// </summary>
        bool HasRenditionRedlines { get; }
    }

    /// <summary>
    /// The same members appear here in another order. GetStream is inserted after PutStreamFile,
    /// RenditionStatus and Rendition move ahead of AddRendition, and RenditionRedlines and
    /// HasRenditionRedlines sit among the rendition methods, with AddRenditionToRevision added at
    /// the end. Because of this, the slot of every member from GetStream onward differs from its
    /// slot in IAMDocumentUI4.
    /// </summary>
    [ComImport, Guid("6AC37865-F361-55DB-BB39-1EEE4B24191B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentUI5 : IAMDocumentUI4
    {
        /// <summary>
        /// Same two-index IUnknown indexer as in IAMDocumentUI4. It keeps the first position in
        /// this list.
        /// </summary>
        object this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        void UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        string RedFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In()] [param: Optional()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        bool IsRedlinesEmpty { get; }
        [return: MarshalAs(UnmanagedType.BStr)]
        string AutoRename([In()] int hWnd);
        int Parent { [param: In()] [param: Optional()] set; }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        [return: MarshalAs(UnmanagedType.Struct)]
        object Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName);
        void PutStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File);
        /// <summary>
        /// The stream comes back marshaled as IUnknown. ToWrite defaults to false, so a call that
        /// passes only the name takes the default false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] bool ToWrite = false);
        void PutStreamFileEx([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision);
        /// <summary>
        /// Declared here right after PutStreamFileEx, unlike its place in IAMDocumentUI4.
        /// </summary>
        BC_RENDITION_STATUS RenditionStatus { get; }
        string Rendition { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void AddRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision = true);
        void DeleteRendition();
        void UpdateRendition();
        void ExportRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File);
        /// <summary>
        /// In this list the property sits between ExportRendition and SetRenditionRedlines.
        /// </summary>
        string RenditionRedlines { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void SetRenditionRedlines([In()] [MarshalAs(UnmanagedType.BStr)] string File = "0", [In()] bool NewRevision = true);
        bool HasRenditionRedlines { get; }
        /// <summary>
        /// Both the file name and the revision identifier are required BSTRs. This is the one
        /// member this interface adds.
        /// </summary>
        void AddRenditionToRevision([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] [MarshalAs(UnmanagedType.BStr)] string RevisionID);
    }

    /// <summary>
    /// A single-member dual interface for text extraction.
    /// </summary>
    [ComImport, Guid("76CFF1B6-0277-56FF-9D18-1DAB95762448"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentUIText
    {
        /// <summary>
        /// The RegExp argument is a BSTR, and the result is a VARIANT whose contents the signature
        /// does not fix, so callers must check its type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExtractTags([In()] [MarshalAs(UnmanagedType.BStr)] string RegExp);
    }

    /// <summary>
    /// Document creation and import members. Several take the document type and template as ref
    /// VARIANTs.
    /// </summary>
    [ComImport, Guid("FF479C46-4EF9-5561-AC67-CB9D71C375D1"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmUINew
    {
        /// <summary>
        /// Every parameter is optional. The window defaults to 0, the strings to empty, the two ref
        /// VARIANTs to null, and DlgType to AMEDMUI_NODLG. lpFlags is an out int written by the
        /// callee, and the new document comes back as IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NewDocument([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrFileToImport, [In, Optional, DefaultParameterValue(AMUINEWDLGTYPES.AMEDMUI_NODLG), ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUINEWDLGTYPES")] AMUINEWDLGTYPES DlgType, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle, [Out, Optional, DefaultParameterValue(0)] out int lpFlags);
        /// <summary>
        /// The file names go as a required In-only ref VARIANT, and SelectionID defaults to an
        /// empty string.
        /// </summary>
        void ImportFiles([In] int hParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object lpvFileNamesArray, [In, MarshalAs(UnmanagedType.BStr)] string SelectionID = "");
        /// <summary>
        /// hParentWnd is required here, unlike in NewDocument. The name, type and template are
        /// optional, bstrFileToImport defaults to empty, and boolLeaveInDraft defaults to true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ScanDocument([In] int hParentWnd, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string bstrDocName, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In] bool boolLeaveInDraft = true);
        /// <summary>
        /// After boolShowDialog, which defaults to true, the flags default in order to false, true
        /// and false. lpAMSelection is the only In, Out argument: the callee may replace the
        /// IDispatch it points to, and when it is omitted it starts as a null IDispatch through
        /// IDispatchConstant.
        /// </summary>
        void BatchScan([In, Optional, DefaultParameterValue(0)] int hParentWnd, [In, Optional, DefaultParameterValue(true)] bool boolShowDialog, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocType, [In, Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.Struct)] ref object lpvDocTemplate, [In, Optional, DefaultParameterValue(false)] bool boolImportImmediately, [In, Optional, DefaultParameterValue(true)] bool boolLeaveInDraft, [In, Optional, DefaultParameterValue(false)] bool boolAddToSelection, [MarshalAs(UnmanagedType.IDispatch), In, Out, Optional, IDispatchConstant] ref object lpAMSelection);
        /// <summary>
        /// amifFlags is required. lDocsPerTransaction defaults to 30 when omitted.
        /// </summary>
        void SetOptions([In] int amifFlags, [In] int lDocsPerTransaction = 30);
        /// <summary>
        /// The document identifiers go as a required In-only ref VARIANT, so the caller's array is
        /// not changed by the call.
        /// </summary>
        void CopyDocuments([In] int ParentWnd, [In, MarshalAs(UnmanagedType.Struct)] ref object DocIDArray);
        // The result of the last operation, as the callers (015) read it through this interface.
        object LastResult { [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Members for opening, filling and closing a container. The container itself is named by the
    /// BrcName string.
    /// </summary>
    [ComImport, Guid("9CFC0100-6077-5EB9-A525-7EBE3DDB4895"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMEdmBriefcase
    {
        /// <summary>
        /// Repository and Services are required IDispatch objects. ThisSiteID defaults to an empty
        /// string.
        /// </summary>
        void Init([In] int ParenWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Repository, [In, MarshalAs(UnmanagedType.IDispatch)] object Services, [In, MarshalAs(UnmanagedType.BStr)] string ThisSiteID = "");
        /// <summary>
        /// The name, password and template are required BSTRs, and OpenFlags defaults to 2.
        /// </summary>
        void OpenBrc([In, MarshalAs(UnmanagedType.BStr)] string BrcName, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Template, [In] int OpenFlags = 2);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void CloseBrc();
        /// <summary>
        /// The identifiers go as an In-only ref VARIANT. AddFlags defaults to -1 and TargetSiteID
        /// to empty, and the result comes back as a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddDocuments([In, MarshalAs(UnmanagedType.Struct)] ref object DocIDs, [In] int AddFlags = -1, [In, MarshalAs(UnmanagedType.BStr)] string TargetSiteID = "");
        /// <summary>
        /// The template is required and ImportFlags defaults to -1. The result is a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object Import([In, MarshalAs(UnmanagedType.BStr)] string Template, [In] int ImportFlags = -1);
        /// <summary>
        /// C# cannot declare a named property that takes an argument, so the indexed Property
        /// appears as the method pair get_Property and set_Property, called as ordinary methods.
        /// The pair occupies two slots, in the order written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Property([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The value goes as an In-only ref VARIANT, so the setter leaves the caller's variable
        /// unchanged.
        /// </summary>
        void set_Property([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object Property);
    }

    /// <summary>
    /// These members, in this order, make up this interface's vtable, starting with SetContext.
    /// Properties and methods are interleaved, and each property accessor takes its own slot.
    /// </summary>
    [ComImport, Guid("4411F663-5DAC-5EE2-907C-4DC301BB550A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMMetaDataService3 : IAMMetaDataService2
    {
        /// <summary>
        /// The object, window and services are supplied in one call. The object and services go as
        /// IDispatch.
        /// </summary>
        void SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
        /// <summary>
        /// Hands back an IDispatch object, an int window and an IDispatch services object through
        /// out parameters. The caller must supply all three out variables.
        /// </summary>
        void GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void LoadMetaData();
        /// <summary>
        /// IfModified is a required bool with no default.
        /// </summary>
        void SaveMetaData([In] bool IfModified);
        /// <summary>
        /// A read-only property returned as IDispatch.
        /// </summary>
        object MetaData { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// A read-write property marshaled as IUnknown in both directions, so the assigned object
        /// need not support IDispatch.
        /// </summary>
        object CurrentAutoObject { [return: MarshalAs(UnmanagedType.IUnknown)] get; [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }
        /// <summary>
        /// The page goes as an In-only ref VARIANT, and the file comes back as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void Close();
        void SaveAutoProperties();
        /// <summary>
        /// A read-write BSTR property.
        /// </summary>
        string TempLocation { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// A read-write int property that shares its name with SetContext's window argument.
        /// </summary>
        int ParentWindow { get; [param: In] set; }
        /// <summary>
        /// A read-only property typed as the AMEdm repository interface rather than as IDispatch.
        /// </summary>
        AMDocumentRepository Repository { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// A read-only property typed as the AMEdm environment interface.
        /// </summary>
        AMEDMEnvironment Environment { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// A read-only property typed as the AMEdm document interface.
        /// </summary>
        AMDocument Document { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// A read-write property marshaled as VARIANT_BOOL.
        /// </summary>
        bool RunTime { get; [param: In] set; }
        /// <summary>
        /// Message has no explicit In attribute. That makes no difference here, because a by-value
        /// parameter is marshaled in only by default.
        /// </summary>
        void DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);
        /// <summary>
        /// A read-only property returned as IDispatch.
        /// </summary>
        object ExtensionHost { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// A read-only BSTR property.
        /// </summary>
        string ShareID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// A read-only property returned as IDispatch. It is separate from the services argument
        /// that GetContext hands back.
        /// </summary>
        object Services { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Takes no arguments and returns a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object ReleaseContext();
        /// <summary>
        /// Takes a VARIANT through an In-only ref, so the caller's variable is not changed.
        /// </summary>
        void RestoreContext([MarshalAs(UnmanagedType.Struct), In] ref object Context);
    }

    /// <summary>
    /// The twenty-one IAMMetaDataService3 members are repeated here in the same order, followed by
    /// ScripEventsMask and GetVaultOption. The vtable is built from this list alone, so the two
    /// additions occupy the last two slots.
    /// </summary>
    [ComImport, Guid("292406BF-6C5B-5163-A9FD-A05931DF4460"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMMetaDataService4 : IAMMetaDataService3
    {
        void SetContext([MarshalAs(UnmanagedType.IDispatch), In] object Object, [In] int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
        void GetContext([MarshalAs(UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [MarshalAs(UnmanagedType.IDispatch)] out object Services);
        void LoadMetaData();
        void SaveMetaData([In] bool IfModified);
        object MetaData { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object CurrentAutoObject { [return: MarshalAs(UnmanagedType.IUnknown)] get; [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPageFile([MarshalAs(UnmanagedType.Struct), In] ref object Page);
        void Close();
        void SaveAutoProperties();
        string TempLocation { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        int ParentWindow { get; [param: In] set; }
        AMDocumentRepository Repository { [return: MarshalAs(UnmanagedType.Interface)] get; }
        AMEDMEnvironment Environment { [return: MarshalAs(UnmanagedType.Interface)] get; }
        AMDocument Document { [return: MarshalAs(UnmanagedType.Interface)] get; }
        bool RunTime { get; [param: In] set; }
        void DebugAssert([MarshalAs(UnmanagedType.BStr)] string Message);
        object ExtensionHost { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        string ShareID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        object Services { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [return: MarshalAs(UnmanagedType.Struct)]
        object ReleaseContext();
        void RestoreContext([MarshalAs(UnmanagedType.Struct), In] ref object Context);
        /// <summary>
        /// A read-only int.
        /// </summary>
        int ScripEventsMask { get; }
        /// <summary>
        /// The option name goes as a BSTR, and the value comes back as a VARIANT whose type the
        /// caller must check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetVaultOption([MarshalAs(UnmanagedType.BStr), In] string OptionName);
    }

    /// <summary>
    /// This event-callback interface takes its operations as groups of Initialize, Before, After
    /// and Terminate members. EditRedlines, ReplaceContent, CreateReference and DeleteReference
    /// have only Before and After callbacks. A .NET class that implements it must provide every
    /// member, and the slot order follows this list.
    /// </summary>
    [ComImport, Guid("AB35EA16-D90C-5D95-9D73-BFF5CA5FF227"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocGenericEvents4 : IAMDocGenericEvents3
    {
        /// <summary>
        /// The new name is passed to all four rename callbacks.
        /// </summary>
        void InitializeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        void BeforeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        void AfterRename([In, MarshalAs(UnmanagedType.BStr)] string NewName);
        void TerminateRename([MarshalAs(UnmanagedType.BStr), In] string NewName);
        /// <summary>
        /// The delete callbacks take no arguments.
        /// </summary>
        void InitializeDelete();
        void BeforeDelete();
        void AfterDelete();
        void TerminateDelete();
        /// <summary>
        /// The application name is passed to all four callbacks of this group.
        /// </summary>
        void InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        void BeforeOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        void AfterOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        void TerminateOpenInApplication([MarshalAs(UnmanagedType.BStr), In] string AppName);
        /// <summary>
        /// Initialize and Terminate receive only the import action. Before and After also receive
        /// the source file, the document type interface and the template name.
        /// </summary>
        void InitializeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action);
        void BeforeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr), In] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        void AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE"), In] AMIMPORT_TYPE Action, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [In, MarshalAs(UnmanagedType.Interface)] AMDocumentType DocType, [In, MarshalAs(UnmanagedType.BStr)] string DocTemplate);
        void TerminateNewDocument([In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        /// <summary>
        /// The print group takes no arguments in any of its four callbacks.
        /// </summary>
        void InitializePrint();
        void BeforePrint();
        void AfterPrint();
        void TerminatePrint();
        /// <summary>
        /// The redlines group has only Before and After callbacks, and neither takes an argument.
        /// </summary>
        void BeforeEditRedlines();
        void AfterEditRedlines();
        /// <summary>
        /// All four file-name callbacks take no arguments.
        /// </summary>
        void InitializeCalculateFileName();
        void BeforeCalculateFileName();
        void AfterCalculateFileName();
        void TerminateCalculateFileName();
        void InitializeChangeDocumentType();
        /// <summary>
        /// Before receives the new type and After the old one, both as AMDocumentType interfaces.
        /// </summary>
        void BeforeChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        void AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface), In] AMDocumentType OldType);
        void TerminateChangeDocumentType();
        /// <summary>
        /// Only Before and After exist for this group, each receiving the source file as a BSTR.
        /// </summary>
        void BeforeReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        void AfterReplaceContent([MarshalAs(UnmanagedType.BStr), In] string SourceFile);
        /// <summary>
        /// All four offline-preparation callbacks take no arguments.
        /// </summary>
        void InitializePrepareForOffline();
        void BeforePrepareForOffline();
        void AfterPrepareForOffline();
        void TerminatePrepareForOffline();
        /// <summary>
        /// All four thumbnail callbacks take no arguments.
        /// </summary>
        void InitializeUpdateThumbnail();
        void BeforeUpdateThumbnail();
        void AfterUpdateThumbnail();
        void TerminateUpdateThumbnail();
        /// <summary>
        /// Receives a single int command value.
        /// </summary>
        void OnProperties([In] int PropCommand);
        /// <summary>
        /// CmdID is an In-only ref VARIANT, so a handler's changes to it are not returned.
        /// </summary>
        void PrepareCommand([In, MarshalAs(UnmanagedType.IDispatch)] object Batch, [MarshalAs(UnmanagedType.Struct), In] ref object CmdID);
        /// <summary>
        /// The selected folder arrives as an IAMFolder interface pointer.
        /// </summary>
        void DocumentFolderSelected([In, MarshalAs(UnmanagedType.Interface)] IAMFolder NewFolder);
        /// <summary>
        /// RefDisplayName is In, Out here, so a handler can replace the display name before the
        /// reference is created. AfterCreateReference receives it by value.
        /// </summary>
        void BeforeCreateReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In, Out] ref object RefDisplayName);
        void AfterCreateReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [In, MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
        /// <summary>
        /// Both delete-reference callbacks receive the display name by value, so neither can change
        /// it.
        /// </summary>
        void BeforeDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [MarshalAs(UnmanagedType.Interface), In] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        void AfterDeleteReference([MarshalAs(UnmanagedType.Interface), In] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [MarshalAs(UnmanagedType.Struct), In] object RefDisplayName);
        /// <summary>
        /// Both arguments are In, Out. A handler can replace the target folder interface pointer
        /// and the dialog VARIANT, and the caller receives the replacements.
        /// </summary>
        void SelectTarget([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder TargetFolder, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object DialogToShow);
        /// <summary>
        /// DocTypeList is In, Out, so a handler can change the list that the caller then uses.
        /// </summary>
        void BeforeSelectDocumentType([Out, In, MarshalAs(UnmanagedType.Struct)] ref object DocTypeList);
    }

    /// <summary>
    /// The Initialize and Before callbacks take Person, Comment or Manager as In, Out, so a handler
    /// may change them. After and Terminate receive them In only. The revoke group takes no
    /// arguments.
    /// </summary>
    [ComImport, Guid("0BCF50F0-9322-5C25-AF5F-023EDBC42887"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocSDWFEvents
    {
        /// <summary>
        /// TargetState is a DWF_STATES value. Only the Before and After callbacks also receive the
        /// source state.
        /// </summary>
        void InitializeChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [Out, In, MarshalAs(UnmanagedType.Struct)] ref object Person, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        void AfterChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [In, MarshalAs(UnmanagedType.Struct)] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        void TerminateChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// Manager is In, Out in Initialize and Before, and In only in After and Terminate.
        /// </summary>
        void InitializeChangeWFManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager);
        void BeforeChangeWFManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager);
        void AfterChangeWFManager([In, MarshalAs(UnmanagedType.Struct)] ref object Manager);
        void TerminateChangeWFManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager);
        /// <summary>
        /// Person and Comment follow the same In, Out rule as the state-change group.
        /// </summary>
        void InitializeChangeWFPerson([MarshalAs(UnmanagedType.Struct), In, Out] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeChangeWFPerson([MarshalAs(UnmanagedType.Struct), Out, In] ref object Person, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void AfterChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void TerminateChangeWFPerson([MarshalAs(UnmanagedType.Struct), In] ref object Person, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The four revoke callbacks take no arguments.
        /// </summary>
        void InitializeRevokeWF();
        void BeforeRevokeWF();
        void AfterRevokeWF();
        void TerminateRevokeWF();
    }

    /// <summary>
    /// Copy, derive, replace and move each have Initialize, Before, After and Terminate callbacks,
    /// sixteen in all. Every callback receives the target folder as an IAMFolder interface pointer.
    /// </summary>
    [ComImport, Guid("8B197502-56AE-58BA-BA27-BFAB03711C9A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocCopyMoveEvents
    {
        void InitializeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void InitializeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateDerive([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        void InitializeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateReplace([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        void InitializeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateMove([In, MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
    }

    /// <summary>
    /// The sixteen IAMDocCopyMoveEvents callbacks are repeated here in the same order and nothing
    /// is added, so this interface differs from its base only in its Guid. The order of In and the
    /// MarshalAs attribute within each bracket varies but has no effect.
    /// </summary>
    [ComImport, Guid("2483C378-5CAA-5338-817C-F31A4445DC1B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocCopyMoveEvents2 : IAMDocCopyMoveEvents
    {
        void InitializeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateCopy([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void InitializeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateDerive([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void InitializeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateReplace([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void InitializeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void BeforeMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void AfterMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
        void TerminateMove([MarshalAs(UnmanagedType.Interface), In] IAMFolder TargetFolder);
    }

    /// <summary>
    /// Action is a plain int. The per-part Before and After callbacks also receive the part name as
    /// a BSTR.
    /// </summary>
    [ComImport, Guid("AE44AD9D-5303-511F-80C2-040507D3DFFF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocHybridEvents
    {
        void InitializeHybridParts([In] int Action);
        void BeforeHybridPart([In] int Action, [MarshalAs(UnmanagedType.BStr), In] string PartName);
        void AfterHybridPart([In] int Action, [In, MarshalAs(UnmanagedType.BStr)] string PartName);
        void TerminateHybridParts([In] int Action);
        /// <summary>
        /// The convert callbacks have only Before and After members, each receiving the template
        /// name.
        /// </summary>
        void BeforeConvert2Hybrid([In, MarshalAs(UnmanagedType.BStr)] string DocTemplateName);
        void AfterConvert2Hybrid([MarshalAs(UnmanagedType.BStr), In] string DocTemplateName);
    }

    /// <summary>
    /// The Initialize and Before callbacks pass Manager, Comment and similar values In, Out so a
    /// handler may change them. After and Terminate pass them In only. The wizard pair receives
    /// only the transition.
    /// </summary>
    [ComImport, Guid("01110411-7817-5329-931D-74B8EFDAFAC2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICPrjWFEvents
    {
        void InitializeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void AfterChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        void TerminateChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// The transition arrives as the AMEdm ICProjectWorkflowTransition interface, with Manager
        /// and Comment open to change in Initialize and Before.
        /// </summary>
        void InitializeExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void AfterExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void TerminateExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// Only Initialize and Terminate exist for the wizard, and each receives the transition.
        /// </summary>
        void InitializeWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        void TerminateWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        /// <summary>
        /// Both VARIANTs are In, Out, so a handler can change the item properties and the dialog
        /// title.
        /// </summary>
        void InitializeExpandItem([Out, In, MarshalAs(UnmanagedType.Struct)] ref object ItemProperties, [MarshalAs(UnmanagedType.Struct), Out, In] ref object DialogTitle);
        /// <summary>
        /// SubItems is In, Out, so a handler can replace the list of sub-items.
        /// </summary>
        void BeforeExpandItem([MarshalAs(UnmanagedType.Struct), Out, In] ref object SubItems);
        /// <summary>
        /// The state, manager and comment are In, Out in Initialize and Before. The state parameter
        /// is named WFS here and WFState in Before, at the same position.
        /// </summary>
        void InitializeProjectReroute([MarshalAs(UnmanagedType.Struct), Out, In] ref object WFS, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        void BeforeProjectReroute([MarshalAs(UnmanagedType.Struct), In, Out] ref object WFState, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        void AfterProjectReroute([In, MarshalAs(UnmanagedType.Struct)] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void TerminateProjectReroute([MarshalAs(UnmanagedType.Struct), In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
    }

    /// <summary>
    /// The sixteen IICPrjWFEvents callbacks are repeated in the same order, followed by
    /// PrepareBrowser. The vtable comes from this list alone, so PrepareBrowser takes the last
    /// slot.
    /// </summary>
    [ComImport, Guid("03F41BAB-CC34-539D-A723-768AC7713B05"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICPrjWFEvents2 : IICPrjWFEvents
    {
        void InitializeChangeProjectManager([MarshalAs(UnmanagedType.Struct), Out, In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeChangeProjectManager([MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void AfterChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void TerminateChangeProjectManager([MarshalAs(UnmanagedType.Struct), In] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void InitializeExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Comment);
        void BeforeExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct), Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), Out, In] ref object Comment);
        void AfterExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        void TerminateExecuteTransition([MarshalAs(UnmanagedType.Interface), In] ICProjectWorkflowTransition PWFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Manager, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        void InitializeWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        void TerminateWizard([In, MarshalAs(UnmanagedType.Interface)] ICProjectWorkflowTransition PWFT);
        void InitializeExpandItem([In, Out, MarshalAs(UnmanagedType.Struct)] ref object ItemProperties, [MarshalAs(UnmanagedType.Struct), In, Out] ref object DialogTitle);
        void BeforeExpandItem([Out, In, MarshalAs(UnmanagedType.Struct)] ref object SubItems);
        void InitializeProjectReroute([MarshalAs(UnmanagedType.Struct), Out, In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void BeforeProjectReroute([In, Out, MarshalAs(UnmanagedType.Struct)] ref object WFState, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Manager, [MarshalAs(UnmanagedType.Struct), In, Out] ref object Comment);
        void AfterProjectReroute([In, MarshalAs(UnmanagedType.Struct)] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        void TerminateProjectReroute([MarshalAs(UnmanagedType.Struct), In] ref object WFS, [MarshalAs(UnmanagedType.Struct), In] ref object Manager, [MarshalAs(UnmanagedType.Struct), In] ref object Comment);
        /// <summary>
        /// Both arguments are In, Out. A handler can swap the root folder interface pointer and the
        /// dialog title, and the caller receives both.
        /// </summary>
        void PrepareBrowser([MarshalAs(UnmanagedType.Interface), In, Out] ref IAMFolder RootFolder, [MarshalAs(UnmanagedType.Struct), In, Out] ref object DialogTitle);
    }

    /// <summary>
    /// Three callbacks. The recipient lists in BeforeSelectRecipients are In, Out.
    /// </summary>
    [ComImport, Guid("46639211-3A20-5CFE-9365-05FFC8CC72C4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICTransmittalEvents
    {
        /// <summary>
        /// The transmittal arrives as an AMDocument interface pointer.
        /// </summary>
        void LinkSubmittal([In, MarshalAs(UnmanagedType.Interface)] AMDocument Transmittal);
        /// <summary>
        /// Two AMDocument interface pointers, submittal first.
        /// </summary>
        void LinkDocument([MarshalAs(UnmanagedType.Interface), In] AMDocument Submittal, [MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        /// <summary>
        /// Both lists are In, Out VARIANTs, so a handler can change the defaults and the available
        /// recipients.
        /// </summary>
        void BeforeSelectRecipients([In, Out, MarshalAs(UnmanagedType.Struct)] ref object DefaultRecipients, [MarshalAs(UnmanagedType.Struct), In, Out] ref object AvailableRecipients);
    }

    /// <summary>
    /// The three IICTransmittalEvents callbacks are repeated in order, followed by
    /// AfterSelectRecipients and the two database callbacks.
    /// </summary>
    [ComImport, Guid("BDD18D45-B0C2-578E-9816-BA794679F25D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IICTransmittalEvents2 : IICTransmittalEvents
    {
        void LinkSubmittal([MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        void LinkDocument([MarshalAs(UnmanagedType.Interface), In] AMDocument Submittal, [MarshalAs(UnmanagedType.Interface), In] AMDocument Transmittal);
        void BeforeSelectRecipients([MarshalAs(UnmanagedType.Struct), In, Out] ref object DefaultRecipients, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object AvailableRecipients);
        /// <summary>
        /// SelectRecipients is In, Out, so a handler can change the final selection.
        /// </summary>
        void AfterSelectRecipients([MarshalAs(UnmanagedType.Struct), Out, In] ref object SelectRecipients);
        /// <summary>
        /// The database callbacks take no arguments.
        /// </summary>
        void BeforeUpdateTransmittalDB();
        void AfterUpdateTransmittalDB();
    }

    /// <summary>
    /// A single callback that receives three VARIANTs by value, so a handler cannot change them for
    /// the caller.
    /// </summary>
    [ComImport, Guid("5D273715-6A30-5B56-B5EC-7D395C6350DB"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IBCExportPackageEvents
    {
        /// <summary>
        /// The package, previous state and user are each passed by value as VARIANTs.
        /// </summary>
        void ExportPackage_ChangeState([MarshalAs(UnmanagedType.Struct), In] object ExportPackage, [MarshalAs(UnmanagedType.Struct), In] object previousState, [MarshalAs(UnmanagedType.Struct), In] object User);
    }

    /// <summary>
    /// A single callback with the same three by-value VARIANT shape as the export package event.
    /// </summary>
    [ComImport, Guid("1254D546-1AC8-596A-AD16-4974CA966C52"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IQualeRexPackageEvents
    {
        /// <summary>
        /// Nothing a handler does to these three arguments reaches the caller, because they are
        /// passed by value.
        /// </summary>
        void ImportPackage_ChangeState([MarshalAs(UnmanagedType.Struct), In] object ImportPackage, [In, MarshalAs(UnmanagedType.Struct)] object previousState, [MarshalAs(UnmanagedType.Struct), In] object User);
    }

    /// <summary>
    /// ImportPackage_ChangeState is repeated with the same signature, and AfterReadProperties is
    /// added after it.
    /// </summary>
    [ComImport, Guid("DAE4F5F7-EF96-52EC-8616-DAC236A1BCC9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IQualeRexPackageEvents2 : IQualeRexPackageEvents
    {
        /// <summary>
        /// Only the order of the attributes differs from the base declaration, which has no effect
        /// on marshaling.
        /// </summary>
        void ImportPackage_ChangeState([In, MarshalAs(UnmanagedType.Struct)] object ImportPackage, [In, MarshalAs(UnmanagedType.Struct)] object previousState, [In, MarshalAs(UnmanagedType.Struct)] object User);
        /// <summary>
        /// Receives the package as a by-value VARIANT, so a handler cannot replace it for the
        /// caller.
        /// </summary>
        void AfterReadProperties([MarshalAs(UnmanagedType.Struct), In] object ImportPackage);
    }

}
