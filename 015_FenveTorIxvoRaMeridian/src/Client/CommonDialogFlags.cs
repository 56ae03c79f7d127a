/*
 * Declares common dialog flags where several names share one value, so once such a bit is set, the
 * names that share it cannot be told apart.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported common dialog flags.
	/// </summary>
	[Flags]
	public enum CommonDialogFlags
	{
		AMEDM_FLG_POPUP = 1,
		AMEDM_FLG_SELECTMODE = 2,
		AMEDM_FLG_WP_INITIAL = 4,
		AMEDM_FLG_FILTER_STATIC = 4,
		AMEDM_FLG_FILTER_HYBRID = 4,
		AMEDM_FLG_NOEDIT_DOCNAME = 4,
		AMEDM_FLG_WP_INTERMEDIATE = 8,
		AMEDM_FLG_FILTER_DYNAMIC = 8,
		AMEDM_FLG_FILTER_NONHYBRID = 8,
		AMEDM_FLG_NOEDIT_FPR = 8,
		AMEDM_FLG_WP_END = 16,
		AMEDM_FLG_FILTER_CURRENT = 16,
		AMEDM_FLG_FPR_ONLY = 16,
		/// <summary>
		/// 28 = 4 | 8 | 16, the three WP bits together.
		/// </summary>
		AMEDM_FLG_WP_ALL = 28,
		AMEDM_FLG_READONLY = 32,
		AMEDM_FLG_MAXIMIZE = 64,
		AMEDM_FLG_PRINTOPTS = 128,
		AMEDM_FLG_FILTER_OBSOLETE = 128,
		AMEDM_FLG_DUPLICATOR = 128,
		/// <summary>
		/// 192 = 64 | 128, so it also sets the MAXIMIZE bit.
		/// </summary>
		AMEDM_FLG_EDITPROPS = 192,
		AMEDM_FLG_JUSTCREATED = 256,
		AMEDM_FLG_MULTISELECT = 512,
		AMEDM_FLG_MINIMALUI = 1024,
		AMEDM_FLG_MARKDISABLED = 2048,
		/// <summary>
		/// Mask 61440 = 0xF000 isolates a four-bit field whose values are multiples of 4096 from 0
		/// to 28672; compare (flags &amp; mask) with one value instead of testing single bits.
		/// </summary>
		AMEDM_FLG_PRC_MASK = 61440,
		/// <summary>
		/// Zero, so it is selected when (flags &amp; AMEDM_FLG_PRC_MASK) == 0; HasFlag on it is
		/// always true.
		/// </summary>
		AMEDM_FLG_PRC_RELEASE = 0,
		AMEDM_FLG_PRC_NEWREV = 4096,
		AMEDM_FLG_PRC_REATODOP = 8192,
		AMEDM_FLG_PRC_REAMAN = 12288,
		AMEDM_FLG_PRC_REROUTE = 16384,
		AMEDM_FLG_PRC_REAPRJMAN = 20480,
		AMEDM_FLG_PRC_ADD2TRANS = 24576,
		AMEDM_FLG_PRC_REROUTEPRJ = 28672,
		/// <summary>
		/// 196608 = 0x30000, covering 65536 and 131072.
		/// </summary>
		AMEDM_FLG_BRC_MASK = 196608,
		AMEDM_FLG_BRC_TRANSMITTALS = 65536,
		AMEDM_FLG_BRC_SUBMITTALS = 131072
	}
}
