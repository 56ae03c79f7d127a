using System.Collections.Generic;
using System.ServiceModel.Activation;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Services.Inspectors;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Services
{
	/// <summary>
	/// Every operation calls SecurityUtils.DemandCallerIsAppPoolIdentity before it opens the
	/// backend client.
	/// </summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
	public class BCSiteCacheContentService : ServiceBase<IBCSiteCacheContentService>, IBCSiteCacheContentService
	{
		[ServiceOperationBehavior(RequireSiteCache = true)]
		public CydetorRepositoryState GetRepositoryState(string repositoryName)
		{
			// This check must stay ahead of GetClientContract, so a caller it rejects never opens
			// a backend client.
			SecurityUtils.DemandCallerIsAppPoolIdentity();

			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetRepositoryState(repositoryName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<CydetorQuery> GetAllPreloadCollections(string repositoryName)
		{
			SecurityUtils.DemandCallerIsAppPoolIdentity();

			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetAllPreloadCollections(repositoryName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public int GetDocumentCountForPreloadCollection(string repositoryName, string collectionName)
		{
			SecurityUtils.DemandCallerIsAppPoolIdentity();

			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetDocumentCountForPreloadCollection(repositoryName, collectionName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<CydetorDocumentRevisionContent> GetDocumentsInPreloadCollection(string repositoryName, string collectionName, int pageIndex, int pageSize)
		{
			SecurityUtils.DemandCallerIsAppPoolIdentity();

			using (var clientWrapper = GetClientContract())
			{
				// pageIndex and pageSize are forwarded without any range check here.
				return clientWrapper.Client.GetDocumentsInPreloadCollection(repositoryName, collectionName, pageIndex, pageSize);
			}
		}
	}
}
