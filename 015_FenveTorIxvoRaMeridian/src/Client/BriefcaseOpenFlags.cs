/*
 * Declares briefcase open bit flags; the five powers of two from 1 to 16 combine by OR, up to 31.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported briefcase opening flags.
	/// </summary>
	[Flags]
	public enum BriefcaseOpenFlags
	{
		AMBRC_OF_READONLY = 1,
		AMBRC_OF_MULTIUSER = 2,
		AMBRC_OF_CREATE = 4,
		AMBRC_OF_UPDATE = 8,
		AMBRC_OF_KEEPCACHE = 16
	}
}
