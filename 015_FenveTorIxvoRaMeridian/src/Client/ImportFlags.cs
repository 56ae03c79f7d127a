/*
 * Declares import flags, one power of two each from 1 to 512; AMIMPORT_NONE is zero, so check it
 * by equality, since HasFlag(0) is always true.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported import flags.
	/// </summary>
	[Flags]
	public enum ImportFlags
	{
		AMIMPORT_NONE = 0,
		AMIMPORT_CREATENEW = 1,
		AMIMPORT_FILES = 2,
		AMIMPORT_SCAN = 4,
		AMIMPORT_MULTYSCAN = 8,
		AMIMPORT_COPY = 16,
		AMIMPORT_DERIVE = 32,
		AMIMPORT_REPLACE = 64,
		AMIMPORT_MOVE = 128,
		AMIMPORT_CHANGE_DOCTYPE = 256,
		AMIMPORT_BRIEFCASE = 512
	}
}
