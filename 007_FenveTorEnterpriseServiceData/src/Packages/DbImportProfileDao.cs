/*
 * Reads and writes import profiles in the QualeRexProfile table and keeps their mapping and
 * permission rows in step with them. The constructor maps each profile property to a same-named
 * column. Most public methods run their work through ExecuteCommandInScope and pass the scope on
 * to the mapping and permission DAOs obtained from DaoFacade. Create and update check name
 * uniqueness first, then write the profile, then replace the dependent rows. Delete refuses while
 * packages reference the profile, and removes mappings and permissions before the profile row. The
 * template blob is not a mapped column; it is read with a direct query and written through a
 * provider-specific method.
 */
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Supports;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FenveTor.EnterpriseService.Data.Packages
{
    /// <summary>
    /// DAO for the import profile table.
    /// </summary>
    public abstract class DbImportProfileDao : DbGenericDao<ImportProfile>
    {
        /// <summary>
        /// Writes the template file name and content for the given profile using the caller's
        /// scope. It is called last in UpdateImportPackageTemplate, after the profile row and
        /// mappings are updated.
        /// </summary>
        protected abstract void UpdateImportPackageTemplateCore(DbQueryScope scope, int profileID, string fileName, byte[] content);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="facade">The <see cref="DaoFacade"/> instance that will provide the needed database provider instances.</param>
        protected DbImportProfileDao(DaoFacade facade) : base(facade, "QualeRexProfile")
        {
            // Only ID is registered with the first two flags set; every other column passes false
            // for all three flags. The Template column is absent here and is handled by
            // GetImportProfileTemplate and UpdateImportPackageTemplateCore.
            TheTable.AddColumn("ID", "ID", true, true, false);
            TheTable.AddColumn("Name", "Name", false, false, false);
            TheTable.AddColumn("Description", "Description", false, false, false);
            TheTable.AddColumn("RepositoryID", "RepositoryID", false, false, false);
            TheTable.AddColumn("Meridian360Name", "Meridian360Name", false, false, false);
            TheTable.AddColumn("ContentSourceAddress", "ContentSourceAddress", false, false, false);
            TheTable.AddColumn("ContentSourceUserName", "ContentSourceUserName", false, false, false);
            TheTable.AddColumn("ContentSourceUserPassword", "ContentSourceUserPassword", false, false, false);
            TheTable.AddColumn("TargetRootFolder", "TargetRootFolder", false, false, false);
            TheTable.AddColumn("AlternativeFolder", "AlternativeFolder", false, false, false);
            TheTable.AddColumn("DefaultDocumentType", "DefaultDocumentType", false, false, false);
            TheTable.AddColumn("DefaultReferenceType", "DefaultReferenceType", false, false, false);
            TheTable.AddColumn("DocumentExistOption", "DocumentExistOption", false, false, false);
            TheTable.AddColumn("MatchInOption", "MatchInOption", false, false, false);
            TheTable.AddColumn("NoContentOption", "NoContentOption", false, false, false);
            TheTable.AddColumn("ImportTitleBlocks", "ImportTitleBlocks", false, false, false);
            TheTable.AddColumn("UpdateThumbnail", "UpdateThumbnail", false, false, false);
            TheTable.AddColumn("ResolveReferences", "ResolveReferences", false, false, false);
            TheTable.AddColumn("KeyMappingJSON", "KeyMappingJSON", false, false, false);
            TheTable.AddColumn("TemplateName", "TemplateName", false, false, false);
            TheTable.AddColumn("DocSourceFieldData", "DocSourceFieldData", false, false, false);
            TheTable.AddColumn("RefSourceFieldData", "RefSourceFieldData", false, false, false);
            TheTable.AddColumn("DocumentTable", "DocumentTable", false, false, false);
            TheTable.AddColumn("ReferenceTable", "ReferenceTable", false, false, false);
            TheTable.AddColumn("StopOnValidationError", "StopOnValidationError", false, false, false);
            TheTable.AddColumn("NotifyImportFailed", "NotifyImportFailed", false, false, false);
            TheTable.AddColumn("NotificationGroup", "NotificationGroup", false, false, false);
            TheTable.AddColumn("ReleaseDocByDefault", "ReleaseDocByDefault", false, false, false);
        }

        /// <summary>
        /// Transient database errors are retried under the shared policy; GetImportProfileTemplate
        /// uses it around its reader.
        /// </summary>
        protected override ISyncPolicy RetryPolicy
        {
            get { return SqlPolicyBuilder.Default.TransientErrorsPolicy; }
        }

        /// <summary>
        /// Returns null unless exactly one row matches. A profileID of 0 or less adds no filter, so
        /// that call returns a profile only when the table holds exactly one.
        /// </summary>
        public ImportProfile GetImportProfile(int profileID)
        {
            List<ImportProfile> profiles = GetImportProfiles(profileID, -1, null);

            if (profiles.Count == 1)
                return profiles[0];
            else
                return null;
        }

        /// <summary>
        /// A blank name adds no filter, so this behaves like the ID lookup: a profile is returned
        /// only if exactly one row exists overall.
        /// </summary>
        public ImportProfile GetImportProfileByName(string profileName)
        {
            List<ImportProfile> profiles = GetImportProfiles(-1, -1, profileName);

            if (profiles.Count == 1)
                return profiles[0];
            else
                return null;
        }

        /// <summary>
        /// Each positive ID, positive repository ID or non-blank name adds an equality filter, and
        /// the filters combine. With -1, -1 and null every profile is returned. Rows are fetched
        /// from offset 0 up to int.MaxValue with no sort order, and the total count is discarded.
        /// </summary>
        public List<ImportProfile> GetImportProfiles(int profileID, int repositoryID, string name)
        {
            List<ImportProfile> result = new List<ImportProfile>();
            List<SortDefinition> sorts = new List<SortDefinition>();
            PropertyFilter filters = new PropertyFilter();
            int totalCount = 0;

            ExecuteCommandInScope(
                scope =>
                {
                    if (profileID > 0)
                        filters.AddFilter("ID", profileID, OperatorKind.EqualsTo);

                    if (!string.IsNullOrWhiteSpace(name))
                        filters.AddFilter("Name", name, OperatorKind.EqualsTo);

                    if (repositoryID > 0)
                        filters.AddFilter("RepositoryID", repositoryID, OperatorKind.EqualsTo);

                    result = SelectCore(
                        scope,
                        0,
                        int.MaxValue,
                        out totalCount,
                        sorts,
                        filters);
                });

            return result;
        }

        /// <summary>
        /// Throws if any row other than profileID has the trimmed name. Callers creating a new
        /// profile pass -1, which excludes no row, provided IDs are positive.
        /// </summary>
        private void CheckedIfNameIsUniqueCore(DbQueryScope scope, string name, int profileID)
        {
            PropertyFilter filter = new PropertyFilter();
            filter.AddFilter("Name", name.Trim(), OperatorKind.EqualsTo);
            filter.AddFilter("ID", profileID, OperatorKind.NotEqualsTo);

            int count = 0;
            if (SelectCore(scope, 0, int.MaxValue, out count, null, filter).Count > 0)
            {
                throw new Exception(string.Format("A profile with the name '{0}' already exists.", name));
            }
        }

        public ImportProfile CreateImportProfile(
           int repositoryID,
           string meridian360Name,
           string name,
           string description,
           List<ImportProfilePermissionLink> permissions)
        {
            // A null, empty or whitespace name is rejected before any database work.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Invalid profile name");

            int totalCount = -1;

            // Create the profile
            ImportProfile profile = new ImportProfile()
            {
                Name = name,
                RepositoryID = repositoryID,
                Meridian360Name = meridian360Name,
                Description = description
            };

            ExecuteCommandInScope(
                scope =>
                {
                    //ensure that the profile name is unique
                    CheckedIfNameIsUniqueCore(scope, name, -1);

                    // insert the profile
                    InsertCore(scope, profile);

                    // Select the import profile with the name given
                    PropertyFilter propFilter = new PropertyFilter();
                    propFilter.AddFilter("Name", name, OperatorKind.EqualsTo);
                    propFilter.AddFilter("RepositoryID", repositoryID, OperatorKind.EqualsTo);

                    // The profile is reread by name and repository to obtain its generated ID. The
                    // uniqueness check above guarantees at most one row with that name, so index 0
                    // is the row just inserted.
                    profile = SelectCore(scope, 0, int.MaxValue, out totalCount, null, propFilter)[0];

                    if (profile != null && permissions != null)
                    {
                        // Sets ProfileID on the caller's own link objects before they are written,
                        // so the caller sees the new ID afterwards.
                        permissions.ForEach(p => { p.ProfileID = profile.ID; });

                        // replace the permissions of the profile
                        DbImportProfilePermissionDao permissionDao = DaoFacade.GetDao<DbImportProfilePermissionDao>();
                        permissionDao.ReplaceAllForProfileCore(
                            scope,
                            profile.ID,
                            permissions);
                    }
                });

            return profile;
        }

        /// <summary>
        /// The profile row and mappings are always replaced, with the mapping list passed through
        /// as given. Permissions are replaced only when a list is supplied, so passing null keeps
        /// the existing ones.
        /// </summary>
        public void UpdateImportProfile(ImportProfile profile, List<ImportProfileMapping> mapping, List<ImportProfilePermissionLink> permissions)
        {
            DbImportProfileMappingDao mappingDao = DaoFacade.GetDao<DbImportProfileMappingDao>();

            ExecuteCommandInScope(
                scope =>
                {
                    //ensure that the profile name is unique
                    CheckedIfNameIsUniqueCore(scope, profile.Name, profile.ID);
                    UpdateCore(scope, profile, null);

                    // Replace all new mappings
                    mappingDao.ReplaceAllForProfileCore(scope, profile.ID, mapping);

                    if (permissions != null)
                    {
                        DbImportProfilePermissionDao permissionDao = DaoFacade.GetDao<DbImportProfilePermissionDao>();
                        permissionDao.ReplaceAllForProfileCore(
                            scope,
                            profile.ID,
                            permissions);
                    }

                });
        }

        public void UpdateImportPackageTemplate(int profileID, string fileName, byte[] content,
                                                string documentTableName, string referenceTableName, List<DmsMetaDataDefinition> docColumns, List<DmsMetaDataDefinition> refColumns)
        {
            // Only docColumns is checked for null here; refColumns is filtered on the next lines
            // without a check.
            if (docColumns == null)
            {
                throw new ArgumentNullException("docColumns");
            }

            // Columns with a blank name are dropped before they are stored on the profile.
            docColumns = docColumns.Where(p => !string.IsNullOrWhiteSpace(p.Name)).ToList();
            refColumns = refColumns.Where(p => !string.IsNullOrWhiteSpace(p.Name)).ToList();

            ExecuteCommandInScope(
                scope =>
                {
                    // The profile is read and updated within this scope, together with the template.
                    PropertyFilter filter = new PropertyFilter();
                    // With a profileID of 0 or less no filter is added, and the update proceeds
                    // only if the table holds exactly one profile. If no single profile is found,
                    // nothing is written, including the template.
                    if (profileID > 0)
                        filter.AddFilter("ID", profileID, OperatorKind.EqualsTo);
                    int totalCount = 0;
                    List<ImportProfile> profiles = SelectCore(scope, 0, int.MaxValue, out totalCount, null, filter);
                    ImportProfile profile = profiles.Count == 1 ? profiles[0] : null;
                    if (profile != null)
                    {
                        profile.DocSourceFields = docColumns;
                        profile.RefSourceFields = refColumns;
                        profile.TemplateName = fileName;
                        profile.DocumentTable = documentTableName;
                        profile.ReferenceTable = referenceTableName;
                        List<ImportProfileMapping> mapping = null;
                        // Passing a null mapping list here hands null to the mapping replacement
                        // below.
                        CheckedIfNameIsUniqueCore(scope, profile.Name, profile.ID);
                        UpdateCore(scope, profile, null);
                        DaoFacade.GetDao<DbImportProfileMappingDao>().ReplaceAllForProfileCore(scope, profile.ID, mapping);
                        // The template write uses the profileID argument and runs in the same
                        // scope, after the profile row and mappings.
                        UpdateImportPackageTemplateCore(scope, profileID, fileName, content);
                    }
                });
        }

        /// <summary>
        /// Delegates to the mapping DAO inside a scope and returns its list, or null if the scope
        /// never ran the lambda.
        /// </summary>
        public List<ImportProfileMapping> GetImportProfileMapping(int profileID)
        {
            DbImportProfileMappingDao mappingDao = DaoFacade.GetDao<DbImportProfileMappingDao>();
            List<ImportProfileMapping> mapping = null;

            ExecuteCommandInScope(
                scope =>
                {
                    mapping = mappingDao.GetMappingsForProfileCore(scope, profileID);
                });

            return mapping;
        }

        public List<ImportProfilePermissionLink> GetImportProfilePermissions(int profileID)
        {
            var permissionDao = DaoFacade.GetDao<DbImportProfilePermissionDao>();
            List<ImportProfilePermissionLink> perm = null;
            ExecuteCommandInScope(
                scope =>
                {
                    perm = permissionDao.GetPermissionsForProfileCore(scope, profileID);
                });

            return perm;
        }

        /// <summary>
        /// Returns the IDs of profiles on which any of the given groups holds the requested
        /// permission, as resolved by the permission DAO.
        /// </summary>
        public List<int> GetProfileIDsForUser(List<int> groupIds, ImportProfilePermission permission)
        {
            var permissionDao = DaoFacade.GetDao<DbImportProfilePermissionDao>();
            List<int> perm = null;
            ExecuteCommandInScope(
                scope =>
                {
                    perm = permissionDao.GetProfileIDsForUserCore(scope, groupIds, permission);
                });

            return perm;
        }

        /// <summary>
        /// Opens its own connection and transaction scope instead of using ExecuteCommandInScope.
        /// Only the reader execution is retried. A missing row gives an empty array, and a NULL
        /// Template gives null, because the as cast yields null for DBNull.
        /// </summary>
        public byte[] GetImportProfileTemplate(int profileID)
        {
            using (DbQueryScope scope = DbQueryScope.CreateConnectionWithTransaction(DaoFacade))
            {
                using (IDbCommand command = scope.CreateCommand(-1))
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = String.Format("SELECT Template FROM {0} WHERE ID={1}", TheTable.TableName,
                                                        AddParameterWithValue(command, "PID", profileID));

                    return RetryPolicy.Execute(() =>
                    {
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                                return reader[0] as byte[];
                            return new byte[] { };
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The caller supplies the package DAO used for the dependency check.
        /// </summary>
        public void DeleteImportProfile(int profileID, DbImportPackageDao packageDao)
        {
            ExecuteCommandInScope(
                scope =>
                {
                    // make sure that no import packages are tied to this profile 
                    int totalCount = 0;
                    // Only totalCount is used; the page from 0 to int.MaxValue with no other
                    // filters counts every package that uses this profile.
                    packageDao.GetImportPackages(-1, profileID, null, null, null, 0, int.MaxValue, out totalCount);
                    if (totalCount > 0)
                    {
                        throw new Exception("Cannot delete profile while package exist.");
                    }

                    // Delete all mapping
                    DbImportProfileMappingDao mappingDao = DaoFacade.GetDao<DbImportProfileMappingDao>();
                    // Dependent mappings and permissions are deleted before the profile row so
                    // that no rows are left pointing at a removed profile.
                    mappingDao.DeleteMappingsForProfileCore(scope, profileID);

                    // Delete all permission
                    DbImportProfilePermissionDao permissionDao = DaoFacade.GetDao<DbImportProfilePermissionDao>();
                    permissionDao.DeletePermissionsForProfileCore(scope, profileID);

                    PropertyFilter filter = new PropertyFilter("ID", profileID, OperatorKind.EqualsTo);
                    DeleteCore(scope, filter);
                });
        }
    }
}
