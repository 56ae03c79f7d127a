/*
 * Declares two COM interop interfaces through which managed code calls a native dual (vtable plus
 * IDispatch) workflow extender object. The runtime supplies every method body and marshals
 * arguments as the attributes describe: interface pointers, BSTR strings, a by-value enum,
 * integers, and VARIANTs carried as object. The second interface extends the first. It restates
 * all twelve of the first one's methods in the same order and with the same dispatch ids, then
 * adds one more, so early-bound and late-bound calls through either type reach the same native
 * members. Values come back to the caller only through GetEquivalentTransition's return value and
 * the ref parameters marked both In and Out.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
	
	
	/// <summary>
	/// Casting a COM object to this type makes the runtime query it for the GUID below and throws
	/// InvalidCastException if the object does not support it. FDual means each method is reachable
	/// both through its vtable slot and through IDispatch by the DispId on it. Vtable slots follow
	/// declaration order, after the three IUnknown and four IDispatch slots, so Init is slot 7 and
	/// GetManagers slot 18. Reordering, inserting or removing members here shifts those slots and
	/// misroutes calls.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.GuidAttribute("A4E52B90-B18A-4936-8AAC-80E8032B605D")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface IAMCWFExtender {
		
		/// <summary>
		/// Document crosses as a plain interface pointer. ParentWindow is a 32-bit int with a
		/// default of 0, and Services is marshaled as an IDispatch pointer. Both trailing
		/// parameters are optional, so a C# caller may pass only Document. Services carries
		/// IDispatchConstant, which marks its default as a dispatch-interface constant rather than
		/// a VARIANT.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743808)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentConfigurableWorkflow Document, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ParentWindow, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.CompilerServices.IDispatchConstantAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Services);

		/// <summary>
		/// The transition is required and goes as an interface pointer. The three ref object
		/// arguments are marshaled as VARIANTs (UnmanagedType.Struct) and are marked In only, so
		/// the declaration promises nothing back through them even though they are ref. Because
		/// they are optional on a ComImport interface, C# lets a caller omit them or pass them
		/// without the ref keyword.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743809)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ExecuteTransition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers);

		/// <summary>
		/// Both arguments are optional In-only VARIANTs, so a call with no arguments at all is
		/// legal from C#. The declaration carries no default value for them.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743810)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void AssignToDoPersons([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Persons, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// Unlike AssignToDoPersons, the first VARIANT here has no Optional attribute, so a caller
		/// must supply Managers. Only Comment may be left out. Both are In only.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743811)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void AssignManagers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// Its single VARIANT argument is optional and In only, so the method can be called with an
		/// empty argument list. Nothing comes back to the caller through it.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743812)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CreateNewRevision([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// All three VARIANT arguments are optional and In only, so a C# caller can omit any
		/// trailing subset of them. Their order must match the native signature because dispatch
		/// and vtable calls both bind them by position.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743813)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Reroute([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object NewState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers);

		/// <summary>
		/// This is the only method that returns a value: an interface pointer wrapped by the
		/// runtime as the transition type, or null if the native side returns a null pointer. The
		/// three strings go as BSTRs. Equi is an enum passed by value as its underlying integer, so
		/// the enum's numeric members must match the native definition.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743814)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition GetEquivalentTransition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string WFDefID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string WFTranID, [System.Runtime.InteropServices.InAttribute()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string EquiData);

		/// <summary>
		/// Flags is a required ref int marked In and Out, so its value is sent and whatever the
		/// native side writes is copied back. The three VARIANTs are also In/Out but optional with
		/// a default of 0. If a caller omits one, 0 is sent and any value written into it is
		/// discarded. If a caller passes a variable, that variable receives the result.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743815)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetTransitionUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object UserList);

		/// <summary>
		/// Takes only the transition pointer and passes nothing back. RunTransitionWizardEx on the
		/// derived interface adds an In/Out Flags to the same argument.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743816)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunTransitionWizard([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT);

		/// <summary>
		/// WFDef is a required interface pointer and WFState an optional one, so a caller may pass
		/// only the definition. Comments is an optional In-only VARIANT.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743817)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Migrate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowDef WFDef, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowState WFState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments);

		/// <summary>
		/// Same pattern as GetTransitionUsers, but with no transition argument and a fourth In/Out
		/// VARIANT, WFTargetState. Flags is required here as well. Every VARIANT is optional with
		/// default 0, and is filled in on return only when the caller supplies a variable.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743818)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetStateUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object UserList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object WFTargetState);

		/// <summary>
		/// WF is declared as object marshaled as IDispatch, so any COM object exposing IDispatch
		/// compiles here. A managed object without COM visibility would fail at marshaling time.
		/// Unlike the other two query methods, Flags here is optional with default 0. All five
		/// trailing arguments may therefore be omitted.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743819)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GetManagers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object WF, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ManagerList);
	}
	
	/// <summary>
	/// The runtime builds the vtable of a ComImport interface only from the members declared in it,
	/// not from its base interface. For that reason all twelve inherited methods are restated with
	/// new, in the base order and ahead of the added method. That places Init again at slot 7 and
	/// RunTransitionWizardEx at slot 19, directly after GetManagers at 18. Dropping or reordering a
	/// restated member would send RunTransitionWizardEx and the later methods to the wrong native
	/// slots. This interface has its own GUID, so a cast to it is a separate query that an object
	/// may refuse even when it supports the base.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.GuidAttribute("A98D15B7-3B27-4B5A-82CD-871E6D51449F")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface IAMCWFExtender2 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMCWFExtender {
		
		/// <summary>
		/// new only hides the inherited C# member. The DispId matches the base declaration so a
		/// late-bound call by id resolves to the same member on either interface. The parameter
		/// list must stay identical to the base, including the IDispatch marshaling of Services.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743808)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentConfigurableWorkflow Document, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ParentWindow, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.CompilerServices.IDispatchConstantAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Services);

		/// <summary>
		/// Restated in the same second position as in the base. The four arguments keep the same
		/// direction and VARIANT marshaling, so a call through either interface builds the same
		/// native frame.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743809)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void ExecuteTransition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers);

		/// <summary>
		/// A caller holding an IAMCWFExtender2 reference binds to this declaration rather than the
		/// base one. Its optional In-only VARIANTs behave exactly as in the base.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743810)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void AssignToDoPersons([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Persons, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// Managers stays required and Comment optional, as in the base. Changing which one is
		/// optional here would make the two interfaces accept different C# call shapes for the same
		/// native member.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743811)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void AssignManagers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// Kept in fifth position, at slot 11 (7 plus 4), to line up with the base vtable.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743812)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void CreateNewRevision([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comment);

		/// <summary>
		/// Same three optional In-only VARIANTs as the base Reroute, restated so the slot count
		/// before RunTransitionWizardEx stays at twelve methods.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743813)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void Reroute([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object NewState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers);

		/// <summary>
		/// Both the return marshaling (interface pointer) and the BSTR marshaling of the three
		/// strings are repeated. A restated member must carry the same marshaling attributes as the
		/// base, not just the same types.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743814)]
		[return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition GetEquivalentTransition([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string WFDefID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string WFTranID, [System.Runtime.InteropServices.InAttribute()] FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string EquiData);

		/// <summary>
		/// The In/Out attributes on Flags and the three VARIANTs must be repeated here. Without
		/// them, calls made through this interface would follow the default marshaling for ref
		/// parameters, which is not what is spelled out on the base declaration.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743815)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void GetTransitionUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object UserList);

		/// <summary>
		/// The base form without Flags stays available alongside RunTransitionWizardEx below. Both
		/// are required for the slot layout, and callers can use either one.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743816)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void RunTransitionWizard([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT);

		/// <summary>
		/// WFState remains an optional interface pointer, so omitting it sends a null pointer in
		/// the vtable call, just as in the base.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743817)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void Migrate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowDef WFDef, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowState WFState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments);

		/// <summary>
		/// Restated with all five In/Out parameters and their defaults of 0. It is the eleventh
		/// method, slot 17.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743818)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void GetStateUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ToDoPers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object UserList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object WFTargetState);

		/// <summary>
		/// Last of the restated base methods, slot 18. Any method added to this interface must be
		/// declared after it so that the restated block keeps its positions.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610743819)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void GetManagers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object WF, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] ref int Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Comments, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Managers, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ManagerList);

		/// <summary>
		/// The method added by this interface, at vtable slot 19. Its DispId does not continue the
		/// base sequence: the next base-style id would be 1610743820, but this one is 1610809344,
		/// which is 65536 above Init's. Late-bound callers must use this exact value. It takes the
		/// same transition pointer as RunTransitionWizard plus a required Flags marked In and Out,
		/// so the caller's value is sent and the native side's value is copied back.
		/// </summary>
		[System.Runtime.InteropServices.DispIdAttribute(1610809344)]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RunTransitionWizardEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int Flags);
	}
}
