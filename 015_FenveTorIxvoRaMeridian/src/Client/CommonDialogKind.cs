/*
 * Lists common dialog kinds as distinct sequential values from 3 to 12; with no Flags attribute,
 * each value names one dialog.
 */
namespace FenveTor.IxvoRa.Meridian.Client
{
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Different common dialog kinds. 
	/// </summary>
	public enum CommonDialogKind
	{
		AMEDM_DLG_WORKPACKAGES = 3,
		AMEDM_DLG_WORKLISTS = 4,
		AMEDM_DLG_DOCTYPES = 5,
		AMEDM_DLG_ASSEMBLY_STRUCTURE = 6,
		AMEDM_DLG_WHERE_USED = 7,
		AMEDM_DLG_DERIVATIVES = 8,
		AMEDM_DLG_BRIEFCASE = 9,
		AMEDM_DLG_PRECHECK = 10,
		AMEDM_DLG_CWFDLG = 11,
		AMEDM_DLG_PROJECTCOPIES = 12
	}
}
