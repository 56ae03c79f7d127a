/*
 * Describes one item found by the upgrade scan: its names, the job code, and flags for name
 * conflicts, chosen import and invalid state.
 */
#region USES
using System;

using System.Runtime.Serialization;


#endregion



namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Represents single report from upgrade process.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class ReportUnit
	{
		#region PROPERTIES
		[DataMember]
		public string		DisplayName { get; set; }
		
		[DataMember]
		public string		MachineName { get; set; }

		/// <summary>
		/// True when DisplayName clashes with a name that already exists on the newer side.
		/// </summary>
		[DataMember]
		public bool			DisplayNameConflictsWith2013	{ get; set; }
		
		[DataMember]
		public bool			Import	{ get; set; }
		
		[DataMember]
		public bool			Invalid	{ get; set; }
		
		[DataMember]
		public string		JobCode	{ get; set; }
		

		#endregion
		
	
	}
}
