/*
 * Enumeration whose values are 0 and int.MinValue (only bit 31 set), plus one alias for
 * int.MinValue.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Runtime.InteropServices;

	[Guid("BF78BA88-B335-447D-8D3E-208E66110AF3")]
	public enum ICUDB_WL_NAMING
	{
		ICUDB_WLN_USERNAME,
		ICUDB_WLN_ACCOUNTNAME = -2147483648,
		// Name the user-database component (036) uses.
		UDB_WL_NAMIND_ACCOUNT = ICUDB_WLN_ACCOUNTNAME
	}
}
