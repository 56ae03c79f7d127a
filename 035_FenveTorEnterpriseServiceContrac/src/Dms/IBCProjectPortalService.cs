/*
 * Extends IGenericDmsService with WCF operations that list project portal workspaces for an
 * address and credentials, read a site name, and read the document types of a workspace.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "BCProjectPortalService")]
	[EnterpriseService("BCProjectPortalService")]
	public interface IBCProjectPortalService : IGenericDmsService
	{
		#region GetWorkspaces
		[OperationContract]
		List<ProjectPortalSpecification> GetWorkspaces(string address, string userName, string password);
		#endregion

		#region GetSiteName
		[OperationContract]
		string GetSiteName(string address);
		#endregion

		#region GetDocumentTypes
		/// <summary>
		/// Takes a ProjectPortalSpecification, the element type GetWorkspaces returns in its list.
		/// </summary>
		[OperationContract]
		List<DmsMetaDataDefinition> GetDocumentTypes(ProjectPortalSpecification specification);
		#endregion
	}
}
