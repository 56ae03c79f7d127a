/*
 * Publishes the import package and import profile operations as a WCF service that relays three
 * lookups and throws for the rest. Each relay reads the user id from SecurityUtils.User.BCID and
 * sends that to context.Client in place of the user id parameter the caller supplied. The number a
 * caller sends in that position therefore has no effect on the result. Every relay opens and
 * disposes its own context from GetClientContract inside a using block, and the class keeps no
 * fields of its own. Every method carries ServiceOperationBehavior(true) except the last three.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Services.Inspectors;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Services
{
    /// <summary>
    /// Required makes activation fail unless the host enables ASP.NET compatibility, so these
    /// operations always run within the ASP.NET request pipeline.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class ImportPackageService : ServiceBase<IImportPackageService>, IImportPackageService
    {
        [ServiceOperationBehavior(true)]
        public IList<ImportPackage> GetImportPackagesForMeridianID(int doNotUse, string meridianID)
        {
            using (var context = GetClientContract())
            {
                // doNotUse is never read, and the first argument sent on is
                // SecurityUtils.User.BCID instead. For example, calls with doNotUse 0 and doNotUse
                // 42, the same meridianID and the same current user reach the client identically;
                // meridianID itself passes through unchanged.
                return context.Client.GetImportPackagesForMeridianID(SecurityUtils.User.BCID, meridianID);
            }
        }

        [ServiceOperationBehavior(true)]
        public IList<ImportProfile> GetImportProfilesWhereUserHasPermission(int bcUserID, ImportProfilePermission permission)
        {
            // bcUserID is replaced by the current user's BCID, read before the context is opened,
            // so if reading it throws, GetClientContract is never called and nothing needs
            // disposing.
            var userToUse = SecurityUtils.User.BCID;
            using (var context = GetClientContract())
            {
                // The permission value is forwarded untouched and the client's list is returned as
                // is, so which profiles satisfy that permission is decided entirely by the client
                // call.
                return context.Client.GetImportProfilesWhereUserHasPermission(userToUse, permission);
            }
        }

        // Member of the newer contract: the same, limited to one target vault.
        [ServiceOperationBehavior(true)]
        public IList<ImportProfile> GetImportProfilesWhereUserHasPermissionFilterByVault(string targetDmsName, int bcUserID, ImportProfilePermission permission)
        {
            // As in the unfiltered lookup, the bcUserID argument gives way to
            // SecurityUtils.User.BCID; only targetDmsName and permission come from the caller.
            var userToUse = SecurityUtils.User.BCID;
            using (var context = GetClientContract())
            {
                // targetDmsName goes through as given, null or empty included, so how a missing
                // vault name narrows the list is decided by the client operation.
                return context.Client.GetImportProfilesWhereUserHasPermissionFilterByVault(targetDmsName, userToUse, permission);
            }
        }

        [ServiceOperationBehavior(true)]
        public ImportPackage CreateNewImportPackage(ImportPackage packageData, byte[] inputFileContent)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportPackage GetImportPackage(int doNotUse, int packageID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public byte[] GetImportPackageInputFile(int doNotUse, int packageID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public IList<ImportPackage> GetImportPackages(int doNotUse, int pageIndex, int pageSize, PropertyFilter filters, List<SortDefinition> sorts, out int totalCount)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public List<PropertyValue> LoadDistinctValues(int doNotUse, string property, PropertyFilter filters, bool sortAsc, int pageIndex, int pageSize, out int totalCount)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportPackage UpdateImportPackage(int doNotUse, ImportPackage package, byte[] inputFileContent, out bool nameAlreadyExist)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void UpdateImportPackageInputFile(int doNotUse, ImportPackage package, string inputFilePath, byte[] inputFile)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void UpdateImportPackageRowUserEdits(int doNotUse, int packageID, List<ImportPackageDocumentRow> updatedRows)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void DeleteImportPackage(int bcUserID, int packageID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void SetImportPackageState(int doNotUse, int packageID, ImportPackageState targetState, string comment)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public EnterpriseService.Contracts.DataContracts.TaskToken StartScanningImportPackage(int doNotUse, int packageID, string taskDescription, string comment)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public EnterpriseService.Contracts.DataContracts.TaskToken StartImportingImportPackage(int doNotUse, int packageID, string taskDescription, string comment)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public List<ImportPackageDocumentRow> GetImportPackageDocumentSheetRows(int packageID, string filter, PropertyFilter filters, List<SortDefinition> sorts, int pageIndex, int pageSize, out int actualCount)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportPackageDocumentRow GetImportPackageDocumentSheetRowByID(int packageID, int rowID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public List<ImportPackageReferenceRow> GetImportPackageReferencesForRowByID(int packageID, int rowID, bool incomming)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public IList<EnterpriseService.Contracts.DataContracts.DmsSpecification> GetImportTargetRepositories()
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public EnterpriseService.Contracts.DataContracts.MeridianSettings.VaultRegSettingsData GetVaultRegSettingsData(string dmsName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The default targetDmsName = null takes effect only for calls made through an
        /// ImportPackageService reference; calls through IImportPackageService use the default that
        /// interface declares, if any.
        /// </summary>
        [ServiceOperationBehavior(true)]
        public IList<ImportProfile> GetImportProfiles(string targetDmsName = null)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportProfile GetImportProfile(int profileID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportProfile GetImportProfileByName(string profileName)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public List<ImportProfileMapping> GetImportProfileMapping(int profileID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public byte[] GetImportProfileTemplate(int profileID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public ImportProfile CreateImportProfile(int bcUserID, ImportProfile profile)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void UpdateImportProfile(int bcUserID, ImportProfile profile, List<ImportProfileMapping> mappings, List<ImportProfilePermissionLink> permissions, bool validate)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void UpdateImportProfileTemplate(int bcUserID, int profileID, string fileName, byte[] contents)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public void DeleteImportProfile(int bcUserID, int profileID)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public bool TestContentSourceConnection(string address, string user, string cred, out string message)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public string TestContentSourceFileOrFolderExists(string address, string user, string cred, string fileOrFolderName, bool isFolder, bool isMeridian360, out string message)
        {
            throw new NotImplementedException();
        }

        [ServiceOperationBehavior(true)]
        public List<ImportProfilePermissionLink> GetImportProfilePermissions(int profileID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike every operation above, this method and the two after it carry no
        /// ServiceOperationBehavior attribute. Its nine out parameters need no assignment because
        /// the only path through the body ends by throwing.
        /// </summary>
        public void GetImportPackageStats(int bcUserID, int packageID, out int docRowCount, out int referenceRowCount, out int matchedDocumentsCount_Scanning, out int newDocumentsCount_Scanning, out int skippedDocumentsCount_Scanning, out int updatedDocumentsCount_Import, out int newDocumentsCount_Import, out int failedDocumentsCount_Import, out int notImportedCount_Import)
        {
            throw new NotImplementedException();
        }

        public ProfilesList ExportProfiles(List<string> profileCodes)
        {
            throw new NotImplementedException();
        }

        public void ImportProfiles(ProfilesList profilesDataList, int requestedByUserId, bool replaceExisting)
        {
            throw new NotImplementedException();
        }
    }
}
