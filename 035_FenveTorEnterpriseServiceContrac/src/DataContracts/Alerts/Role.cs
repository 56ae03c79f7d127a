using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
	/// <summary>
	/// Each role keeps a fixed number, so stored or sent values stay valid if the members are
	/// reordered.
	/// </summary>
	[Serializable]
	public enum Role
	{
		Producer = 0,
		PrimaryRecipient = 1,
		CopyRecipient = 2,
		BlindCopyRecipient = 3,
		// Names used by 007 (data layer).
		Recipient = 4
	}
}
