/*
 * Declares managed bindings to a COM script host: a bit-flag enum and a ComImport class whose Guid
 * lets the runtime create the COM object when the class is constructed with new. No method has a
 * managed body; ComImport together with InternalCall makes the runtime forward each call to the
 * COM object through the interfaces the class lists. Overloads taking an int id repeat the id-less
 * calls with that number added in front. The IAMMScriptHost4 members are explicit implementations,
 * reached only through a reference of that interface type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	/// <summary>
	/// Each member is a distinct power of two, so values combine with bitwise OR; for example
	/// ISVISIBLE | ISSOURCE gives 2 | 4 = 6. There is no Flags attribute, so ToString on a combined
	/// value prints the number rather than the member names.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public enum AMNamedItemsFlags
	{
		AM_SCRIPTITEM_ISVISIBLE = 2,
		AM_SCRIPTITEM_ISSOURCE = 4,
		AM_SCRIPTITEM_GLOBALMEMBERS = 8,
		AM_SCRIPTITEM_ISPERSISTENT = 64,
		AM_SCRIPTITEM_CODEONLY = 512,
		AM_SCRIPTITEM_NOCODE = 1024,
		AM_SCRIPTITEM_VBGLOBALMEMBERS = 4096,
		AM_SCRIPTITEM_FUNCTIONS = 65536,
		AM_SCRIPTITEM_TYPEONLY = 131072
	}

	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so the COM object is reached
	/// only through the five interfaces listed below.
	/// </summary>
	[Guid("F25500AB-B63D-4D72-B01E-7EB91A75CEF8")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class AMMScriptHostClass : IAMMScriptHost, AMMScriptHost, IAMMScriptHost2, IAMMScriptHost3, IAMMScriptHost4
	{
		/// <summary>
		/// DispId values are the dispatch numbers used for late-bound IDispatch calls. fParseOnly
		/// is a 32-bit int, not a bool, so the caller passes the integer value directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void Execute([In][MarshalAs(UnmanagedType.BStr)] string bstrCode, [In] int fParseOnly);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void CloseEngine();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void AddNamedItem([In][MarshalAs(UnmanagedType.BStr)] string bstrName, [In][MarshalAs(UnmanagedType.IDispatch)] object ptrItem, [In] uint dwFalgs);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object GetScriptDisp([In][MarshalAs(UnmanagedType.BStr)] string bstrName);

		/// <summary>
		/// The result arrives as a VARIANT (UnmanagedType.Struct) and is converted to a boxed
		/// managed object, so the caller must check its runtime type before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(7)]
		public virtual extern object EvaluateExp([In][MarshalAs(UnmanagedType.BStr)] string bstrExp);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void CreateEngineWithID([In][MarshalAs(UnmanagedType.BStr)] string bstrClsID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void AddTypeLib([In][MarshalAs(UnmanagedType.BStr)] string bstrGUID, [In] uint dwMin, [In] uint dwMax, [In] uint dwFlags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern void Advise([In][MarshalAs(UnmanagedType.IUnknown)] object ptrSink);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern void UnAdvise();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern void LoadFromFile([In][MarshalAs(UnmanagedType.BStr)] string bstrFileName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern void Run();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		public virtual extern object GetNamedItemsEnum();

		/// <summary>
		/// Returns a raw int rather than a bool, so callers compare it against the values they
		/// expect.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern int IsValid();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern void ResetDisabledFunctions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(17)]
		public virtual extern void AddDisabledFunction([In][MarshalAs(UnmanagedType.BStr)] string bstrName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(18)]
		public virtual extern void ForceTypeCheck([In] short lVarType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(19)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		public virtual extern object GetTypeLibsEnum();

		/// <summary>
		/// From here on members carry no DispId attribute; these are the id-taking overloads and
		/// the debugger and filter calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetClone();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Execute([In] int lId, [In][MarshalAs(UnmanagedType.BStr)] string bstrCode, [In] int fParseOnly);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Run([In] int lId);

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object GetScriptDisp([In] int lId, [In][MarshalAs(UnmanagedType.BStr)] string bstrName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CloseEngine([In] int lId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void StartDebugger();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanLaunchDebugger();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BreakOnNextStatement();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsDebuggerAvailable();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetObjectFilter([In] int Filter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetObjectFilter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object EvaluateExp([In] int ID, [MarshalAs(UnmanagedType.BStr)][In] string Exp);

		/// <summary>
		/// These explicit implementations run only when called through an IAMMScriptHost4
		/// reference; a call through an AMMScriptHostClass reference binds to the public virtual
		/// member of the same signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IAMMScriptHost4.GetClone();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAMMScriptHost4.Execute([In] int lId, [MarshalAs(UnmanagedType.BStr)][In] string bstrCode, [In] int fParseOnly);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAMMScriptHost4.Run([In] int lId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern object IAMMScriptHost4.GetScriptDisp([In] int lId, [MarshalAs(UnmanagedType.BStr)][In] string bstrName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAMMScriptHost4.CloseEngine([In] int lId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAMMScriptHost4.StartDebugger();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IAMMScriptHost4.CanLaunchDebugger();

		/// <summary>
		/// DebugOnError has no public counterpart, so reading or setting it requires casting the
		/// object to IAMMScriptHost4 first.
		/// </summary>
		extern bool IAMMScriptHost4.DebugOnError
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAMMScriptHost4.BreakOnNextStatement();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IAMMScriptHost4.IsDebuggerAvailable();
	}
}
