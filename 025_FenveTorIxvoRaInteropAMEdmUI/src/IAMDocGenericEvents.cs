/*
 * Declares an IUnknown-based COM callback interface through which native code reports many
 * document operations to a sink. Most operations come as sets of four calls, and some sets pass
 * extra arguments only in their middle calls. Arguments are marshalled as BSTR strings, COM
 * interface pointers, an enum, an integer and VARIANT or IDispatch values. Since binding is by
 * vtable, the member order and the Guid must match the native definition.
 */
using FenveTor.IxvoRa.Interop.AMEdm;
using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	[Guid("9EFA2140-80FA-41AD-8E4F-3D4710C56FA6")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface IAMDocGenericEvents
	{
		/// <summary>
		/// NewName is marshalled as a BSTR and marked In only, so changes the sink makes to the
		/// string are not returned to the caller.
		/// </summary>
		void InitializeRename([MarshalAs(UnmanagedType.BStr)] [In] string NewName);

		void BeforeRename([MarshalAs(UnmanagedType.BStr)] [In] string NewName);

		void AfterRename([MarshalAs(UnmanagedType.BStr)] [In] string NewName);

		void TerminateRename([MarshalAs(UnmanagedType.BStr)] [In] string NewName);

		void InitializeDelete();

		void BeforeDelete();

		void AfterDelete();

		void TerminateDelete();

		void InitializeOpenInApplication([MarshalAs(UnmanagedType.BStr)] [In] string AppName);

		void BeforeOpenInApplication([MarshalAs(UnmanagedType.BStr)] [In] string AppName);

		void AfterOpenInApplication([MarshalAs(UnmanagedType.BStr)] [In] string AppName);

		void TerminateOpenInApplication([MarshalAs(UnmanagedType.BStr)] [In] string AppName);

		/// <summary>
		/// ComAliasName only records the type-library name of the enum; the value is passed as the
		/// plain enum.
		/// </summary>
		void InitializeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] [In] AMIMPORT_TYPE Action);

		/// <summary>
		/// DocType arrives as a COM interface pointer, and both strings arrive as BSTRs, all input
		/// only.
		/// </summary>
		void BeforeNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] [In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr)] [In] string SourceFile, [MarshalAs(UnmanagedType.Interface)] [In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr)] [In] string DocTemplate);

		void AfterNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] [In] AMIMPORT_TYPE Action, [MarshalAs(UnmanagedType.BStr)] [In] string SourceFile, [MarshalAs(UnmanagedType.Interface)] [In] AMDocumentType DocType, [MarshalAs(UnmanagedType.BStr)] [In] string DocTemplate);

		void TerminateNewDocument([ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] [In] AMIMPORT_TYPE Action);

		void InitializePrint();

		void BeforePrint();

		void AfterPrint();

		void TerminatePrint();

		void BeforeEditRedlines();

		void AfterEditRedlines();

		void InitializeCalculateFileName();

		void BeforeCalculateFileName();

		void AfterCalculateFileName();

		void TerminateCalculateFileName();

		void InitializeChangeDocumentType();

		/// <summary>
		/// This call receives the new type, while the matching After call receives the old type
		/// instead.
		/// </summary>
		void BeforeChangeDocumentType([MarshalAs(UnmanagedType.Interface)] [In] AMDocumentType NewType);

		void AfterChangeDocumentType([MarshalAs(UnmanagedType.Interface)] [In] AMDocumentType OldType);

		void TerminateChangeDocumentType();

		void BeforeReplaceContent([MarshalAs(UnmanagedType.BStr)] [In] string SourceFile);

		void AfterReplaceContent([MarshalAs(UnmanagedType.BStr)] [In] string SourceFile);

		void InitializePrepareForOffline();

		void BeforePrepareForOffline();

		void AfterPrepareForOffline();

		void TerminatePrepareForOffline();

		void InitializeUpdateThumbnail();

		void BeforeUpdateThumbnail();

		void AfterUpdateThumbnail();

		void TerminateUpdateThumbnail();

		/// <summary>
		/// PropCommand is a bare 32-bit integer with no enum type, so the marshaller checks no
		/// range.
		/// </summary>
		void OnProperties([In] int PropCommand);

		/// <summary>
		/// Batch reaches the sink as a late-bound IDispatch object. CmdID is a by-reference VARIANT
		/// marked only In, so the marshaller copies it in but is not asked to copy changes back.
		/// </summary>
		void PrepareCommand([MarshalAs(UnmanagedType.IDispatch)] [In] object Batch, [MarshalAs(UnmanagedType.Struct)] [In] ref object CmdID);
	}
}
