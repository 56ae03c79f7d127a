/*
 * Declares a COM interface of paired Before and After hooks around transitions, reroutes, new
 * revisions and assignments, plus wizard initialize and terminate calls. Each Before hook receives
 * its data as In/Out VARIANTs and an In/Out Abort flag, so values set by the callee are copied
 * back to the caller. The matching After hook receives the same data In only, and its changes are
 * not returned.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1040), Guid("ECC66874-CA6B-453E-8528-77FF9BD86AF5")]
    public interface IAMCWFExtension2 : IAMCWFExtension
    {
        /// <summary>
        /// This redeclares the base interface's method because a ComImport interface does not
        /// inherit vtable slots. Without it, every later method would shift one slot and dispatch
        /// to the wrong native entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetTransitionPages([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT);
        /// <summary>
        /// Abort is In/Out, so a value the callee assigns is visible to the caller after the call
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void InitializeWizard([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out] ref bool Abort);
        /// <summary>
        /// This hook takes only the transition and returns nothing to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        void TerminateWizard([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT);
        /// <summary>
        /// Persons, Managers and Comment are In/Out VARIANTs, so the callee may replace them and
        /// the caller receives the replacements along with Abort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        void BeforeExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Comment, [In, Out] ref bool Abort);
        /// <summary>
        /// These are the same VARIANTs as the Before hook, but In only: edits made here are not
        /// marshaled back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        void AfterExecuteTransition([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// The reroute hooks take no transition; the target state arrives as a VARIANT instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
        void BeforeReroute([In, Out, MarshalAs(UnmanagedType.Struct)] ref object TargetWFState, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Comment, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        void AfterReroute([In, MarshalAs(UnmanagedType.Struct)] ref object TargetWFState, [In, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        void BeforeNewRevision([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Comment, [In, Out] ref bool Abort);
        /// <summary>
        /// Comment is optional here, unlike in the other After hooks, so a C# caller may omit it
        /// and Type.Missing is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        void AfterNewRevision([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMWorkflowTransition WFT, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        void BeforeAssignToDoPersons([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Comment, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        void AfterAssignToDoPersons([In, MarshalAs(UnmanagedType.Struct)] ref object Persons, [In, MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// The parameter here is named Comments, while the person hooks use Comment. Callers using
        /// named arguments must match each spelling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000a)]
        void BeforeAssignManagers([In, Out, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Comments, [In, Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        void AfterAssignManagers([In, MarshalAs(UnmanagedType.Struct)] ref object Managers, [In, MarshalAs(UnmanagedType.Struct)] ref object Comments);
    }
}
