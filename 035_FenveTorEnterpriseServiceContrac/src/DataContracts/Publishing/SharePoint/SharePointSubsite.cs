/*
 * Pairs a SharePoint subsite URL with its title. The constructor stores both arguments unchanged,
 * and the two data members carry them through serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint
{
	[Serializable]
	[DataContract(Namespace = Constants.Namespace)]
	public class SharePointSubsite
	{
		#region Public Properties

		[DataMember]
		public string SiteUrl { get; set; }

		[DataMember]
		public string Title { get; set; }

		public SharePointSubsite(string siteUrl, string title)
		{
			this.SiteUrl = siteUrl;
			this.Title = title;
		}

		#endregion
	}
}
