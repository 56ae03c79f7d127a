/*
 * Declares a managed wrapper for a COM coclass. Creating an instance activates the registered COM
 * object named by the Guid attribute, and every method is an extern runtime stub whose call the
 * interop layer forwards to that single underlying object. The members fall into one block of
 * public virtual methods and four blocks of explicit interface implementations that repeat the
 * same signatures for IAMEdmComDlg2 through IAMEdmComDlg5, so a call through any of those
 * interfaces reaches the COM object with identical marshalling. Arguments cross the boundary as
 * IDispatch pointers, VARIANTs, BSTRs and 32-bit integers, as each MarshalAs attribute states, and
 * results come back either as an IDispatch return value or, for RunDialogEx, through an in/out
 * VARIANT. The code imposes no call order: each method is a self-contained call on the same COM
 * instance, and none uses PreserveSig, so a failing HRESULT surfaces as a managed exception rather
 * than a return code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	/// <summary>
	/// ComImport together with Guid makes `new AMEdmComDlgClass()` create the COM object through
	/// that class id instead of running managed construction code, so construction fails if nothing
	/// is registered under it. The ComSourceInterfaces string lists outgoing event interface names
	/// separated by null characters and ends in a double null, and the runtime uses it to find the
	/// event interface to connect. ClassInterfaceType.None means no class interface is generated,
	/// so COM clients reach this object only through the interfaces listed after the colon.
	/// FCanCreate marks the type as creatable.
	/// </summary>
	[ComImport]
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmComDlgEvents\0\0")]
	[Guid("307B2FA0-8556-11D3-A455-00E0291B82AD")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class AMEdmComDlgClass : IAMEdmComDlg, AMEdmComDlg, IAMEdmComDlgEvents_Event, IAMEdmComDlg2, IAMEdmComDlg3, IAMEdmComDlg4, IAMEdmComDlg5
	{
		/// <summary>
		/// The target object is marshalled as an IDispatch pointer, and the parent window travels
		/// as a plain 32-bit int rather than an IntPtr. When a caller omits AMServices, the
		/// IDispatchConstant attribute makes the omitted argument a null IDispatch. Flags defaults
		/// to 0. The DispId values in this first block climb by one, from 0x60020000 on Properties
		/// to 0x60020008 on Revisions, and late-bound IDispatch callers use them. No member after
		/// Revisions carries a DispId.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020000)]
		public virtual extern void Properties([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Type is an AMEDM_DLG_TYPE value and crosses the boundary as that enum's integer. The
		/// dialog's result is returned as an IDispatch pointer wrapped in a plain object, so
		/// callers must cast it to the interface they expect. It is null when the COM side returns
		/// no object. RunDialogEx takes the same inputs but requires AMServices and Flags and hands
		/// back its result through a by-reference VARIANT instead.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020001)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object RunDialog([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// This is the only method here that takes a strongly typed repository. It is marshalled as
		/// a specific COM interface pointer (UnmanagedType.Interface), not as IDispatch. ExtDllFile
		/// is converted to a BSTR for the call. None of the three parameters is optional, and the
		/// method has no AMServices or Flags argument, so callers must supply every value.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020002)]
		public virtual extern void RegisterExtensions([In]  int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)]  AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)]  string ExtDllFile);
		/// <summary>
		/// Permissions takes only the object and the parent window. It has no AMServices or Flags
		/// argument, so no defaulting applies. Roles has the same two-argument shape under the
		/// parameter name hParentWindow.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020003)]
		public virtual extern void Permissions([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow);
		/// <summary>
		/// References has the same shape as Properties: the document goes as IDispatch, the window
		/// as int, AMServices defaults to a null IDispatch and Flags to 0. It returns nothing, so
		/// an HRESULT failure that becomes an exception is the only outcome the caller can observe.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020004)]
		public virtual extern void References([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Both documents are passed as VARIANTs by reference, each with a null default. Because
		/// they are marked [In] only, only the caller-to-callee direction is marshalled, so
		/// anything the COM side writes into Document1 or Document2 is not copied back to the
		/// caller's variables. AMServices follows the two by-ref parameters and is not passed by
		/// reference.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020005)]
		public virtual extern void Compare([In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// View passes the document as an IDispatch pointer. ViewEx instead accepts any VARIANT by
		/// reference, so a value that is not a dispatch object can only be used through ViewEx.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020006)]
		public virtual extern void View([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// DraftPrint has the same four-parameter shape as View and returns nothing. Callers
		/// therefore learn only success or an exception from it.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020007)]
		public virtual extern void DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Revisions closes the DispId block at 0x60020008. Its parameters match those of View and
		/// DraftPrint.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[DispId(0x60020008)]
		public virtual extern void Revisions([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Explicit implementations bind IAMEdmComDlg2's own slots. A call made through an
		/// IAMEdmComDlg2 reference lands here, not on the public virtual Properties, yet both
		/// forward to the same COM object. Because the interface member is matched by signature,
		/// each parameter type, default and marshalling attribute in these copies must stay
		/// identical to the interface's declaration.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.Properties([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// This block has no DispId attributes. The IAMEdmComDlg2 copy of RunDialog still returns
		/// the dialog result as an IDispatch-marshalled object, exactly as the public version does.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg2.RunDialog([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// The explicit RegisterExtensions keeps the interface-pointer marshalling for Repository
		/// and the BSTR conversion for ExtDllFile. This way a call made through IAMEdmComDlg2 sends
		/// the COM object the same wire types as the public method.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.RegisterExtensions([In]  int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)]  AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)]  string ExtDllFile);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.Permissions([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.References([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// The IAMEdmComDlg2 copy of Compare keeps both documents as [In]-only by-reference
		/// VARIANTs. As in the public method, changes the COM side makes to them are not returned.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.Compare([In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.View([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg2.Revisions([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Collections returns an IDispatch-marshalled object as its result. It has explicit
		/// counterparts in the IAMEdmComDlg3, IAMEdmComDlg4 and IAMEdmComDlg5 blocks, and this
		/// public method implicitly satisfies any other listed interface that declares the same
		/// signature.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern object Collections([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Users follows the same pattern as Collections: the object goes as IDispatch, AMServices
		/// defaults to a null IDispatch, Flags defaults to 0, and the dialog's result comes back as
		/// an object the caller must cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern object Users([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// Baselines returns its result the same way. A null return reaches the caller as a null
		/// reference, not as an exception.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern object Baselines([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// DocTypes is the last of the four IDispatch-returning methods that share this signature,
		/// and their explicit copies appear in each later block.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern object DocTypes([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// The window parameter here is named hParentWindow but is still a 32-bit int. PropertyPage
		/// has five parameters, and the last three are optional. When PageName is omitted, the
		/// literal "0" string is converted to a BSTR and passed, not a null.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)]  string PageName = "0");
		/// <summary>
		/// Roles takes only the object and the window. RolesEx adds an optional AMServices but
		/// still has no Flags.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void Roles([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow);
		/// <summary>
		/// The IAMEdmComDlg3 block repeats every member up to Roles. Each explicit copy binds that
		/// interface's slot to the same COM call the public method makes.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.Properties([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg3.RunDialog([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.RegisterExtensions([In]  int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)]  AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)]  string ExtDllFile);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.Permissions([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.References([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.Compare([In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.View([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.Revisions([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg3.Collections([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg3.Users([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg3.Baselines([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg3.DocTypes([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// The IAMEdmComDlg3 copy keeps the "0" default for PageName. A caller that omits PageName
		/// through this interface therefore sends the same string as one calling the public method.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)]  string PageName = "0");
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg3.Roles([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow);
		/// <summary>
		/// Unlike the other methods, Flags here is declared with Optional and
		/// DefaultParameterValue(0) instead of "= 0", which gives callers the same default. Scope
		/// is an optional VARIANT with no default value. When it is omitted, Type.Missing is
		/// passed, which reaches the COM side as a "parameter not found" VARIANT rather than an
		/// empty one.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern object Reports([In, MarshalAs(UnmanagedType.IDispatch)]  object Repository, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [Optional, In, DefaultParameterValue(0)]  int Flags, [Optional, In, MarshalAs(UnmanagedType.Struct)]  object Scope);
		/// <summary>
		/// RolesEx takes the same object and window as Roles plus an optional AMServices that
		/// defaults to a null IDispatch. It has no Flags argument.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void RolesEx([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices);
		/// <summary>
		/// The IAMEdmComDlg4 block repeats all earlier members and adds Reports and RolesEx. The
		/// set of signatures each later interface carries therefore grows block by block.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.Properties([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.RunDialog([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.RegisterExtensions([In]  int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)]  AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)]  string ExtDllFile);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.Permissions([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.References([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.Compare([In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.View([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.Revisions([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.Collections([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.Users([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.Baselines([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.DocTypes([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)]  string PageName = "0");
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.Roles([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow);
		/// <summary>
		/// The IAMEdmComDlg4 copy of Reports must keep Scope optional without a default. That keeps
		/// the Type.Missing behaviour for omitted scopes when callers go through this interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg4.Reports([In, MarshalAs(UnmanagedType.IDispatch)]  object Repository, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [Optional, In, DefaultParameterValue(0)]  int Flags, [Optional, In, MarshalAs(UnmanagedType.Struct)]  object Scope);
		/// <summary>
		/// Explicit RolesEx for IAMEdmComDlg4 keeps the three-parameter shape, with AMServices
		/// optional.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg4.RolesEx([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices);
		/// <summary>
		/// RunDialogEx is the only method that returns data through a parameter. pvar is an [In,
		/// Out] VARIANT by reference, so the caller's value is sent in and whatever the COM side
		/// leaves in it is copied back after the call. AMServices and Flags have no defaults here,
		/// so callers must pass both; a null AMServices travels as a null IDispatch pointer.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void RunDialogEx([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)]  object AMServices, [In]  int Flags, [In, Out, MarshalAs(UnmanagedType.Struct)]  ref object pvar);
		/// <summary>
		/// The IAMEdmComDlg5 block repeats every member from Properties through RolesEx and adds
		/// its own copy of RunDialogEx. It is the longest of the explicit blocks.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.Properties([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.RunDialog([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.RegisterExtensions([In]  int ParentWindow, [In, MarshalAs(UnmanagedType.Interface)]  AMDocumentRepository Repository, [In, MarshalAs(UnmanagedType.BStr)]  string ExtDllFile);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.Permissions([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.References([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.Compare([In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document1, [Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue(null)] ref object Document2, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.View([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.DraftPrint([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.Revisions([In, MarshalAs(UnmanagedType.IDispatch)]  object Document, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.Collections([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.Users([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.Baselines([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.DocTypes([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
		/// <summary>
		/// The IAMEdmComDlg5 copy of PropertyPage keeps the same defaults as the public method:
		/// Flags 0 and PageName "0".
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.PropertyPage([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0, [In, MarshalAs(UnmanagedType.BStr)]  string PageName = "0");
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.Roles([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow);
		/// <summary>
		/// The IAMEdmComDlg5 copy of Reports keeps the Optional/DefaultParameterValue form for
		/// Flags and the default-less optional Scope.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern object IAMEdmComDlg5.Reports([In, MarshalAs(UnmanagedType.IDispatch)]  object Repository, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [Optional, In, DefaultParameterValue(0)]  int Flags, [Optional, In, MarshalAs(UnmanagedType.Struct)]  object Scope);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.RolesEx([In, MarshalAs(UnmanagedType.IDispatch)]  object Object, [In]  int hParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices);
		/// <summary>
		/// The explicit RunDialogEx for IAMEdmComDlg5 must keep pvar as [In, Out]. Otherwise a call
		/// made through this interface would no longer copy the dialog's result back to the
		/// caller's variable.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		extern void IAMEdmComDlg5.RunDialogEx([In, MarshalAs(UnmanagedType.IDispatch)]  object HostObject, [In]  AMEDM_DLG_TYPE Type, [In]  int ParentWindow, [In, MarshalAs(UnmanagedType.IDispatch)]  object AMServices, [In]  int Flags, [In, Out, MarshalAs(UnmanagedType.Struct)]  ref object pvar);
		/// <summary>
		/// ViewEx takes the object as a VARIANT by reference, so it accepts values other than
		/// dispatch objects. Being [In] only, it does not return changes the COM side makes to that
		/// VARIANT. No explicit copy of ViewEx appears in this class, so this public method is the
		/// implementation for any listed interface that declares it. AMServices and Flags default
		/// as in View.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void ViewEx([In, MarshalAs(UnmanagedType.Struct)]  ref object Object, [In]  int ParentWindow, [Optional, In, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant]  object AMServices, [In]  int Flags = 0);
	}
}
