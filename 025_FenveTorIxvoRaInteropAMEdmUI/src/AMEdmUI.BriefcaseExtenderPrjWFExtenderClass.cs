/*
 * Declares the managed side of two COM types: a dual callback interface whose methods each receive
 * a briefcase object, and a creatable COM class whose members have no managed bodies. The runtime
 * hands every call on either type to the native COM object. The attributes, not C# code, decide
 * how each argument is marshaled. The Guid values, DispId numbers, signatures and method order
 * must match the registered type library, so renaming, reordering or retyping a member breaks
 * binding to the native side.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// FDual and FDispatchable let callers reach these methods through the vtable or through
    /// IDispatch by DispId. For a ComImport interface the vtable slots follow declaration order, so
    /// moving a method shifts every slot after it. FHidden only keeps the interface out of type
    /// browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0D3CA6BD-633F-4EBB-82CA-4EF17DD3757A")]
    [ComImport()]
    public interface IICBriefcaseExtender {
        
        /// <summary>
        /// Object and Services arrive as late-bound IDispatch objects. ParentWindow defaults to 0,
        /// and IDispatchConstant makes an omitted Services a null dispatch pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void Init([MarshalAs(UnmanagedType.IDispatch), In()] object Object, [Optional()] [DefaultParameterValue(0), In()] int ParentWindow, [Optional()] [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant()] [In()] object Services);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void BeforeCreateBrc([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        void BeforeOpenBrc([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        void AfterOpenBrc([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        /// <summary>
        /// CheckOut is in/out, so an implementation may overwrite it and the caller reads the new
        /// value back. AfterInclude receives CheckOut by value, so changes made there do not flow
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        void BeforeInclude([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [In(), Out()] ref bool CheckOut);
        
        /// <summary>
        /// Value is marshaled as a VARIANT in both directions. Assigning a different object to it
        /// hands that value back to the caller instead of the original.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        void BeforeWriteProperty([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [MarshalAs(UnmanagedType.BStr), In()] string PropertyName, [MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Value);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        void AfterInclude([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [In()] bool CheckOut);
        
        /// <summary>
        /// Action is in/out like CheckOut above. AfterImport takes it by value only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743815)]
        void BeforeImport([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [In(), Out()] ref int Action);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743816)]
        void AfterReadProperty([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [MarshalAs(UnmanagedType.BStr), In()] string PropertyName, [MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Value);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743817)]
        void AfterImport([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase, [In()] int Action);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743818)]
        void AfterCreateTransmittalSheet([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743819)]
        void AfterUnlocked([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743820)]
        void BeforeSend([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743821)]
        void AfterSend([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743822)]
        void BeforeCloseBrc([MarshalAs(UnmanagedType.IDispatch), In()] object BriefCase);
    }
    
    /// <summary>
    /// Because of ComImport and the Guid, new ICPrjWFExtenderClass() asks COM to create the class
    /// registered under that CLSID, and FCanCreate marks it creatable. ClassInterfaceType.None
    /// generates no class interface, so COM clients reach it only through the three listed
    /// interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("42A0C844-AE78-409B-903E-5974B60ECA80")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class ICPrjWFExtenderClass : IICPrjWFExtender2, ICPrjWFExtender, IICPrjWFExtender {
        
        /// <summary>
        /// With extern and InternalCall there is no managed body, and the runtime forwards the call
        /// to the wrapped COM object. Project is marshaled as a typed interface pointer, unlike the
        /// briefcase callbacks, which take IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        public virtual extern void Init([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow Project, [Optional()] [DefaultParameterValue(0), In()] int ParentWindow, [Optional()] [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant()] [In()] object Services);
        
        /// <summary>
        /// Comments and Managers are in-only VARIANTs, so any change the COM side makes is not
        /// copied back. A C# caller may omit these optional ref arguments on a COM import, and a
        /// missing value is then sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        public virtual extern void ExecuteTransition([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        public virtual extern void AssignManagers([MarshalAs(UnmanagedType.Struct), In()] ref object Managers, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comment);
        
        /// <summary>
        /// Both IDs and EquiData go out as BSTRs, and Equi goes by value as its underlying integer.
        /// The returned transition comes back as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743811)]
        public virtual extern FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition GetEquivalentTransition([MarshalAs(UnmanagedType.BStr), In()] string PrjDefID, [MarshalAs(UnmanagedType.BStr), In()] string PrjWFTranID, [In()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [MarshalAs(UnmanagedType.BStr), In()] string EquiData);
        
        /// <summary>
        /// Results come back through the ref parameters: Flags and the three VARIANTs are all
        /// in/out. DefaultParameterValue(0) makes an omitted VARIANT start as the integer 0 rather
        /// than empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743812)]
        public virtual extern void GetTransitionManagers([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        public virtual extern void RunTransitionWizard([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        public virtual extern void GetStateManagers([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        
        /// <summary>
        /// Its DispId, 1610809344, starts a separate sequence 65536 above the one used by the
        /// methods before it, and Reroute continues it. The signature matches GetStateManagers plus
        /// one more in/out VARIANT, WFTargetState.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        public virtual extern void GetStateManagersEx([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object WFTargetState);
        
        /// <summary>
        /// All three arguments are optional in-only VARIANTs, so a call with none of them is valid
        /// at compile time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        public virtual extern void Reroute([Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object NewState, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
        
        /// <summary>
        /// These explicit members route calls made through IICPrjWFExtender to the COM object,
        /// using the same signatures as the public virtual members above. They carry no DispId
        /// attribute of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.Init([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow Project, [Optional()] [DefaultParameterValue(0), In()] int ParentWindow, [Optional()] [MarshalAs(UnmanagedType.IDispatch), IDispatchConstant()] [In()] object Services);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.ExecuteTransition([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comments, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Managers);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.AssignManagers([MarshalAs(UnmanagedType.Struct), In()] ref object Managers, [Optional()] [MarshalAs(UnmanagedType.Struct), In()] ref object Comment);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition IICPrjWFExtender.GetEquivalentTransition([MarshalAs(UnmanagedType.BStr), In()] string PrjDefID, [MarshalAs(UnmanagedType.BStr), In()] string PrjWFTranID, [In()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [MarshalAs(UnmanagedType.BStr), In()] string EquiData);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.GetTransitionManagers([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT, [In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.RunTransitionWizard([MarshalAs(UnmanagedType.Interface), In()] FenveTor.IxvoRa.Interop.AMEdm.ICProjectWorkflowTransition PWFT);
        
        /// <summary>
        /// Seven members of IICPrjWFExtender are written out explicitly here. GetStateManagersEx
        /// and Reroute exist only as public virtual members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjWFExtender.GetStateManagers([In(), Out()] ref int Flags, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Comments, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object Managers, [Optional()] [DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct), In(), Out()] ref object ManagerList);
    }
}
