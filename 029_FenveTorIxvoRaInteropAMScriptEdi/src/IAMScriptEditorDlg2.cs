/*
 * Extends the editor dialog interface with string and int properties plus SetScriptHostEx.
 * Late-bound callers reach each member by the DispId given here. Early-bound calls use the
 * declaration order below as the vtable order, so moving a line changes which slot a call lands
 * on.
 */
using System;
using System.Runtime.InteropServices;               // DllImport
using System.Security;                              // SuppressUnmanagedCodeSecurity
using System.Collections.Generic;                   // List
using System.ComponentModel;                        // CancelEventArgs
using FenveTor.IxvoRa.Interop.AMScriptEditor;
namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("B091B3BA-7669-4202-B632-0F441B72C0E6")]
	[ComImport]
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	public interface IAMScriptEditorDlg2 : IAMScriptEditorDlg
	{
		[DispId(1)]
		new int DoModal([In] int hWnd);
		/// <summary>
		/// String properties cross as BSTRs: the marshaller allocates one on set, and on get it
		/// copies the returned BSTR into a .NET string and frees it.
		/// </summary>
		[DispId(2)]
		new string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(3)]
		new string CodeOrFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(4)]
		new int WarningOnExit { get; [param: In] set; }
		[DispId(5)]
		new int FileAsSource { get; [param: In] set; }
		[DispId(6)]
		new void SetScriptHost([In] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);
		[DispId(7)]
		new int HelpButton { get; [param: In] set; }
		[DispId(8)]
		new string CustomPropsName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Leaving out CloneID passes -1.
        /// </summary>
        [DispId(1610809344)]
        new void SetScriptHostEx([In] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In] int CloneID = -1);
	}
}
