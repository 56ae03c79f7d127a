/*
 * Declares the fourth dialog interface, which repeats IAMScriptEditorDlg3's members in the same
 * order with the same DispIds and appends ReadOnly as its only new member. ReadOnly's slot comes
 * after every inherited one. Any further members belong below it, not between the redeclared ones,
 * so that earlier slots keep their places.
 */
using System;
using System.Runtime.InteropServices;               // DllImport
using System.Security;                              // SuppressUnmanagedCodeSecurity
using System.Collections.Generic;                   // List
using System.ComponentModel;                        // CancelEventArgs
using FenveTor.IxvoRa.Interop.AMScriptEditor;
namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("46FD6250-C64A-4576-82AB-B09423E032D5")]
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	[ComImport]
	public interface IAMScriptEditorDlg4 : IAMScriptEditorDlg3
	{
		[DispId(1)]
		new int DoModal([In] int hWnd);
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
        [DispId(1610809344)]
        new void SetScriptHostEx([In] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In] int CloneID = -1);
		/// <summary>
		/// Declared without new because no base interface has a ReadOnly member; its int value
		/// passes to and from the component as is.
		/// </summary>
		[DispId(1610874880)]
		int ReadOnly { get; [param: In] set; }
	
    }

}
