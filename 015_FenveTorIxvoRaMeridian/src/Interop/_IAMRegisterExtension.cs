/*
 * Binds a COM interface whose one method takes a section and a COM reference; calls go straight to
 * the COM object, so its signature must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace FenveTor.IxvoRa.Meridian.Interop
{
	[Guid("68CB6CF0-B4AD-11D0-A75C-002018345407")]
	[ComImport]
	internal interface _IAMRegisterExtension
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743808)]
		void RegisterExtension([In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMSection Section, [In][MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMComRef ComRef);
	}
}
