/*
 * Declares a COM-imported workflow extension interface that binds to the object by GUID and vtable
 * order. Most members come in Before/After pairs around one step. Each Before method takes its
 * VARIANT arguments and an Abort flag by reference in both directions, so values the
 * implementation sets, including a veto, return to the caller. The matching After method receives
 * the same values marked input only. Transition calls carry the AMWorkflowTransition they concern,
 * while the reroute and assignment calls do not.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{

    /// <summary>
    /// With no InterfaceType attribute the interface is dual, and declaration order fixes each
    /// vtable slot, so reordering or inserting members would shift every later call.
    /// </summary>
    [ComImport]
    [Guid("ECC66874-CA6B-453E-8528-77FF9BD86AF5")]
    internal interface _IAMCWFExtension2 : _IAMCWFExtension
    {
        /// <summary>
        /// The result is an IDispatch surfaced as plain object, so callers must late-bind or cast
        /// it to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetTransitionPages([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT);
        /// <summary>
        /// Abort is [In][Out], so a value set during the call is copied back; TerminateWizard has
        /// no such flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        void InitializeWizard([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void TerminateWizard([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT);
        /// <summary>
        /// Persons, Managers and Comment are VARIANTs (UnmanagedType.Struct) marked [In][Out], so
        /// replacements made inside the call travel back together with Abort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        void BeforeExecuteTransition([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Managers, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Comment, [In][Out] ref bool Abort);
        /// <summary>
        /// The same three VARIANTs are declared ref but marked [In] only, so changes made to them
        /// are not marshalled back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        void AfterExecuteTransition([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [In][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][MarshalAs(UnmanagedType.Struct)] ref object Managers, [In][MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// TargetWFState is also an in/out VARIANT, so the reroute target can be replaced along
        /// with Persons and Comment.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        void BeforeReroute([In][Out][MarshalAs(UnmanagedType.Struct)] ref object TargetWFState, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Comment, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809349)]
        void AfterReroute([In][MarshalAs(UnmanagedType.Struct)] ref object TargetWFState, [In][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        void BeforeNewRevision([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Comment, [In][Out] ref bool Abort);
        /// <summary>
        /// Comment is marked Optional and input only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        void AfterNewRevision([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMWorkflowTransition WFT, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object Comment);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809352)]
        void BeforeAssignToDoPersons([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Comment, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        void AfterAssignToDoPersons([In][MarshalAs(UnmanagedType.Struct)] ref object Persons, [In][MarshalAs(UnmanagedType.Struct)] ref object Comment);
        /// <summary>
        /// Only position and type matter for vtable binding, so the plural name Comments here has
        /// no effect on calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809354)]
        void BeforeAssignManagers([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Managers, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object Comments, [In][Out] ref bool Abort);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        void AfterAssignManagers([In][MarshalAs(UnmanagedType.Struct)] ref object Managers, [In][MarshalAs(UnmanagedType.Struct)] ref object Comments);
    }
}
