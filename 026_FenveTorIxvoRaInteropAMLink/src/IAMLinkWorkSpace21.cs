/*
 * Declares a dual COM interface for a workspace object. Managed code can call it through a
 * runtime-callable wrapper in two ways: early-bound through the vtable, or late-bound through
 * IDispatch using the DispId values. Every member is redeclared with new because a ComImport
 * interface does not carry its base interface's vtable slots, so inherited members must be listed
 * again, in the same order, for slot numbers to match the native type. Each method is
 * InternalCall, so its body is supplied by the runtime's COM marshalling rather than managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace FenveTor.IxvoRa.Interop.AMLink
{
	/// <summary>
	/// The Guid is the IID passed to QueryInterface when a COM object is cast to this interface, so
	/// a wrong value makes that cast fail at run time.
	/// </summary>
	[Guid("81F46969-929B-4DC3-932D-CD81CC2E57AE")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IAMLinkWorkSpace21 : IAMLinkWorkSpace20
	{
		/// <summary>
		/// IndexerName exposes the indexer under the name CustomProperty, while C# callers still
		/// write this[name]. The value crosses as a VARIANT, so the getter may hand back any boxed
		/// type or null.
		/// </summary>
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
		/// EnableUI declares only a setter, so managed code can write the value through this
		/// interface but cannot read it back.
		/// </summary>
		[DispId(15)]
		new int EnableUI
		{
			[DispId(15)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Initialise();

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new int GetAMHookFlags();

		/// <summary>
		/// Remove defaults to false, and that default is compiled into each caller that omits it.
		/// </summary>
		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);

		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		new string MakeRelativePath([In][MarshalAs(UnmanagedType.BStr)] string BasePath, [In][MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);

		/// <summary>
		/// EventHandler travels as an IDispatch pointer in both directions.
		/// </summary>
		[DispId(31)]
		new object EventHandler
		{
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(31)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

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
		/// GetLicenseManager returns a bare IUnknown as object, so the caller has to cast it to a
		/// concrete interface before use.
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

		/// <summary>
		/// The returned collection arrives as an interface pointer, which the runtime wraps as
		/// AMLinkObjectCollection.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new AMLinkObjectCollection ReadPropertyMapFromFile([In][MarshalAs(UnmanagedType.BStr)] string MapFile, [In][MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void SetSharedWorkspace([In][MarshalAs(UnmanagedType.BStr)] string Location);

		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new bool GetHelpAvailable([In] uint HelpID);

		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ShowHelpTopic([In] int TopicID, [In] uint HelpID);
	}
}
