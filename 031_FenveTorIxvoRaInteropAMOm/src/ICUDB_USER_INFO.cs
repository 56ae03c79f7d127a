namespace FenveTor.IxvoRa.Interop.AMOm
{
	/// <summary>
	/// Values are distinct bits, so they can be ORed; active with internal gives 1 | 4 = 5.
	/// </summary>
	public enum ICUDB_USER_INFO
	{
		ICUDB_UI_ACTIVE = 1,
		ICUDB_UI_INACTIVE = 2,
		ICUDB_UI_INTERNAL = 4,
		ICUDB_UI_EXTERNAL = 8,
		// Names the user-database component (036) uses: the state filters and the columns asked for.
		UDB_UI_ACTIVEONLY = ICUDB_UI_ACTIVE,
		UDB_UI_INACTIVEONLY = ICUDB_UI_INACTIVE,
		UDB_UI_FULLNAME = 16,
		UDB_UI_EMAIL = 32,
		UDB_UI_ACCOUNT = 64,
		UDB_UI_LOCKEDONLY = 128,
		UDB_UI_UNLOCKEDONLY = 256
	}
}
