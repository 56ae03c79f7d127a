/*
 * Declares command state flags; bits 1, 2, 4 and 8 are adjacent, while AMECF_ALLPAGES sits apart
 * at 4096 (0x1000).
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported command flags.
	/// </summary>
	[Flags]
	public enum ExtensionCommandFlags
	{
		AMECF_VISIBLE = 1,
		AMECF_ENABLED = 2,
		AMECF_CHECKED = 4,
		AMECF_SEPARATOR = 8,
		AMECF_ALLPAGES = 4096
	}
}
