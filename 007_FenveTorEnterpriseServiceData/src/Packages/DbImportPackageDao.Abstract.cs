/*
 * Maps import packages onto the BCPackage table and runs their lifecycle on top of the generic
 * dao: lookup, unique naming, creation with an optional input file, state changes, updates and
 * deletion. Most public methods open one scope through ExecuteCommandInScope and do their reads
 * and writes through the scope-taking Core methods, so a check and the write that depends on it
 * share that scope. Document rows and reference rows belong to sibling daos taken from the
 * DaoFacade. Storing the input file bytes is left to a derived class through UpdateInputFileCore.
 */
namespace FenveTor.EnterpriseService.Data.Packages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;
    using FenveTor.Logging;
    using Polly;

    /// <summary>
    /// Import package dao
    /// </summary>
    public abstract class DbImportPackageDao : DbGenericDao<ImportPackage>
    {
        #region Policies

        /// <summary>
        /// Retry policy
        /// </summary>
        protected override ISyncPolicy RetryPolicy
        {
            // Transient SQL errors are retried through this shared policy;
            // GetImportPackageInputFile also runs its raw reader through it explicitly.
            get { return SqlPolicyBuilder.Default.TransientErrorsPolicy; }
        }

        #endregion Policies

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="facade">dao facade</param>
        protected DbImportPackageDao(DaoFacade facade) : base(facade, "BCPackage")
        {
            // Each column is registered with two names, which match for every column except
            // ContentFolderOrFile, whose second name is ContentSourceAddress.
            this.TheTable.AddColumn("ID", "ID", true, true, false);
            this.TheTable.AddColumn("Name", "Name", false, false, false);
            this.TheTable.AddColumn("Description", "Description", false, false, false);
            this.TheTable.AddColumn("CreatedByUserID", "CreatedByUserID", false, false, false);
            this.TheTable.AddColumn("Status", "Status", false, false, false);
            this.TheTable.AddColumn("StatusMessage", "StatusMessage", false, false, false);
            this.TheTable.AddColumn("ExecutionID", "ExecutionID", false, false, true);
            this.TheTable.AddColumn("ReceivedDate", "ReceivedDate", false, false, false);
            this.TheTable.AddColumn("LastScannedDate", "LastScannedDate", false, false, false);
            this.TheTable.AddColumn("ProfileID", "ProfileID", false, false, false);
            this.TheTable.AddColumn("InputFilePath", "InputFilePath", false, false, false);
            this.TheTable.AddColumn("ContentFolderOrFile", "ContentSourceAddress", false, false, false);
            this.TheTable.AddColumn("UIUnattendedYN", "UIUnattendedYN", false, false, false);
            this.TheTable.AddColumn("AutoImportYN", "AutoImportYN", false, false, false);
            this.TheTable.AddColumn("ProjectID", "ProjectID", false, false, false);
        }

        #endregion Ctor

        #region Protected abstract methods

        /// <summary>
        /// Update input file
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="packageID">package ID</param>
        /// <param name="file">package file</param>
        protected abstract void UpdateInputFileCore(DbQueryScope scope, int packageID, byte[] file);

        #endregion Protected abstract methods

        /// <summary>
        /// Load distinct values of a property
        /// </summary>
        /// <param name="property">property</param>
        /// <param name="filters">filters</param>
        /// <param name="sortAsc">sort ascending</param>
        /// <param name="pageIndex">page index</param>
        /// <param name="pageSize">page size</param>
        /// <param name="totalCount">total count</param>
        /// <returns>list of property values</returns>
        public List<PropertyValue> LoadDistinctImportPackageValues(string property,
            PropertyFilter filters, bool sortAsc,
            int pageIndex, int pageSize, out int totalCount)
        {
            // The filter is passed to the base distinct-value query unchanged; paging and the
            // total count come from the base.
            return this.LoadDistinctValues(property, sortAsc, pageIndex, pageSize, out totalCount, filters);
        }

        /// <summary>
        /// Get packages by filtering criterias
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="profileID">profile ID</param>
        /// <param name="name">name</param>
        /// <param name="filters">filters</param>
        /// <param name="sorts">sorts</param>
        /// <param name="pageIndex">page index</param>
        /// <param name="pageSize">page size</param>
        /// <param name="totalCount">total count</param>
        /// <returns>list of packages</returns>
        public List<ImportPackage> GetImportPackages(int packageID, int profileID, string name,
            PropertyFilter filters, List<SortDefinition> sorts, int pageIndex, int pageSize, out int totalCount)
        {
            // A null filter is replaced by a fresh one, but a non-null filter is extended in
            // place, so the caller's PropertyFilter keeps the added criteria after the call.
            filters = filters ?? new PropertyFilter();

            // Zero or negative IDs and a blank name add no criterion: packageID 5, profileID 0 and
            // name "  " filter on ID = 5 only.
            if (packageID > 0)
                filters.AddFilter("ID", packageID, OperatorKind.Equal);

            if (profileID > 0)
                filters.AddFilter("ProfileID", profileID, OperatorKind.Equal);

            // The name is matched exactly as passed, without trimming.
            if (!string.IsNullOrWhiteSpace(name))
                filters.AddFilter("Name", name, OperatorKind.Equal);

            return this.Select(pageIndex, pageSize, out totalCount, sorts, filters);
        }

        /// <summary>
        /// Get packages for meridian doc ID
        /// </summary>
        /// <param name="meridianDocID">meridian document ID</param>
        /// <param name="profileIDs">profile ids</param>
        /// <returns>list of found packages</returns>
        public List<ImportPackage> GetImportPackagesForMeridianID(string meridianDocID, List<int> profileIDs)
        {
            // Stays empty when no document row matches the ID, or when profileIDs is null or
            // empty, so a missing profile list yields no packages rather than all of them.
            var packages = new List<ImportPackage>();
            var tc = -1;

            this.ExecuteCommandInScope(scope =>
            {
                // The document row dao finds, within the same scope, which packages hold a row
                // matched to this document ID.
                var packageIDs = this.DaoFacade.GetDao<DbPackageDocumentRowDao>().GetImportPackageIDsByMatchedDocIDCore(scope, meridianDocID);
                
                if (packageIDs.Count() > 0 && profileIDs != null && profileIDs.Count() > 0)
                {
                    // Both criteria use In, so a package must be one of the matched IDs and belong
                    // to one of the given profiles.
                    var filters = new PropertyFilter("ID", packageIDs, OperatorKind.In);
                    filters.AddFilter("ProfileID", profileIDs, OperatorKind.In);

                    // Page 0 with int.MaxValue as the size fetches every match in one page.
                    packages = this.SelectCore(scope, 0, int.MaxValue, out tc, null, filters);
                }
            });
            
            return packages;
        }

        /// <summary>
        /// Get single package
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="profileID">profile ID</param>
        /// <param name="packageName">package name</param>
        /// <returns>found package, null otherwise</returns>
        public ImportPackage GetImportPackage(int packageID, int profileID, string packageName)
        {
            var tc = 0;
            // GetImportPackages ignores non-positive IDs and blank names, so a call such as (7,
            // -1, null) filters on ID 7 only.
            var list = this.GetImportPackages(packageID, profileID, packageName, null, null, 0, -1, out tc);

            // Exactly one match is required; zero matches, or several when only a profile or name
            // is given, give null.
            if (list.Count == 1)
                return list[0];

            return null;
        }

        /// <summary>
        /// Create new unique name
        /// </summary>
        /// <param name="name">initial name</param>
        /// <returns>unique name</returns>
        /// <exception cref="ArgumentException">on invalid name</exception>
        public string CreateUniquePackageName(string name)
        {
            // Blank or whitespace-only names throw before any database access.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Invalid package name");

            // The trimmed name is the base for suffixes, so "  Plan " becomes "Plan" and its
            // variants "Plan (1)", "Plan (2)".
            name = name.Trim();
            var orgName = name;
            var counter = 0;

            this.ExecuteCommandInScope(scope =>
            {
                // make the package name unique
                //
                var existing = this.SelectSingleCore(scope, new PropertyFilter("Name", name, OperatorKind.Equal));

                // Suffixes are probed in increasing order, one query per probe: if "Plan" and
                // "Plan (1)" exist, counter reaches 2 and "Plan (2)" is returned.
                while (existing != null)
                {
                    counter++;
                    name = string.Format("{0} ({1})", orgName, counter);
                    existing = this.SelectSingleCore(scope, new PropertyFilter("Name", name, OperatorKind.Equal));
                }
            });

            // name is reassigned inside the closure, so it holds the first free candidate; a name
            // that is not taken comes back trimmed and without a suffix.
            return name;
        }

        /// <summary>
        /// Create new package record
        /// </summary>
        /// <param name="packageData">package data</param>
        /// <param name="inputFile">input file</param>
        /// <returns>newly created package record, null otherwise</returns>
        /// <exception cref="ArgumentException">on invalid profile ID / name</exception>
        public ImportPackage CreatePackageRecord(ImportPackage packageData, byte[] inputFile)
        {
            if (packageData.ProfileID <= 0)
                throw new ArgumentException("ProfileID");

            if (string.IsNullOrWhiteSpace(packageData.Name))
                throw new ArgumentException("Invalid package name");

            // The trimmed name and the UTC ReceivedDate are written onto the caller's object,
            // which is then inserted.
            packageData.Name = packageData.Name.Trim();
            packageData.ReceivedDate = DateTime.UtcNow;

            ImportPackage newPackage = null;

            this.ExecuteCommandInScope(scope =>
            {
                // The new row is read back by name and profile in the same scope to learn its
                // generated ID.
                this.InsertCore(scope, packageData);

                var filter = new PropertyFilter("Name", packageData.Name, OperatorKind.Equal);
                filter.AddFilter("ProfileID", packageData.ProfileID, OperatorKind.Equal);

                newPackage = this.SelectSingleCore(scope, filter);

                // The file is stored only once the row's ID is known; a null file leaves the
                // stored file untouched.
                if (newPackage != null && inputFile != null)
                    this.UpdateInputFileCore(scope, newPackage.ID, inputFile);
            });

            // With no row read back the result is null; otherwise the package is reloaded by ID
            // alone, outside the scope.
            if (newPackage == null)
                return null;

            return this.GetImportPackage(newPackage.ID, -1, null);
        }

        /// <summary>
        /// Update input file
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="filePath">file path</param>
        /// <param name="inputFile">input file content</param>
        public void UpdateInputFile(int packageID, string filePath, byte[] inputFile)
        {
            var filters = new PropertyFilter("ID", packageID, OperatorKind.Equal);

            this.ExecuteCommandInScope(scope =>
            {
                // An unknown ID does nothing and raises no error.
                var newPackage = this.SelectSingleCore(scope, filters);

                if (newPackage != null)
                {
                    // Path and content may change only while the package is Received,
                    // ScanningPending or Scanned; in any other state the call only logs a warning
                    // and returns normally.
                    if (newPackage.Status == ImportPackageState.Received ||
                        newPackage.Status == ImportPackageState.ScanningPending ||
                        newPackage.Status == ImportPackageState.Scanned)
                    {
                        // The path is saved through a full row update before the file bytes, both
                        // in the same scope.
                        newPackage.InputFilePath = filePath;
                        this.UpdateCore(scope, newPackage);

                        this.UpdateInputFileCore(scope, newPackage.ID, inputFile);
                    }
                    else
                        FenveTor.LogFacade.WriteWarning("UpdateInputFile: Package " + newPackage.Name + " has invalid state (must be Received|Scanned|ScanningFailed): " + newPackage.Status.ToString());
                }
            });
        }

        /// <summary>
        /// Get package input file
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <returns>package input file if found, empty otherwise</returns>
        public byte[] GetImportPackageInputFile(int packageID)
        {
            // Starts as an empty array, so a missing package yields zero bytes; when the row
            // exists but InputFile is database null, the as-cast yields null instead.
            var data = new byte[0];

            this.ExecuteCommandInScope(scope =>
            {
                using (var command = scope.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    // The table name is formatted into the SQL text, while the ID goes in as a
                    // command parameter whose placeholder text AddParameterWithValue returns.
                    command.CommandText = string.Format("SELECT InputFile FROM {0} WHERE ID={1}", this.TheTable.TableName, this.AddParameterWithValue(command, "PID", packageID));

                    // Only the reader execution is retried; the command is built once and reused
                    // on each attempt.
                    this.RetryPolicy.Execute(() =>
                    {
                        using (var dr = command.ExecuteReader())
                        {
                            if (dr.Read())
                                data = dr[0] as byte[];
                        }
                    });
                }
            });

            return data;
        }

        /// <summary>
        /// Update import package rows
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="updatedRowIDs">updated row IDs</param>
        /// <param name="updateRow">update row action</param>
        public void UpdateImportPackageRows(int packageID, List<int> updatedRowIDs, Func<ImportPackageDocumentRow, ImportPackageDocumentRow> updateRow)
        {
            // A null or empty ID list returns before the row dao is touched.
            if (updatedRowIDs == null || updatedRowIDs.Count == 0)
                return;

            var documentRowDao = this.DaoFacade.GetDao<DbPackageDocumentRowDao>();
            // The update is handed entirely to the document row dao; this dao opens no scope for
            // it.
            documentRowDao.UpdateRowsForPackage(packageID, updatedRowIDs, updateRow, null);
        }

        /// <summary>
        /// Delete import package
        /// </summary>
        /// <param name="packageID">package ID</param>
        public void DeleteImportPackage(int packageID)
        {
            // Child rows go before the package row, in one scope; handing the replace routine two
            // empty lists only deletes.
            this.ExecuteCommandInScope(scope =>
            {
                // delete package's revision and references
                this.ReplaceAllImportPackageRevisionCore(scope, packageID, new List<ImportPackageDocumentRow>(), new List<ImportPackageReferenceRow>());

                // delete package
                this.DeleteCore(scope, new PropertyFilter("ID", packageID, OperatorKind.Equal));
            });
        }

        /// <summary>
        /// Replace all revisions and references for a given package
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="revisions">revisions</param>
        /// <param name="references">references</param>
        public void ReplaceAllImportPackageRevision(int packageID, List<ImportPackageDocumentRow> revisions, List<ImportPackageReferenceRow> references)
        {
            this.ExecuteCommandInScope(scope =>
            {
                this.ReplaceAllImportPackageRevisionCore(scope, packageID, revisions, references);
            });
        }

        /// <summary>
        /// Replace all revisions and references for a given package
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="packageID">package ID</param>
        /// <param name="revisions">revisions</param>
        /// <param name="references">references</param>
        public void ReplaceAllImportPackageRevisionCore(DbQueryScope scope, int packageID, List<ImportPackageDocumentRow> revisions, List<ImportPackageReferenceRow> references)
        {
            // Both sibling daos come from the facade so their Core methods run in the caller's
            // scope.
            var packageRowDao = this.DaoFacade.GetDao<DbPackageDocumentRowDao>();
            var referenceRowDao = this.DaoFacade.GetDao<DbPackageReferenceRowDao>();

            // References are deleted before document rows and inserted after them; two empty lists
            // leave the package with no child rows.
            referenceRowDao.DeleteRowsForPackageCore(scope, packageID);
            packageRowDao.DeleteRowsForPackageCore(scope, packageID);

            packageRowDao.InsertRowsForPackageCore(scope, packageID, revisions);
            // The reference insert enumerates its list, so references must not be null; an empty
            // list is how callers clear them.
            referenceRowDao.InsertRowsForPackageCore(scope, packageID, references);
        }

        /// <summary>
        /// Update import package state
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="validatedSourceState">source state for optimistic locking</param>
        /// <param name="targetState">target state</param>
        /// <param name="statusMessage">status message</param>
        /// <param name="executionID">execution ID</param>
        public void UpdateImportPackageState(int packageID, ImportPackageState? validatedSourceState, ImportPackageState targetState, string statusMessage, string executionID = null)
        {
            // Read, check and update share one scope; an unknown package ID is ignored without
            // error.
            this.ExecuteCommandInScope(scope =>
            {
                var pack = this.SelectSingleCore(scope, new PropertyFilter("ID", packageID, OperatorKind.Equal));

                if (pack != null)
                {
                    // When a source state is given, the stored state must equal it or a plain
                    // Exception naming both states is thrown and nothing is written; null skips
                    // the check.
                    if (validatedSourceState.HasValue && pack.Status != validatedSourceState.Value)
                        throw new Exception(string.Format("Invalid state transition ({0} => {1})", pack.Status.ToString(), targetState.ToString()));

                    // LastScannedDate moves only on a change into Scanned; Scanned to Scanned
                    // keeps the earlier date.
                    if (targetState == ImportPackageState.Scanned && pack.Status != ImportPackageState.Scanned)
                    {
                        pack.LastScannedDate = DateTime.UtcNow;
                    }

                    pack.Status = targetState;
                    pack.StatusMessage = statusMessage;
                    // Status, message and ExecutionID are always overwritten, so leaving out
                    // executionID clears any stored value to null.
                    pack.ExecutionID = executionID;
                    this.UpdateCore(scope, pack);
                }
            });
        }

        /// <summary>
        /// Saves an edited package unless another package already uses its name, reporting that
        /// through nameAlreadyExist instead of an exception; the name is trimmed on the caller's
        /// object first.
        /// </summary>
        public void UpdateImportPackage(ImportPackage package, byte[] inputFile, out bool nameAlreadyExist)
        {
            ImportPackage existing = null;
            package.Name = package.Name.Trim();
            this.ExecuteCommandInScope(scope =>
            {
                // name has to be unique
                //
                var filterByName = new PropertyFilter("Name", package.Name, OperatorKind.Equal);
                // Excluding the package's own ID lets it keep its current name; the check is on
                // the name alone, across all profiles.
                filterByName.AddFilter("ID", package.ID, OperatorKind.NotEqual);

                existing = this.SelectSingleCore(scope, filterByName);

                if (existing == null)
                {
                    this.UpdateCore(scope, package);


                    // A null inputFile leaves the stored file untouched.
                    if (inputFile != null)
                    {
                        this.UpdateInputFileCore(scope, package.ID, inputFile);
                    }
                }
            });

            // When true, nothing was written.
            nameAlreadyExist = existing != null;
        }
    }
}
