/*
 * Records one upgrade result line: a description, a success flag and the error text.
 */
#region USES
using System;
using System.Runtime.Serialization;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Represents upgrade repo report item
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class UpgradeV2012ReportItem
	{
		[DataMember]
		public string ItemDescription { get; set; }

		[DataMember]
		public bool Success { get; set; }

		/// <summary>
		/// Filled in by the code that creates the item; it is only meaningful when Success is
		/// false.
		/// </summary>
		[DataMember]
		public string ErrorMessage { get; set; }
	}
}
