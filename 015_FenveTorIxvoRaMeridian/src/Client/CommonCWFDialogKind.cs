/*
 * Lists CWF dialog kinds as sequential values 1 through 9; the enum has no Flags attribute, so
 * each value names one kind, not a bit combination.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Different CWF dialog kinds. 
	/// </summary>
	public enum CommonCWFDialogKind
	{
		AMCWFDLG_T_EXECTRANSITION = 1,
		AMCWFDLG_T_CHANGETODOPERS = 2,
		AMCWFDLG_T_CHANGEMANAGERS = 3,
		AMCWFDLG_T_REROUTE = 4,
		AMCWFDLG_T_NEWREVISION = 5,
		AMCWFDLG_T_EXECPRJTRANSITION = 6,
		AMCWFDLG_T_CHANGEPRJMANAGERS = 7,
		AMCWFDLG_T_SELECT_RECIPIENTS = 8,
		AMCWFDLG_T_REROUTEPRJ = 9
	}
}
