#region USES
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Represents upgrade investigation result
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class UpgradeInvestigationResult
	{
		/// <summary>
		/// If false, upgrade will exit with no action becaause either DB version is incorrect or connection attampt had been failed.
		/// </summary>
		[DataMember]
		public bool						Possible			{ get; set; }
		
		/// <summary>
		/// Nothing here initializes members, so after deserialization Report, RequestedUser and
		/// ExistingRepositories are null when missing from the message.
		/// </summary>
		[DataMember]
		public string					ConnectionString	{ get; set; }
		
		[DataMember]
		public Contracts.DataContracts.Configurations.DbProviderCategory	Category	{ get; set; }
		
		/// <summary>
		/// Whether provided config db is the actual installation into which upgrade will be performed.
		/// </summary>
		[DataMember]
		public bool						CurrentConfigDb		{ get; set; }
		
		[DataMember]
		public EnterpriseUser			RequestedUser		{ get; set; }
		
		/// <summary>
		/// When present, Report arrives with non-null collections and Layout, because
		/// Upgrade2012ReportDto sets them before its members are read.
		/// </summary>
		[DataMember]
		public Upgrade2012ReportDto		Report				{ get; set; }
		
		[DataMember]
		public string					SourceServerName	{ get; set; }
		
		[DataMember]
		public List<RepositoryDescriptor>	ExistingRepositories	{ get; set; }
	}
}
