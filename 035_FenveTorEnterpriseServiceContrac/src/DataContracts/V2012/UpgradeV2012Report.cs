/*
 * Lists the per-item results of an upgrade for repositories, layouts and jobs. Both the
 * constructor and the deserializing callback create the three lists, so none is null after either
 * path.
 */
#region USES
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Represents upgrade report.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class UpgradeV2012Report
	{
		public UpgradeV2012Report()
		{
			// Same initializer as the WCF callback, so local construction and deserialization give
			// the same empty state.
			OnDeserializing();
		}

		[DataMember]
		public List<UpgradeV2012ReportItem> Repositories { get; set; }

		[DataMember]
		public List<UpgradeV2012ReportItem> Layouts { get; set; }

		[DataMember]
		public List<UpgradeV2012ReportItem> Jobs { get; set; }

		/// <summary>
		/// Called from WCF
		/// </summary>
		/// <param name="context"></param>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// Runs before the members are read; lists absent from the message stay empty rather
			// than null.
			OnDeserializing();
		}

		/// <summary>
		/// Initialize class wide instances.
		/// </summary>
		private void OnDeserializing()
		{
			Repositories = new List<UpgradeV2012ReportItem>();
			Layouts = new List<UpgradeV2012ReportItem>();
			Jobs = new List<UpgradeV2012ReportItem>();
		}
	}
}
