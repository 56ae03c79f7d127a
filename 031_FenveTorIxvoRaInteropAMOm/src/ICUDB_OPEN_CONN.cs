/*
 * Enumeration with two values, 0 and 1, numbered implicitly by declaration order.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[Guid("5B92A234-F3AC-4F1A-B000-907482D65814")]
	public enum ICUDB_OPEN_CONN
	{
		ICUDB_OCN_MDBFILEPATH,
		ICUDB_OCN_GENERICOLEDB
	}
}
