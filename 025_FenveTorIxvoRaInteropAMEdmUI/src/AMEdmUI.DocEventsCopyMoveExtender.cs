 /*
  * Declares COM interop interfaces for a document model: several vtable-only callback sets, mostly
  * grouped into Initialize, Before, After and Terminate steps for workflow, work-copy and
  * work-area operations, plus a dual copy/move interface and an extended version of it. No member
  * has a managed body. Each method is marked InternalCall with the Runtime code type, so the CLR
  * routes calls across COM, using the Guid as the interface identity and the declaration order as
  * the vtable layout. The derived interfaces first repeat their base members with new, because a
  * ComImport interface only gets vtable slots for the members it declares itself.
  */
 using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using FenveTor.IxvoRa.Interop.AMEdm;
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	/// <summary>
	/// Every one of the 19 members below carries new, so this interface adds no method beyond
	/// IAMDocSDWFEvents. It only redeclares those methods under its own Guid. Their order must
	/// match the base declaration exactly, or a call lands in the wrong vtable slot. The hidden and
	/// restricted type-library flags keep the interface out of object browsers and macro-language
	/// use.
	/// </summary>
	[ComImport]
	[Guid("0C9596C5-1724-4C0F-8984-7F82E43C445E")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMDocSDWFEvents2 : IAMDocSDWFEvents
	{
		/// <summary>
		/// Person and Comment are VARIANTs passed by reference with both In and Out, so any value
		/// the callee stores in them is copied back to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void InitializeChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Comment);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void BeforeChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Comment);
		/// <summary>
		/// Here Person and Comment are In only, so the marshaler copies nothing back. Unlike the
		/// Initialize and Before steps, a callee cannot change what the caller holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void AfterChangeWFState([In] DWF_STATES SourceState, [In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct)] [In] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] ref object Comment);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void TerminateChangeWFState([In] DWF_STATES TargetState, [MarshalAs(UnmanagedType.Struct)] [In] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] ref object Comment);
		/// <summary>
		/// Manager follows the same split as Person and Comment: In/Out on the Initialize and
		/// Before steps, In only on the After and Terminate steps.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void InitializeChangeWFManager([MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Manager);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void BeforeChangeWFManager([MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Manager);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void AfterChangeWFManager([MarshalAs(UnmanagedType.Struct)] [In] ref object Manager);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void TerminateChangeWFManager([MarshalAs(UnmanagedType.Struct)] [In] ref object Manager);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void InitializeChangeWFPerson([MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Comment);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void BeforeChangeWFPerson([MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object Comment);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void AfterChangeWFPerson([MarshalAs(UnmanagedType.Struct)] [In] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] ref object Comment);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void TerminateChangeWFPerson([MarshalAs(UnmanagedType.Struct)] [In] ref object Person, [MarshalAs(UnmanagedType.Struct)] [In] ref object Comment);
		/// <summary>
		/// The four revoke steps take no arguments, so an implementer receives no context through
		/// parameters and must get any state it needs some other way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void InitializeRevokeWF();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void BeforeRevokeWF();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void AfterRevokeWF();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void TerminateRevokeWF();
		/// <summary>
		/// This member has no Initialize, Before or Terminate counterpart in this interface. The
		/// replacing document arrives as an interface pointer rather than a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void AfterReplaceReleased([In] [MarshalAs(UnmanagedType.Interface)] AMDocument ReplacingDoc);
		/// <summary>
		/// The wizard pair receives both states by value and has only Initialize and Terminate
		/// steps, with no Before or After.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void InitializeChangeWFStateWizard([In] DWF_STATES SourceState, [In] DWF_STATES TargetState);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		new void TerminateChangeWFStateWizard([In] DWF_STATES SourceState, [In] DWF_STATES TargetState);
	}
	/// <summary>
	/// A standalone interface that does not derive from the workflow events. Its two argument-free
	/// members sit in slots 0 and 1 after IUnknown, so their order is fixed.
	/// </summary>
	[ComImport]
	[Guid("50130E89-95EA-450B-B86C-8023FFA77DF7")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMDocSDWFPreEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PreInitializeRevokeWF();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PreBeforeRevokeWF();
	}
	/// <summary>
	/// Twelve argument-free methods form three groups of four: create, submit and revoke. With an
	/// IUnknown-only layout, inserting or reordering a member shifts every later slot and breaks
	/// existing callers and implementers.
	/// </summary>
	[ComImport]
	[Guid("31726437-7917-4FC2-A8F7-1A2BE16AFB34")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMDocWCEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeCreateWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeCreateWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterCreateWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateCreateWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeSubmitWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeSubmitWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterSubmitWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateSubmitWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeRevokeWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeRevokeWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterRevokeWC();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateRevokeWC();
	}
	/// <summary>
	/// The Assign steps take an AMWorkPackage interface pointer, while the Cancel and Release steps
	/// take only a bool ReAssign flag. Under default COM marshaling, that bool travels as a
	/// VARIANT_BOOL.
	/// </summary>
	[ComImport]
	[Guid("6020FE6C-3E8D-442F-ADDD-C6D1A84ADD6B")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMDocWorkAreaEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeAssign([In] [MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWA);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeAssign([In] [MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWA);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterAssign([In] [MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWA);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateAssign([In] [MarshalAs(UnmanagedType.Interface)] AMWorkPackage SubWA);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeCancel([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeCancel([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterCancel([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateCancel([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitializeRelease([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeforeRelease([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AfterRelease([In] bool ReAssign);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void TerminateRelease([In] bool ReAssign);
	}
	/// <summary>
	/// With no InterfaceType attribute, the interface uses the default dual layout, matching the
	/// FDual and FDispatchable flags. Callers can bind early through the vtable or late through
	/// IDispatch by DispId, so both the slot order and the DispIds must stay stable.
	/// </summary>
	[ComImport]
	[Guid("FE5B20AE-835D-4813-ADD7-313A0EF0EB86")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FDispatchable)]
	public interface IAMDocumentCopyMoveExtender
	{
		/// <summary>
		/// ParentWindow and Services are optional: a caller that omits ParentWindow passes 0.
		/// Services is marshaled as an IDispatch pointer rather than a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610743808)]
		void Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [Optional] [DefaultParameterValue(0)] [In] int ParentWindow, [Optional] [MarshalAs(UnmanagedType.IDispatch)] [In] [IDispatchConstant] object Services);
		/// <summary>
		/// Copy, Derive and Replace each return an AMDocument interface pointer for the given
		/// target folder, while Move returns nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743809)]
		AMDocument Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743810)]
		AMDocument Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743811)]
		AMDocument Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610743812)]
		void Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
	}
	/// <summary>
	/// The five inherited members keep the same DispIds as in IAMDocumentCopyMoveExtender, so a
	/// late-bound call by DispId reaches the same method through either interface. The members
	/// added here use a separate consecutive range starting at 1610809344.
	/// </summary>
	[ComImport]
	[Guid("E2D2CD6E-D854-44F7-9F52-8D118E434174")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FDispatchable)]
	public interface IAMDocumentCopyMoveExtender2 : IAMDocumentCopyMoveExtender
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610743808)]
		new void Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [Optional] [DefaultParameterValue(0)] [In] int ParentWindow, [Optional] [MarshalAs(UnmanagedType.IDispatch)] [In] [IDispatchConstant] object Services);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743809)]
		new AMDocument Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743810)]
		new AMDocument Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610743811)]
		new AMDocument Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610743812)]
		new void Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
		/// <summary>
		/// DestinationFolder is passed by reference with In and Out, so the callee may substitute a
		/// different folder, and the caller then sees that replacement.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809344)]
		void BeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
		/// <summary>
		/// The after-step takes the source document along with both parent documents, all In only.
		/// Nothing flows back from it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809345)]
		void AfterCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
		/// <summary>
		/// The Ex variants mirror Copy, Derive and Replace but add an int Flags argument. The
		/// interface gives Flags no named values, so callers pass raw integers through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610809346)]
		AMDocument CopyEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610809347)]
		AMDocument DeriveEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(1610809348)]
		AMDocument ReplaceEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
	}
}
