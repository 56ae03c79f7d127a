/*
 * Declares COM interfaces through which .NET code and a native document-management component call
 * each other. IAMDocumentExtension7 is a set of paired Before/After notifications. Each Before
 * call passes an Abort flag by reference that the handler can change, and its matching After call
 * has no such flag. IAMDocumentUI, IAMDocumentUI2 and IAMDocumentUI3 form a chain of dual
 * interfaces. Each one redeclares the members of the interface before it with the same DispIds and
 * then adds its own. The runtime's COM interop supplies every method body.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	/// <summary>
	/// Marked OLE-automation compatible and dispatchable, so only automation types cross it:
	/// folders and documents go as interface pointers, file names as BSTRs, and bool values as
	/// VARIANT_BOOL, which is the default for bool on COM interface methods.
	/// </summary>
	[ComImport]
	[Guid("1B6BDC10-366B-4870-A0B6-22FA7FDFA63E")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable)]
	public interface IAMDocumentExtension7 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMDocumentExtension6
	{
		/// <summary>
		/// Abort is marshaled both ways, so the handler sees the value the caller set, and whatever
		/// it leaves there is returned to the caller. That returned value is the only way a Before
		/// handler can ask to stop the step.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeCopy([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
		/// <summary>
		/// Receives the same TargetFolder as BeforeCopy but has no Abort parameter, so an After
		/// handler can react but cannot cancel.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterCopy([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeDerive([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterDerive([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeReplace([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterReplace([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeMove([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterMove([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
		/// <summary>
		/// This pair and the next two pass nothing besides Abort.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeDraftPrint([In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterDraftPrint();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeEditRedline([In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterEditRedline();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeCalculateFileName([In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterCalculateFileName();
		/// <summary>
		/// The Before call gets NewType and the After call gets OldType. A handler that needs both
		/// types in the After call must keep NewType from the Before call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterChangeDocumentType([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
		/// <summary>
		/// DestinationFolder is an in/out interface pointer, so the handler may replace it and the
		/// caller receives the replacement. AfterCopyWithReferences is not given the folder, so a
		/// handler that needs it must keep it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeCopyWithReferences([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument, [In][Out][MarshalAs(UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder DestinationFolder, [In][Out] ref bool Abort);
		/// <summary>
		/// Adds SourceDocument, which the Before call does not receive, next to the same old and
		/// new parent documents.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterCopyWithReferences([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument SourceDocument, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument);
		/// <summary>
		/// SourceFile crosses as a BSTR and is read-only for the handler here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeReplaceContent([In][MarshalAs(UnmanagedType.BStr)] string SourceFile, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterReplaceContent([In][MarshalAs(UnmanagedType.BStr)] string SourceFile);
		/// <summary>
		/// ProjectCopyChanged is passed by value to both calls, so a handler can read it but cannot
		/// alter it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeReleaseToMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterReleaseToMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeMasterUpdate([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterMasterUpdate([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeDiscardFromProject([In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterDiscardFromProject();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeConfirmMerged([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterConfirmMerged([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeConfirmSuperseded([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterConfirmSuperseded([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeLinkToMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterLinkToMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeUnlinkFromMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterUnlinkFromMaster([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeRequireMerge([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterRequireMerge([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeUndoMakeObsolete([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In][Out] ref bool Abort);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterUndoMakeObsolete([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
		/// <summary>
		/// RefDisplayName is an object marshaled as a VARIANT and passed in/out, so the handler may
		/// replace the display name before the reference is made.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeCreateReference([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object RefDisplayName, [In][Out] ref bool Abort);
		/// <summary>
		/// Gets the resulting AMDocRef as one object rather than the type, target and name the
		/// Before call received.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterCreateReference([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRef DocRef);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void BeforeDeleteReference([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRef DocRef, [In][Out] ref bool Abort);
		/// <summary>
		/// Mirrors the create pair: the Before call gets the AMDocRef, while this call gets its
		/// type, target and display name as separate values. This time RefDisplayName is passed by
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AfterDeleteReference([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [In][MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
	}

	/// <summary>
	/// FDual lets callers reach members either through the vtable or through IDispatch by DispId.
	/// FHidden hides the interface from type browsers. Window handles cross as a 32-bit int.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("80C4C1D5-88B5-429C-BC1C-3D3E13302253")]
	public interface IAMDocumentUI
	{
		/// <summary>
		/// AssID is optional with a default of 0, so C# callers that omit it pass 0.
		/// </summary>
		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateThumbnail([In] int hWnd, [In] FenveTor.IxvoRa.Interop.AMEdmUI.AMTMBUP_FLAGS UF, [In] int AssID = 0);

		/// <summary>
		/// The BSTR the component returns is marshaled into a .NET string.
		/// </summary>
		[DispId(1610743813)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string AutoRename([In] int hWnd);
	}
#pragma warning disable CS0108, CS0114
	[ComImport]
	[Guid("DCDFB04E-17FF-4395-B69C-958315ECEEC4")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMDocumentUI2 : IAMDocumentUI
	{
		/// <summary>
		/// The read-only indexer appears to COM as Thumbnail via IndexerName. It returns a raw
		/// IUnknown as object, which the caller must cast to the interface it needs.
		/// </summary>
		[IndexerName("Thumbnail")]
		[DispId(1610743808)]
		object this[[In] int hWnd, [In] FenveTor.IxvoRa.Interop.AMEdmUI.AMTMBUP_FLAGS UF]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}

		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateThumbnail([In] int hWnd, [In] FenveTor.IxvoRa.Interop.AMEdmUI.AMTMBUP_FLAGS UF, [In] int AssID = 0);

		/// <summary>
		/// Both accessors share one DispId, so IDispatch tells the get and the set apart by call
		/// kind. The setter's value is marked Optional.
		/// </summary>
		[DispId(1610743810)]
		string RedFile
		{
			[DispId(1610743810)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1610743810)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Optional]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only; the VARIANT_BOOL result is marshaled into a .NET bool.
		/// </summary>
		[DispId(1610743812)]
		bool IsRedlinesEmpty
		{
			[DispId(1610743812)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1610743813)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string AutoRename([In] int hWnd);

		/// <summary>
		/// Write-only: with no getter, C# code can assign Parent but cannot read it back.
		/// </summary>
		[DispId(1610809344)]
		int Parent
		{
			[DispId(1610809344)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Optional]
			set;
		}

		/// <summary>
		/// Both arguments and the result are typed as object and marshaled as IDispatch, so the
		/// compiler checks neither what is passed in nor what comes back.
		/// </summary>
		[DispId(1610809345)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object NewDocRef([In][MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In][MarshalAs(UnmanagedType.IDispatch)] object pRefType);

		/// <summary>
		/// The argument is a VARIANT passed by reference and the result is also a VARIANT, so
		/// callers must cast the returned object themselves.
		/// </summary>
		[DispId(1610809346)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Replacements([In][MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
	}

	/// <summary>
	/// Third version: adds the stream file calls while keeping the DispIds of the second
	/// version for the members it shares.
	/// </summary>
	[ComImport]
	[Guid("B0F19C63-9B9C-460A-99C4-C92F9BA5C8A3")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMDocumentUI3 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMDocumentUI2
	{
		/// <summary>
		/// Redeclares every IAMDocumentUI2 member in the same order with the same DispIds, keeping
		/// the vtable slots of the earlier interfaces before the new stream calls.
		/// </summary>
		[IndexerName("Thumbnail")]
		[DispId(1610743808)]
		object this[[In] int hWnd, [In] FenveTor.IxvoRa.Interop.AMEdmUI.AMTMBUP_FLAGS UF]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}

		/// <summary>
		/// Same signature and default AssID as in IAMDocumentUI2, so calls through either interface
		/// behave alike for callers that omit it.
		/// </summary>
		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateThumbnail([In] int hWnd, [In] FenveTor.IxvoRa.Interop.AMEdmUI.AMTMBUP_FLAGS UF, [In] int AssID = 0);

		/// <summary>
		/// Same DispId, accessor marshaling and Optional setter value as the IAMDocumentUI2
		/// declaration.
		/// </summary>
		[DispId(1610743810)]
		string RedFile
		{
			[DispId(1610743810)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1610743810)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Optional]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only, as in IAMDocumentUI2.
		/// </summary>
		[DispId(1610743812)]
		bool IsRedlinesEmpty
		{
			[DispId(1610743812)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Same DispId as in the two earlier interfaces, so late-bound AutoRename calls reach one
		/// member whichever interface is used.
		/// </summary>
		[DispId(1610743813)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string AutoRename([In] int hWnd);

		/// <summary>
		/// Still write-only here; no getter is added.
		/// </summary>
		[DispId(1610809344)]
		int Parent
		{
			[DispId(1610809344)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Optional]
			set;
		}

		/// <summary>
		/// Same IDispatch marshaling as in IAMDocumentUI2, so no parameter type is narrowed.
		/// </summary>
		[DispId(1610809345)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object NewDocRef([In][MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In][MarshalAs(UnmanagedType.IDispatch)] object pRefType);

		/// <summary>
		/// Same VARIANT in and out as the IAMDocumentUI2 declaration.
		/// </summary>
		[DispId(1610809346)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Replacements([In][MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);

		/// <summary>
		/// StreamName goes in as a BSTR and a BSTR comes back as a string. The DispIds of the two
		/// stream calls start a block above those of the redeclared members.
		/// </summary>
		[DispId(1610874880)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStreamFile([In][MarshalAs(UnmanagedType.BStr)] string StreamName);

		/// <summary>
		/// Takes the stream name and a file path, both as BSTRs, and returns nothing, so a caller
		/// learns of failure only through an exception from the interop layer.
		/// </summary>
		[DispId(1610874881)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PutStreamFile([In][MarshalAs(UnmanagedType.BStr)] string StreamName, [In][MarshalAs(UnmanagedType.BStr)] string File);
	}
#pragma warning restore CS0108, CS0114
}
