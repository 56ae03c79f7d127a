/*
 * Declares the request-reply contract for the import workflow. It creates, reads, updates and
 * deletes import packages. It runs scanning and importing as tasks that return a TaskToken. It
 * pages and filters the rows of a package's document sheet. It also manages import profiles with
 * their mappings, permissions and templates, and tests content source connections. Most calls that
 * act for a user take bcUserID first, while the sheet-row and profile lookups identify data only
 * by package, row or profile IDs.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("PackageImportService")]
    public interface IImportPackageService
    {
        /// <summary>
        /// The input file travels as a raw byte array beside the package data, so its whole content
        /// is part of the request message.
        /// </summary>
        [OperationContract]
        ImportPackage CreateNewImportPackage(ImportPackage packageData, byte[] inputFileContent);

        [OperationContract]
        ImportPackage GetImportPackage(int bcUserID, int packageID);

        /// <summary>
        /// Every count comes back through out parameters in the reply message. The suffixes split
        /// them into scanning-phase counts and import-phase counts.
        /// </summary>
        [OperationContract]
        void GetImportPackageStats(int bcUserID, int packageID,
                                    out int docRowCount,
                                    out int referenceRowCount,
                                    out int matchedDocumentsCount_Scanning,
                                    out int newDocumentsCount_Scanning,
                                    out int skippedDocumentsCount_Scanning,
                                    out int updatedDocumentsCount_Import,
                                    out int newDocumentsCount_Import,
                                    out int failedDocumentsCount_Import,
                                    out int notImportedCount_Import);

        [OperationContract]
        byte[] GetImportPackageInputFile(int bcUserID, int packageID);

        /// <summary>
        /// The caller supplies pageIndex, pageSize, filters and sort definitions. totalCount
        /// returns in the same reply as the page.
        /// </summary>
        [OperationContract]
        IList<ImportPackage> GetImportPackages(int bcUserID, int pageIndex, int pageSize, PropertyFilter filters, List<SortDefinition> sorts, out int totalCount);

        /// <summary>
        /// Returns one page of distinct values of the named property under the given filters,
        /// ordered by sortAsc, with totalCount for all pages.
        /// </summary>
        [OperationContract]
        List<PropertyValue> LoadDistinctValues(int bcUserID, string property, PropertyFilter filters, bool sortAsc, int pageIndex, int pageSize, out int totalCount);

        /// <summary>
        /// The name clash is reported through the out flag alongside the returned package, not
        /// through a fault.
        /// </summary>
        [OperationContract]
        ImportPackage UpdateImportPackage(int bcUserID, ImportPackage package, byte[] inputFileContent, out bool nameAlreadyExist);
        /// <summary>
        /// Takes both a path string and the file bytes for the package's input file.
        /// </summary>
        [OperationContract]
        void UpdateImportPackageInputFile(int bcUserID, ImportPackage package, string inputFilePath, byte[] inputFile);

        /// <summary>
        /// Sends only the rows the user changed, keyed by package.
        /// </summary>
        [OperationContract]
        void UpdateImportPackageRowUserEdits(int bcUserID, int packageID, List<ImportPackageDocumentRow> updatedRows);

        [OperationContract]
        void DeleteImportPackage(int bcUserID, int packageID);

        [OperationContract]
        void SetImportPackageState(int bcUserID, int packageID, ImportPackageState targetState, string comment);

        /// <summary>
        /// Starting a scan returns a TaskToken, not results. Progress and outcome must be obtained
        /// separately, and the fully qualified name pins the token type to the DataContracts
        /// namespace.
        /// </summary>
        [OperationContract]
        FenveTor.EnterpriseService.Contracts.DataContracts.TaskToken StartScanningImportPackage(int bcUserID, int packageID, string taskDescription, string comment);

        [OperationContract]
        FenveTor.EnterpriseService.Contracts.DataContracts.TaskToken StartImportingImportPackage(int bcUserID, int packageID, string taskDescription, string comment);

        /// <summary>
        /// Combines a free-text filter with a PropertyFilter and sort list. actualCount is returned
        /// beside the requested page.
        /// </summary>
        [OperationContract]
        List<ImportPackageDocumentRow> GetImportPackageDocumentSheetRows(
                                                    int packageID,
                                                    string filter,
                                                    PropertyFilter filters,
                                                    List<SortDefinition> sorts,
                                                    int pageIndex,
                                                    int pageSize,
                                                    out int actualCount);

        [OperationContract]
        ImportPackageDocumentRow GetImportPackageDocumentSheetRowByID(int packageID, int rowID);

        /// <summary>
        /// incomming selects which direction of references is returned for the given row.
        /// </summary>
        [OperationContract]
        List<ImportPackageReferenceRow> GetImportPackageReferencesForRowByID(
                                                    int packageID,
                                                    int rowID, bool incomming);

        [OperationContract]
        IList<ImportPackage> GetImportPackagesForMeridianID(int bcUserID, string meridianID);

        [OperationContract]
        IList<DmsSpecification> GetImportTargetRepositories();

        [OperationContract]
        VaultRegSettingsData GetVaultRegSettingsData(string dmsName);

        /// <summary>
        /// With no argument, targetDmsName is null, for C# callers compiled against this interface.
        /// </summary>
        [OperationContract]
        IList<ImportProfile> GetImportProfiles(string targetDmsName = null);

        [OperationContract]
        IList<ImportProfile> GetImportProfilesWhereUserHasPermission(int bcUserID, ImportProfilePermission permission);

        /// <summary>
        /// Same as the permission query above, but also narrowed to one target repository by name.
        /// </summary>
        [OperationContract]
        IList<ImportProfile> GetImportProfilesWhereUserHasPermissionFilterByVault(string targetDmsName, int bcUserID, ImportProfilePermission permission);

        [OperationContract]
        ImportProfile GetImportProfile(int profileID);

        [OperationContract]
        ImportProfile GetImportProfileByName(string profileName);

        [OperationContract]
        List<ImportProfileMapping> GetImportProfileMapping(int profileID);

        [OperationContract]
        List<ImportProfilePermissionLink> GetImportProfilePermissions(int profileID);

        [OperationContract]
        byte[] GetImportProfileTemplate(int profileID);

        [OperationContract]
        ImportProfile CreateImportProfile(int bcUserID, ImportProfile profile);

        /// <summary>
        /// Mappings and permissions are sent together with the profile, and
        /// validateDocumentNumberField is passed as a separate flag.
        /// </summary>
        [OperationContract]
        void UpdateImportProfile(int bcUserID, ImportProfile profile, List<ImportProfileMapping> mappings, List<ImportProfilePermissionLink> permissions, bool validateDocumentNumberField);

        [OperationContract]
        void UpdateImportProfileTemplate(int bcUserID, int profileID, string fileName, byte[] contents);

        [OperationContract]
        void DeleteImportProfile(int bcUserID, int profileID);

        /// <summary>
        /// The boolean reports success, and message carries text back in the same reply.
        /// Credentials travel as plain string parameters of the request.
        /// </summary>
        [OperationContract]
        bool TestContentSourceConnection(string address, string user, string cred, out string message);

	
        /// <summary>
        /// Returns a string result and an out message. isFolder and isMeridian360 select how
        /// fileOrFolderName is checked.
        /// </summary>
        [OperationContract]
        string TestContentSourceFileOrFolderExists(string address, string user, string cred, string fileOrFolderName,bool isFolder, bool isMeridian360, out string message);

        /// <summary>
        /// Profiles are selected by their codes and returned as one ProfilesList.
        /// </summary>
        [OperationContract]
        ProfilesList ExportProfiles(List<string> profileCodes);

        /// <summary>
        /// updateExisting decides how profiles already present are treated, and requestedByUserId
        /// records who asked.
        /// </summary>
        [OperationContract]
        void ImportProfiles(ProfilesList profilesDataList, int requestedByUserId, bool updateExisting);

    }
}
