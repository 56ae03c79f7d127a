/*
 * Declares an IUnknown-based COM interface with a sizing call taking three counts, a bulk row
 * setter, and a call that attaches an IAMTableViewGrid.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("AB671731-01C7-11D1-A37A-00A024709F72")]
	public interface IAMTableViewWrite
	{
		void Init([In] int rows, [In] int objects, [In] int columns);
		void SetMultipleRows([In] int StartRow, [In] int nRows, [In] int nObjects, [In] ref GUIDVB aAMID, [In] int nCells, [In, MarshalAs(UnmanagedType.Struct)] ref object aCell);
		void SetTableViewGrid([In, MarshalAs(UnmanagedType.Interface)] IAMTableViewGrid lpTableViewGrid);
	}
}
