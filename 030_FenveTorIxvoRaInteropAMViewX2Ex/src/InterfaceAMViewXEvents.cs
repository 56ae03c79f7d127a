/*
 * Defines the managed callback shape for a ViewCompleted event, passing a file name, integer
 * flags, format info and a file ID, with the three strings marshalled as COM BSTRs.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IAMViewXEvents_ViewCompletedEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
}
