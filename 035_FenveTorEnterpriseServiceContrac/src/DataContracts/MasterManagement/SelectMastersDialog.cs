/*
 * Carries a single dialog URL across the service boundary under the explicit contract name
 * SelectMastersDialog, so the wire name stays the same if the class is renamed.
 */
#region USES
using System;
using System.Runtime.Serialization;

#endregion



namespace FenveTor.EnterpriseService.Contracts.DataContracts.MasterManagement
{
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE,
	              Name = "SelectMastersDialog")]
	[Serializable]
	public class SelectMastersDialog
	{
		/// <summary>
		/// Empty constructor; data contract deserialization does not run it, so it sets up no
		/// defaults.
		/// </summary>
		public SelectMastersDialog()
		{}

        [DataMember]
        public string DialogUrl { get; set; }
	}
}
