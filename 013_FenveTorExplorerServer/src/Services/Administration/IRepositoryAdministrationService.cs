/*
 * Declares a WCF service contract whose operations each take a repository name. It purges
 * documents, object tags and projects, in Expression-filtered and unfiltered forms. It also
 * deletes document, object tag, area and reference types by type name.
 */
namespace FenveTor.ExplorerServer.Services.Administration
{
	using System.ServiceModel;
	using FenveTor.Explorer.Common.BusinessObjects;
	using FenveTor.Explorer.Common.BusinessObjects.Expressions;
	using FenveTor.EnterpriseService.Contracts.DataContracts;
	using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

	[ServiceContract(Namespace = "http://ecm.example/enterpriseservices", Name = "CYDETORRepositoryAdministrationService")]
	public interface IRepositoryAdministrationService
	{
		/// <summary>
		/// The filtered purges take an Expression to select items. The PurgeAll forms below take
		/// only the repository name.
		/// </summary>
		[OperationContract]
		void PurgeDocuments(string repositoryName, Expression filter);

		[OperationContract]
		void PurgeObjectTags(string repositoryName, Expression filter);

		[OperationContract]
		void PurgeProjects(string repositoryName, Expression filter);
	

		[OperationContract]
		void PurgeAllDocuments(string repositoryName);

		[OperationContract]
		void PurgeAllObjectTags(string repositoryName);

		[OperationContract]
		void PurgeAllProjects(string repositoryName);


		/// <summary>
		/// Type deletions identify the type by its string name within the repository, not by an ID.
		/// </summary>
		[OperationContract]
		void DeleteDocumentType(string repositoryName, string name);

		[OperationContract]
		void DeleteObjectTagType(string repositoryName, string name);

		[OperationContract]
		void DeleteAreaType(string repositoryName, string name);

		[OperationContract]
		void DeleteDocumentReferenceType(string repositoryName, string name);

		[OperationContract]
		void DeleteObjectTagReferenceType(string repositoryName, string name);
	}
}
