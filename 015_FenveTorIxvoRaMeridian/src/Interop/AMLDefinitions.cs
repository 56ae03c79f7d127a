/*
 * Declares the COM interop pieces that managed code uses to reach native objects: HRESULT and
 * VARIANT_BOOL constants, a struct with fixed layout, COM interfaces imported by GUID, and
 * property name strings. None of it has behaviour of its own. The runtime marshals calls through
 * these declarations, so member order and attributes must keep matching the native definitions.
 */
#pragma warning disable 1591
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	/// <summary>
	/// Common error codes.
	/// </summary>
	internal static class ErrorCodes
	{
		/// <summary>
		/// These HRESULTs have the high bit set, so as hex literals they exceed int.MaxValue and
		/// need an unchecked cast.
		/// </summary>
		public const int E_ABORT = unchecked((int)0x80004004);
		public const int E_FAIL = unchecked((int)0x80004005);
		/// <summary>
		/// S_FALSE is non-negative, so a check that only tests the sign treats it as success;
		/// telling it apart from S_OK takes an exact comparison.
		/// </summary>
		public const int S_FALSE = 1;
		public const int S_OK = 0;
		public const int E_NOINTERFACE = unchecked((int)0x80004002);
	}

	/// <summary>
	/// Common constants.
	/// </summary>
	internal static class Consts
	{
		/// <summary>
		/// VARIANT_BOOL true is -1 (all bits set), not 1, so comparing a raw value against 1 misses
		/// it.
		/// </summary>
		public const int VARIANT_TRUE = -1;
		public const int VARIANT_FALSE = 0;
	}

	/// <summary>
	/// Sequential layout keeps the fields in their declared order. SequenceName stays an IntPtr, so
	/// reading the name takes an explicit marshal step.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct _AMSEQUENCE 
	{
		[MarshalAs(UnmanagedType.Struct)]
		public Guid SequenceID;
		public IntPtr SequenceName;
		public int SequenceNumber;
	}
	
	[ComImport, Guid("00000000-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(false)]
	internal interface IUnknown 
	{
		/// <summary>
		/// PreserveSig returns the raw HRESULT instead of throwing on failure.
		/// </summary>
		[PreserveSig]
		int QueryInterface([In] ref Guid riid, [Out] IntPtr ppvObject);

		[PreserveSig]
		uint AddRef();

		[PreserveSig]
		uint Release();
	}

	[ComImport, Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IObjectWithSite
	{
		void SetSite([In, MarshalAs(UnmanagedType.IUnknown)] Object pUnkSite);
		[return: MarshalAs(UnmanagedType.IUnknown)]  
		Object GetSite([In] ref Guid riid);
	}

	[ComImport, Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IOleWindow
	{
		/// <summary>
		/// Without PreserveSig, a failing HRESULT here surfaces as an exception.
		/// </summary>
		void GetWindow(out IntPtr phwnd);
	}

	#region dsapi
	/// <summary>
	/// Common property names.
	/// </summary>
	internal static class AMLPropertyNames
	{
		public const string AM_PNAME_INAME = "_INTERNALNAME";
		public const string AM_PNAME_DISPLAYNAME = "_DISPLAYNAME";
		public const string AM_COMMON_PSNAME = "CommonPropertySet";
	}
	#endregion

	#region catlgapi

	[ComImport, Guid("2E784462-1884-403A-B85F-C14B426B1980")]
	interface _IAMCWFExtension
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetTransitionPages([In, MarshalAs(UnmanagedType.Interface)] AMWorkflowTransition WFT);
	}
	#endregion
	#region p360trgt

	[ComImport, Guid("4E6D1ACA-4656-11D3-A418-00E0291B82AD")]
	interface _DAMServiceProvider
	{
		[DispId(1610743808)]
		object this[string bstrService] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] [param: In, MarshalAs(UnmanagedType.IUnknown)]
		set; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] [return: MarshalAs(UnmanagedType.IUnknown)]
		get; }
		
		/// <summary>
		/// Takes the same service name as the indexer, marshaled as a BSTR.
		/// </summary>
		[DispId(1610743810), MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In, MarshalAs(UnmanagedType.BStr)] string bstrService);
	}
	#endregion
}
