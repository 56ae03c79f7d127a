/*
 * Declares an IUnknown-based COM interface with a single call that takes one string and returns
 * another, both marshalled as BSTR.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[ComImport, Guid("E230F226-0F48-4411-B2D5-A42144E2C30B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBCHyperionAddressConfiguration
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHyperionAddress([In, MarshalAs(UnmanagedType.BStr)] string EnterpriseServerAddress);
	}
}
