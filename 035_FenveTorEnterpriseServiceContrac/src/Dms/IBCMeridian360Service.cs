/*
 * Declares one WCF contract for a tenant-based portal, covering project, user and member lookups,
 * project linking, file and package upload, package and document numbering, audit writing,
 * synchronisation tasks, Azure Blob access, electronic signatures and feature toggles. Most
 * operations identify the tenant by its subdomain string, while the numbering, blob, signature,
 * toggle, synchronisation and asset-link operations take no tenant argument. Synchronisation
 * starts work and hands back a TaskToken instead of waiting for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;


namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// Name sets the wire contract name. This namespace is all lower case, unlike the mixed-case
	/// namespace several sibling contracts use, and XML namespaces compare case-sensitively.
	/// </summary>
	[ServiceContract(Namespace = "http://ecm-vendor.example/enterpriseservices", Name = "BCMeridian360Service")]
	[EnterpriseService("BCMeridian360Service")]
	public interface IBCMeridian360Service
    {
		#region Meridian250 Related Methods

		/// <summary>
		/// The tenancy and its settings are passed in rather than looked up by subdomain, and the
		/// message text comes back through the out parameter, which WCF carries in the reply beside
		/// the returned configuration.
		/// </summary>
		[OperationContract]
		Meridian360PortalConfig TestPortalConfig(Meridian360Specification tenancy, Meridian360Settings tenancySettings, out string message);

		[OperationContract]
		Meridian360Specification GetTenancy(string tenantSubDomain);

		[OperationContract]
		string GetHostName(string tenantSubDomain);

		/// <summary>
		/// Besides the bool, the message is returned in the out parameter whichever value the flag
		/// has.
		/// </summary>
		[OperationContract]
		bool StartTaskReceivePackages(string tenantSubDomain, out string message);

		/// <summary>
		/// Each entry is a string array whose positions the contract does not name, so both sides
		/// must agree on their order.
		/// </summary>
		[OperationContract]
		List<string[]> GetPendingExportPackagesStatus(string tenantSubDomain);

		[OperationContract]
		Guid GetProjectId(string tenantSubDomain, string projectNumber);

		/// <summary>
		/// The default projectType of 0 applies only to C# callers compiled against this interface
		/// and is not part of the wire contract.
		/// </summary>
		[OperationContract]
		List<string> GetProjects(string tenantSubDomain, int projectType = 0);

		[OperationContract]
		List<string> GetProjectUsers(string tenantSubDomain, string projectNumber);

		[OperationContract]
		List<string> GetProjectMembers(string tenantSubDomain, string projectNumber);

		[OperationContract]
		string GetProjectURL(string tenantSubDomain, string projectNumber);

		[OperationContract]
		string GetProjectDocumentURL(string tenantSubDomain, string projectNumber, string documentNumberorGlobalID);

		[OperationContract]
		bool GetUserSettingForLicense();

		[OperationContract]
		string GetNativeViewerURL(string tenantSubDomain, string derivativeURN);

		[OperationContract]
		List<string> GetAllUsers(string tenantSubDomain);

		[OperationContract]
		List<string> GetProjectTypes(string tenantSubDomain);

		[OperationContract]
		string CreateProject(string tenantSubDomain, string projectTypeId, string projectTypeName, string projectNumber, string projectName, string createdBy);

		[OperationContract]
		void LinkProject(string tenantSubDomain, string projectNumber, string projectName);

		[OperationContract]
		void UnlinkProject(string tenantSubDomain, string projectNumber, string projectName);

		/// <summary>
		/// projectId is a Guid, the type GetProjectId returns, while the recipient itself is given
		/// by name.
		/// </summary>
		[OperationContract]
		Guid GetRecipientId(string tenantSubDomain, Guid projectId, string recipientName);

		[OperationContract]
		string GetLocalFolderForMeridian360ExportPackage(string tenantSubDomain, string packageNumber);

		/// <summary>
		/// Only the path strings travel in the message, not file contents. The result is a list of
		/// Guids.
		/// </summary>
		[OperationContract]
		List<Guid> UploadFiles(string tenantSubDomain, Guid projectId, string packageNumber, List<string> filePaths, bool forReview);

		/// <summary>
		/// manifestFileId is a single Guid, the element type UploadFiles returns. The optional
		/// issue reason, due date and readOnly are sent as null, null and false when a C# caller
		/// omits them.
		/// </summary>
		[OperationContract]
		string UploadPackage(string tenantSubDomain, Guid projectId, Guid recipientId, string projectNumber, string packageNumber, Guid manifestFileId, bool forReview,
			string issueReasonId = null, DateTime? dueDate = null, bool readOnly = false);

		/// <summary>
		/// Takes both the project Guid and its number, plus the same forReview flag that
		/// UploadFiles and UploadPackage take.
		/// </summary>
		[OperationContract]
		string GeneratePackageNumber(string tenantSubDomain, Guid projectId, string projectNumber, bool forReview);

		/// <summary>
		/// The three Sync operations take no arguments and return a TaskToken. ScheduledTaskType
		/// has M360LookupSync, M360UserManagementSync and M360SecuritySync members with matching
		/// names.
		/// </summary>
		[OperationContract]
		TaskToken SyncLookupLists();

		[OperationContract]
		TaskToken SyncUserManagement();

		[OperationContract]
		TaskToken SyncSecurityConfiguration();

		[OperationContract]
		Guid GetDocumentTypeId(string documentTypeName);

		/// <summary>
		/// Takes the document type Guid, the type GetDocumentTypeId returns for a document type
		/// name.
		/// </summary>
		[OperationContract]
		List<MappedDocumentNumberField> GetDocumentNumberTemplatePropertyDefinitions(Guid documentTypeId);

		/// <summary>
		/// projectId and sequenceNumber are nullable, so a number can be requested with only a
		/// project number or without a fixed sequence.
		/// </summary>
		[OperationContract]
		string GenerateDocumentNumber(Guid documentTypeId, Guid? projectId, string projectNumber, List<DocumentNumberField> fields, int? sequenceNumber);

		[OperationContract]
		void WriteAuditRecords(string tenantSubDomain, List<AuditRecord> auditRecords);

        /// <summary>
        /// Here we can use request subdomain to call IXMEFEN and get AccessToken.
        /// </summary>
        /// <param name="tenantSubDomain"></param>
        /// <returns></returns>
        [OperationContract]
        string GetAccessToken(string tenantSubDomain);

        /// <summary>
        /// Here we can use request subdomain to call IXMEFEN.
        /// </summary>
        /// <param name="tenantSubDomain"></param>
        /// <returns></returns>
        [OperationContract]
        Meridian360TenantConfiguration GetTenantConfiguration(string tenantSubDomain);

        /// <summary>
        /// Here we can use request subdomain to call IXMEFEN and get all users which are registered in IXMEFEN
        /// </summary>
        /// <param name="tenantSubDomain"></param>
        /// <returns></returns>
        [OperationContract]
        List<Meridian360User> GetAllUsersEx(string tenantSubDomain);

        #endregion

        #region direct Azure Blob

        [OperationContract]
		bool BlobExists(string fileId);

		/// <summary>
		/// Takes a list of file IDs and returns a dictionary from string to BlobReference, while
		/// GetBlobWriteAccess returns one BlobReference for a single ID.
		/// </summary>
		[OperationContract]
		Dictionary<string, BlobReference> GetMultipleBlobWriteAccess(List<string> fileIds);

		[OperationContract]
		BlobReference GetBlobWriteAccess(string fileId);

		/// <summary>
		/// Takes a user name, login name, DateTime and approval reason, and returns a string with
		/// no tenant argument.
		/// </summary>
		[OperationContract]
		string GetElectronicSignature(string UserName, string UserLoginName, DateTime DateTime, string ApprovalReason);

		#endregion
		#region Document Numbering Service Methods

		/// <summary>
		/// Takes the same arguments as GenerateDocumentNumber minus sequenceNumber.
		/// </summary>
		[OperationContract]
		int GetCurrentSequenceNumber(Guid documentTypeId, Guid? projectId, string projectNumber, List<DocumentNumberField> fields);

		#endregion

		/// <summary>
		/// returns a list of lits of toggle. This is actually Sync from IXMEFEN back to MDI
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<string> UpdateFeatureToggles();

		/// <summary>
		/// Let IXMEFEN records the change
		/// </summary>
		/// <param name="documentRevisionId"></param>
		/// <param name="assetExternalId"></param>
	    [OperationContract]
        void LinkDocumentToAsset(string documentRevisionId, string assetExternalId);
	}
}
