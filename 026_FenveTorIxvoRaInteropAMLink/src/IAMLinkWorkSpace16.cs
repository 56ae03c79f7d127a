/*
 * Declares a dual COM interop interface, so managed code can call the external workspace object
 * either early-bound through its vtable or late-bound through IDispatch using the DispIds below.
 * Casting a runtime callable wrapper to this type asks the object for the interface ID in the Guid
 * attribute. Each call then passes through the runtime's interop layer, which turns strings into
 * BSTRs, object arguments into VARIANTs and bool into VARIANT_BOOL. It extends IAMLinkWorkSpace15,
 * and its members' DispIds run from 2 to 50.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// FNonExtensible tells late-bound callers the member set is fixed at run time. The Guid is the
	/// ID queried on a cast, so the cast throws InvalidCastException if the object does not expose
	/// this interface.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("6C1DB94E-9E58-4DD8-AFF2-512E06D66443")]
	public interface IAMLinkWorkSpace16 : IAMLinkWorkSpace15
	{
		/// <summary>
		/// IndexerName exposes the indexer as a property named CustomProperty rather than Item,
		/// while IDispatch callers reach it by DispId 2. Values travel as VARIANTs, so only
		/// VARIANT-compatible objects can be stored.
		/// </summary>
		[IndexerName("CustomProperty")]
		[DispId(2)]
		object this[[In] [MarshalAs(UnmanagedType.BStr)] string bsPropName]
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAMEnvironmentFile([In] [MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In] [MarshalAs(UnmanagedType.BStr)] string bsFileName);

		/// <summary>
		/// Set-only, so a value written here cannot be read back through this interface.
		/// </summary>
		[DispId(15)]
		int EnableUI
		{
			[DispId(15)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Initialise();

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetAMHookFlags();

		/// <summary>
		/// The C# compiler fills in Remove = false at the call site when it is omitted. The bool
		/// crosses as VARIANT_BOOL.
		/// </summary>
		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string MakeRelativePath([In] [MarshalAs(UnmanagedType.BStr)] string BasePath, [In] [MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

		[DispId(31)]
		object EventHandler
		{
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(36)]
		string BroserCtrlProgID
		{
			[DispId(36)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVaultAddressFromPath([In] [MarshalAs(UnmanagedType.BStr)] string Path);

		/// <summary>
		/// Enclosure crosses as a VARIANT and the result arrives as a bare IUnknown, so the caller
		/// must cast it to whatever interface it needs.
		/// </summary>
		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetLicenseManager([In] [MarshalAs(UnmanagedType.Struct)] object Enclosure);

		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseUser([In] [MarshalAs(UnmanagedType.Struct)] object Enclosure);

		[DispId(40)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ShellOpenFile([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ShellCloseFile([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

		/// <summary>
		/// The returned pointer is wrapped as AMLinkObjectCollection, and the wrapper keeps a COM
		/// reference until it is released or collected.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMLinkObjectCollection ReadPropertyMapFromFile([In] [MarshalAs(UnmanagedType.BStr)] string MapFile, [In] [MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetSharedWorkspace([In] [MarshalAs(UnmanagedType.BStr)] string Location);
	}
}
