namespace FenveTor.IxvoRa.Meridian.Client
{
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;

	/// <summary>
	/// Supported cache synchronization kind. 
	/// </summary>
	public enum CacheSyncKind
	{
		AMUICACHE_DEFAULT,
		AMUICACHE_DONOTHING,
		AMUICACHE_TOLOCAL,
		AMUICACHE_TOREPOSITORY,
		AMUICACHE_CONFLICT,
		/// <summary>
		/// The value 5 is skipped; the values after this one continue from 6 up to 9.
		/// </summary>
		AMUICACHE_CONFLICT_TOLOCAL = 6,
		AMUICACHE_CONFLICT_TOREPOSITORY,
		AMUICACHE_IFTOLOCAL,
		AMUICACHE_IFTOREPOSITORY,
		// Name the notifications component (036) uses: bring the local copy up to date before reading it.
		csk_Update = AMUICACHE_TOLOCAL,
		// Names the vault module (009) uses.
		Content = AMUICACHE_TOLOCAL,
		Sync = AMUICACHE_DEFAULT,
		NoSync = AMUICACHE_DONOTHING,
		Selective = AMUICACHE_IFTOLOCAL,
		LocalWebStore = AMUICACHE_TOLOCAL,
	}
}
