/*
 * The handler gets the item and an in/out flag that it can overwrite before returning.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void IAMTableViewCollectionEvents_BeforeRemoveEventHandler([In, MarshalAs(UnmanagedType.Struct)] ref object Item, [In, Out] ref bool AllowRemove);
}
