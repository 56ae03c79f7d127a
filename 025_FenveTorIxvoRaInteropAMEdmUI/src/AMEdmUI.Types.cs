// Types of the AMEdmUI type library that this part's classes and its callers use but that were not
// shipped with it: the coclass interfaces, the source interfaces with their .NET event views and
// delegates, the name-space interfaces and coclass, and three enums. Each is derived from what the part
// holds (the coclasses, sink helpers, event providers) and from the callers.
// Where the shipped code gives no IID or CLSID, a fixed name-based one stands in.
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMVault;

    // Coclass interfaces: each names its coclass and its default interface (the first interface the
    // coclass lists), plus the event view of its source interface.
    [ComImport, Guid("9B59F803-AEAF-11D2-B569-008048FC64E6"), CoClass(typeof(AMBaseLinesCtlClass))]
    public interface AMBaseLinesCtl : IAMBaseLinesUI, IAMBaseLinesUIEvents_Event { }

    [ComImport, Guid("A4E52B90-B18A-4936-8AAC-80E8032B605D"), CoClass(typeof(AMCWFExtenderClass))]
    public interface AMCWFExtender : IAMCWFExtender { }

    /// <summary>
    /// The CoClass attribute lets C# code write new on this interface: the compiler creates
    /// AMDocumentCopyMoveExtenderClass and casts it to the interface. The class named there, not
    /// this interface's Guid, decides which COM object is made.
    /// </summary>
    [ComImport, Guid("FE5B20AE-835D-4813-ADD7-313A0EF0EB86"), CoClass(typeof(AMDocumentCopyMoveExtenderClass))]
    public interface AMDocumentCopyMoveExtender : IAMDocumentCopyMoveExtender { }

    /// <summary>
    /// AMDocumentTemplateUI, AMDocumentUI and AMFolderUI all carry the same Guid and the same base
    /// IAMEdmUIPersist. A query by IID cannot tell them apart. Only the CoClass attribute on each
    /// decides which class a new expression creates.
    /// </summary>
    [ComImport, Guid("64C26B66-E3F2-11D1-B8EC-000021705370"), CoClass(typeof(AMDocumentTemplateUIClass))]
    public interface AMDocumentTemplateUI : IAMEdmUIPersist { }

    /// <summary>
    /// Same IID as AMDocumentTemplateUI. A new on this interface creates AMDocumentUIClass instead.
    /// </summary>
    [ComImport, Guid("64C26B66-E3F2-11D1-B8EC-000021705370"), CoClass(typeof(AMDocumentUIClass))]
    public interface AMDocumentUI : IAMEdmUIPersist { }

    /// <summary>
    /// The base interface is written with its full namespace because the using directives above
    /// bring in AMEdm and AMVault but not AMOmlUI.
    /// </summary>
    [ComImport, Guid("7C338F44-C735-551B-A997-E8466C88FD68"), CoClass(typeof(AMEdmAclServiceClass))]
    public interface AMEdmAclService : FenveTor.IxvoRa.Interop.AMOmlUI.IAMAclService { }

    [ComImport, Guid("9CFC0100-6077-5EB9-A525-7EBE3DDB4895"), CoClass(typeof(AMEdmBriefcaseClass))]
    public interface AMEdmBriefcase : IAMEdmBriefcase { }

    /// <summary>
    /// IAMEdmComDlgEvents_Event declares no events. Casting an AMEdmComDlg to it compiles and
    /// succeeds, but leaves nothing to subscribe to.
    /// </summary>
    [ComImport, Guid("9AC289FC-1D16-5A85-B4B3-CB061922081F"), CoClass(typeof(AMEdmComDlgClass))]
    public interface AMEdmComDlg : IAMEdmComDlg, IAMEdmComDlgEvents_Event { }

    /// <summary>
    /// Same IID as the two coclass interfaces above. A new on this interface creates
    /// AMFolderUIClass.
    /// </summary>
    [ComImport, Guid("64C26B66-E3F2-11D1-B8EC-000021705370"), CoClass(typeof(AMFolderUIClass))]
    public interface AMFolderUI : IAMEdmUIPersist { }

    /// <summary>
    /// Callers of AMHookSetup get the members of IAMHookSetup2. That is the only base named here.
    /// </summary>
    [ComImport, Guid("F577DEA4-9864-43B4-9BE2-CED8A5A1A560"), CoClass(typeof(AMHookSetupClass))]
    public interface AMHookSetup : IAMHookSetup2 { }

    [ComImport, Guid("9958238B-A504-4C9C-AD38-FC6F960F3A37"), CoClass(typeof(AMKeyFindDlgClass))]
    public interface AMKeyFindDlg : IAMKeyFindUI { }

    /// <summary>
    /// AMNameSpaceClass below implements this interface together with IAMNameSpace4 and
    /// IAMNameSpace5, so one instance casts to all three.
    /// </summary>
    [ComImport, Guid("3EB1FE8F-7F68-4C65-88B3-6AD2038E8C4E"), CoClass(typeof(AMNameSpaceClass))]
    public interface AMNameSpace : IAMNameSpace5 { }

    /// <summary>
    /// A new on this interface creates AMObjectExtenderClass. Its members come only from
    /// IAMObjectExtender.
    /// </summary>
    [ComImport, Guid("D7500170-FA87-11D3-A4FB-00E0291B82AD"), CoClass(typeof(AMObjectExtenderClass))]
    public interface AMObjectExtender : IAMObjectExtender { }

    [ComImport, Guid("60B8D1F5-D3C3-4E85-8E5E-8DFF5A5A71EF"), CoClass(typeof(AMOpenClass))]
    public interface AMOpen : IAMOpenUI { }

    /// <summary>
    /// The coclass interface is built on IAMReportUI2 alone. Members that appear only on other
    /// report interfaces need a cast.
    /// </summary>
    [ComImport, Guid("2A2B9913-8007-4482-96D1-FCC5CCF7777F"), CoClass(typeof(AMReportUIClass))]
    public interface AMReportUI : IAMReportUI2 { }

    [ComImport, Guid("C26DF8A5-746B-4199-92D4-CB136E48B3A3"), CoClass(typeof(AMSDWFExtenderClass))]
    public interface AMSDWFExtender : IAMSDWFExtender { }

    /// <summary>
    /// Callers of AMScriptObject reach the members of IAMMetaDataService and nothing else.
    /// </summary>
    [ComImport, Guid("CD0AA9D2-5CE4-41F5-A849-72A1DCF6E393"), CoClass(typeof(AMScriptObjectClass))]
    public interface AMScriptObject : IAMMetaDataService { }

    [ComImport, Guid("0D3CA6BD-633F-4EBB-82CA-4EF17DD3757A"), CoClass(typeof(ICBriefcaseExtenderClass))]
    public interface ICBriefcaseExtender : IICBriefcaseExtender { }

    [ComImport, Guid("FC273FDE-0603-4689-9824-D42AAFD3E477"), CoClass(typeof(ICHybridExtenderClass))]
    public interface ICHybridExtender : IICHybridExtender { }

    [ComImport, Guid("C5AA5265-01E4-4D17-8D86-BB73D20563EA"), CoClass(typeof(ICPrjCopyExtenderClass))]
    public interface ICPrjCopyExtender : IICPrjCopyExtender { }

    /// <summary>
    /// Built on IICPrjWFExtender2. A new on this interface creates ICPrjWFExtenderClass.
    /// </summary>
    [ComImport, Guid("6EA5A05D-5847-57B2-84BB-48C2B1838128"), CoClass(typeof(ICPrjWFExtenderClass))]
    public interface ICPrjWFExtender : IICPrjWFExtender2 { }

    // Source (event) interfaces. Their members are those that the sink helpers of this part
    // implement; their IIDs are the ones the event providers look up with FindConnectionPoint; the
    // DispIds follow the *_EVENTDISPIDS enums of this part (in declaration order where none exists).

    [ComImport, Guid("AD6A6105-88FE-11D2-B547-48FC48FC64E6"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAMVersionsUIEvents
    {
        /// <summary>
        /// These interfaces are dispatch-only, so the source reaches each sink method through
        /// IDispatch::Invoke by DispId. Position and name play no part. Renumbering a DispId sends
        /// the event to a different method, or to none.
        /// </summary>
        [DispId(1)]
        void OnObjectChanged();
        /// <summary>
        /// The document argument arrives as a BSTR marshalled to a string. A null BSTR becomes
        /// null, so handlers should allow for it.
        /// </summary>
        [DispId(2)]
        void OnGoToDocument(string document);
    }

    [ComImport, Guid("6B169E87-E224-458B-BFED-749D6647F439"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAMEdmCtlUIEvents
    {
        /// <summary>
        /// The empty argument is an int, not a bool. It is handed on unchanged to
        /// IAMEdmCtlUIEvents_OnListEmptyEventHandler.
        /// </summary>
        [DispId(1)]
        void OnListEmpty(int empty);
        /// <summary>
        /// Takes no arguments. The event only signals that a double-click happened.
        /// </summary>
        [DispId(2)]
        void OnListDblClk();
        /// <summary>
        /// DispId 3 here but 1 in IAMVersionsUIEvents. DispIds are local to each source interface,
        /// so equal names do not share numbers.
        /// </summary>
        [DispId(3)]
        void OnObjectChanged();
        /// <summary>
        /// Like OnListEmpty, the flag is passed through as a raw int.
        /// </summary>
        [DispId(4)]
        void OnMultiSelectEmpty(int empty);
        /// <summary>
        /// This is the last DispId of the set. A new event would need a number the source actually
        /// raises.
        /// </summary>
        [DispId(5)]
        void OnFocusChanged();
    }

    [ComImport, Guid("6C0F0060-CE25-11D2-9B79-008048EEC5A9"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAMSelectionsUIEvents
    {
        /// <summary>
        /// Uses the same numbers 1 and 2 as IAMEdmCtlUIEvents, but belongs to a separate connection
        /// point with its own IID.
        /// </summary>
        [DispId(1)]
        void OnListEmpty(int empty);
        [DispId(2)]
        void OnListDblClk();
        /// <summary>
        /// The dispatch argument is converted to AMSELSCTL_EVENTFLAGS. Values with no named member
        /// still arrive, so a switch over it needs a default branch.
        /// </summary>
        [DispId(3)]
        void OnListItemChanged(AMSELSCTL_EVENTFLAGS EventFlags);
    }

    [ComImport, Guid("B1F30E63-BB38-41C2-9E2E-06CD06520B19"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBrowserVsBtnsCtrlEvents
    {
        /// <summary>
        /// The title and colour are passed by reference, so values written on the sink side go back
        /// to the caller of Invoke. The matching delegate declares them out, so every handler must
        /// assign both on every path.
        /// </summary>
        [DispId(1)]
        void ContextMenuBeforeShow(object pCtrl, int iAMClient_CMD, ref string pbstrBtnTitle, ref int pdwColor);
        /// <summary>
        /// The bstrResult argument is only read; nothing flows back to the control from this event.
        /// </summary>
        [DispId(2)]
        void ContextMenuAfterShow(object pCtrl, int iAMClient_CMD, string bstrResult);
        /// <summary>
        /// The answer is by reference. The delegate makes it out, so each handler must set iAnswer
        /// before returning.
        /// </summary>
        [DispId(3)]
        void AskUserToSaveFile(object pCtrl, string bstrFileSpec, ref int iAnswer);
        /// <summary>
        /// Carries the control and a result code dwRes. Neither is returned.
        /// </summary>
        [DispId(4)]
        void CloseControl(object pCtrl, int dwRes);
    }

    /// <summary>
    /// Declares no DispIds. No sink method can be reached through this interface, and its event
    /// view below is empty as well.
    /// </summary>
    [ComImport, Guid("307B2FA1-8556-11D3-A455-00E0291B82AD"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAMEdmComDlgEvents
    {
    }

    // The .NET event views of the source interfaces, as the event providers and coclasses of this
    // part implement them.

    [ComVisible(false), ComEventInterface(typeof(IAMVersionsUIEvents), typeof(IAMVersionsUIEvents_EventProvider))]
    public interface IAMVersionsUIEvents_Event
    {
        /// <summary>
        /// A handler added through this interface on a runtime callable wrapper makes the runtime
        /// create the IAMVersionsUIEvents_EventProvider named in the ComEventInterface attribute.
        /// That provider's add_ method then receives the delegate.
        /// </summary>
        event IAMVersionsUIEvents_OnObjectChangedEventHandler OnObjectChanged;
        /// <summary>
        /// The delegate type must match the provider's add_OnGoToDocument parameter exactly, or the
        /// forwarding property in the provider below will not compile.
        /// </summary>
        event IAMVersionsUIEvents_OnGoToDocumentEventHandler OnGoToDocument;
    }

    /// <summary>
    /// Its ComEventInterface attribute pairs IAMEdmCtlUIEvents with
    /// IAMEdmCtlUIEvents_EventProvider, so the runtime builds that provider on first subscription.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IAMEdmCtlUIEvents), typeof(IAMEdmCtlUIEvents_EventProvider))]
    public interface IAMEdmCtlUIEvents_Event
    {
        /// <summary>
        /// Each event here has a matching delegate below whose parameters mirror the sink method
        /// with the same DispId.
        /// </summary>
        event IAMEdmCtlUIEvents_OnListEmptyEventHandler OnListEmpty;
        event IAMEdmCtlUIEvents_OnListDblClkEventHandler OnListDblClk;
        event IAMEdmCtlUIEvents_OnObjectChangedEventHandler OnObjectChanged;
        event IAMEdmCtlUIEvents_OnMultiSelectEmptyEventHandler OnMultiSelectEmpty;
        event IAMEdmCtlUIEvents_OnFocusChangedEventHandler OnFocusChanged;
    }

    /// <summary>
    /// Three events, one for each DispId in IAMSelectionsUIEvents.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IAMSelectionsUIEvents), typeof(IAMSelectionsUIEvents_EventProvider))]
    public interface IAMSelectionsUIEvents_Event
    {
        event IAMSelectionsUIEvents_OnListEmptyEventHandler OnListEmpty;
        event IAMSelectionsUIEvents_OnListDblClkEventHandler OnListDblClk;
        /// <summary>
        /// The handler receives the AMSELSCTL_EVENTFLAGS value exactly as converted from the
        /// dispatch call.
        /// </summary>
        event IAMSelectionsUIEvents_OnListItemChangedEventHandler OnListItemChanged;
    }

    /// <summary>
    /// This is the only event view here whose delegates return values, through out parameters.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IBrowserVsBtnsCtrlEvents), typeof(IBrowserVsBtnsCtrlEvents_EventProvider))]
    public interface IBrowserVsBtnsCtrlEvents_Event
    {
        /// <summary>
        /// Handlers for this event supply the button title and colour back to the source.
        /// </summary>
        event IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler ContextMenuBeforeShow;
        event IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler ContextMenuAfterShow;
        event IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler AskUserToSaveFile;
        event IBrowserVsBtnsCtrlEvents_CloseControlEventHandler CloseControl;
    }

    /// <summary>
    /// The attribute still names a provider type, so the cast works. With no events declared, no
    /// provider method is ever reached through this view.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IAMEdmComDlgEvents), typeof(IAMEdmComDlgEvents_EventProvider))]
    public interface IAMEdmComDlgEvents_Event
    {
    }

    /// <summary>
    /// Only the list-empty and double-click events are exposed. AMBaseLinesCtl joins this view to
    /// IAMBaseLinesUI so one reference gives both the methods and the events.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IAMBaseLinesUIEvents), typeof(IAMBaseLinesUIEvents_EventProvider))]
    public interface IAMBaseLinesUIEvents_Event
    {
        event IAMBaseLinesUIEvents_OnListEmptyEventHandler OnListEmpty;
        event IAMBaseLinesUIEvents_OnListDblClkEventHandler OnListDblClk;
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of any COM export. They exist only for .NET
    /// subscribers.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMVersionsUIEvents_OnObjectChangedEventHandler();

    /// <summary>
    /// The document string is the one the OnGoToDocument sink received.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMVersionsUIEvents_OnGoToDocumentEventHandler(string document);

    /// <summary>
    /// The empty value is the raw int from the dispatch call.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMEdmCtlUIEvents_OnListEmptyEventHandler(int empty);

    [ComVisible(false)]
    public delegate void IAMEdmCtlUIEvents_OnListDblClkEventHandler();

    [ComVisible(false)]
    public delegate void IAMEdmCtlUIEvents_OnObjectChangedEventHandler();

    [ComVisible(false)]
    public delegate void IAMEdmCtlUIEvents_OnMultiSelectEmptyEventHandler(int empty);

    [ComVisible(false)]
    public delegate void IAMEdmCtlUIEvents_OnFocusChangedEventHandler();

    [ComVisible(false)]
    public delegate void IAMSelectionsUIEvents_OnListEmptyEventHandler(int empty);

    [ComVisible(false)]
    public delegate void IAMSelectionsUIEvents_OnListDblClkEventHandler();

    /// <summary>
    /// The flags are typed as the enum, so handlers need no cast.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMSelectionsUIEvents_OnListItemChangedEventHandler(AMSELSCTL_EVENTFLAGS EventFlags);

    /// <summary>
    /// Both trailing parameters are out. A handler that returns early without assigning them will
    /// not compile.
    /// </summary>
    [ComVisible(false)]
    public delegate void IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler(object pCtrl, int iAMClient_CMD, out string pbstrBtnTitle, out int pdwColor);

    /// <summary>
    /// Every parameter is by value, so nothing written by the handler reaches the source.
    /// </summary>
    [ComVisible(false)]
    public delegate void IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler(object pCtrl, int iAMClient_CMD, string bstrResult);

    /// <summary>
    /// The answer is out and must be set on every path.
    /// </summary>
    [ComVisible(false)]
    public delegate void IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler(object pCtrl, string bstrFileSpec, out int iAnswer);

    /// <summary>
    /// Receives the control and its result code only.
    /// </summary>
    [ComVisible(false)]
    public delegate void IBrowserVsBtnsCtrlEvents_CloseControlEventHandler(object pCtrl, int dwRes);

    // The provider implements the event view through the add_/remove_ methods it already has.
    internal sealed partial class IAMVersionsUIEvents_EventProvider
    {
        /// <summary>
        /// These are explicit interface implementations, so callers reach them only through
        /// IAMVersionsUIEvents_Event. Each accessor forwards to the provider's own add_ or remove_
        /// method, which keeps the subscription state.
        /// </summary>
        event IAMVersionsUIEvents_OnObjectChangedEventHandler IAMVersionsUIEvents_Event.OnObjectChanged { add { add_OnObjectChanged(value); } remove { remove_OnObjectChanged(value); } }
        event IAMVersionsUIEvents_OnGoToDocumentEventHandler IAMVersionsUIEvents_Event.OnGoToDocument { add { add_OnGoToDocument(value); } remove { remove_OnGoToDocument(value); } }
    }

    // The provider implements the event view through the add_/remove_ methods it already has.
    internal sealed partial class IAMEdmCtlUIEvents_EventProvider
    {
        /// <summary>
        /// This is the same forwarding pattern as the provider above, one pair of accessors per
        /// event of IAMEdmCtlUIEvents_Event.
        /// </summary>
        event IAMEdmCtlUIEvents_OnListEmptyEventHandler IAMEdmCtlUIEvents_Event.OnListEmpty { add { add_OnListEmpty(value); } remove { remove_OnListEmpty(value); } }
        event IAMEdmCtlUIEvents_OnListDblClkEventHandler IAMEdmCtlUIEvents_Event.OnListDblClk { add { add_OnListDblClk(value); } remove { remove_OnListDblClk(value); } }
        event IAMEdmCtlUIEvents_OnObjectChangedEventHandler IAMEdmCtlUIEvents_Event.OnObjectChanged { add { add_OnObjectChanged(value); } remove { remove_OnObjectChanged(value); } }
        event IAMEdmCtlUIEvents_OnMultiSelectEmptyEventHandler IAMEdmCtlUIEvents_Event.OnMultiSelectEmpty { add { add_OnMultiSelectEmpty(value); } remove { remove_OnMultiSelectEmpty(value); } }
        event IAMEdmCtlUIEvents_OnFocusChangedEventHandler IAMEdmCtlUIEvents_Event.OnFocusChanged { add { add_OnFocusChanged(value); } remove { remove_OnFocusChanged(value); } }
    }

    // The provider implements the event view through the add_/remove_ methods it already has.
    internal sealed partial class IAMSelectionsUIEvents_EventProvider
    {
        /// <summary>
        /// Three accessor pairs, each matched by name and delegate type to the provider's add_ and
        /// remove_ methods.
        /// </summary>
        event IAMSelectionsUIEvents_OnListEmptyEventHandler IAMSelectionsUIEvents_Event.OnListEmpty { add { add_OnListEmpty(value); } remove { remove_OnListEmpty(value); } }
        event IAMSelectionsUIEvents_OnListDblClkEventHandler IAMSelectionsUIEvents_Event.OnListDblClk { add { add_OnListDblClk(value); } remove { remove_OnListDblClk(value); } }
        event IAMSelectionsUIEvents_OnListItemChangedEventHandler IAMSelectionsUIEvents_Event.OnListItemChanged { add { add_OnListItemChanged(value); } remove { remove_OnListItemChanged(value); } }
    }

    // The provider implements the event view through the add_/remove_ methods it already has.
    internal sealed partial class IBrowserVsBtnsCtrlEvents_EventProvider
    {
        /// <summary>
        /// Each delegate type must be identical to the one the provider's add_ method takes. A
        /// mismatch would stop the explicit implementation from compiling.
        /// </summary>
        event IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler IBrowserVsBtnsCtrlEvents_Event.ContextMenuBeforeShow { add { add_ContextMenuBeforeShow(value); } remove { remove_ContextMenuBeforeShow(value); } }
        event IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler IBrowserVsBtnsCtrlEvents_Event.ContextMenuAfterShow { add { add_ContextMenuAfterShow(value); } remove { remove_ContextMenuAfterShow(value); } }
        event IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler IBrowserVsBtnsCtrlEvents_Event.AskUserToSaveFile { add { add_AskUserToSaveFile(value); } remove { remove_AskUserToSaveFile(value); } }
        event IBrowserVsBtnsCtrlEvents_CloseControlEventHandler IBrowserVsBtnsCtrlEvents_Event.CloseControl { add { add_CloseControl(value); } remove { remove_CloseControl(value); } }
    }

    // The provider implements the event view through the add_/remove_ methods it already has.
    internal sealed partial class IAMBaseLinesUIEvents_EventProvider
    {
        /// <summary>
        /// Both events forward unchanged. Removing a handler relies on remove_ finding the same
        /// delegate instance that was added.
        /// </summary>
        event IAMBaseLinesUIEvents_OnListEmptyEventHandler IAMBaseLinesUIEvents_Event.OnListEmpty { add { add_OnListEmpty(value); } remove { remove_OnListEmpty(value); } }
        event IAMBaseLinesUIEvents_OnListDblClkEventHandler IAMBaseLinesUIEvents_Event.OnListDblClk { add { add_OnListDblClk(value); } remove { remove_OnListDblClk(value); } }
    }

    // IAMVersionExtender2 (AMEdmUI.VersionExtenderInterfaces.cs) extends IAMVersionExtenderEx; its
    // 0x6003xxxx DispId block (the draft-version members) is the one this interface adds to
    // IAMVersionExtender.
    [ComImport, Guid("B44FC393-F93C-5B34-9304-A871B6B704B2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMVersionExtenderEx : IAMVersionExtender
    {
        /// <summary>
        /// This is a dual interface without an InterfaceType override, so early-bound calls go
        /// through the vtable in declaration order. BeginDraftVersion must stay before
        /// EndDraftVersion. Comment defaults to an empty string, AMWorkList may be omitted, and
        /// VersionID comes back as a BSTR.
        /// </summary>
        [DispId(0x60030000)]
        void BeginDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkList AMWorkList, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string VersionID);
        /// <summary>
        /// Abort and ReAssign default to false and marshal as VARIANT_BOOL. ErrorRefDocumentID is
        /// returned as a string, even though the parameter is marked optional.
        /// </summary>
        [DispId(0x60030001)]
        void EndDraftVersion([In(), Optional(), DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string Comment, [In(), Optional(), DefaultParameterValue(false)] bool Abort, [In(), Optional(), DefaultParameterValue(false)] bool ReAssign, [Out(), Optional(), DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] out string ErrorRefDocumentID);
    }

    // The name space. IAMNameSpace5 (AMEdmUI_net.cs) extends IAMNameSpace4; the callers use
    // IAMNameSpace4 for the members below, with the same signatures as in IAMNameSpace5.
    [ComImport, Guid("B25A3792-5D84-56E3-9353-DB96B1FF935E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMNameSpace
    {
    }

    [ComImport, Guid("16AF388D-9FE2-5DF2-B384-ED81AE84C174"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMNameSpace4 : IAMNameSpace
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means these members have no managed body; the
        /// runtime turns each call into a COM call. The returned DateTime comes from an OLE DATE:
        /// whole days in the integer part and time of day in the fraction, so a value of 0.5 is
        /// noon of the base day.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        DateTime ContextToDate([In, MarshalAs(UnmanagedType.BStr)] string bstrContext);
        /// <summary>
        /// The DateTime is converted to an OLE DATE on the way in. That conversion ignores
        /// DateTime.Kind, so local and UTC values with the same clock time produce the same context
        /// string.
        /// </summary>
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string DateToContext([In] DateTime Date);
        /// <summary>
        /// The getter and setter are separate COM methods that share one DispId. Each accessor
        /// carries its own MethodImpl and marshalling attributes for that reason.
        /// </summary>
        [DispId(0x60020002)]
        string WorkspaceRoot { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// vbUserMode is a C# optional parameter. When it is omitted, true is compiled into the
        /// calling code. The repository comes back as a plain IDispatch object that callers must
        /// cast.
        /// </summary>
        [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateRepository([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress, [In] DateTime Date, [In, MarshalAs(UnmanagedType.BStr)] string bstrWorkPackageID, [In] bool vbUserMode = true);
        /// <summary>
        /// Returns the document as IDispatch, typed object here, so callers cast it to the
        /// interface they expect.
        /// </summary>
        [DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        /// <summary>
        /// SyncType defaults to AMUICACHE_DEFAULT when omitted. ComAliasName only records the COM
        /// type name and leaves the enum marshalled as an int.
        /// </summary>
        [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UpdateDocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUICACHESYNCTYPES")] AMUICACHESYNCTYPES SyncType = AMUICACHESYNCTYPES.AMUICACHE_DEFAULT);
        /// <summary>
        /// Read-only: there is no setter, so an assignment through IAMNameSpace4 will not compile.
        /// </summary>
        [DispId(0x60020011)]
        bool IsAmfsEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Returns an AmVaultLink, the type brought in by the AMVault using directive.
        /// </summary>
        [DispId(0x60020012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AmVaultLink LinkFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        /// <summary>
        /// Vault is optional and can be left out. This member's DispId belongs to the 0x6005 block,
        /// although it is declared on IAMNameSpace4.
        /// </summary>
        [DispId(0x60050001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetUseAMFS([Optional, In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Vault);
    }

    [ComImport, Guid("399585C8-5757-5F6B-A15D-D8CD38A35ED0"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class AMNameSpaceClass : AMNameSpace, IAMNameSpace4, IAMNameSpace5
    {
        /// <summary>
        /// Because the class is ComImport, a new expression activates the COM class whose CLSID is
        /// the Guid above. Every extern virtual member here must match a member of an implemented
        /// interface in signature and marshalling, or the interface mapping fails when the type
        /// loads.
        /// </summary>
        [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern DateTime ContextToDate([In, MarshalAs(UnmanagedType.BStr)] string bstrContext);
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string DateToContext([In] DateTime Date);
        [DispId(0x60020002)]
        public virtual extern string WorkspaceRoot { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// BaselinesRoot, with DispId 0x60020004, is declared on the class but not on
        /// IAMNameSpace4. Code holding only an IAMNameSpace4 reference cannot reach it.
        /// </summary>
        [DispId(0x60020004)]
        public virtual extern string BaselinesRoot { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Reposition and its neighbours, up to DispId 0x6002000c, appear only on the class among
        /// the types shown here.
        /// </summary>
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Reposition([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress);
        [DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RepositionFromAddress([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress);
        [DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SectionAddress([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName);
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The returned object has
        /// whatever runtime type that VARIANT held, such as an array or null, so callers must test
        /// it before use.
        /// </summary>
        [DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object RepositionsList();
        /// <summary>
        /// Takes a reposition name, a section address and a display name, and returns nothing.
        /// </summary>
        [DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName, [In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress, [In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayName);
        [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeleteReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrRepositionName);
        /// <summary>
        /// Renames by display name. bstrName identifies the reposition to change.
        /// </summary>
        [DispId(0x6002000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RenameReposition([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string bstrNewDisplayName);
        [DispId(0x6002000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateRepository([In, MarshalAs(UnmanagedType.BStr)] string bstrSectionAddress, [In] DateTime Date, [In, MarshalAs(UnmanagedType.BStr)] string bstrWorkPackageID, [In] bool vbUserMode = true);
        [DispId(0x6002000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object DocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UpdateDocumentFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMUICACHESYNCTYPES")] AMUICACHESYNCTYPES SyncType = AMUICACHESYNCTYPES.AMUICACHE_DEFAULT);
        /// <summary>
        /// Maps a real name to its display name as a BSTR.
        /// </summary>
        [DispId(0x60020010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDisplayName([In, MarshalAs(UnmanagedType.BStr)] string bstrRealName);
        [DispId(0x60020011)]
        public virtual extern bool IsAmfsEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x60020012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AmVaultLink LinkFromPath([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile);
        /// <summary>
        /// DispId 0x60030000 opens the next block. The repository is returned through an out
        /// parameter typed as IDispatch, alongside the document result.
        /// </summary>
        [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object DocumentFromPath2([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [MarshalAs(UnmanagedType.IDispatch)] out object Repository);
        /// <summary>
        /// Unlike DocumentFromPath2, the repository here is passed in rather than returned.
        /// </summary>
        [DispId(0x60040000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object DocumentFromPath3([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, MarshalAs(UnmanagedType.IDispatch)] object Repository);
        /// <summary>
        /// Read-only, with a getter and no setter.
        /// </summary>
        [DispId(0x60050000)]
        public virtual extern string ClientLockID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60050001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetUseAMFS([Optional, In, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Vault);
        /// <summary>
        /// NoUserName marshals as VARIANT_BOOL, like the other bool parameters here.
        /// </summary>
        [DispId(0x60060000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetWorkspace([In, MarshalAs(UnmanagedType.BStr)] string Location, [In] bool NoUserName);
        /// <summary>
        /// The last member of the 0x6006 block.
        /// </summary>
        [DispId(0x60060001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShareWorkspace([In] bool Sws);
    }

    /// <summary>
    /// Thumbnail update flags (IAMDocumentUI*.UpdateThumbnail). No code names a member; the value is
    /// passed through.
    /// </summary>
    [Flags]
    public enum AMTMBUP_FLAGS
    {
    }

    /// <summary>
    /// Per-document duplicator flags of IAMBatchAssemblyInfo. No code names a member; the value is
    /// passed through.
    /// </summary>
    [Flags]
    public enum AMDUPLICATORFLAGS
    {
    }

    /// <summary>
    /// State of a document's rendition (IAMDocumentUI5.RenditionStatus); the members are those of
    /// the caller's RenditionStatusKind (015 DMiVault.cs), in the same order.
    /// </summary>
    public enum BC_RENDITION_STATUS
    {
        /// <summary>
        /// The numbers are explicit, so members added later cannot shift them. A value outside 0 to
        /// 2 from the COM side still casts to this enum without error.
        /// </summary>
        BC_RS_MISSING = 0,
        BC_RS_OUTDATED = 1,
        BC_RS_UPTODATE = 2,
    }

    // AMBaseLinesCtlClass raises the events of IAMBaseLinesUIEvents, as its ComSourceInterfaces say.
    public partial class AMBaseLinesCtlClass
    {
        /// <summary>
        /// These extern events have no managed accessors; the runtime supplies their add and
        /// remove, as it does for the class's other extern members.
        /// </summary>
        public virtual extern event IAMBaseLinesUIEvents_OnListEmptyEventHandler OnListEmpty;
        public virtual extern event IAMBaseLinesUIEvents_OnListDblClkEventHandler OnListDblClk;
    }
}
