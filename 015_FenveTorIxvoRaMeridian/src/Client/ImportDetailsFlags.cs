/*
 * Declares import detail values where the 256 bit is added to a low action code for the
 * with-references variants.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported import details flags.
	/// </summary>
	[Flags]
	public enum ImportDetailsFlags
	{
		AMIMPORTDETAILS_NODETAILS = 0,
		AMIMPORTDETAILS_COPYDOC = 1,
		/// <summary>
		/// 257 = COPYDOC (1) | WITHREFS (256); 258 and 259 follow the same pattern.
		/// </summary>
		AMIMPORTDETAILS_COPYWITHREFS = 257,
		AMIMPORTDETAILS_DERIVEDOC = 2,
		AMIMPORTDETAILS_DERIVEWITHREFS = 258,
		AMIMPORTDETAILS_INVENTORDERIVE = 259,
		AMIMPORTDETAILS_REPLACEDOC = 4,
		AMIMPORTDETAILS_INVENTORREPLACE = 261,
		/// <summary>
		/// 6, 7 and 9 are not single bits (6 = 2 | 4), so compare by equality; HasFlag(REPLACEDOC)
		/// is true for 6.
		/// </summary>
		AMIMPORTDETAILS_CREATEPROJCOPY = 6,
		AMIMPORTDETAILS_COPYTOPROJECT = 7,
		AMIMPORTDETAILS_WITHREFS = 256,
		AMIMPORTDETAILS_RELEASETOMASTER = 8,
		AMIMPORTDETAILS_CREATEPROJCOPYWLOCK = 9
	}
}
