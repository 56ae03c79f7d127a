namespace FenveTor.ExplorerServer.Services.Administration
{
	using System.Collections.Generic;
	using System.ServiceModel;
	using FenveTor.Explorer.Common.BusinessObjects.Layouts;
	
	using FenveTor.EnterpriseService.Contracts.DataContracts;
	using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
	using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
	using FenveTor.Explorer.Common.BusinessObjects;


	/// <summary>
	/// The Server Administration Service, provides methods to manage the server's resources
	/// </summary>
	[ServiceContract(Namespace = "http://ecm.example/enterpriseservices", Name = "CYDETORServerAdministrationService")]
	public interface IServerAdministrationService
	{
		// System Admin features
		#region System Administration

		/// <summary>
		/// Gets a list of registered repositories
		/// </summary>
		[OperationContract]
		List<RepositoryDescriptor> GetRepositories(bool includeInactive, bool includeIfNotUpgraded);

		/// <summary>
		/// Gets a list of registered master repositories
		/// </summary>
		[OperationContract]
		List<RepositoryDescriptor> GetMasterRepositories();

		/// <summary>
		/// Gets a list of user groups the current user (based on the credentials set in 
		/// the client context header) is a member.
		/// </summary>
		[OperationContract]
		IEnumerable<EnterpriseUserGroup> GetGroupsForCurrentUser();

		/// <summary>
		/// Gets a list of user groups a certain user is a member of
		/// </summary>
		IEnumerable<EnterpriseUserGroup> GetGroupsForUser(EnterpriseUser user);

		/// <summary>
		/// Validates a repository specific configuration
		/// </summary>
		bool ValidateLayoutConfiguration(string repositoryName, RepositoryLayoutConfiguration layout);

		/// <summary>
		/// Returns the layout configuration in "production" for the specified repository, or null
		/// </summary>
		RepositoryLayoutConfiguration LoadProductionLayout(string repository);

		/// <summary>
		/// Loads the layouts for all repositories at once, unlike LoadProductionLayout, which loads
		/// one.
		/// </summary>
		LayoutContainerDto LoadProductionLayouts();

		LayoutContainerDto LoadDraftLayouts();

		/// <summary>
		/// Saves a 'draft'.  You supply the DRAFT to save and
		/// we return a *saved* object which is the configuration
		/// -migrated to the latest version + validated
		/// </summary>
		LayoutContainerDto SaveDraftLayouts(LayoutContainerDto drafts);

		/// <summary>
		/// Deploy moves drafts into production; Revert returns a bool rather than throwing when
		/// there is nothing to revert.
		/// </summary>
		LayoutContainerDto Deploy(LayoutContainerDto drafts);

		bool Revert();

		#endregion
	}
}
