using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	/// <summary>
	/// The position is the stored value, so new kinds must be added only at the end.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
	public enum SharePointAuthenticationKind
	{
		/// <summary>
		/// saml username:password
		/// </summary>
		[EnumMember]
		Windows,
		/// <summary>
		/// saml adfs applying via endpoints: basicHttp_spo and ws2007HttpSts_spo
		/// </summary>
		[EnumMember]
		MsOnline,
		// Names used by 007 (data layer).
		None,
		// Used by 014 (an unrecognised kind).
		Invalid
	}
}
