namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported briefcase archive flags.
	/// </summary>
	[Flags]
	public enum BriefcaseArchiveFlags
	{
		AM_ALWAYS = 8,
		/// <summary>
		/// unchecked lets the 0x40000000 bit be written as an Int32 flag.
		/// </summary>
		AM_SILENT = unchecked (0x40000000)
	}
}
