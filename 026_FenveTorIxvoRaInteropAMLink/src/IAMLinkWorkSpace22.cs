/*
 * Extends IAMLinkWorkSpace21 as a further dual COM interface under its own IID. Each inherited
 * member is repeated with new and the same DispId, so the vtable layout seen from managed code
 * keeps the native order and late-bound calls still resolve by number. Moving, inserting or
 * dropping a declaration shifts every later slot and makes early-bound calls land on the wrong
 * native method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// This IID differs from the base interface's, so a cast to this type succeeds only on objects
	/// that answer QueryInterface for it.
	/// </summary>
	[Guid("4483CDAD-14E9-4C89-95FB-4536F550A155")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IAMLinkWorkSpace22 : IAMLinkWorkSpace21
	{
		[IndexerName("CustomProperty")]
		[DispId(2)]
		new object this[[In][MarshalAs(UnmanagedType.BStr)] string bsPropName]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(2)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetAMEnvironmentFile([In][MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

		/// <summary>
		/// Write-only property: only the setter exists, with DispId 15 shared by the property and
		/// its accessor.
		/// </summary>
		[DispId(15)]
		new int EnableUI
		{
			// The order of attributes on an accessor has no effect; [param: In] before or after
			// MethodImpl marshals the same way.
			[DispId(15)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Initialise();

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new int GetAMHookFlags();

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

		/// <summary>
		/// BasePath and SourcePath go out as BSTRs and the result returns as a BSTR, while
		/// AllowURLs defaults to false when omitted.
		/// </summary>
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

		[DispId(31)]
		new object EventHandler
		{
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(31)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(36)]
		new string BroserCtrlProgID
		{
			[DispId(36)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetVaultAddressFromPath([In][MarshalAs(UnmanagedType.BStr)] string Path);

		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		new object GetLicenseManager([In][MarshalAs(UnmanagedType.Struct)] object Enclosure);

		/// <summary>
		/// Enclosure is marshalled as a VARIANT here just as in GetLicenseManager, but the result
		/// comes back as a BSTR string.
		/// </summary>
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
		/// HelpID is a uint, so it maps to an unsigned 32-bit native value, and the bool result is
		/// marshalled with the default rules for bool.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new bool GetHelpAvailable([In] uint HelpID);

		/// <summary>
		/// TopicID is signed while HelpID is unsigned, so the two need different managed types at
		/// the call site.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
	}
}
