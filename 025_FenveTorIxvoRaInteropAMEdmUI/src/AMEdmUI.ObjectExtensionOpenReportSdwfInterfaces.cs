/*
 * Declares managed views of existing COM interfaces, fixing each one's GUID, its DispIds and how
 * every argument crosses the boundary: strings as BSTR, objects as IDispatch or VARIANT, and flags
 * by reference. Most interfaces are dual, so they can be called through the vtable or by DispId,
 * while IAMOpenLic and IAMOpenNavigate derive from IUnknown only and are reached purely by vtable
 * slot. Three derived interfaces (IAMObjectExtensionEx, IAMReportUI2, IAMSDWFExtender2) repeat
 * their base members in the same order before adding their own, so that the derived vtable starts
 * with the base slots. No type here holds state or runs code; behaviour lives entirely in the COM
 * objects behind them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{

	/// <summary>
	/// For a ComImport interface, vtable slots follow declaration order, so moving or removing any
	/// member here shifts every later slot and breaks calls made through the vtable.
	/// </summary>
	[ComImport]
	[Guid("EDE2C5E0-FA86-11D3-A4FB-00E0291B82AD")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMObjectExtension
	{
	    /// <summary>
	    /// Only a getter is declared, so the IDispatch object can be read but not replaced from
	    /// managed code.
	    /// </summary>
	    [DispId(1610743808)]
		object WizardPages {[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

	    /// <summary>
	    /// Each call yields two results, the BSTR return value and the out flag Valid, which the
	    /// callee writes and never reads from the caller.
	    /// </summary>
	    [DispId(1610743809)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string CalculateDisplayName(out bool Valid);

	    [DispId(1610743810)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string CalculateLocation([In, MarshalAs(UnmanagedType.BStr)] string DefaultLocation, out bool Valid);

	    /// <summary>
	    /// The three flags are [In, Out] by reference: the caller's values go in, and whatever the
	    /// implementation leaves in them is copied back, so one call both receives and returns each
	    /// flag.
	    /// </summary>
	    [DispId(1610743811)]
		void BeforeWizard([In, Out] ref bool CalculateDisplayName, [In, Out] ref bool CaculateLocation, [In, Out] ref bool Abort);

	    [DispId(1610743812)]
		void AfterWizard();

	    [DispId(1610743813)]
		void BeforeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName, [In, Out] ref bool Abort);

	    [DispId(1610743814)]
		void AfterRename();

	    [DispId(1610743815)]
		void BeforeDelete([In, Out] ref bool Abort);

	    [DispId(1610743816)]
		void AfterDelete();

	    /// <summary>
	    /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so Verb may carry
	    /// any VARIANT-compatible value and not only an interface pointer.
	    /// </summary>
	    [DispId(1610743817)]
		void BeforeInvoke([In, MarshalAs(UnmanagedType.Struct)] object Verb, [In, Out] ref bool Abort);

	    [DispId(1610743818)]
		void AfterInvoke();

	}

	/// <summary>
	/// A ComImport interface's vtable is built only from the members declared on it, not from
	/// inherited ones, so every base member is redeclared with new, in the same order and with the
	/// same DispId, ahead of the added member; dropping one would misalign BeforeWizardEx.
	/// </summary>
	[ComImport]
	[Guid("D4E894F4-E5F2-4816-9398-54D837ACE6D7")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMObjectExtensionEx : IAMObjectExtension
	{
	    [DispId(1610743808)]
		new object WizardPages {[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

	    [DispId(1610743809)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string CalculateDisplayName(out bool Valid);

	    [DispId(1610743810)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string CalculateLocation([In, MarshalAs(UnmanagedType.BStr)] string DefaultLocation, out bool Valid);

	    [DispId(1610743811)]
		new void BeforeWizard([In, Out] ref bool CalculateDisplayName, [In, Out] ref bool CaculateLocation, [In, Out] ref bool Abort);

	    [DispId(1610743812)]
		new void AfterWizard();

	    [DispId(1610743813)]
		new void BeforeRename([In, MarshalAs(UnmanagedType.BStr)] string NewName, [In, Out] ref bool Abort);

	    [DispId(1610743814)]
		new void AfterRename();

	    [DispId(1610743815)]
		new void BeforeDelete([In, Out] ref bool Abort);

	    [DispId(1610743816)]
		new void AfterDelete();

	    [DispId(1610743817)]
		new void BeforeInvoke([In, MarshalAs(UnmanagedType.Struct)] object Verb, [In, Out] ref bool Abort);

	    [DispId(1610743818)]
		new void AfterInvoke();

	    /// <summary>
	    /// The DispId here comes from a separate range starting at 1610809344, apart from the
	    /// inherited range starting at 1610743808, so it cannot collide with a base member. It
	    /// takes the same three by-reference flags as BeforeWizard, with an IDispatch ParentFolder
	    /// placed first.
	    /// </summary>
	    [DispId(1610809344)]
		void BeforeWizardEx([In, MarshalAs(UnmanagedType.IDispatch)] object ParentFolder, [In, Out] ref bool CalculateDisplayName, [In, Out] ref bool CaculateLocation, [In, Out] ref bool Abort);
	}

	/// <summary>
	/// This interface is IUnknown-only and hidden in the type library, so there are no DispIds and
	/// no late binding; the order of the two methods is the whole calling contract.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[Guid("02332F85-9B58-463B-A310-BDA5EB1FB199")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMOpenLic
	{
		void CheckOfficeLicense([In, MarshalAs(UnmanagedType.BStr)] string bstrPathCode, [In, MarshalAs(UnmanagedType.IDispatch)] object lpVaultLink);

		void SetPatchCode([In, MarshalAs(UnmanagedType.BStr)] string bstrPathCode);

	}

    /// <summary>
    /// This is also IUnknown-only, a single vtable slot taking one BSTR.
    /// </summary>
    [ComImport]
    [Guid("67D80433-C8DD-4B83-993C-D93E4829AD31")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMOpenNavigate
	{
		void Navigate([In, MarshalAs(UnmanagedType.BStr)] string bstrDocID);

	}

	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("60B8D1F5-D3C3-4E85-8E5E-8DFF5A5A71EF")]
	public interface IAMOpenUI
	{
	    /// <summary>
	    /// The window handle and flags are passed as 32-bit ints. DispIds 1 and 4 are not
	    /// consecutive, which doesn't matter for dispatch lookup, but vtable calls still depend on
	    /// declaration order.
	    /// </summary>
	    [DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FileDlg([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpVaultLink, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] int lFlags);

	    [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
		string GetSaveOpenFileName([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpVaultLink, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] int Flags, [In, MarshalAs(UnmanagedType.BStr)] string lpszFiler);

	}

	/// <summary>
	/// All four properties are setter-only, so values can be pushed in but never read back through
	/// this interface. DataRow travels as a VARIANT, Columns as IDispatch and the two counts as
	/// plain ints.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FDispatchable)]
	[Guid("DE929A4E-1494-43FB-A643-F67489F3736F")]
	public interface IAMReportRecord
	{
	    [DispId(1)]
		object DataRow {[DispId(1), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.Struct), In] set; }

	    [DispId(2)]
		object Columns {[DispId(2), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.IDispatch), In] set; }

	    [DispId(3)]
		int CalculatedColumns {[DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

	    [DispId(4)]
		int DocumentIndex {[DispId(4), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

	}

	[ComImport]
	[Guid("E9B7F4F6-443C-11D3-A415-00E0291B82AD")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMReportUI
	{
	    /// <summary>
	    /// The property and both accessors carry the same DispId, so the getter and setter map to
	    /// one dispatch member, each marshaling an IDispatch.
	    /// </summary>
	    [DispId(1610743808)]
		object ScriptHost
		{
			[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

	    [DispId(1)]
		void Init([In, MarshalAs(UnmanagedType.IDispatch)] object lpReport, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRepository, [In, MarshalAs(UnmanagedType.IDispatch)] object lpAMServices);

	    [DispId(2)]
		int DocumentCount {[DispId(2), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

	    [DispId(3)]
		string FileName {[DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }

	    /// <summary>
	    /// The result is get-only and returned as a bare object. Casting it to IAMReportRecord
	    /// makes the runtime query the COM object for that interface, which fails if the object
	    /// lacks it.
	    /// </summary>
	    [DispId(4)]
        object ReportRecord {[DispId(4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

	    [DispId(5)]
		string Format {[DispId(5), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }

	}

	/// <summary>
	/// The base members are redeclared in order with the same DispIds so both interfaces map them
	/// to the same dispatch members. The added members follow after the redeclared base members.
	/// </summary>
	[ComImport]
	[Guid("2A2B9913-8007-4482-96D1-FCC5CCF7777F")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMReportUI2 : IAMReportUI
	{
	    [DispId(1610743808)]
		new object ScriptHost
		{
			[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		/// <summary>
		/// These SuppressMessage attributes only silence code analysis warnings; they don't change
		/// marshaling or slot layout.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId="2#")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2#")]
		[DispId(1)]
		new void Init([In, MarshalAs(UnmanagedType.IDispatch)] object lpReport, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRepository, [In, MarshalAs(UnmanagedType.IDispatch)] object lpAMServices);

	    [DispId(2)]
		new int DocumentCount {[DispId(2), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

	    [DispId(3)]
		new string FileName {[DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }

	    [DispId(4)]
		new object ReportRecord {[DispId(4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

	    [DispId(5)]
		new string Format {[DispId(5), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }

	    /// <summary>
	    /// The call returns two values: an IDispatch object and the integer written to CloneID.
	    /// </summary>
	    [DispId(1610809344)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="0#")]
        [return: MarshalAs(UnmanagedType.IDispatch)] object GetScriptClone(out int CloneID);

	    /// <summary>
	    /// Exp goes in as a BSTR and the result comes back as a VARIANT, so the managed type of the
	    /// returned object depends on what the implementation puts in it.
	    /// </summary>
	    [DispId(1610809345)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object EvaluateExp([In, MarshalAs(UnmanagedType.BStr)] string Exp);

	}

	[ComImport]
	[Guid("C26DF8A5-746B-4199-92D4-CB136E48B3A3")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMSDWFExtender
	{
		/// <summary>
		/// Document is marshaled as a plain interface pointer rather than IDispatch. ParentWindow
		/// defaults to 0 when omitted, and IDispatchConstant makes an omitted Services default to a
		/// null IDispatch.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId="2#")]
		[DispId(1610743808)]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#")]
		void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentWorkFlow Document, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);

	    /// <summary>
	    /// TargetState is an enum passed by value, so it marshals as its underlying integer.
	    /// </summary>
	    [DispId(1610743809)]
		void ChangeState([In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, MarshalAs(UnmanagedType.BStr)] string Person);

	    [DispId(1610743810)]
		void ChangeToDoPerson([In, MarshalAs(UnmanagedType.BStr)] string Person, [In, MarshalAs(UnmanagedType.BStr)] string Comment);

	    [DispId(1610743811)]
		void ChangeManager([MarshalAs(UnmanagedType.BStr)] string Person);

	    [DispId(1610743812)]
		void Revoke();
	}

	/// <summary>
	/// All five base members are repeated here in order with their DispIds, including ChangeState,
	/// ChangeToDoPerson and ChangeManager, so the derived vtable keeps every base slot ahead of
	/// RunChangeStateWizard.
	/// </summary>
	[ComImport]
	[Guid("CEB08F02-2F23-4430-8B46-9ACF0A8705E8")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAMSDWFExtender2 : IAMSDWFExtender
	{

		[DispId(1610743808)]
		[SuppressMessage("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId="2#")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#")]
		new void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentWorkFlow Document, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);

	    [DispId(1610743809)]
		void ChangeState([In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, [In, MarshalAs(UnmanagedType.BStr)] string Comment, [In, MarshalAs(UnmanagedType.BStr)] string Person);

	    [DispId(1610743810)]
		void ChangeToDoPerson([In, MarshalAs(UnmanagedType.BStr)] string Person, [In, MarshalAs(UnmanagedType.BStr)] string Comment);

	    [DispId(1610743811)]
		void ChangeManager([MarshalAs(UnmanagedType.BStr)] string Person);

	    [DispId(1610743812)]
		new void Revoke();

	    /// <summary>
	    /// Flags is [In, Out] by reference, so the caller's value is sent in and the value left by
	    /// the implementation is copied back. The suppression's MessageId names parameter index 1,
	    /// which is Flags.
	    /// </summary>
	    [DispId(1610809344)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="1#")]
        void RunChangeStateWizard([In] FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES TargetState, [In, Out] ref int Flags);
	}
}
