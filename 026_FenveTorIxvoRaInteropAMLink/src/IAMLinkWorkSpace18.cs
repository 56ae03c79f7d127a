/*
 * Declares IAMLinkWorkSpace18, a dual COM interface deriving from IAMLinkWorkSpace17. It repeats
 * the members declared there with the same DispIds and marshaling. It then adds two help calls at
 * DispIds 53 and 54: GetHelpAvailable checks an ID, and ShowHelpTopic opens a topic, so a caller
 * would typically check before showing. Calls go through the runtime's COM interop layer, either
 * by vtable slot or by DispId through IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// The Guid is the interface ID requested when a wrapper is cast to this type. Attribute order
	/// has no effect, but member order sets the vtable layout.
	/// </summary>
	[ComImport]
	[Guid("19BEC08C-47C0-42BE-8D60-DC0278D68691")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IAMLinkWorkSpace18 : IAMLinkWorkSpace17
	{
		/// <summary>
		/// Exposed to other languages and late binding as CustomProperty at DispId 2. Reads and
		/// writes carry VARIANTs.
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
		/// Write-only through this interface, since it declares no getter.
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

		/// <summary>
		/// Read-only; the returned BSTR is converted to a managed string.
		/// </summary>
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
		/// Enclosure is marshaled as a VARIANT, and the returned IUnknown must be cast by the
		/// caller to a usable interface.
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

		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AMLinkObjectCollection ReadPropertyMapFromFile([In] [MarshalAs(UnmanagedType.BStr)] string MapFile, [In] [MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetSharedWorkspace([In] [MarshalAs(UnmanagedType.BStr)] string Location);

		/// <summary>
		/// HelpID crosses as an unsigned 32-bit value, and the bool result comes back as
		/// VARIANT_BOOL converted to a managed bool.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool GetHelpAvailable([In] uint HelpID);

		/// <summary>
		/// TopicID is a signed int and HelpID an unsigned uint, so both must stay these widths to
		/// match the slot's signature.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
	}
}
