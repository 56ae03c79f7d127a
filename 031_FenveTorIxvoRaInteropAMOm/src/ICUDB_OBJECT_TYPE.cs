namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[Guid("1AACC6AF-AA8C-4C05-9BD8-87D53BD44737")]
	public enum ICUDB_OBJECT_TYPE
	{
		ICUDB_OT_NONE,
		ICUDB_OT_USER,
		ICUDB_OT_GROUP
	}
}
