using System;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// Indicates the availability of a repository
	/// </summary>
	[Serializable]
	public enum CydetorRepositoryState
	{
		/// <summary>
		/// Available is zero and so the default for an unset value; members are implicit, so add
		/// new states at the end.
		/// </summary>
		Available,
		NotFound,
		NotAvailable,
		// Names the DMS Explorer module (008) uses.
		Error = 3,
		UpgradeRequired = 4,
	}
}
