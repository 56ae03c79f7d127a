/*
 * Delegate type that passes only an item, by reference, as a VARIANT.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void IAMTableViewCollectionEvents_AfterRemoveEventHandler([In, MarshalAs(UnmanagedType.Struct)] ref object Item);
}
