/*
 * Declares managed views of COM interfaces for extension pages, a property sheet control and its
 * events, a pages frame, object loading and property wizards, plus delegate types whose signatures
 * mirror the property sheet event methods. Every interface is ComImport with a fixed Guid, so the
 * runtime forwards each call to a COM object, through the vtable for dual interfaces or through
 * IDispatch.Invoke by DispId for the two IDispatch-only event interfaces. No member has a managed
 * body, and MethodImpl InternalCall marks each one as supplied by the runtime. Member order,
 * DispIds, Guids and MarshalAs settings must match the COM definitions, because the runtime binds
 * by them and not by names.
 */
namespace FenveTor.IxvoRa.Interop.AMOmlUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dual interface: FDual with FDispatchable lets callers bind either through the vtable, where
    /// slot order follows declaration order, or late-bound by DispId. Reordering, inserting or
    /// removing members shifts later vtable slots and sends calls to the wrong COM method.
    /// </summary>
    [ComImport()]
    [Guid("E9B7F4F3-443C-11D3-A415-00E0291B82AD")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMExtensionPage {
        /// <summary>
        /// ExtensionHost is marshaled as an IDispatch pointer, so the object passed must be
        /// exposable to COM through IDispatch. The In attribute means nothing is copied back to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void InitWithData(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object ExtensionHost);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void ReleaseData();
        
        /// <summary>
        /// A read-only property: the property and its getter carry the same DispId, so late-bound
        /// callers reach it as a property get of that id.
        /// </summary>
        [DispId(1610743810)]
        bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get;
        }
        
        [DispId(1610743811)]
        bool CanApply {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        void OnShow(
                        [In()]
                        bool bFirstShow);
        
        /// <summary>
        /// PPEDITMODES is passed by value as the enum's integer value, so enum members must keep
        /// the numbers the COM side expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        void ApplyChanges(
                        [In()]
                        PPEDITMODES EditMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        void SetEditMode(
                        [In()]
                        PPEDITMODES EditMode);
        
        /// <summary>
        /// Comes back as an IDispatch pointer surfaced as object, so callers must cast it to a
        /// known interface or bind to it late.
        /// </summary>
        [DispId(1610743815)]
        object Icon {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743815)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// Not derived from IAMExtensionPage and has its own Guid, so a page object yields it only
    /// through a separate cast, which performs a QueryInterface on the COM object.
    /// </summary>
    [ComImport()]
    [Guid("5B1B5110-8B44-4AEB-8E0C-21A45732BB4D")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMExtensionPage2 {
        /// <summary>
        /// Set-only: this interface offers no way to read the style back after assigning it.
        /// </summary>
        [DispId(1)]
        AMEP_STYLES Style {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Typed as int rather than bool, so callers read the raw integer the COM object returns.
        /// </summary>
        [DispId(2)]
        int PageHandlesErrors {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }
        
        [DispId(3)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void OnHide();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Clean();
    }
    
    [ComImport()]
    [Guid("6C519CB1-F56D-4DAA-A682-0243E446E868")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMExtensionPage3 {
        /// <summary>
        /// DispIds are scoped to each interface, so this interface's use of 1 and 1610743809 does
        /// not collide with the same ids in other interfaces here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void SetInitialFocus();
        
        /// <summary>
        /// Unlike IAMExtensionPage.InitWithData, this overload takes a second IDispatch argument,
        /// Services, and both arguments are input only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void InitWithData(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object ExtensionHost, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object Services);
        
        [DispId(1610743810)]
        bool External {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get;
        }
        
        [DispId(1610743811)]
        bool SharesTransaction {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            get;
        }
    }
    
    /// <summary>
    /// Derives from IAMExtensionPage3 yet repeats its four members first, because COM interop does
    /// not place inherited managed members into a derived interface's vtable; the repeated block
    /// occupies the leading slots in the base's order, and the new properties follow.
    /// </summary>
    [ComImport()]
    [Guid("804F694D-75A4-47F8-A292-D564C1DF1914")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMExtensionPage4 : IAMExtensionPage3 {
        /// <summary>
        /// Hides the same-named IAMExtensionPage3 member in C#, so a call made through an
        /// IAMExtensionPage4 reference uses this interface's vtable slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void SetInitialFocus();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void InitWithData(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object ExtensionHost, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object Services);
        
        [DispId(1610743810)]
        bool External {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get;
        }
        
        [DispId(1610743811)]
        bool SharesTransaction {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            get;
        }
        
        /// <summary>
        /// Marshaled as a VARIANT and returned as object; the runtime converts its contents to the
        /// matching .NET type, so callers must check what they get.
        /// </summary>
        [DispId(1610809344)]
        object BatchPropertyNames {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809344)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Returned as a BSTR, which the marshaler converts to a managed string.
        /// </summary>
        [DispId(1610809345)]
        string HideExpression {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809345)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    /// IDispatch-only interface with no vtable binding: a managed sink implementing it receives
    /// OnSizeChanged through IDispatch.Invoke with DispId 1, so that id must not change.
    /// </summary>
    [ComImport()]
    [Guid("BB6D5DEC-8328-4FF8-9BA9-E9A6EB118530")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IAMExtensionPageEvents {
        /// <summary>
        /// Width and Height are plain ints passed by value; nothing is returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnSizeChanged(
                        int Width, 
                        int Height);
    }
    
    [ComImport()]
    [Guid("DB5776A9-BA6D-4FB5-9C24-33D21A452B17")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMExtensionPageNotification {
        /// <summary>
        /// Value is marshaled as a VARIANT, so a managed argument is converted to the matching
        /// variant type, for example an int becomes VT_I4 and a string VT_BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void ProcessNotification(
                        [In()]
                        [MarshalAs(UnmanagedType.BStr)]
                        string NotificationName, 
                        [In()]
                        [MarshalAs(UnmanagedType.Struct)]
                        object Value);
    }
    
    [ComImport()]
    [Guid("E9B7F4F1-443C-11D3-A415-00E0291B82AD")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMInitUIExtension {
        /// <summary>
        /// Services is optional; a C# caller may omit it, and the IDispatchConstant attribute makes
        /// the omitted value go out as an IDispatch argument rather than a missing VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void InitWithData(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object ExtensionHost, 
                        [In()]
                        [Optional()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        [IDispatchConstant()]
                        object Services);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void ReleaseData();
    }
    
    [ComImport()]
    [Guid("E9B7F4F2-443C-11D3-A415-00E0291B82AD")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMInterfaceExtension {
        /// <summary>
        /// Both properties are read-only and return IDispatch pointers as object, so their members
        /// are reached by casting or late binding.
        /// </summary>
        [DispId(1610743808)]
        object Pages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(1610743809)]
        object Commands {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
    
    [ComImport()]
    [Guid("B86700D2-3846-11D3-9A9E-00104B42477D")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMLoadObject {
        /// <summary>
        /// lpAMComRef is an interface from the AMOm namespace passed as a COM interface pointer.
        /// Omitting hParentWnd passes 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObjectFromComRef(
                        [In()]
                        [MarshalAs(UnmanagedType.Interface)]
                        FenveTor.IxvoRa.Interop.AMOm.AMComRef lpAMComRef, 
                        [In()]
                        int hParentWnd = 0);
        
        /// <summary>
        /// Optional defaults are compiled into each call site, so CreateObject(clsid, url) sends
        /// VersionMS = -1, VersionLS = -1 and hParentWnd = 0; changing a default here affects only
        /// callers that are recompiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObject(
                        [In()]
                        [MarshalAs(UnmanagedType.BStr)]
                        string bstrClassID, 
                        [In()]
                        [MarshalAs(UnmanagedType.BStr)]
                        string bstrURL, 
                        [In()]
                        int VersionMS = -1, 
                        [In()]
                        int VersionLS = -1, 
                        [In()]
                        int hParentWnd = 0);
    }
    
    [ComImport()]
    [Guid("E9B7F4F5-443C-11D3-A415-00E0291B82AD")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMPagesFrame {
        /// <summary>
        /// IndexerName exposes this indexer to other languages as State, while C# uses
        /// frame[button]. The getter and setter share one DispId, and COM tells them apart by
        /// property get versus property put.
        /// </summary>
        [IndexerName("State")]
        [DispId(1610743808)]
        int this[[In()] AMPP_BUTTONS button] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Read-write string property: both accessors marshal the value as a BSTR under the same
        /// DispId.
        /// </summary>
        [DispId(1610743810)]
        string CurrentPage {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
    
    [ComImport()]
    [Guid("50D7F1EA-8F92-11D2-B54D-48FC48FC64E6")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    [ComConversionLoss()]
    public interface IAMPropertySheetCtl {
        /// <summary>
        /// Omitting fReadOnly passes true, so a caller must pass false explicitly to get any other
        /// behaviour from this argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743816)]
        void InitWithObject(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMServices, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMClient, 
                        [In()]
                        bool fReadOnly = true);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743817)]
        void ReleaseObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743818)]
        void Refresh(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMClient);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743819)]
        void Apply();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743820)]
        void Cancel();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        void OK();
    }
    
    /// <summary>
    /// Not derived from IAMPropertySheetCtl, with its own Guid and DispIds, and its methods are
    /// declared in a different order; code holding one interface must cast separately to reach the
    /// other.
    /// </summary>
    [ComImport()]
    [Guid("6ACE24CD-00BD-4525-A8BE-92761FF80161")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMPropertySheetCtl2 {
        [DispId(1610743808)]
        int ViewStyle {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// ViewStyle and EditMode are plain ints here, so any enum values must be converted by the
        /// caller.
        /// </summary>
        [DispId(1610743810)]
        int EditMode {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Replaces the bool fReadOnly of IAMPropertySheetCtl with an int fFeatures that is -1 when
        /// omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        void InitWithObject(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMServices, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMClient, 
                        [In()]
                        int fFeatures = -1);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        void Refresh(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMClient);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        void ReleaseObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743815)]
        void Apply();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743816)]
        void Cancel();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743817)]
        void OK();
    }
    
    /// <summary>
    /// IDispatch-only event interface: the COM source calls a sink by these DispIds, so each
    /// method's id, not its name or position, decides which handler runs.
    /// </summary>
    [ComImport()]
    [Guid("50D7F1EC-8F92-11D2-B54D-48FC48FC64E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IAMPropertySheetCtlEvents {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnOK();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnCancel();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void OnApply();
        
        /// <summary>
        /// CanEdit is passed by reference, so a value the sink writes into it is visible to the COM
        /// source after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void OnEdit(
                        ref int CanEdit);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void OnPermissions();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void OnObjectNameChanged(
                        [MarshalAs(UnmanagedType.BStr)]
                        string bstrNewName);
        
        /// <summary>
        /// Continue is by reference; the sink can write a value that the source reads once the call
        /// returns, and the same pattern holds for BeforeCancel, BeforeApply and BeforeEdit.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void BeforeOK(
                        ref int Continue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void AfterOK();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void BeforeCancel(
                        ref int Continue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void AfterCancel();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void BeforeApply(
                        ref int Continue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void AfterApply();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void BeforeEdit(
                        ref int Continue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void AfterEdit();
        
        /// <summary>
        /// CanApply is by reference, so the sink reports its result by assigning to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void Validate(
                        ref int CanApply);
    }
    
    /// <summary>
    /// Each delegate mirrors the signature of one IAMPropertySheetCtlEvents method, and
    /// ComVisible(false) keeps these delegate types out of COM's view.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_AfterApplyEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_AfterCancelEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_AfterEditEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_AfterOKEventHandler();
    
    /// <summary>
    /// With several handlers on one multicast delegate, every handler receives the same ref
    /// variable, so each sees the value the previous one left and the last write wins; for example,
    /// if the first sets Continue to 0 and the second sets it to 1, the invoker ends with 1.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_BeforeApplyEventHandler(
                        ref int Continue);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_BeforeCancelEventHandler(
                        ref int Continue);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_BeforeEditEventHandler(
                        ref int Continue);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_BeforeOKEventHandler(
                        ref int Continue);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnApplyEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnCancelEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnEditEventHandler(
                        ref int CanEdit);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnOKEventHandler();
    
    /// <summary>
    /// Keeps the BStr marshaling of the matching event method so the delegate signature matches
    /// IAMPropertySheetCtlEvents.OnObjectNameChanged exactly.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler(
                        [MarshalAs(UnmanagedType.BStr)]
                        string bstrNewName);
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_OnPermissionsEventHandler();
    
    [ComVisible(false)]
    public delegate void IAMPropertySheetCtlEvents_ValidateEventHandler(
                        ref int CanApply);
    
    /// <summary>
    /// DoMagic takes two IDispatch arguments, lpAMClient and lpPages, both input only.
    /// </summary>
    [ComImport()]
    [Guid("3C2DB561-D0CC-11D2-867D-00409512402F")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMPropertyWizard {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void DoMagic(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpAMClient, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpPages);
    }
    
    /// <summary>
    /// A separate interface, not derived from IAMPropertyWizard; DoMagicEx adds a third IDispatch
    /// argument, Sevices, and an object must be cast to this interface to reach it.
    /// </summary>
    [ComImport()]
    [Guid("80CEAE16-C907-4674-B66E-772C689FD3AD")]
    [TypeLibType(((short)(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)))]
    public interface IAMPropertyWizardEx {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void DoMagicEx(
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object Client, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object lpPages, 
                        [In()]
                        [MarshalAs(UnmanagedType.IDispatch)]
                        object Sevices);
    }
}
