/*
 * Adds IAMLinkWorkSpace23 on top of IAMLinkWorkSpace22 as a dual, dispatchable, non-extensible COM
 * interface. It re-lists every inherited member with new, the same marshalling attributes and the
 * same DispIds, so both vtable calls and IDispatch calls reach the same native entries. Calls run
 * through the runtime's COM wrapper, with strings converted to and from BSTRs and object values
 * converted to VARIANT or interface pointers as each attribute says.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// FNonExtensible tells late-bound callers that the object exposes no dispatch members beyond
	/// those described for the interface.
	/// </summary>
	[Guid("7DB2D1FC-6681-44F4-B684-2577DA74778C")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IAMLinkWorkSpace23 : IAMLinkWorkSpace22
	{
		/// <summary>
		/// The getter and setter share DispId 2, so late-bound access uses the same property id for
		/// reading and writing a named custom property.
		/// </summary>
		[IndexerName("CustomProperty")]
		[DispId(2)]
		new object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(2)]
			get;
			// Attribute order is shuffled relative to the getter, but the marshalling of the
			// incoming VARIANT is unchanged.
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

		/// <summary>
		/// EnableUI remains set-only here as well, so reading it needs another route.
		/// </summary>
		[DispId(15)]
		new int EnableUI
		{
			[DispId(15)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Initialise();

		/// <summary>
		/// Listing MethodImpl before DispId changes nothing; the returned int is the value the
		/// native side reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(21)]
		new int GetAMHookFlags();

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

		/// <summary>
		/// AllowURLs is optional and defaults to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

		/// <summary>
		/// Assigning to EventHandler passes the object as IDispatch, and reading it returns what
		/// the native side holds.
		/// </summary>
		[DispId(31)]
		new object EventHandler
		{
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(31)]
			set;
		}

		/// <summary>
		/// BroserCtrlProgID is read-only and comes back as a BSTR.
		/// </summary>
		[DispId(36)]
		new string BroserCtrlProgID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(36)]
			get;
		}

		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);

		/// <summary>
		/// Enclosure is passed in as a VARIANT, and the result is an untyped IUnknown reference.
		/// </summary>
		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		new object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetLicenseUser([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

		[DispId(40)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ShellOpenFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ShellCloseFile([In][MarshalAs(UnmanagedType.BStr)] string FileName);

		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void SetSharedWorkspace([In][MarshalAs(UnmanagedType.BStr)] string Location);

		/// <summary>
		/// GetHelpAvailable returns a bool, and HelpID is passed as an unsigned 32-bit value.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new bool GetHelpAvailable([In] uint HelpID);

		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
	}
}
