/*
 * Carries one directory account's naming, contact, address and organisation fields as a flat set
 * of strings. No member is computed or checked, so any field may be null when the source lacks it.
 */
#region USES
using System;
using System.Runtime.Serialization;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory
{
    /// <summary>
    /// Sealed and with no explicit contract Name, so the data contract name is the class name
    /// MicrosoftDirectoryUser.
    /// </summary>
    [Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
    public sealed class MicrosoftDirectoryUser
    {
		[DataMember]
		public string AccountName			{ get; set; }
		[DataMember]
		public string FullName				{ get; set; }
		[DataMember]
		public string DisplayName			{ get; set; }
		[DataMember]
		public string Initials				{ get; set; }
		[DataMember]
		public string Title					{ get; set; }
		[DataMember]
		public string Description			{ get; set; }
		[DataMember]
		public string EMail					{ get; set; }
		[DataMember]
		public string PrincipalName			{ get; set; }
		[DataMember]
		public string NetBiosName			{ get; set; }
		[DataMember]
		public string JobTitle				{ get; set; }
		[DataMember]
		public string Department			{ get; set; }
		[DataMember]
		public string Company				{ get; set; }
		[DataMember]
		public string StreetAddress			{ get; set; }
		[DataMember]
		public string PostOfficeBox			{ get; set; }
		[DataMember]
		public string City					{ get; set; }
		[DataMember]
		public string State					{ get; set; }
		[DataMember]
		public string PostalCode			{ get; set; }
		[DataMember]
		public string Country				{ get; set; }
		[DataMember]
		public string OrgUnit				{ get; set; }
    }
}
