/*
 * Declares briefcase import bit flags, each a single power of two, plus one member that combines
 * them.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported briefcase import flags.
	/// </summary>
	[Flags]
	public enum BriefcaseImportFlags
	{
		AM_BRCIF_GCFOPERATION = 128,
		AM_BRCIF_SYNCPROPS = 512,
		AM_BRCIF_REUSEPATH = 2048,
		AM_BRCIF_SYNCSTATE = 4096,
		AM_BRCIF_SKIPREFINFO = 8192,
		/// <summary>
		/// Equals 128 | 512 | 2048 | 4096 | 8192 = 14976, leaving bits 256 and 1024 clear.
		/// </summary>
		AMBRC_IF_ALL = AM_BRCIF_GCFOPERATION | AM_BRCIF_SYNCPROPS | AM_BRCIF_REUSEPATH | AM_BRCIF_SYNCSTATE | AM_BRCIF_SKIPREFINFO
	}
}
