using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "BCSiteCacheContentService")]
	[EnterpriseService("BCSiteCacheContentService")]
	public interface IBCSiteCacheContentService
	{
		/// <summary>
		/// get state of repository
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		[OperationContract]
		CydetorRepositoryState GetRepositoryState(string repositoryName);

		/// <summary>
		/// Get all the available preload collections
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		[OperationContract]
		List<CydetorQuery> GetAllPreloadCollections(string repositoryName);

		/// <summary>
		/// Get the number of documents that are found in a preload collection
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="collectionName"></param>
		/// <returns></returns>
		[OperationContract]
		int GetDocumentCountForPreloadCollection(string repositoryName, string collectionName);

		/// <summary>
		/// Get a list of all the document content found in a preload collection by pagenation
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="collectionName"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <returns></returns>
		[OperationContract]
		List<CydetorDocumentRevisionContent> GetDocumentsInPreloadCollection(string repositoryName, string collectionName, int pageIndex, int pageSize);
	}
}
