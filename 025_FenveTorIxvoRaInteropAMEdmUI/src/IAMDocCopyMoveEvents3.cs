/*
 * Declares a COM interface that native code calls on an event sink during copy, derive, replace
 * and move operations, passing the target folder as a COM interface pointer. Because it is an
 * IUnknown-based ComImport interface, calls bind through the vtable. The declaration order of its
 * members and the Guid therefore have to match the native definition. Several members take the
 * folder by reference, so the sink can hand back a different folder.
 */
using System;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	/// <summary>
	/// The Guid is the interface identifier that native code queries for; changing it breaks the
	/// match with the native interface.
	/// </summary>
	[Guid("FD8F5870-792E-41D9-BDE7-52056FF1539E")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface IAMDocCopyMoveEvents3 : IAMDocCopyMoveEvents2
	{
		void InitializeCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void BeforeCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void AfterCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void TerminateCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void InitializeDerive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void BeforeDerive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void AfterDerive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void TerminateDerive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void InitializeReplace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void BeforeReplace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void AfterReplace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void TerminateReplace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void InitializeMove([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void BeforeMove([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void AfterMove([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void TerminateMove([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		/// <summary>
		/// In and Out on a ref parameter marshal the folder pointer both ways, so whatever the
		/// implementation assigns replaces the caller's target folder.
		/// </summary>
		void PrepareCopy([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder TargetFolder);

		/// <summary>
		/// The two parent documents are input only; of the three arguments, only TargetFolder can
		/// come back changed.
		/// </summary>
		void BeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder TargetFolder);

		void AfterCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);

		/// <summary>
		/// UnmanagedType.Struct on an object marshals DialogToShow as a VARIANT. The sink may
		/// therefore set it to any value a VARIANT can hold, and it returns together with the
		/// possibly replaced folder.
		/// </summary>
		void SelectTargetForCopy([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder TargetFolder, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object DialogToShow);
	}
}
