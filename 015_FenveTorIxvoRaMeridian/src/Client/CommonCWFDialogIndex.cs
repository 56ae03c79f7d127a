namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;

	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Index meanings for the <see cref="ICommonDialogs.ShowCWFDialog"/> method's
	/// aux data array.
	/// </summary>
	public enum CommonCWFDialogIndex
	{
		/// <summary>
		/// Each name gives a position in the aux data array; 7 marks the first unused slot, which
		/// bounds the array.
		/// </summary>
		AMCWFDLG_PI_TYPE = 0,
		AMCWFDLG_PI_TODOPERS = 1,
		AMCWFDLG_PI_COMMENTS = 2,
		AMCWFDLG_PI_SRCSTATE = 3,
		AMCWFDLG_PI_TRGSTATE = 4,
		AMCWFDLG_PI_FLAGS = 5,
		AMCWFDLG_PI_USERLIST = 6,
		AMCWFDLG_PI_MAXUNUSED = 7
	}
}
