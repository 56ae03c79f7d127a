/*
 * Enumeration with values 0, 1 and 2, plus alias names that reuse those values. Aliases with the
 * same value cannot appear together as switch case labels.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[Guid("1AACC6AF-AA8C-4C05-9BD8-87D53BD44737")]
	public enum ICUDB_OBJECT_TYPE
	{
		ICUDB_OT_NONE,
		ICUDB_OT_USER,
		ICUDB_OT_GROUP,
		// Names the user-database component (036) uses.
		UDB_NONE = ICUDB_OT_NONE,
		UDB_USER = ICUDB_OT_USER,
		UDB_GROUP = ICUDB_OT_GROUP,
		OT_UNKNOWN = ICUDB_OT_NONE,
		OT_USER = ICUDB_OT_USER,
		OT_GROUP = ICUDB_OT_GROUP,
		/// <summary>
		/// Four names equal 1, so ToString on that value may return any of them.
		/// </summary>
		ICUDB_OBJECT_TYPE_USER = ICUDB_OT_USER
	}
}
