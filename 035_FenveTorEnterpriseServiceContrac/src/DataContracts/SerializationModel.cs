using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	/// <summary>
	/// The serialization model (mode).
	/// </summary>
	[Serializable]
	public enum SerializationModel
	{
		/// <summary>
		/// The inbound request body or the outbound response body is JSon serialized.
		/// </summary>
		Json,

		/// <summary>
		/// The inbound request body or the outbound response body is Xml serialized (Default model of WCF).
		/// </summary>
		XmlSerialization,

		/// <summary>
		/// The inbound request body or the outbound response body is Binary serialized.
		/// </summary>
		Binary
	}
}
