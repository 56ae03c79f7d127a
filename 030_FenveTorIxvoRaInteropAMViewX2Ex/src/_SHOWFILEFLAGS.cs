/*
 * Bit-flag constants, each a distinct power of two, so they combine with bitwise OR; SF_DEFAULT,
 * at zero, sets none.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
	public enum _SHOWFILEFLAGS
	{
		// Constants
		SF_DEFAULT					= 0x00,
		SF_SHOWFILE					= 0x01,
		SF_SHOWTHUMBNAIL			= 0x02,
		SF_SHOWTHUMBNAILIFEXIST		= 0x04,
		SF_READONLY_MODE			= 0x08,
		SF_REFRESH					= 0x10,
		SF_CLOSE_SYNCH				= 0x20,
		SF_PICTURE_MODE				= 0x40,
		SF_CONTINUE					= 0x80,
		SF_DONT_SHOW_PRINTMENU		= 0x100,
		SF_JUMPTO_DISABLE			= 0x200,
		/// <summary>
		/// The highest bit, 0x400, keeps every combination within eleven bits.
		/// </summary>
		SF_MERGE_REDLN				= 0x400,
	}
}
