/*
 * Declares an IUnknown-based COM interface for reading row and column counts, row identifiers and
 * blocks of rows, and for adding or removing objects by BSTR id.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("AB671730-01C7-21D1-A37A-00A024709F72"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMTableViewGrid
	{
		/// <summary>
		/// DispId values matter only to dispatch callers, because calls through this interface use
		/// vtable order.
		/// </summary>
		[DispId(0x60010000)]
		int RowCount
		{
			get;
		}
		[DispId(0x60010001)]
		int ColumnCount
		{
			get;
		}
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRowAMID([In] int row);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRowClassID([In] int row);
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetMultipleRowColumns([In] int StartRow, [In] int NumberOfRows);
		void AddObject([In, MarshalAs(UnmanagedType.BStr)] string amid);
		void RemoveObject([In, MarshalAs(UnmanagedType.BStr)] string amid);
		/// <summary>
		/// IndexerName exposes this indexer as IndexOfObject, so C# callers write grid[id].
		/// </summary>
		[IndexerName("IndexOfObject"), DispId(0x60010007)]
		int this[[In, MarshalAs(UnmanagedType.BStr)] string ID]
		{
			get;
		}
	}
}
