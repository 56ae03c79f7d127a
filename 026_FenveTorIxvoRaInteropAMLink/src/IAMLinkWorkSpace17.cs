/*
 * Declares IAMLinkWorkSpace17, a dual COM interface deriving from IAMLinkWorkSpace16, so the same
 * workspace object can be driven through vtable calls or through IDispatch by DispId. Its members
 * carry the same DispIds and marshaling as those in IAMLinkWorkSpace16, from the CustomProperty
 * indexer at 2 to SetSharedWorkspace at 50. A cast to this type succeeds only if the object
 * answers QueryInterface for this interface's own Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// Declaration order in a ComImport interface fixes the vtable slots used for early-bound
	/// calls, so reordering or removing members shifts every later call onto the wrong slot.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("302AA0A6-E0B2-4998-960B-D67DB8FFCCB6")]
	public interface IAMLinkWorkSpace17 : IAMLinkWorkSpace16
	{
		/// <summary>
		/// Both accessors share DispId 2, so late-bound callers reach the getter and setter as one
		/// property, named CustomProperty.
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
		/// No getter is declared, so this flag can be written but not read back through this
		/// interface.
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

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

		/// <summary>
		/// BasePath and SourcePath go out as BSTRs and the result returns as one. AllowURLs is
		/// false unless the caller passes it.
		/// </summary>
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string MakeRelativePath([In] [MarshalAs(UnmanagedType.BStr)] string BasePath, [In] [MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

		/// <summary>
		/// The assigned object is passed as an IDispatch pointer, and the getter hands one back
		/// wrapped as object. A handler given to the workspace must therefore be reachable through
		/// IDispatch.
		/// </summary>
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
		/// The map file and section name go in as BSTRs, and the collection comes back as a COM
		/// interface wrapped as AMLinkObjectCollection.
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
