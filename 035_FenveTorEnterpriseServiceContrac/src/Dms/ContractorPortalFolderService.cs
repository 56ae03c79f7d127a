/*
 * Declares WCF operations that read, list, update, create and delete folders in a vault, with
 * folder properties passed as name-to-value dictionaries and selected by lists of property names.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// No Name is set on the contract, so WCF uses the interface's own name as the contract name on
	/// the wire.
	/// </summary>
	[ServiceContract(Namespace = "http://doc-vendor.example/enterpriseservices")]
	[EnterpriseService("ContractorPortalFolderService")]
	public interface IContractorPortalFolderService
	{
		[OperationContract]
		Dictionary<string, object> GetFolder(MeridianVault Vault, string FolderID, List<string> ReturnProps);

		[OperationContract]
		List<Dictionary<string, object>> GetFolders(MeridianVault Vault, int Limit, List<string> ReturnProps);

		[OperationContract]
		void UpdateFolder(MeridianVault Vault, string FolderID, Dictionary<string, object> PropNameValues);

		[OperationContract]
		string CreateFolder(FolderCreateRequest Folder);

		[OperationContract]
		void DeleteFolder(MeridianVault Vault, string FolderID);

	}
}
