/*
 * Declares the basic script-editor dialog as a dual COM interface with two members. The runtime
 * finds it on a COM object by the Guid below, and the later dialog interfaces build on it.
 */
using System;
using System.Runtime.InteropServices;               // DllImport
using System.Security;                              // SuppressUnmanagedCodeSecurity
using System.Collections.Generic;                   // List
using System.ComponentModel;                        // CancelEventArgs
using FenveTor.IxvoRa.Interop.AMScriptEditor;
namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	[Guid("3210A062-CFE1-4F7B-A859-0CF2E9DB0998")]
	[ComImport]
	public interface IAMScriptEditorDlg
	{
		[DispId(1)]
		int DoModal([In] int hWnd);
		[DispId(6)]
		void SetScriptHost([In] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);
	}
}
