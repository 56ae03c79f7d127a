using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents
{
	/// <summary>
	/// Indicates the data content type of a resource
	/// </summary>
	[Serializable]
	public enum ResourceContentType
	{
		/// <summary>
		/// Values are implicit and follow declaration order, so new members go at the end to keep
		/// stored or serialized numbers meaning the same type.
		/// </summary>
		Image,
		Html,
		Javascript,
		PrinterDriver,
		SPC,
		Excel,
		Pdf,
		/// <summary>
		/// Catch-all for content that fits none of the named types.
		/// </summary>
		Other
	}
}
