/*
 * Exposes a WCF service whose operations mostly forward their arguments unchanged to the
 * same-named method on a client obtained from GetClientContract, which is inherited from
 * ServiceBase<IBCMeridian360Service>, and return that client's result. Each forwarding call opens
 * its own client wrapper in a using block. The wrapper is disposed when the call returns or
 * throws, so no client state is kept between operations. GetUserSettingForLicense instead reads a
 * local user-creation setting. Several operations throw NotSupportedException whatever their
 * input.
 */
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Services.Inspectors;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.ServiceModel.Activation;

namespace FenveTor.Hyperion.Services
{
	/// <summary>
	/// WCF refuses to activate this service unless the host runs with ASP.NET compatibility mode
	/// enabled, because the requirement is Required rather than Allowed.
	/// </summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
	public class BCMeridian360Service : ServiceBase<IBCMeridian360Service>, IBCMeridian360Service
	{

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.M360Portal.Meridian360PortalConfig TestPortalConfig(EnterpriseService.Contracts.DataContracts.Meridian360Specification tenancy,
																		EnterpriseService.Contracts.DataContracts.MeridianSettings.Meridian360Settings tenancySettings,
																		out string message)
		{
			// Every call ends in NotSupportedException, which is why C# accepts the out message
			// staying unassigned; callers get the fault rather than a message.
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.Meridian360Specification GetTenancy(string tenantSubDomain)
		{
			// The wrapper is created per call and disposed at the end of the using block even when
			// the client call throws; returning inside the block still runs Dispose after the
			// result is produced.
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetTenancy(tenantSubDomain);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetHostName(string tenantSubDomain)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetHostName(tenantSubDomain);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public bool StartTaskReceivePackages(string tenantSubDomain, out string message)
		{
			// Neither assigns message nor returns a value; every call ends in
			// NotSupportedException.
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string[]> GetPendingExportPackagesStatus(string tenantSubDomain)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public Guid GetProjectId(string tenantSubDomain, string projectNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				// The Guid comes straight from the client; this layer applies no check for
				// Guid.Empty or an unknown project number.
				return clientWrapper.Client.GetProjectId(tenantSubDomain, projectNumber);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> GetProjects(string tenantSubDomain, int projectType = 0)
		{
			using (var clientWrapper = GetClientContract())
			{
				// The optional projectType default of 0 only fills in for C# callers of this
				// class; the value received is forwarded as-is, so 0 reaches the client when the
				// argument is omitted.
				return clientWrapper.Client.GetProjects(tenantSubDomain, projectType);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> GetProjectUsers(string tenantSubDomain, string projectNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetProjectUsers(tenantSubDomain, projectNumber);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> GetProjectMembers(string tenantSubDomain, string projectNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetProjectMembers(tenantSubDomain, projectNumber);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetProjectURL(string tenantSubDomain, string projectNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetProjectURL(tenantSubDomain, projectNumber);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetProjectDocumentURL(string tenantSubDomain, string projectNumber, string documentNumberorGlobalID)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetProjectDocumentURL(tenantSubDomain, projectNumber, documentNumberorGlobalID);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public bool GetUserSettingForLicense()
		{
			// Unlike the other working operations, this one opens no client wrapper; it returns
			// the boolean user-creation setting read under the key AUTOMATICUSERCREATION.
			return FenveTor.EnterpriseService.CentralAdmin.Supports.UserPreferences.LoadUserCreationSettingBoolVal("AUTOMATICUSERCREATION");
		}

		/// <summary>
		/// Unlike most operations here, it has no ServiceOperationBehavior attribute, so
		/// RequireSiteCache is not set for it; GetDocumentTypeId and
		/// GetDocumentNumberTemplatePropertyDefinitions below share this.
		/// </summary>
		public string GetNativeViewerURL(string tenantSubDomain, string derivativeURN)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetNativeViewerURL(tenantSubDomain, derivativeURN);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> GetAllUsers(string tenantSubDomain)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetAllUsers(tenantSubDomain);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> GetProjectTypes(string tenantSubDomain)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetProjectTypes(tenantSubDomain);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string CreateProject(string tenantSubDomain, string projectTypeId, string projectTypeName, string projectNumber, string projectName, string createdBy)
		{
			using (var clientWrapper = GetClientContract())
			{
				// All six strings are passed in the order they arrive; swapping projectTypeId with
				// projectTypeName, or projectNumber with projectName, would still compile because
				// every argument is a string.
				return clientWrapper.Client.CreateProject(tenantSubDomain, projectTypeId, projectTypeName, projectNumber, projectName, createdBy);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public void LinkProject(string tenantSubDomain, string projectNumber, string projectName)
		{
			using (var clientWrapper = GetClientContract())
			{
				// Returns nothing, so a caller learns of a failed link only through an exception
				// propagating from the client call.
				clientWrapper.Client.LinkProject(tenantSubDomain, projectNumber, projectName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public void UnlinkProject(string tenantSubDomain, string projectNumber, string projectName)
		{
			using (var clientWrapper = GetClientContract())
			{
				clientWrapper.Client.UnlinkProject(tenantSubDomain, projectNumber, projectName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public Guid GetRecipientId(string tenantSubDomain, Guid projectId, string recipientName)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetRecipientId(tenantSubDomain, projectId, recipientName);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetLocalFolderForMeridian360ExportPackage(string tenantSubDomain, string packageNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetLocalFolderForMeridian360ExportPackage(tenantSubDomain, packageNumber);
			}
		}

		public Guid GetDocumentTypeId(string documentTypeName)
		{
			using (var clientWrapper = GetClientContract())
			{
				// Takes no tenantSubDomain, unlike the tenant operations above; the lookup is by
				// document type name alone.
				return clientWrapper.Client.GetDocumentTypeId(documentTypeName);
			}
		}

		public List<EnterpriseService.Contracts.DataContracts.M360Portal.MappedDocumentNumberField> GetDocumentNumberTemplatePropertyDefinitions(Guid documentTypeId)
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.GetDocumentNumberTemplatePropertyDefinitions(documentTypeId);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GenerateDocumentNumber(Guid documentTypeId, Guid? projectId, string projectNumber, List<EnterpriseService.Contracts.DataContracts.M360Portal.DocumentNumberField> fields, int? sequenceNumber)
		{
			using (var clientWrapper = GetClientContract())
			{
				// projectId and sequenceNumber are nullable and forwarded unchanged, so null
				// reaches the client as null; GetCurrentSequenceNumber takes the same
				// documentTypeId, projectId, projectNumber and fields, letting a caller query with
				// identical inputs.
				return clientWrapper.Client.GenerateDocumentNumber(documentTypeId, projectId, projectNumber, fields, sequenceNumber);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<Guid> UploadFiles(string tenantSubDomain, Guid projectId, string packageNumber, List<string> filePaths, bool forReview)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string UploadPackage(string tenantSubDomain, Guid projectId, Guid recipientId, string projectNumber, string packageNumber, Guid manifestFileId, bool forReview,
											string issueReasonId = null, DateTime? dueDate = null, bool readOnly = false)
		{
			// Throws before any argument is used, so the issueReasonId, dueDate and readOnly
			// defaults have no effect here.
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GeneratePackageNumber(string tenantSubDomain, Guid projectId, string projectNumber, bool forReview)
		{
			using (var clientWrapper = GetClientContract())
			{
				// forReview is passed through untouched; the package number itself comes entirely
				// from the client.
				return clientWrapper.Client.GeneratePackageNumber(tenantSubDomain, projectId, projectNumber, forReview);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.TaskToken SyncLookupLists()
		{
			using (var clientWrapper = GetClientContract())
			{
				// The TaskToken is returned as received from the client; this method neither waits
				// on nor inspects it.
				return clientWrapper.Client.SyncLookupLists();
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.TaskToken SyncUserManagement()
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.SyncUserManagement();
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.TaskToken SyncSecurityConfiguration()
		{
			using (var clientWrapper = GetClientContract())
			{
				return clientWrapper.Client.SyncSecurityConfiguration();
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public void WriteAuditRecords(string tenantSubDomain, List<EnterpriseService.Contracts.DataContracts.AuditTrail.AuditRecord> auditRecords)
		{
			using (var clientWrapper = GetClientContract())
			{
				// The record list is handed over as given; null or empty lists are not filtered at
				// this layer.
				clientWrapper.Client.WriteAuditRecords(tenantSubDomain, auditRecords);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetAccessToken(string tenantSubDomain)
		{
			// This and the next five operations, through GetBlobWriteAccess, throw
			// NotSupportedException whatever their arguments.
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.Dms.Meridian360TenantConfiguration GetTenantConfiguration(string tenantSubDomain)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<Meridian360User> GetAllUsersEx(string tenantSubDomain)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public bool BlobExists(string fileId)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public Dictionary<string, EnterpriseService.Contracts.DataContracts.M360Portal.BlobReference> GetMultipleBlobWriteAccess(List<string> fileIds)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public EnterpriseService.Contracts.DataContracts.M360Portal.BlobReference GetBlobWriteAccess(string fileId)
		{
			throw new NotSupportedException();
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public string GetElectronicSignature(string UserName, string UserLoginName, DateTime DateTime, string ApprovalReason)
		{
			using (var clientWrapper = GetClientContract())
			{
				// The DateTime is forwarded without conversion, so its Kind (local, UTC or
				// unspecified) is whatever the caller sent.
				return clientWrapper.Client.GetElectronicSignature(UserName, UserLoginName, DateTime, ApprovalReason);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public int GetCurrentSequenceNumber(Guid documentTypeId, Guid? projectId, string projectNumber, List<EnterpriseService.Contracts.DataContracts.M360Portal.DocumentNumberField> fields)
		{
			using (var clientWrapper = GetClientContract())
			{
				// The client's int is returned directly; no adjustment such as adding one is made
				// here.
				return clientWrapper.Client.GetCurrentSequenceNumber(documentTypeId, projectId, projectNumber, fields);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public void LinkDocumentToAsset(string documentRevisionId, string assetExternalId)
		{
			using (var clientWrapper = GetClientContract())
			{
				// Both identifiers are strings passed through unparsed and unvalidated.
				clientWrapper.Client.LinkDocumentToAsset(documentRevisionId, assetExternalId);
			}
		}

		[ServiceOperationBehavior(RequireSiteCache = true)]
		public List<string> UpdateFeatureToggles()
		{
			// Returns no list for any call; every call ends in NotSupportedException.
			throw new NotSupportedException();
		}
	}
}
