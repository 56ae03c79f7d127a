/*
 * Collects the results of an upgrade scan: one layout unit, plus lists of repository, sync-job and
 * publish-job units. The constructor and the WCF deserializing callback share one initializer, so
 * the collections exist in both cases.
 */
#region USES
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Represents upgrade investigation report
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class Upgrade2012ReportDto
	{
		/// <summary>
		/// Not reset by the initializer, so it keeps the bool default until it is set or
		/// deserialized.
		/// </summary>
		[DataMember]
		public bool DataExistsForImport { get; set; }

		[DataMember]
		public ReportUnit Layout { get; set; }

		[DataMember]
		public List<ReportUnit> Repositories { get; set; }

		[DataMember]
		public List<ReportUnit> SyncJobs { get; set; }

		[DataMember]
		public List<ReportUnit> PublishJobs { get; set; }

		/// <summary>
		/// Called from WCF
		/// </summary>
		/// <param name="context"></param>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// DataContractSerializer does not run constructors, so without this call any member
			// missing from the message would stay null.
			OnDeserializing();
		}

		/// <summary>
		/// Initialize class wide instances.
		/// </summary>
		private void OnDeserializing()
		{
			// Members present in the message overwrite these defaults, because this runs before
			// they are read.
			this.Repositories = new List<ReportUnit>();
			this.Layout = new ReportUnit();
			this.SyncJobs = new List<ReportUnit>();
			this.PublishJobs = new List<ReportUnit>();
		}

		/// <summary>
		/// Running the same initializer makes new instances match deserialized ones.
		/// </summary>
		public Upgrade2012ReportDto()
		{
			this.OnDeserializing();
		}
	}
}
