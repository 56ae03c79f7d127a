/*
 * Declares a managed wrapper for a COM class so the program can create that object and call its
 * workflow operations: initialising on a configurable-workflow document, running and rerouting
 * transitions, assigning to-do persons and managers, creating revisions, migrating, and querying
 * users. No method has a managed body. The runtime creates the object from the class GUID and
 * forwards each call to it through the COM interface that declares the method. The same operations
 * can also be reached through IAMCWFExtender2 and IAMCWFExtender3 references, which bind to the
 * explicit implementations further down. Most arguments are VARIANTs passed by reference: those
 * marked [In] only are sent to the object, while [In][Out] ones also carry values back to the
 * caller.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    
    /// <summary>
    /// The GUID is the COM class identifier. ComImport makes `new AMCWFExtenderClass()` ask COM to
    /// create the object registered under it, and creation throws a COMException if that class is
    /// not registered. ClassInterfaceType.None means no extra class interface is generated, so
    /// members are reached only through the listed interfaces.
    /// </summary>
    [Guid("07A7B2D8-2356-4221-9EE9-1C76F4D892FB")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMCWFExtenderClass : IAMCWFExtender, AMCWFExtender, IAMCWFExtender2, IAMCWFExtender3 {
        
        /// <summary>
        /// DispId values rise by one per member in declaration order, from 1610743808 here to
        /// 1610743819 on GetManagers, eleven steps later. Late-bound IDispatch callers select
        /// methods by these values, so they must not be renumbered. ParentWindow is 0 when omitted,
        /// and Services travels as an IDispatch pointer and may be left out.
        /// </summary>
        [DispId(1610743808)]
        public virtual extern void Init([In] [MarshalAs(UnmanagedType.Interface)] IAMDocumentConfigurableWorkflow Document, [Optional] [DefaultParameterValue(0)] [In] int ParentWindow, [Optional] [In] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object Services);
        
        [DispId(1610743809)]
        public virtual extern void ExecuteTransition([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Managers);
        
        /// <summary>
        /// Both arguments are optional, so a call with none binds. What the object does with a
        /// missing Persons is decided on the COM side.
        /// </summary>
        [DispId(1610743810)]
        public virtual extern void AssignToDoPersons([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Persons, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        /// <summary>
        /// Unlike AssignToDoPersons, Managers has no [Optional], so every caller has to supply it.
        /// Only Comment may be left out.
        /// </summary>
        [DispId(1610743811)]
        public virtual extern void AssignManagers([In] [MarshalAs(UnmanagedType.Struct)] ref object Managers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        /// <summary>
        /// The single Comment is optional and in-only, so a call with no arguments passes Missing
        /// for it.
        /// </summary>
        [DispId(1610743812)]
        public virtual extern void CreateNewRevision([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        /// <summary>
        /// All three arguments are optional and in-only. NewState is a VARIANT rather than a typed
        /// state interface, so its accepted contents are decided by the COM object.
        /// </summary>
        [DispId(1610743813)]
        public virtual extern void Reroute([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object NewState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers);
        
        /// <summary>
        /// The three strings are marshalled as BSTRs and the enum as its underlying integer. The
        /// interface pointer that comes back is wrapped in a runtime-callable wrapper typed as
        /// AMWorkflowTransition.
        /// </summary>
        [DispId(1610743814)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMWorkflowTransition GetEquivalentTransition([In] [MarshalAs(UnmanagedType.BStr)] string WFDefID, [In] [MarshalAs(UnmanagedType.BStr)] string WFTranID, [In] WORKFLOW_TRANSITION_EQUIVALENCE Equi, [In] [MarshalAs(UnmanagedType.BStr)] string EquiData);
        
        /// <summary>
        /// Flags is a required in/out int: the caller's value goes in, and the object's value is
        /// copied back into the same variable. The VARIANTs are also in/out and default to a boxed
        /// 0 when omitted, so results such as UserList are read from the variables the caller
        /// passed.
        /// </summary>
        [DispId(1610743815)]
        public virtual extern void GetTransitionUsers([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                     [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList);
        
        /// <summary>
        /// Takes only the transition. RunTransitionWizardEx below adds an in/out Flags argument.
        /// </summary>
        [DispId(1610743816)]
        public virtual extern void RunTransitionWizard([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT);
        
        /// <summary>
        /// WFDef is required, while WFState is an optional interface argument and Comments an
        /// optional in-only VARIANT.
        /// </summary>
        [DispId(1610743817)]
        public virtual extern void Migrate([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowDef WFDef, [Optional] [In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowState WFState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments);
        
        /// <summary>
        /// Follows the same in/out pattern as GetTransitionUsers, but with no transition argument
        /// and an extra WFTargetState VARIANT. Each VARIANT defaults to a boxed 0, and Flags is
        /// required.
        /// </summary>
        [DispId(1610743818)]
        public virtual extern void GetStateUsers([In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                          [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object WFTargetState);
        
        /// <summary>
        /// WF is passed as a plain IDispatch rather than a typed workflow interface. Here Flags is
        /// optional too and defaults to 0, while Managers and ManagerList come back through the
        /// same in/out variables.
        /// </summary>
        [DispId(1610743819)]
        public virtual extern void GetManagers([In] [MarshalAs(UnmanagedType.IDispatch)] object WF, [Optional] [DefaultParameterValue(0)] [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Managers, 
                                        [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ManagerList);
        
        /// <summary>
        /// Carries no DispId attribute, unlike the methods above. Flags is required and is copied
        /// back after the call.
        /// </summary>
        public virtual extern void RunTransitionWizardEx([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags);
        
        /// <summary>
        /// The explicit implementations from here on are what calls through an IAMCWFExtender2
        /// reference bind to, and they reach the same COM object as the public methods. Each must
        /// match the interface member it implements, and its marshalling attributes decide how
        /// arguments travel on that path. An edit to one member therefore has to be repeated in the
        /// public copy and in the IAMCWFExtender3 copy.
        /// </summary>
        extern void IAMCWFExtender2.Init([In] [MarshalAs(UnmanagedType.Interface)] IAMDocumentConfigurableWorkflow Document, [Optional] [DefaultParameterValue(0)] [In] int ParentWindow, [Optional] [In] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object Services);
        
        extern void IAMCWFExtender2.ExecuteTransition([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Managers);
        
        extern void IAMCWFExtender2.AssignToDoPersons([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Persons, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender2.AssignManagers([In] [MarshalAs(UnmanagedType.Struct)] ref object Managers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender2.CreateNewRevision([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender2.Reroute([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object NewState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers);
        
        /// <summary>
        /// As in the public version, the returned pointer is wrapped as AMWorkflowTransition, and
        /// the strings go out as BSTRs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMWorkflowTransition IAMCWFExtender2.GetEquivalentTransition([In] [MarshalAs(UnmanagedType.BStr)] string WFDefID, [In] [MarshalAs(UnmanagedType.BStr)] string WFTranID, [In] WORKFLOW_TRANSITION_EQUIVALENCE Equi, [In] [MarshalAs(UnmanagedType.BStr)] string EquiData);
        
        /// <summary>
        /// Flags stays required here, matching the public method. Only GetManagers makes Flags
        /// optional.
        /// </summary>
        extern void IAMCWFExtender2.GetTransitionUsers([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                                [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList);
        
        extern void IAMCWFExtender2.RunTransitionWizard([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT);
        
        extern void IAMCWFExtender2.Migrate([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowDef WFDef, [Optional] [In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowState WFState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments);
        
        extern void IAMCWFExtender2.GetStateUsers([In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                           [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object WFTargetState);
        
        extern void IAMCWFExtender2.GetManagers([In] [MarshalAs(UnmanagedType.IDispatch)] object WF, [Optional] [DefaultParameterValue(0)] [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Managers, 
                                         [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ManagerList);
        
        /// <summary>
        /// Calls through an IAMCWFExtender3 reference bind to this second set of explicit
        /// implementations. It repeats the IAMCWFExtender2 set and adds RunTransitionWizardEx.
        /// </summary>
        extern void IAMCWFExtender3.Init([In] [MarshalAs(UnmanagedType.Interface)] IAMDocumentConfigurableWorkflow Document, [Optional] [DefaultParameterValue(0)] [In] int ParentWindow, [Optional] [In] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant] object Services);
        
        extern void IAMCWFExtender3.ExecuteTransition([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Managers);
        
        extern void IAMCWFExtender3.AssignToDoPersons([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Persons, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender3.AssignManagers([In] [MarshalAs(UnmanagedType.Struct)] ref object Managers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender3.CreateNewRevision([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comment);
        
        extern void IAMCWFExtender3.Reroute([Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object NewState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMWorkflowTransition IAMCWFExtender3.GetEquivalentTransition([In] [MarshalAs(UnmanagedType.BStr)] string WFDefID, [In] [MarshalAs(UnmanagedType.BStr)] string WFTranID, [In] WORKFLOW_TRANSITION_EQUIVALENCE Equi, [In] [MarshalAs(UnmanagedType.BStr)] string EquiData);
        
        extern void IAMCWFExtender3.GetTransitionUsers([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                                [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList);
        
        extern void IAMCWFExtender3.RunTransitionWizard([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT);
        
        extern void IAMCWFExtender3.Migrate([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowDef WFDef, [Optional] [In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowState WFState, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments);
        
        extern void IAMCWFExtender3.GetStateUsers([In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                           [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object WFTargetState);
        
        extern void IAMCWFExtender3.GetManagers([In] [MarshalAs(UnmanagedType.IDispatch)] object WF, [Optional] [DefaultParameterValue(0)] [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Managers, 
                                         [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ManagerList);
        
        /// <summary>
        /// Only IAMCWFExtender3 gets an explicit RunTransitionWizardEx. The public method with the
        /// same signature above serves calls made on the class itself.
        /// </summary>
        extern void IAMCWFExtender3.RunTransitionWizardEx([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags);
        
        /// <summary>
        /// Extends GetTransitionUsers with an in/out Recipient VARIANT after UserList. Like the
        /// others, it defaults to a boxed 0 and is copied back after the call.
        /// </summary>
        public virtual extern void GetTransitionUsersEx([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [In] [Out] ref int Flags, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, 
                                                 [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object UserList, [Optional] [DefaultParameterValue(0)] [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object Recipient);
        
        /// <summary>
        /// Extends ExecuteTransition with an optional in-only Recipient after Managers. As in that
        /// method, nothing the object writes into these VARIANTs reaches the caller.
        /// </summary>
        public virtual extern void ExecuteTransitionEx([In] [MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Comments, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Managers, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Recipient);
    }
}
