/*
 * Declares a third dialog interface whose body repeats IAMScriptEditorDlg2's members in the same
 * order with the same DispIds and adds none, so only its Guid differs. Casting a COM object to it
 * makes the runtime query that Guid. The cast throws InvalidCastException if the component does
 * not implement it.
 */
using System;
using System.Runtime.InteropServices;               // DllImport
using System.Security;                              // SuppressUnmanagedCodeSecurity
using System.Collections.Generic;                   // List
using System.ComponentModel;                        // CancelEventArgs
using FenveTor.IxvoRa.Interop.AMScriptEditor;
namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("882F3373-C23B-4E34-8470-1D62D0FA6C56")]
	[TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual))]
	[ComImport]
	public interface IAMScriptEditorDlg3 : IAMScriptEditorDlg2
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
        /// <summary>
        /// The -1 default for CloneID is copied into each caller at compile time, so changing it
        /// here affects only code compiled afterwards.
        /// </summary>
        [DispId(1610809344)]
        new void SetScriptHostEx([In] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In] int CloneID = -1);

	}
}
