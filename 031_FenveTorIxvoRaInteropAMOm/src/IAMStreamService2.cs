/*
 * Declares a COM interface that the runtime binds to by its GUID and that extends
 * IAMStreamService. Calls go through IUnknown vtable slots in declaration order, so members must
 * not be reordered, inserted or removed unless the native layout changes to match.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Runtime.InteropServices;

	[ComImport, Guid("66878832-DE10-448A-9501-FD3551ABDFEE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMStreamService2 : IAMStreamService
	{
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetStream([In] ref GUIDVB amid, [In, MarshalAs(UnmanagedType.LPWStr)] string wszStreamName, [In] uint grfMode, [In] ref Guid riidStream);
		uint GetFreeDiskSpace([In, Out, Optional, DefaultParameterValue(0u)] ref uint lpdwFreeDiskSpaceHigh);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEnumAMSTREAM EnumStreams([In] uint grfMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress lpAMProgress);
		/// <summary>
		/// Omitting vbCompress passes true. In COM interop, a bool parameter marshals as
		/// VARIANT_BOOL by default.
		/// </summary>
		void CompressStream([In] ref GUIDVB amid, [In, MarshalAs(UnmanagedType.LPWStr)] string wszStreamName, [In] bool vbCompress = true);
		uint GetDiskSizes([In, Out, Optional, DefaultParameterValue(0u)] ref uint lpdwTotalAllocationSizeHigh, [In, Out, Optional, DefaultParameterValue(0u)] ref uint lpdwTotalAllocationSizeLow, [In, Out, Optional, DefaultParameterValue(0u)] ref uint lpdwAvailableAllocationSizeHigh);
		/// <summary>
		/// Nothing is returned here. PreserveSig is not set, so a failing HRESULT from any member
		/// of this interface is thrown as an exception.
		/// </summary>
		void IsStreamCompressed([In] ref GUIDVB amid, [In, MarshalAs(UnmanagedType.LPWStr)] string wszStreamName);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEnumAMSTREAM EnumStreamsEx([In] ref GUIDVB amid, [In] uint grfMode);
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetFTIStream([In] ref GUIDVB amid, [In] FTI_STM_TYPE ftiStmType);
		/// <summary>
		/// The path array is passed by reference as a SAFEARRAY of BSTR, so the native side may
		/// hand back a different array.
		/// </summary>
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
		Array LongIDFromFTIStreamPath([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] ref Array StreamPath);
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		Guid ShortIDFromFTIStreamPath([In] uint celtStreamPath, [In, MarshalAs(UnmanagedType.BStr)] ref string StreamPath, out uint pceltShortID);
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		void RemoveStreamsAt([In, MarshalAs(UnmanagedType.LPWStr)] string StreamLocation);
		AMSTMINFO GetStreamInfo([In] ref GUIDVB amid, [In, MarshalAs(UnmanagedType.LPWStr)] string wszStreamName, [In] uint dwStreamInfoFlags);
	}
}
