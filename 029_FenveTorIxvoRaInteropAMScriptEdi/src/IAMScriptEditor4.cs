/*
 * Declares the fourth script-editor interface as a dual COM interface. Casting a COM object to it
 * makes the runtime ask the component for the Guid below. Early-bound calls then use the vtable in
 * declaration order, and late-bound callers reach the same members by DispId. Every member is
 * redeclared with new, so the order here, not inheritance, fixes each slot. Because no member sets
 * PreserveSig, a failing HRESULT surfaces as an exception.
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
	[Guid("3A750615-D2E4-4891-AA7B-85DFAF6546D8")]
	[ComImport]
	public interface IAMScriptEditor4 : IAMScriptEditor3
	{
		[DispId(1)]
		new void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName);
		[DispId(2)]
		new int StatusBar { get; [param: In] set; }
		[DispId(3)]
		new void SaveToFile([In] [MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(4)]
		new string ScriptText { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(5)]
		new int InstantColoring { get; [param: In] set; }
		[DispId(6)]
		new int InstantValidation { get; [param: In] set; }
		[DispId(7)]
		new int ExpressionMode { get; [param: In] set; }
		[DispId(8)]
		new int JumpToError { get; [param: In] set; }
		[DispId(9)]
		new void SetPrototype([In] int fFunc, [In] [MarshalAs(UnmanagedType.BStr)] string bstrName, [In] int lParams);
		[DispId(10)]
		new int AutoIndent { get; [param: In] set; }
		[DispId(11)]
		new void SetCaretPos([In] int lLine, [In] int lPos);
		[DispId(12)]
		new void SetScriptHost([In] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);
		[DispId(13)]
		new int Modified { get; }
		[DispId(14)]
		new int UseValidation { get; [param: In]
			set; }
		[DispId(15)]
		new string CustomPropsName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(16)]
		new void ResetPrototypeInfo();
		/// <summary>
		/// UnmanagedType.Struct makes vInterface travel as a VARIANT rather than as an interface
		/// pointer.
		/// </summary>
		[DispId(17)]
		new void AddPrototypeInfo([In] [MarshalAs(UnmanagedType.BStr)] string bstrDisplayName, [In] [MarshalAs(UnmanagedType.BStr)] string bstrPrefix, [MarshalAs(UnmanagedType.Struct)] [In] object vInterface);
		[DispId(18)]
		new void SetPrototypeTLB([In] [MarshalAs(UnmanagedType.BStr)] string bstrLIBId, [In] short wVerMajor, [In] short wVerMinor);
        [DispId(19)]
        new void BuildPrototypeList();
        [DispId(1610809344)]
        new void SetObjectBrowserFilter([In] int Mask);
        [DispId(1610809345)]
        new void SetReadOnlyMode([In] bool fReadOnly);
        /// <summary>
        /// Omitting CloneID makes the C# compiler pass -1 at the call site, so the default lives in
        /// the caller's code.
        /// </summary>
        [DispId(1610874880)]
        new void SetScriptHostEx([In] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In] int CloneID = -1);
        [DispId(1610940416)]
        new void SetCurrentItem([In] [MarshalAs(UnmanagedType.BStr)] string newVal, [In] AMNamedItemsFlags ItemType);
        /// <summary>
        /// Both the BSTR return value and ItemType, filled through the out parameter, come from the
        /// same call.
        /// </summary>
        [DispId(1610940417)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetCurrentItem(out AMNamedItemsFlags ItemType);

	}

}
