using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
	/// <summary>
	/// The explicit values keep the numbers stable even if the members are reordered.
	/// </summary>
	[Serializable]
	public enum BolbType
	{
		Primary = 0,
		Additional = 1,
		// Names used by 007 (data layer).
		Other = 2,
		// Names the DMS Explorer module (008) uses.
		Data = Primary,
		Task = Additional,
	}
}
