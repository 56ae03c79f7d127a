/*
 * Declares briefcase-add bit flags; each member is its own power of two, so values combine with
 * bitwise OR.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported briefcase additions and flags.
	/// </summary>
	[Flags]
	public enum BriefcaseAddFlags
	{
		AM_BRCAF_USERELEASEDVER = 1,
		AM_BRCAF_CHECKOUT = 2,
		AM_BRCAF_CADREFS = 4,
		AM_BRCAF_CADPRESENTATION = 8,
		AM_BRCAF_CUSTOMREFS = 16,
		AM_BRCAF_CHECKOUTREFS = 32,
		/// <summary>
		/// Highest bit; all seven members ORed together give 127.
		/// </summary>
		AM_BRCAF_IGNORECHOSTATE = 64
	}
}
