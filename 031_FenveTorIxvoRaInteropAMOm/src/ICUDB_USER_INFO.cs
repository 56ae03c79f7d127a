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
		ICUDB_UI_EXTERNAL = 8
	}
}
