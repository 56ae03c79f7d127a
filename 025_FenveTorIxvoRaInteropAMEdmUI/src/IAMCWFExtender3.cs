/*
 * Declares a COM interface, imported from a type library, for a workflow extender object. Init
 * receives a configurable-workflow document, a parent window handle and a services object. The
 * other methods run transitions, reroutes, new revisions, to-do and manager assignment, and user
 * or manager lookups. Each method is an InternalCall stub with no managed body: the runtime's COM
 * wrapper forwards the call to the native object. Most arguments are VARIANTs passed by reference,
 * and some are read back after the call.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the IID that a cast of a COM object to this interface requests. The base
    /// interface's members are not placed in this vtable, so the members below, in this exact order
    /// and with these DispIds, must match the type library slot for slot. Reordering them would
    /// call the wrong native method.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("FB534E7C-A939-4661-A993-A820D341F2E8")]
    public interface IAMCWFExtender3 : IAMCWFExtender2
    {
        /// <summary>
        /// ParentWindow defaults to 0 when omitted. IDispatchConstant makes an omitted Services
        /// argument arrive as a null IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] AMEdm.IAMDocumentConfigurableWorkflow Document, [In, DefaultParameterValue(0), Optional] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        /// <summary>
        /// These optional VARIANTs have no declared default, so a C# caller that omits one passes
        /// Type.Missing. They are marked In only, so values the callee writes into them are not
        /// copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
        void ExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Managers);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)]
        void AssignToDoPersons([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// Unlike Persons in AssignToDoPersons, Managers is not optional here and must always be
        /// supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)]
        void AssignManagers([In, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        void CreateNewRevision([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// NewState is passed as a loosely typed VARIANT, not as a workflow-state interface like
        /// the one Migrate takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        void Reroute([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object NewState, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers);
        /// <summary>
        /// The three strings are marshaled as BSTRs. The returned interface pointer becomes an RCW,
        /// or null if the callee returns a null pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEdm.AMWorkflowTransition GetEquivalentTransition([In, MarshalAs(UnmanagedType.BStr)] string WFDefID, [In, MarshalAs(UnmanagedType.BStr)] string WFTranID, [In] AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE Equi, [In, MarshalAs(UnmanagedType.BStr)] string EquiData);
        /// <summary>
        /// Flags and the VARIANTs are In/Out, so whatever the callee stores in them is copied back
        /// to the caller's variables. An omitted VARIANT arrives holding 0 rather than a missing
        /// marker.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)]
        void GetTransitionUsers([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out] ref int Flags, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object UserList);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
        void RunTransitionWizard([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
        void Migrate([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowDef WFDef, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowState WFState, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000a)]
        void GetStateUsers([In, Out] ref int Flags, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object UserList, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object WFTargetState);
        /// <summary>
        /// WF is typed only as IDispatch. Unlike the other lookups, Flags is optional here and
        /// defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000b)]
        void GetManagers([In, MarshalAs(UnmanagedType.IDispatch)] object WF, [In, Out, DefaultParameterValue(0), Optional] ref int Flags, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object ManagerList);
        /// <summary>
        /// The DispIds now move to a new block starting at 0x60030000, and later 0x60040000, after
        /// the 0x60020000 block above. Declaration order must keep following those blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void RunTransitionWizardEx([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out] ref int Flags);
        /// <summary>
        /// This is the same shape as GetTransitionUsers, plus an In/Out Recipient VARIANT whose
        /// callee-written value is copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040000)]
        void GetTransitionUsersEx([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out] ref int Flags, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object UserList, [In, Out, DefaultParameterValue(0), Optional, MarshalAs(UnmanagedType.Struct)] ref object Recipient);
        /// <summary>
        /// This is the same shape as ExecuteTransition, plus a Recipient VARIANT that is also In
        /// only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040001)]
        void ExecuteTransitionEx([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ToDoPers, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Recipient);
    }
}
