/*
 * Declares the WCF contract for working inside one Meridian360 tenancy; every operation except
 * SyncLookupLists takes the tenancy subdomain first. Guid values link the calls: GetProjectId and
 * GetRecipientId supply ids that UploadFiles and UploadPackage take, and UploadFiles returns file
 * ids that can serve as the manifest file id.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using System.ServiceModel;
using System.Collections.Generic;



namespace FenveTor.EnterpriseService.Contracts
{
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("Meridian360Service")]
    public interface IMeridian360Service
    {

        /// <summary>
        /// The out message travels back in the WCF reply together with the bool result, so callers
        /// get both from one call.
        /// </summary>
        [OperationContract]
        bool TestConnection(string tenantSubDomain, string user, string cred, out string message);

        [OperationContract]
        Meridian360Specification GetTenancy(string tenantSubDomain);

        [OperationContract]
        string GetHostName(string tenantSubDomain);

        [OperationContract]
        bool StartTaskReceivePackages(string tenantSubDomain, out string message);

        /// <summary>
        /// Each status entry is a string array whose layout the contract does not fix.
        /// </summary>
        [OperationContract]
        List<string[]> GetPendingExportPackagesStatus(string tenantSubDomain);

        [OperationContract]
        Guid GetProjectId(string tenantSubDomain, string projectNumber);

        [OperationContract]
        List<string> GetProjects(string tenantSubDomain);

        [OperationContract]
        List<string> GetProjectMembers(string tenantSubDomain, string projectNumber);

        [OperationContract]
        Guid GetRecipientId(string tenantSubDomain, Guid projectId, string recipientName);

        [OperationContract]
        string GetLocalFolderForMeridian360ExportPackage(string tenancySubDomain, string packageNumber);
        
        [OperationContract]
        List<Guid> UploadFiles(string tenantSubDomain, Guid projectId, string packageNumber,
            List<string> filePaths, bool forReview);

        /// <summary>
        /// The last three parameters have C# defaults, so code calling this interface directly may
        /// omit the issue reason, due date and read-only flag.
        /// </summary>
        [OperationContract]
        string UploadPackage(string tenantSubDomain, Guid projectId, Guid recipientId, string projectNumber, 
            string packageNumber, Guid manifestFileId, bool forReview, string issueReasonId = null, DateTime? dueDate = null, bool readOnly = false);

        [OperationContract]
        string GeneratePackageNumber(string tenantSubDomain, Guid projectId, string projectNumber, bool forReview);

        /// <summary>
        /// Returns a TaskToken rather than a direct result.
        /// </summary>
        [OperationContract]
        TaskToken SyncLookupLists();

    }
}
