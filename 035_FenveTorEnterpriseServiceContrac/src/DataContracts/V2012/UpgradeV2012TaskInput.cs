/*
 * Task input for the upgrade: it adds the investigation result to the shared base fields of
 * TaskInputBase.
 */
#region USES
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.V2012
{
	/// <summary>
	/// Inoput task fpr upgrade task
	/// </summary>
	[Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
	public class UpgradeV2012TaskInput : TaskInputBase
	{
		/// <summary>
		/// Carries the connection, user and report gathered by the earlier investigation step.
		/// </summary>
		[DataMember]
		public UpgradeInvestigationResult Config { get; set; }
	}
}
