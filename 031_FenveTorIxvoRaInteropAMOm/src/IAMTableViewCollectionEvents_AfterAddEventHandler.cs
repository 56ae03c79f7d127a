/*
 * Delegate type that passes an item by reference and an integer index.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void IAMTableViewCollectionEvents_AfterAddEventHandler([In, MarshalAs(UnmanagedType.Struct)] ref object Item, [In] int Index);
}
