/*
 * Flattens an import package, its profile, its repository and its scanning and import counters
 * into one serializable object for JSON output. The full constructor copies the package fields and
 * formats dates as short JSON date strings. It also looks up the package's profile by ID and keeps
 * only the permissions that the current user's groups hold on that profile. Profile and the
 * repository list stay private, and read-only properties expose values derived from them, falling
 * back to an empty string, false or null when no profile matched. CreatedByUser,
 * ProfileMeridian360 and RepositoryName perform a lookup each time they are read.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Supports;
using ExcelDataReader;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using static System.String;

namespace FenveTor.Hyperion.LocalDtos
{
    #region ImportPackageJsonDto class

    [Serializable]
    public class ImportPackageJsonDto
    {
        /// <summary>
        /// Starts Permissions as an empty list; the full constructor chains here, so a package
        /// whose profile is not found still reports an empty list rather than null.
        /// </summary>
        public ImportPackageJsonDto()
        {
            Permissions = new List<ImportProfilePermission>();
        }

        /// <summary>
        /// The package, profiles, repositories and permissionsPerProfile are all dereferenced or
        /// queried here, so none of them may be null; the counters are passed in as they are, not
        /// computed.
        /// </summary>
        public ImportPackageJsonDto(ImportPackage package,
            List<ImportProfile> profiles, List<DmsSpecification> repositories,
            List<ImportProfilePermissionLink> permissionsPerProfile,
            int docRowCount, int referenceRowCount,
            int matchedDocumentsCount_Scanning, int newDocumentsCount_Scanning, int skippedDocumentsCount_Scanning,
            int updatedDocumentsCount_Import, int newDocumentsCount_Import, int failedDocumentsCount_Import,  int notImportedCount_Import)
            : this()
        {
            ID = package.ID;
            Name = package.Name;
            Description = package.Description;
            ReceivedDate = Json.GetJsonShortDateString(package.ReceivedDate);
            // Stores the enum's integer value, so JSON consumers see a number rather than a name.
            Status = (int)package.Status;
            ExecutionID = package.ExecutionID;
            StatusMessage = package.StatusMessage;
            NumberOfDocRows = docRowCount;
            NumberReferenceRows = referenceRowCount;
            ScannedExistingDocumentsCount = matchedDocumentsCount_Scanning;
            ScannedNewDocumentsCount = newDocumentsCount_Scanning;
            ScannedSkippedDocumentsCount = skippedDocumentsCount_Scanning;
            ImportAsUpdateDocumentsCount = updatedDocumentsCount_Import;
            ImportAsNewDocumentsCount = newDocumentsCount_Import;
            ImportFailedDocumentsCount = failedDocumentsCount_Import;
            ImportNotProcessedDocumentsCount = notImportedCount_Import;
            UIUnattendedYN = package.UIUnattendedYN;
            AutoImportYN = package.AutoImportYN;
            // A missing scan date becomes an empty string instead of a formatted date, while
            // ReceivedDate is formatted without such a check.
            LastScannedDate = package.LastScannedDate.HasValue ? Json.GetJsonShortDateString((DateTime)package.LastScannedDate) : "";
            InputFilePath = package.InputFilePath;
            ContentFolderOrFile = package.ContentFolderOrFile;
            CreatedByUserID = package.CreatedByUserID;

            ProfileID = package.ProfileID;
            // Takes the first profile whose ID matches; with no match Profile stays null and every
            // profile-derived property returns its empty default.
            Profile = profiles.FirstOrDefault(p => p.ID == ProfileID);
            NewProfileName = String.Empty;
            // Keeps the caller's list reference; RepositoryName reads it later.
            Repositories = repositories;
            if (Profile != null)
            {
                // Keeps the links for this profile whose GroupID equals the BCID of one of the
                // current user's groups, then removes duplicate permissions. For example, two
                // links that grant the same permission through different groups yield it once. The
                // user's groups are fetched again for each link examined.
                Permissions = permissionsPerProfile.Where(p => p.ProfileID == Profile.ID &&
                                               SecurityUtils.GetCurrentUserGroups().Any(g => g.BCID == p.GroupID))
                                                    .Select(p => p.Permission).Distinct().ToList();
            }
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ExecutionID { get; set; }
        public string StatusMessage { get; set; }
        public string ContentFolderOrFile { get; set; }
        public string InputFilePath { get; set; }
        public string ReceivedDate { get; set; }
        public string LastScannedDate { get; set; }
        public bool UIUnattendedYN { get; set; }
        public bool AutoImportYN { get; set; }

        public List<ImportProfilePermission> Permissions { get; set; }

        public int NumberOfDocRows { get; set; }
        public int NumberReferenceRows { get; set; }

        public int ScannedExistingDocumentsCount { get; set; }
        public int ScannedNewDocumentsCount { get; set; }
        public int ScannedSkippedDocumentsCount { get; set; }

        public int ImportAsUpdateDocumentsCount { get; set; }
        public int ImportAsNewDocumentsCount { get; set; }
        public int ImportFailedDocumentsCount { get; set; }
        public int ImportNotProcessedDocumentsCount { get; set; }

        public int CreatedByUserID { get; set; }
        /// <summary>
        /// Looked up through SecurityUtils on every read; nothing is cached.
        /// </summary>
        public EnterpriseUser CreatedByUser => SecurityUtils.GetUser(CreatedByUserID);

        private ImportProfile Profile { get; set; }
        private List<DmsSpecification> Repositories { get; set; }
        public int ProfileID { get; set; }
        public string NewProfileName { get; set; }
        public string ProfileName => Profile != null ? Profile.Name : "";
        /// <summary>
        /// True when the profile has any NoContentOption other than None.
        /// </summary>
        public bool ProfileNoContent => Profile != null && Profile.NoContentOption != NoContentOption.None;
        /// <summary>
        /// True whenever the profile names a Meridian360 tenancy, judged only by Meridian360Name
        /// being non-empty.
        /// </summary>
        public bool ProfileNoNewDocumentIfExists => Profile != null && !IsNullOrEmpty(Profile.Meridian360Name);
        public string ProfileDescription => Profile != null ? Profile.Description : "";
        public string ProfileContentSourceAddress => Profile != null ? Profile.ContentSourceAddress : "";
        public string ProfileAlternativeFolder => Profile != null ? Profile.AlternativeFolder : "";
        /// <summary>
        /// Resolves the profile's Meridian360 tenancy by name on every read and converts it with
        /// DmsAgileSpec.ToBlackBox; null when there is no profile or the lookup returns null.
        /// </summary>
        public DmsAgileSpec ProfileMeridian360
        {
            get
            {
                if (Profile != null)
                {
                    var meridian360Spec = Meridian360Api.GetRegisteredTenancy(Profile.Meridian360Name);
                    return meridian360Spec != null ? DmsAgileSpec.ToBlackBox(meridian360Spec) : null;
                }
                return null;
            }
        }
        /// <summary>
        /// Finds the repository whose ID equals the profile's RepositoryID in the list given to the
        /// constructor; returns an empty string when there is no profile or no matching repository.
        /// </summary>
        public string RepositoryName
        {
            get
            {
                if (Profile != null)
                {
                    var repo = Repositories.FirstOrDefault(p => p.ID == Profile.RepositoryID);
                    if (repo != null)
                        return repo.Name;
                }
                return "";
            }
        }

        public int Status { get; set; }
    }

    #endregion
}
