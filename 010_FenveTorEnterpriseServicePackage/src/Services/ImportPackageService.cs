/*
 * Runs a per-call WCF service that manages import profiles and the import packages created under
 * them. It checks that content sources can be reached and reads profile template spreadsheets with
 * NPOI to derive column definitions. It creates packages, stores their input spreadsheets with
 * earlier output columns stripped, moves packages through a state table, and queues scan and
 * import tasks on the task engine. It also exports and imports complete profile definitions. Every
 * operation reads fresh data through DAOs from PersistanceHelper. Permissions are checked by
 * resolving the caller's groups through the user management service and matching them against the
 * profile's permission links. State changes are stored, broadcast through HyperionChannel, written
 * to the audit trail and sent on through Utils.Invoke_ImportPackageChangeState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ServiceModel;

using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

using FenveTor.Logging;
using FenveTor.MeridianProxy.Supports;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.SignalR;
using static FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog.Wcf;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Configurations;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.EnterpriseService.Packages.Tasks;

namespace FenveTor.EnterpriseService.Packages.Services
{
    
    /// <summary>
    /// Each call gets a new instance, and the class declares no fields, so no state survives
    /// between requests. Every operation looks up again the package, profile or user it needs from
    /// the data layer instead of relying on anything cached.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    
    [BCProtectedServiceBehavior]
    public class ImportPackageService : EnterpriseServiceBase, IImportPackageService
    {
        #region Service contracts

        /// <summary>
        /// Test if the caller (ES) can connect to the content source address provided.
        /// </summary>
        /// <param name="address">Can be either completelly valid absolute URI path, or just a plain local file system folder address.</param>
        /// <returns>Return true if the ECM client machine can connect and read from the file system or Uri.</returns>
        public bool TestContentSourceConnection(string address, string user, string cred, out string message)
        {
            // The out parameter must be assigned on every path before returning. On success it
            // stays empty, so callers can treat a non-empty message as the failure text.
            message = "";

            if (PackageContent.CheckIfFolderOrFileExists(new Uri(new Uri(address).ToString().TrimEnd('/') + "/"), user, cred))
            {
                message = "";
                return true;
            }
            else
            {
                // The message quotes the address as the caller passed it, not the normalized URI
                // that was actually checked.
                message = String.Format("Cannot connect to source '{0}'", address);
                return false;
            }
        }

        /// <summary>
        /// Test if the file or folder name exists in the source location.
        /// </summary>
        /// <param name="address">Can be either absolute URI path, or just a plain local file system folder address.</param>
        /// <param name="user">Credentials to access the remote location</param>
        /// <param name="cred">Credentials to access the remote location</param>
        /// <param name="fileOrFolderName">May contain file or folder name or empty.
        /// In the case of folder the fileOrFolderName acts as an aditional relative sub path beneath the address param.
        /// If the fileOrFolderName is empty or null, and only address is provided, it assumed the source address itself should be anylyzed.</param>
        /// <param name="isFolder">When set to tru, forces the system to ignore the file extension in the fileOrFolderName, and treat it as a folder.
        /// The ignore file extension is usefull when folder ends in .zip folder, i.e. .zip is used as a directory and not a file extension.</param>
        /// <param name="isMeridian360">When set to tru, an address can be empty, and the current local Meridian 360 input folder is used.</param>
        /// <returns>The file or folder name, as found on the source location.
        /// If the requested target doesn't exist, an empty result is returned.</returns>
        public String TestContentSourceFileOrFolderExists(
            string address, string user, string cred, string fileOrFolderName, bool isFolder, bool isMeridian360, out string message)
        {
            // No path assigns anything else to message, so callers can only tell the outcome from
            // the returned name, which is empty when nothing was found.
            message = "";
            // A blank name means different things for folders and files. For a folder it means the
            // source folder itself, so "." is used. For a file there is nothing to look up, and an
            // empty result is returned at once.
            if (String.IsNullOrWhiteSpace(fileOrFolderName))
            {
                if (isFolder)
                {
                    // Below, "." becomes "./", which resolves against the normalized source
                    // "…/in/" to the source folder itself. An empty folder name therefore checks
                    // that the address exists.
                    fileOrFolderName = ".";
                }
                else
                {
                    return String.Empty;
                }
            }
            // Trimming happens after the blank check, so a name of only spaces has already been
            // handled. A successful result returns the trimmed name, not the caller's original
            // text.
            fileOrFolderName = fileOrFolderName.Trim();

            // Only Meridian 360 packages may leave the address blank. They fall back to the local
            // import folder under the application data path. Any other blank address yields an
            // empty result.
            if (String.IsNullOrWhiteSpace(address))
            {
                if (isMeridian360)
                {
                    address = GetLocalFolderForMeridian360ImportPackages();
                }
                else
                {
                    return String.Empty;
                }
            }

            var source = new Uri(new Uri(address).ToString().TrimEnd('/') + "/");
            // A folder name ending in ".zip", in any case, skips this branch. It is then checked
            // in the else branch as a path without a trailing slash, the same way as a single
            // file.
            if (isFolder && !fileOrFolderName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                // Names with a colon or a leading slash or backslash would resolve as absolute
                // paths instead of beneath the source, so they are never accepted as folders. The
                // trailing slash makes the existence check treat the target as a folder.
                if (!fileOrFolderName.Contains(':') && !fileOrFolderName.StartsWith("\\") && !fileOrFolderName.StartsWith("/")
                    && PackageContent.CheckIfFolderOrFileExists(new Uri(source, fileOrFolderName.TrimEnd('/') + "/"), user, cred))
                {
                    return fileOrFolderName;    // The fileOrFolderName target exists on the source.
                }
            }
            else if (PackageContent.CheckIfFolderOrFileExists(new Uri(source, fileOrFolderName), user, cred))
            {
                // The returned value is the trimmed name the caller supplied. It is not a name
                // read back from the source location.
                return fileOrFolderName;    // Single file (not within .zip) was specified.
            }
            // This is reached when the existence check fails, and also when a folder name was
            // rejected for being absolute.
            return String.Empty;    // The fileOrFolderName target doesn't exist.
        }

        #endregion Service contracts

        #region Process template file for generating the profiles

        /// <summary>
        /// Reads a template workbook. The first sheet is taken as the document sheet and the second
        /// as the reference sheet. Row 0 of each supplies the column names. For the document sheet
        /// only, row 1 is used as a sample to guess each column's data type. Results are appended
        /// to the caller's lists, and the sheet names are returned through out parameters. Names
        /// that are not .xls or .xlsx, a blank file name, and empty content leave everything empty.
        /// Any parse or duplicate-name failure is rethrown wrapped in ERR_ReadTemplateSheet.
        /// </summary>
        private void ReadTemplateSheet(string fileName, byte[] content,
            out string documentSheetName, out string referenceSheetName,
            List<DmsMetaDataDefinition> docColumns, List<DmsMetaDataDefinition> refColumns)
        {
            // Both out values are set before the early returns, so a skipped file always reports
            // empty sheet names.
            documentSheetName = String.Empty;
            referenceSheetName = String.Empty;

            if (String.IsNullOrWhiteSpace(fileName))
                return;

            if (content == null || content.Length == 0)
                return;

            // The extension is compared after upper-casing, so "Profile.Xlsx" matches ".XLSX". Any
            // other extension goes to the default branch.
            switch (Path.GetExtension(fileName).ToUpperInvariant())
            {
                case ".XLS":
                case ".XLSX":
                    // The workbook is parsed from an in-memory copy of the bytes. The stream is
                    // disposed once reading and column extraction are done.
                    using (MemoryStream scanStream = new MemoryStream(content))
                    {
                        try
                        {
                            ISheet docSheet = null;
                            ISheet refsSheet = null;
                            // Legacy .xls files need the HSSF reader and .xlsx files need the XSSF
                            // reader. Both branches then do the same thing through the shared
                            // ISheet interface.
                            if (Path.GetExtension(fileName).ToUpperInvariant() == ".XLS")
                            {
                                HSSFWorkbook import = new HSSFWorkbook(scanStream);
                                // These checks guard GetSheetAt. A one-sheet workbook leaves
                                // refsSheet null, and the reference columns and reference sheet
                                // name then stay empty.
                                if (import.NumberOfSheets > 0)
                                {
                                    docSheet = import.GetSheetAt(0);
                                }
                                if (import.NumberOfSheets > 1)
                                {
                                    refsSheet = import.GetSheetAt(1);
                                }
                            }
                            else
                            {
                                XSSFWorkbook import = new XSSFWorkbook(scanStream);
                                if (import.NumberOfSheets > 0)
                                {
                                    docSheet = import.GetSheetAt(0);
                                }
                                if (import.NumberOfSheets > 1)
                                {
                                    refsSheet = import.GetSheetAt(1);
                                }
                            }
                            
                            if (docSheet != null)
                            {
                                // The document sheet name is recorded as soon as the sheet exists,
                                // even if its header row turns out to be missing or blank. The
                                // reference sheet name, by contrast, needs at least one column.
                                documentSheetName = docSheet.SheetName;

                                IRow header = docSheet.GetRow(0);
                                if (header != null)
                                {

                                    IRow sample = null;
                                    // A template with only a header row has no sample row. Any
                                    // exception is swallowed so the sample stays null, and every
                                    // document column then defaults to Text.
                                    try { sample = docSheet.GetRow(1); } catch { }

                                    // Only cells that physically exist in the header are
                                    // enumerated, so blank gaps are skipped. ColumnIndex keeps the
                                    // real position, so the sample lookup reads the cell directly
                                    // below each header.
                                    foreach (ICell cell in header.Cells)
                                    {
                                        if (!String.IsNullOrWhiteSpace(cell.StringCellValue))
                                        {
                                            DmsMetaDataDefinition doccol = new DmsMetaDataDefinition(cell.StringCellValue);
                                            doccol.DataType = GetCellDataType(sample, cell.ColumnIndex);
                                            // Names are compared case-insensitively against
                                            // everything already in the list, including entries
                                            // the caller passed in. Headers "Title" and "TITLE"
                                            // therefore throw. Columns added before the duplicate
                                            // stay in the list when the exception leaves.
                                            if (docColumns.Any(c => c.Name.Equals(cell.StringCellValue, StringComparison.OrdinalIgnoreCase)))
                                                throw new Exception(String.Format(ImportPackageResources.ERR_DuplicateColumnName, cell.StringCellValue));
                                            docColumns.Add(doccol);
                                        }
                                    }
                                }
                            }

                            // Reference columns get no data type from a sample row. They keep
                            // whatever default DmsMetaDataDefinition assigns.
                            if (refsSheet != null)
                            {
                                IRow header = refsSheet.GetRow(0);
                                if (header != null)
                                {
                                    foreach (ICell cell in header.Cells)
                                    {
                                        if (!String.IsNullOrWhiteSpace(cell.StringCellValue))
                                        {
                                            if (refColumns.Any(c => c.Name.Equals(cell.StringCellValue, StringComparison.OrdinalIgnoreCase)))
                                                throw new Exception(String.Format(ImportPackageResources.ERR_DuplicateColumnName, cell.StringCellValue));
                                            refColumns.Add(new DmsMetaDataDefinition(cell.StringCellValue));
                                        }
                                    }

                                    // A second sheet with only blank header cells leaves
                                    // referenceSheetName empty, so callers can treat an empty name
                                    // as "no reference sheet".
                                    if (refColumns.Count > 0)
                                    {
                                        referenceSheetName = refsSheet.SheetName;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // The original exception is kept as the inner exception.
                            // Duplicate-column errors thrown above also pass through here and end
                            // up wrapped in ERR_ReadTemplateSheet.
                            throw new Exception(String.Format(ImportPackageResources.ERR_ReadTemplateSheet, e.Message), e);
                        }
                    }   // MemoryStream
                    break;  // OK
                default:
                    // For other file types nothing is parsed. The caller still receives empty
                    // sheet names and unchanged column lists, and UpdateImportProfileTemplate
                    // still stores the file.
                    break;  // No .xlsx file no worries
            }
        }

        /// <summary>
        /// Maps a sample cell to a DataType. A missing row, a missing cell, an unrecognized cell
        /// type or any read error all give Text, so type detection never stops a template from
        /// loading.
        /// </summary>
        private static DataType GetCellDataType(IRow sampleRow, int columnIndex)
        {
            DataType x = DataType.Text;
            if (sampleRow != null)
            {
                try
                {
                    ICell cell = sampleRow.GetCell(columnIndex);
                    if (cell != null)
                    {
                        // For a formula cell the type of its cached result decides. For example, a
                        // cell "=B2*2" whose cached value is numeric maps to Decimal, or to
                        // DateTime if the cell is date formatted.
                        switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
                        {
                            case CellType.String:
                                x = DataType.Text;
                                break;
                            case CellType.Numeric:
                                // Spreadsheet dates are stored as numbers, so only the cell's
                                // format tells a date from a plain number. A date-formatted
                                // numeric cell maps to DateTime and any other numeric cell maps to
                                // Decimal.
                                if (DateUtil.IsCellDateFormatted(cell))
                                {
                                    x = DataType.DateTime;
                                }
                                else
                                {
                                    x = DataType.Decimal;
                                }
                                break;
                            case CellType.Boolean:
                                x = DataType.YesNo;
                                break;
                            // Blank, error and other cell types all fall back to Text.
                            default:
                                x = DataType.Text;
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading the sample cell is swallowed and the column
                    // stays Text.
                    x = DataType.Text;
                }
            }
            return x;
        }

        #endregion Process template file for generating the profiles

        #region Import packages creation and processing

        /// <summary>
        /// Builds DataPath\Meridian360\Import from the configured application data path.
        /// TestContentSourceFileOrFolderExists uses it when a Meridian 360 request gives no
        /// address.
        /// </summary>
        public static string GetLocalFolderForMeridian360ImportPackages()
        {
            return System.IO.Path.Combine(FenveTor.Afx.Extensions.AppConfiguration.AppConfigManager.DataPath, "Meridian360", "Import");
        }

        /// <summary>
        /// The steps run in order: load the profile, check Create permission, make the name unique,
        /// strip output columns from the input file, store the record, broadcast the new state, and
        /// write the audit entry. A missing profile or denied permission throws before anything is
        /// stored.
        /// </summary>
        public ImportPackage CreateNewImportPackage(ImportPackage packageData, byte[] inputFileContent)
        {
            ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(packageData.ProfileID);
            if (profile == null)
                throw new ArgumentException("Profile is required");

            // The permission is checked for CreatedByUserID as given in the incoming package data.
            // The same user ID is later used for the audit entry.
            CheckPermission(profile, packageData.CreatedByUserID, ImportProfilePermission.Create);

            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            // The DAO may change the requested name so that no two packages share one. The caller
            // gets the final name on the returned package.
            packageData.Name = dao.CreateUniquePackageName(packageData.Name);

            // Output columns that a user may have exported and pasted back are removed before
            // storing. If cleanup fails for any reason, the original bytes are stored unchanged,
            // because CleanUpPackageInputFile catches and logs its own errors.
            inputFileContent = CleanUpPackageInputFile(packageData.ProfileID, inputFileContent);
            
            // The returned record carries the database ID that the broadcast and the audit entry
            // need, so both run only after this call.
            ImportPackage package = dao.CreatePackageRecord(packageData, inputFileContent);

            // Listeners receive the package's stored status right after creation, in the same way
            // SetImportPackageState reports later transitions.
            HyperionChannel.Connector.SendImportPackageState(package.ID, package.Status, null, false);

            string auditComment = String.Empty;
            // The audit comment is empty, so the entry's first argument is blank and the second
            // holds "package (profile)".
            WriteAuditTrail_Create(package.CreatedByUserID, package, profile, auditComment);

            return package;
        }

        /// <summary>
        /// Returns the stored input workbook. Once scanning has completed, it instead returns a
        /// copy with result columns added for each document row: scan columns, plus import columns
        /// after a successful import. Rows are matched by document and revision number. If building
        /// the copy fails, the error is logged and the stored bytes are returned unchanged.
        /// </summary>
        public byte[] GetImportPackageInputFile(int bcUserID, int packageID)
        {
            // The input bytes are read before the package record. When the package is not found,
            // the method returns whatever this first read produced.
            byte[] inputFile = PersistanceHelper.GetDao<DbImportPackageDao>()?.GetImportPackageInputFile(packageID);
            ImportPackage package = PersistanceHelper.GetDao<DbImportPackageDao>()?.GetImportPackage(packageID, -1, null);
            if (package == null)
                return inputFile;
            CheckPermission(package, bcUserID, ImportProfilePermission.Read);
            // States are compared by enum order. Anything ordered before ScanningComplete has no
            // scan results to merge, so the stored file is returned as is.
            if (package.Status < ImportPackageState.ScanningComplete)
                return inputFile;

            //--- return scan result document (meta data + scanning results)
            try
            {
                // These headers must stay in the same order as the values built per row further
                // down, because SetDocImportDetails pairs them by position.
                List<string> extra = new List<string>() { "Action Default", "Skip Reason", "Action Feedback", "Matched Folder", "Matched Document ID", "Matched Document Path" };
                // Import columns are added only once the package is at or past ImportComplete.
                // Failed is excluded explicitly, so a failed package shows scan columns only.
                if (package.Status >= ImportPackageState.ImportComplete && package.Status != ImportPackageState.Failed)
                {
                    extra.Add("Action Performed");
                    extra.Add("Imported Workflow");
                    extra.Add("Mapped Properties");
                }

                // The stream is read-only and is parsed with the XSSF reader. A stored .xls input
                // throws here, and the catch then returns the original bytes.
                using (MemoryStream scanStream = new MemoryStream(inputFile, false))
                {
                    XSSFWorkbook scannedFile = new XSSFWorkbook(scanStream);
                    PackageExcelFile excel = new PackageExcelFile();
                    ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>()?.GetImportProfile(package.ProfileID);
                    KeyMappings keys = profile?.KeyMappings;
                    // The key mappings name the document, revision, source and target columns that
                    // the sheet helpers use to locate rows. Without them nothing can be matched,
                    // so the export stops here.
                    if (keys == null) throw new ImportPackageException("Key mapping is missing.");
                    bool isUpdated = false;
                    //--- Prepare file for results
                    excel.NewFile(scannedFile);
                    // Sheet names come from the profile and fall back to "Documents" and
                    // "References" when the profile leaves them blank.
                    excel.docSheet.NewSheet(String.IsNullOrWhiteSpace(profile?.DocumentTable) ? "Documents" : profile.DocumentTable);
                    excel.refSheetSrc.NewSheet(String.IsNullOrWhiteSpace(profile?.ReferenceTable) ? "References" : profile.ReferenceTable);
                    // refSheetTrg is cloned from refSheetSrc so the same reference sheet can be
                    // prepared a second time below, keyed on the target document and revision
                    // columns.
                    excel.refSheetTrg.CloneSheet(excel.refSheetSrc, -1, -1);

                    // The document sheet must accept the "Scan Error" and extra columns. If it
                    // cannot, the exception is caught below and the caller gets the unmodified
                    // file.
                    isUpdated |= excel.docSheet.PrepareSheetDetails("Scan Error", extra, scannedFile, keys.DocumentNumberField, keys.RevisionNumberField);
                    if (!isUpdated)
                        throw new ImportPackageException("Package metadata input file is not valid. Cannot add details to Document sheet.");

                    // Non-short-circuit & is used, so both reference preparations always run. The
                    // target side passes null for the extra columns and receives only the "Scan
                    // Error" handling.
                    isUpdated = isUpdated
                              & excel.refSheetSrc.PrepareSheetDetails("Scan Error", extra, scannedFile, keys.SourceDocumentNumberField, keys.SourceRevisionNumberField)
                              & excel.refSheetTrg.PrepareSheetDetails("Scan Error", null, scannedFile, keys.TargetDocumentNumberField, keys.TargetRevisionNumberField);
                    if (!isUpdated)
                        throw new ImportPackageException("Package metadata input file is not valid. Cannot add details to References sheet.");

                    //process all (!!rows) and get getails from scan results
                    int ignored;
                    // Page index 0 with page size -1 is passed for the full row set. Passing null
                    // sorts makes GetImportPackageDocumentSheetRows order the rows by ImportOrder.
                    foreach (ImportPackageDocumentRow row in GetImportPackageDocumentSheetRows(packageID, String.Empty, null, null, 0, -1, out ignored))
                    {
                        // Enum values are written as their names. A row with a null ActionFeedback
                        // or match field puts a null into the list at that column's position.
                        List<string> data = new List<string>() { row.ActionDefault.ToString(), row.ImportSkippedReason.ToString(), row.ActionFeedback, row.MatchedFolder, row.MatchedDocID, row.MatchedDocPath };
                        if (package.Status >= ImportPackageState.ImportComplete && package.Status != ImportPackageState.Failed)
                        {
                            data.Add(row.ActionPerformed.ToString());
                            data.Add(row.ValueWorkflowState);
                            StringBuilder props = new StringBuilder();
                            // All mapped properties go into a single cell, one "Name = Value" line
                            // each. A null value produces "Name = " with nothing after it.
                            foreach (PropertyValue p in row.ValueCustom)
                            {
                                props.AppendLine(p.Name + " = " + p.Value?.ToString());
                            }
                            data.Add(props.ToString());
                        }
                        // The row is located in the sheet by its document and revision number
                        // values. The data list fills the extra columns in header order.
                        excel.SetDocImportDetails(row.ValueDocumentNumber, row.ValueRevisionNumber, data);
                    }
                    inputFile = excel.GetExcelFileBytes(false);
                }
            }
            catch (Exception e)
            {
                // Only the message is logged. The method then returns the bytes it already holds,
                // which are the stored input when the failure happened before the file was
                // rebuilt.
                LogFacade.WriteError(e.Message, LogCategory.Exception);
            }

            return inputFile;
        }

        /// <summary>
        /// The caller's filter gains a ProfileID IN clause listing the profiles the user may read.
        /// Packages of other profiles are therefore excluded from both the page and totalCount.
        /// </summary>
        public IList<ImportPackage> GetImportPackages(int bcUserID, int pageIndex, int pageSize, PropertyFilter filters, List<SortDefinition> sorts, out int totalCount)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            filters = AddPermissionFilter(filters, bcUserID, ImportProfilePermission.Read);
            return dao.GetImportPackages(-1, -1, null, filters, sorts, pageIndex, pageSize, out totalCount);
        }

        /// <summary>
        /// The package's current status is passed to the stats query along with the package ID. The
        /// Removing initial value is always replaced by the package's status before it is used.
        /// </summary>
        public void GetImportPackageStats(int bcUserID, int packageID, out int docRowCount, out int referenceRowCount, out int matchedDocumentsCount_Scanning, out int newDocumentsCount_Scanning, out int skippedDocumentsCount_Scanning, out int updatedDocumentsCount_Import, out int newDocumentsCount_Import, out int failedDocumentsCount_Import, out int notImportedCount_Import)
        {
            ImportPackageState state = ImportPackageState.Removing;
            ImportPackage package = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackage(packageID, -1, null);
            state = package.Status;
            CheckPermission(package, bcUserID, ImportProfilePermission.Read);
            PersistanceHelper.GetDao<DbPackageDocumentRowDao>().GetImportPackageStats(packageID, state, out docRowCount, out referenceRowCount, out  matchedDocumentsCount_Scanning, out  newDocumentsCount_Scanning , out  skippedDocumentsCount_Scanning, out  updatedDocumentsCount_Import , out  newDocumentsCount_Import , out  failedDocumentsCount_Import , out  notImportedCount_Import);
        }

        /// <summary>
        /// The IDs of profiles the user may read are handed to the DAO so that only packages of
        /// those profiles come back for the given Meridian ID.
        /// </summary>
        public IList<ImportPackage> GetImportPackagesForMeridianID(int bcUserID, string meridianID)
        {
            List<int> statsePermit = GetAllowedProfileIDs(bcUserID, ImportProfilePermission.Read);
            return PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackagesForMeridianID(meridianID, statsePermit);
        }

        /// <summary>
        /// Distinct values are computed after the same ProfileID permission filter as
        /// GetImportPackages, so the value list only covers packages the user may read.
        /// </summary>
        public List<PropertyValue> LoadDistinctValues(int bcUserID, string property, PropertyFilter filters, bool sortAsc, int pageIndex, int pageSize, out int totalCount)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            filters = AddPermissionFilter(filters, bcUserID, ImportProfilePermission.Read);
            return dao.LoadDistinctImportPackageValues(
                property: property,
                filters: filters,
                sortAsc: sortAsc,
                pageIndex: pageIndex,
                pageSize: pageSize,
                totalCount: out totalCount);
        }

        /// <summary>
        /// An unknown ID returns null instead of throwing. The Read check runs only for a package
        /// that exists and throws SecurityException when the user lacks it.
        /// </summary>
        public ImportPackage GetImportPackage(int bcUserID, int packageID)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();

            ImportPackage package = dao.GetImportPackage(packageID, -1, null);
            if (package == null)
                return null;

            CheckPermission(package, bcUserID, ImportProfilePermission.Read);

            return CheckImportPackageState(bcUserID, dao, package);
        }

        /// <summary>
        /// A package that is Scanning or Importing is read again, so the caller gets the record as
        /// stored at that moment. Packages in other states are returned as already loaded.
        /// </summary>
        private ImportPackage CheckImportPackageState(int bcUserID, DbImportPackageDao dao, ImportPackage package)
        {
            if (package == null)
                return null;

            if (package.Status == ImportPackageState.Scanning ||
                package.Status == ImportPackageState.Importing)
            {
                return dao.GetImportPackage(package.ID, -1, null);
            }
            return package;
        }

        /// <summary>
        /// Create is required on the profile of the stored record and on the profile named in the
        /// incoming data. Moving a package to another profile therefore needs Create on both. The
        /// result is read back from the database after the update.
        /// </summary>
        public ImportPackage UpdateImportPackage(int bcUserID, ImportPackage package, byte[] inputFileContent, out bool nameAlreadyExist)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            CheckPermission(dao.GetImportPackage(package.ID, -1, null), bcUserID, ImportProfilePermission.Create);
            CheckPermission(package, bcUserID, ImportProfilePermission.Create);
            dao.UpdateImportPackage(package, inputFileContent, out nameAlreadyExist);
            return dao.GetImportPackage(package.ID, -1, null);
        }

        /// <summary>
        /// Performed before package input file is saved into database, removing the input file columns
        /// that only contain scanning output, that happen when user exports eh scanned content and adds back to the grid.
        /// </summary>
        /// <param name="profileID">Needed to resolve Document and Reference sheet names to be used</param>
        /// <param name="inputBytes">The actual input excel file to be sanitize and stripped of its output columns/</param>
        /// <returns></returns>
        private byte[] CleanUpPackageInputFile(int profileID, byte[] inputBytes)
        {
            // The original array is the fallback. If parsing fails or nothing needs removing, the
            // caller gets the same bytes it passed in.
            byte[] outputBytes = inputBytes;

            try
            {
                // A missing profile makes the sheet-name lookups below throw. The catch then
                // returns the input unchanged.
                ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(profileID);

                using (MemoryStream scanStream = new MemoryStream(inputBytes, false))
                {
                    // Only the .xlsx format is handled. Any other content throws here and the
                    // original bytes are kept.
                    XSSFWorkbook scannedFile = new XSSFWorkbook(scanStream);
                    PackageExcelFile excel = new PackageExcelFile();
                    bool isUpdated = false;

                    excel.NewFile(scannedFile);
                    excel.docSheet.NewSheet(String.IsNullOrWhiteSpace(profile.DocumentTable) ? "Documents" : profile.DocumentTable);
                    excel.refSheetSrc.NewSheet(String.IsNullOrWhiteSpace(profile.ReferenceTable) ? "References" : profile.ReferenceTable);
                    excel.refSheetTrg.CloneSheet(excel.refSheetSrc, -1, -1);

                    // Non-short-circuit | makes all four cleanups run even after one has already
                    // reported a change. isUpdated ends true if any of them removed something.
                    // Only the document and source reference sheets are cleaned, so the cloned
                    // target sheet needs no separate pass.
                    isUpdated = isUpdated
                        | excel.docSheet.CleanUpImportDetails(scannedFile, "Scan Error", 9)
                        | excel.docSheet.CleanUpScanResult(scannedFile, "Scan Error")
                        | excel.refSheetSrc.CleanUpImportDetails(scannedFile, "Scan Error", 9)
                        | excel.refSheetSrc.CleanUpScanResult(scannedFile, "Scan Error")
                        ;

                    // The workbook is serialized again only when something was removed. Otherwise
                    // the same input array is returned, so callers can compare lengths to detect a
                    // change.
                    if (isUpdated)
                    {
                        outputBytes = excel.GetExcelFileBytes(false);
                    }
                }
            }
            catch (Exception e)
            {
                LogFacade.WriteError(e.Message, LogCategory.Exception);
            }

            return outputBytes;
        }

        /// <summary>
        /// Replaces a package's input file and resets the package. Create is required on the stored
        /// profile and on the incoming profile, and Delete because the reset to NotStartedYet
        /// requires it. The cleaned file is stored before the state change is attempted. The reset
        /// then clears document and reference rows and frees disk space.
        /// </summary>
        public void UpdateImportPackageInputFile(int bcUserID, ImportPackage package, string inputFilePath, byte[] inputFile)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            CheckPermission(dao.GetImportPackage(package.ID, -1, null), bcUserID, ImportProfilePermission.Create);
            CheckPermission(package, bcUserID, ImportProfilePermission.Create);
            CheckPermission(package, bcUserID, ImportProfilePermission.Delete);
            byte[] cleanupBytes = CleanUpPackageInputFile(package.ProfileID, inputFile);
            dao.UpdateInputFile(package.ID, inputFilePath, cleanupBytes);
            SetImportPackageState(bcUserID, package, ImportPackageState.NotStartedYet, "");
        }

        /// <summary>
        /// Updates saved user edit values of document row only
        /// </summary>
        /// <param name="bcUserID"></param>
        /// <param name="packageID"></param>
        /// <param name="updatedRows"></param>
        public void UpdateImportPackageRowUserEdits(int bcUserID, int packageID, List<ImportPackageDocumentRow> updatedRows)
        {
            // A null or empty list is a no-op, so no permission check or package lookup happens.
            if (updatedRows == null || updatedRows.Count == 0)
                return;

            // The DAO calls this for each stored row it loads. Only ActionUser is copied from the
            // client's row with the same ID. Every other field the client may have changed keeps
            // its stored value.
            Func<ImportPackageDocumentRow, ImportPackageDocumentRow> updateEdits = new Func<ImportPackageDocumentRow, ImportPackageDocumentRow>(
                (existingRow) =>
                {
                    ImportPackageDocumentRow updatedRow = updatedRows.FirstOrDefault(p => p.ID == existingRow.ID);
                    if (updatedRow != null)
                    {
                        existingRow.ActionUser = updatedRow.ActionUser;
                    }
                    return existingRow;
                });

            // GetImportPackage already requires Read and returns null for an unknown package,
            // which makes the whole call a silent no-op. Update is then required as well.
            ImportPackage package = GetImportPackage(bcUserID, packageID);
            if (package != null)
            {
                CheckPermission(package, bcUserID, ImportProfilePermission.Update);
                // Only the IDs of the submitted rows are passed, so the DAO loads and rewrites
                // just those rows through updateEdits.
                PersistanceHelper.GetDao<DbImportPackageDao>().UpdateImportPackageRows(packageID, updatedRows.Select(p => p.ID).ToList(), updateEdits);
            }
        }

        /// <summary>
        /// An unknown package ID is ignored. When the profile still exists, Delete permission is
        /// checked and the package's disk content is freed first. When the profile is gone, neither
        /// step runs, and the record is deleted and audited anyway.
        /// </summary>
        public void DeleteImportPackage(int bcUserID, int packageID)
        {
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            ImportPackage package = dao.GetImportPackage(packageID, -1, null);
            if (package != null)
            {
                ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(package.ProfileID);
                if (profile != null)
                {
                    CheckPermission(profile, bcUserID, ImportProfilePermission.Delete);

                    PackageContent pc = PackageContent.GetInstance(packageID, profile);
                    pc.FreeDiskSpace();
                }

                // Audit trail - Package deleted
                dao.DeleteImportPackage(packageID);
                WriteAuditTrail_Delete(bcUserID, package, profile, "");
            }
        }

        /// <summary>
        /// Loads the package by ID and delegates. If the package is not found, the private overload
        /// returns without doing anything.
        /// </summary>
        public void SetImportPackageState(int bcUserID, int packageID, ImportPackageState targetState, string comment)
        {
            ImportPackage package = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackage(packageID, -1, null);
            SetImportPackageState(bcUserID, package, targetState, comment);
        }

        /// <summary>
        /// Moves a package to targetState. It first checks the permission that target needs, then
        /// looks up whether the transition from the current status is allowed. An allowed move
        /// clears rows, frees disk, stores the new state, strips output columns, broadcasts, audits
        /// and notifies. A disallowed move throws, unless the package is already in targetState, in
        /// which case nothing happens.
        /// </summary>
        private void SetImportPackageState(int bcUserID, ImportPackage package, ImportPackageState targetState, string statusMessage)
        {
            // The user is loaded even when the package turns out to be null. It is only needed for
            // the final Meridian 360 notification.
            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(bcUserID);
            if (package == null)
                return;

            // Each target requires its own permission: Removing and NotStartedYet need Delete;
            // Scanning, Failed, Importing and ReImporting need Update; Approved needs Admin.
            // ScanningComplete and ImportComplete need no check here.
            if (targetState == ImportPackageState.Removing || targetState == ImportPackageState.NotStartedYet)
                CheckPermission(package, bcUserID, ImportProfilePermission.Delete);

            if (targetState == ImportPackageState.Scanning || targetState == ImportPackageState.Failed)
                CheckPermission(package, bcUserID, ImportProfilePermission.Update);

            if (targetState == ImportPackageState.Importing || targetState == ImportPackageState.ReImporting)
                CheckPermission(package, bcUserID, ImportProfilePermission.Update);

            if (targetState == ImportPackageState.Approved)
                CheckPermission(package, bcUserID, ImportProfilePermission.Admin);


            string executionID = package.ExecutionID;
            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();

            // Only combinations that set isAllowed below are accepted. Every other pair either
            // throws or, when the state would not change, does nothing.
            bool isAllowed = false;

            switch (package.Status)
            {
                // From NotStartedYet only Removing is accepted here. Requesting Scanning is
                // rejected, because scanning starts through StartScanningImportPackage.
                case ImportPackageState.NotStartedYet:
                    if (targetState == ImportPackageState.Removing)
                        isAllowed = true;
                    if (targetState == ImportPackageState.Scanning)
                        break;
                    break;
                case ImportPackageState.Scanning:
                    // Marking a running scan Failed also asks the engine to cancel its task. This
                    // is skipped when no execution ID was stored.
                    if (targetState == ImportPackageState.Failed)
                    {
                        //Stop scanning signal
                        if (!String.IsNullOrEmpty(package.ExecutionID))
                        {
                            Engine.CancelExecution(new TaskToken() { ExecutionID = package.ExecutionID });
                        }

                        isAllowed = true;
                    }
                    break;
                // Failed to Failed is accepted, so a repeated failure still stores the new message
                // and runs all the side effects. Removing and NotStartedYet are also accepted.
                case ImportPackageState.Failed:
                    if (targetState == ImportPackageState.Removing || targetState == ImportPackageState.Failed || targetState == ImportPackageState.NotStartedYet)
                        isAllowed = true;
                    if (targetState == ImportPackageState.Scanning)
                        break;
                    break;
                // A completed scan can be approved, removed, or reset to NotStartedYet. The reset
                // also strips scan output columns, because the old status is at least
                // ScanningComplete.
                case ImportPackageState.ScanningComplete:
                    if (targetState == ImportPackageState.Removing || targetState == ImportPackageState.Approved || targetState == ImportPackageState.NotStartedYet)
                        isAllowed = true;
                    if (targetState == ImportPackageState.Scanning)
                        break;
                    break;
                case ImportPackageState.Approved:
                    if (targetState == ImportPackageState.Removing)
                        isAllowed = true;
                    if (targetState == ImportPackageState.Importing)
                        break;
                    break;
                // Leaving Importing for Removing or ReImporting cancels the running import task by
                // its execution ID before the state changes.
                case ImportPackageState.Importing:
                    if (targetState == ImportPackageState.Removing || targetState == ImportPackageState.ReImporting)
                    {
                        //Stop importing signal
                        if (!String.IsNullOrEmpty(package.ExecutionID))
                        {
                            Engine.CancelExecution(new TaskToken() { ExecutionID = package.ExecutionID });
                        }
                        isAllowed = true;
                    }
                    break;
                case ImportPackageState.ReImporting:
                    if (targetState == ImportPackageState.Removing)
                        isAllowed = true;
                    if (targetState == ImportPackageState.Importing)
                        break;
                    break;
                case ImportPackageState.ImportComplete:
                    if (targetState == ImportPackageState.Removing || targetState == ImportPackageState.NotStartedYet)
                        isAllowed = true;
                    break;
                // A package being removed can only go back to NotStartedYet.
                case ImportPackageState.Removing:
                    if (targetState == ImportPackageState.NotStartedYet)
                        isAllowed = true;
                    break;
            }

            // Side effects run in a fixed order. Rows are cleared on a reset, the execution ID is
            // dropped for most targets, disk is freed, and the state is stored. Output columns are
            // stripped from the input file. Then come the broadcast, the audit entry and the
            // Meridian 360 notification.
            if (isAllowed)
            {
                // Clean revisions for new scan request.
                if (targetState == ImportPackageState.NotStartedYet)
                    dao.ReplaceAllImportPackageRevision(package.ID, new List<ImportPackageDocumentRow>(), new List<ImportPackageReferenceRow>());

                //Force ExecutionID update so that ImportEngine can hook up with the task execution - The Meridian360 scenario where Execution Id is checked and expected after import phase.
                if (targetState != ImportPackageState.ScanningComplete && targetState != ImportPackageState.Failed
                    && targetState != ImportPackageState.ImportComplete && targetState != ImportPackageState.ReImporting)
                    executionID = null;

                // The profile is loaded once and shared by the disk cleanup, the audit entry and
                // the notification. If it is missing, the disk cleanup is skipped.
                ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(package.ProfileID);

                //clean up disk
                if ((targetState == ImportPackageState.NotStartedYet || targetState == ImportPackageState.ImportComplete || targetState == ImportPackageState.Removing) && profile != null)
                {
                    // Package content on disk is freed when returning to NotStartedYet, after
                    // ImportComplete, and on Removing.
                    PackageContent pc = PackageContent.GetInstance(package.ID, profile);
                    pc.FreeDiskSpace();
                }

                // This is computed before the state update, while package.Status still holds the
                // old state. For example, ImportComplete to NotStartedYet strips output columns,
                // but Removing to NotStartedYet strips nothing if Removing is ordered before
                // ScanningComplete.
                bool isCleanUpRequired = (targetState == ImportPackageState.NotStartedYet && package.Status >= ImportPackageState.ScanningComplete);
                // The old status is passed together with the target. executionID is null here
                // unless the target is ScanningComplete, Failed, ImportComplete or ReImporting.
                dao.UpdateImportPackageState(package.ID, package.Status, targetState, statusMessage, executionID);
                if (isCleanUpRequired)
                {
                    byte[] file = dao.GetImportPackageInputFile(package.ID);
                    byte[] cleanedFile = CleanUpPackageInputFile(package.ProfileID, file);
                    // CleanUpPackageInputFile returns the same array when nothing was removed.
                    // Equal lengths are therefore taken to mean there is nothing to rewrite.
                    if (file.Length != cleanedFile.Length)
                    {
                        dao.UpdateInputFile(package.ID, package.InputFilePath, cleanedFile);
                    }
                }
                // The broadcast happens only after the new state is stored, so listeners reading
                // the package back see the updated status.
                HyperionChannel.Connector.SendImportPackageState(package.ID, targetState, null, false);

                // package.Status still holds the old state here, so the audit entry records a
                // transition such as "ScanningComplete" => "Approved".
                WriteAuditTrail_StateChange(bcUserID, package, profile, package.Status, targetState, String.Empty);

                // Send a notification about the state change to Meridian360 web
                ImportPackageState oldStatus = package.Status;
                package.Status = targetState;
                // The package is passed with its status already set to the new state in memory,
                // together with the old status. ResolveMeridianSpecification throws when the
                // profile's repository is not registered. By then the new state has already been
                // stored.
                Utils.Invoke_ImportPackageChangeState(ResolveMeridianSpecification(profile), package, profile, oldStatus, user);
            }
            else if (package.Status != targetState)
            {
                // A request for the package's current state that the table does not allow is a
                // silent no-op. For example, Approved to Approved does nothing, while Approved to
                // Scanning throws this error.
                throw new ArgumentException(
                    String.Format(ImportPackageResources.ERR_InvalidStateTransitionForPackage,
                    package.Status, targetState));
            }
        }

        /// <summary>
        /// Starts a scan for a package in NotStartedYet, ScanningComplete or Failed and returns the
        /// engine's task token. An unknown package or any other status returns null without
        /// checking permissions. Rows from earlier runs are always cleared before the task is
        /// queued.
        /// </summary>
        public TaskToken StartScanningImportPackage(int bcUserID, int packageID, string taskDescription, string comment)
        {
            // The user is only needed for the Meridian 360 notification sent when a rescan first
            // resets the package.
            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(bcUserID);

            DbImportPackageDao dao = PersistanceHelper.GetDao<DbImportPackageDao>();
            ImportPackage package = dao.GetImportPackage(packageID, -1, null);
            if (package != null)
            {
                if (package.Status == ImportPackageState.NotStartedYet ||
                    package.Status == ImportPackageState.ScanningComplete ||
                    package.Status == ImportPackageState.Failed)
                {
                    // Starting a scan requires Update, the same permission SetImportPackageState
                    // requires for the Scanning target.
                    CheckPermission(package, bcUserID, ImportProfilePermission.Update);

                    //cleanup from previous execution scanning and importing
                    dao.ReplaceAllImportPackageRevision(package.ID, new List<ImportPackageDocumentRow>(), new List<ImportPackageReferenceRow>());
                    // The profile is loaded after the rows are cleared. It may be null, in which
                    // case disk cleanup is skipped.
                    ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(package.ProfileID);
                    // A rescan from ScanningComplete or Failed frees disk and stores NotStartedYet
                    // directly through the DAO, keeping the existing execution ID. This reset
                    // sends the Meridian 360 notification but no broadcast and no state-change
                    // audit entry.
                    if (package.Status != ImportPackageState.NotStartedYet)
                    {
                        if (profile != null)
                        {
                            PackageContent pc = PackageContent.GetInstance(package.ID, profile);
                            pc.FreeDiskSpace();
                        }

                        //restart from the beginning
                        dao.UpdateImportPackageState(package.ID, package.Status, ImportPackageState.NotStartedYet, String.Empty, package.ExecutionID);
                        ImportPackageState oldStatus = package.Status;
                        package.Status = ImportPackageState.NotStartedYet;
                        Utils.Invoke_ImportPackageChangeState(ResolveMeridianSpecification(profile), package, profile, oldStatus, user);
                    }

                    // The task input carries only the package, the requesting user and the
                    // description. The comment parameter is not passed to the task.
                    ImportPackageTaskInput taskInput = new ImportPackageTaskInput()
                    {
                        PackageID = packageID,
                        RequestedByUserID = bcUserID,
                        Description = taskDescription,
                    };

                    // Audit trail - Scanning of package commenced
                    WriteAuditTrail_StartTask(bcUserID, package, profile, ImportPackageResources.MSG_ScanningTaskDescription, String.Empty);

                    // The audit entry above is written before the request is queued. The token the
                    // engine returns goes back to the caller.
                    return Engine.EnqueueExecutionRequest<ScanPackageTask, ImportPackageTaskInput>(taskInput);
                }
            }

            return null;
        }

        /// <summary>
        /// Starts an import for a package in Approved or ReImporting. Import permission is
        /// required, which is distinct from the Update permission other state changes use. An
        /// unknown package or any other status returns null.
        /// </summary>
        public TaskToken StartImportingImportPackage(int bcUserID, int packageID, string taskDescription, string comment)
        {
            ImportPackage package = PersistanceHelper.GetDao<DbImportPackageDao>().GetImportPackage(packageID, -1, null);
            if (package != null)
            {
                if (package.Status == ImportPackageState.Approved || package.Status == ImportPackageState.ReImporting)
                {
                    ImportPackageTaskInput taskInput = new ImportPackageTaskInput()
                    {
                        PackageID = packageID,
                        RequestedByUserID = bcUserID,
                        Description = taskDescription,
                    };

                    CheckPermission(package, bcUserID, ImportProfilePermission.Import);

                    ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(package.ProfileID);

                    // Audit trail - Import of package commenced
                    WriteAuditTrail_StartTask(bcUserID, package, profile, ImportPackageResources.MSG_ImportTaskDescription, String.Empty);

                    // The token returned by the engine is passed back to the caller, after the
                    // audit entry has been written.
                    return Engine.EnqueueExecutionRequest<ImportPackageTask, ImportPackageTaskInput>(taskInput);
                }
            }

            return null;
        }

        /// <summary>
        /// When the caller gives no sort, rows are ordered by ImportOrder. A non-null empty list is
        /// passed through as is. GetImportPackageInputFile relies on this default when it reads
        /// every row.
        /// </summary>
        public List<ImportPackageDocumentRow> GetImportPackageDocumentSheetRows(int packageID, string filter, PropertyFilter filters, List<SortDefinition> sorts, int pageIndex, int pageSize, out int actualCount)
        {
            if (sorts == null)
            {
                sorts = new List<SortDefinition>();
                sorts.Add(new SortDefinition("ImportOrder", true));
            }
            return PersistanceHelper.GetDao<DbPackageDocumentRowDao>().GetImportPackageDocumentSheetRows(packageID, filter, sorts, filters, pageIndex, pageSize, out actualCount);
        }

        public ImportPackageDocumentRow GetImportPackageDocumentSheetRowByID(int packageID, int rowID)
        {
            return PersistanceHelper.GetDao<DbPackageDocumentRowDao>().GetImportPackageDocumentSheetRowByID(packageID, rowID);
        }

        /// <summary>
        /// Looks up the row by ID, then finds its references by the row's document and revision
        /// numbers, ordered by ReferenceName. The incomming flag is passed through to pick the
        /// direction. An unknown row gives an empty list rather than null.
        /// </summary>
        public List<ImportPackageReferenceRow> GetImportPackageReferencesForRowByID(int packageID, int rowID, bool incomming)
        {
            List<SortDefinition> sorts = new List<SortDefinition>();
            sorts.Add(new SortDefinition("ReferenceName", true));

            ImportPackageDocumentRow docRow = GetImportPackageDocumentSheetRowByID(packageID, rowID);

            if (docRow != null)
            {
                return PersistanceHelper.GetDao<DbPackageReferenceRowDao>().GetImportPackageReferencesForRow(packageID, docRow.ValueDocumentNumber, docRow.ValueRevisionNumber, incomming, sorts, null);
            }

            return new List<ImportPackageReferenceRow>();
        }


        #endregion Import packages creation and states

        #region Manage profiles



        /// <summary>
        /// Only registered systems of the Meridian category can be import targets.
        /// </summary>
        public IList<DmsSpecification> GetImportTargetRepositories()
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredSystems().Where(p => p.Category == DmsCategory.Meridian).ToList();
        }

        /// <summary>
        /// Returns import specific configuration.
        /// </summary>
        /// <param name="dmsName"></param>
        /// <returns></returns>
        public VaultRegSettingsData GetVaultRegSettingsData(string dmsName)
        {
            // Loads the VaultRegSettingsData stored for the named Meridian system.
            return PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData<VaultRegSettingsData>(dmsName, DmsCategory.Meridian, null);
        }

        /// <summary>
        /// Passing -1 as the user turns off permission filtering, so every profile for the
        /// repository is returned and the Read argument has no effect.
        /// </summary>
        public IList<ImportProfile> GetImportProfiles(string targetDmsName)
        {
            return GetImportProfilesCore(targetDmsName, -1, ImportProfilePermission.Read);
        }

        public IList<ImportProfile> GetImportProfilesWhereUserHasPermission(int bcUserID, ImportProfilePermission permission)
        {
            return GetImportProfilesCore(null, bcUserID, permission);
        }

        public IList<ImportProfile> GetImportProfilesWhereUserHasPermissionFilterByVault(string Vault, int bcUserID, ImportProfilePermission permission)
        {
            return GetImportProfilesCore(Vault, bcUserID, permission);
        }

        /// <summary>
        /// A blank repository name means all repositories. A name that does not resolve to a
        /// registered Meridian system throws ArgumentException. A user ID of 0 or more removes
        /// profiles where none of the user's groups holds the permission.
        /// </summary>
        private IList<ImportProfile> GetImportProfilesCore(string targetDmsName, int bcUserID, ImportProfilePermission permission)
        {
            int repositoryID = -1;
            if (!String.IsNullOrEmpty(targetDmsName))
            {
                repositoryID = this.ResolveRepositoryID(targetDmsName, DmsCategory.Meridian);
                if (repositoryID <= 0)
                    throw new ArgumentException("repositoryName");
            }

            List<ImportProfile> profiles = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfiles(profileID: -1, repositoryID: repositoryID,name: null);
            if (bcUserID >= 0)
            {
                List<int> profileIds = GetAllowedProfileIDs(bcUserID, permission);
                // If the user management service is unavailable, the allowed list is empty and
                // every profile is removed.
                profiles.RemoveAll(new Predicate<ImportProfile>((p) => { return !profileIds.Contains(p.ID);}));
            }
            return profiles;
        }

        public ImportProfile GetImportProfile(int profileID)
        {
            ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfile(profileID);
            return profile;
        }

        public ImportProfile GetImportProfileByName(string profileName)
        {
            ImportProfile profile = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfileByName(profileName);
            return profile;
        }

        public List<ImportProfileMapping> GetImportProfileMapping(int profileID)
        {
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();
            return dao.GetImportProfileMapping(profileID);
        }

        public List<ImportProfilePermissionLink> GetImportProfilePermissions(int profileID)
        {
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();
            return dao.GetImportProfilePermissions(profileID);
        }

        public byte[] GetImportProfileTemplate(int profileID)
        {
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();
            return dao.GetImportProfileTemplate(profileID);
        }

        /// <summary>
        /// Creates a profile and gives the Everyone group Admin, Create, Update and Read. Delete
        /// and Import are not granted by default. An unknown or missing repository is replaced by a
        /// fallback target, and the replacement is noted in the audit entry.
        /// </summary>
        public ImportProfile CreateImportProfile(int bcUserID, ImportProfile profile)
        {
            int everyoneGroipID = PersistanceHelper.GetDao<DbSecurityDao>().GetEveryoneGroup().BCID;
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();
            List <ImportProfilePermissionLink> permissions = new List<ImportProfilePermissionLink>();
            // If the Everyone group's ID is negative, the profile is created with no permission
            // links.
            if (everyoneGroipID >= 0)
            {
                permissions.Add(new ImportProfilePermissionLink(-1, everyoneGroipID, ImportProfilePermission.Admin));
                permissions.Add(new ImportProfilePermissionLink(-1, everyoneGroipID, ImportProfilePermission.Create));
                permissions.Add(new ImportProfilePermissionLink(-1, everyoneGroipID, ImportProfilePermission.Update));
                permissions.Add(new ImportProfilePermissionLink(-1, everyoneGroipID, ImportProfilePermission.Read));
            }

            // The fallback order is the explorer repository first, then the first registered
            // Meridian system. If neither exists, profile creation throws.
            bool isTargetNotAvailable = false;
            IList<DmsSpecification> vaults = this.GetImportTargetRepositories();
            DmsSpecification targetVault = vaults.FirstOrDefault(p => p.ID == profile.RepositoryID);
            if (targetVault == null)
            {
                isTargetNotAvailable = true;
                List<ExplorerSpecification> proxyTargets = PersistanceHelper.GetDao<DbSettingsDao>().GetAllExplorerRepositories();   // Always returns single result
                if (proxyTargets.Count > 0)
                {
                    targetVault = proxyTargets[0];
                }
                else if (vaults.Count > 0)
                {
                    targetVault = vaults[0];
                }
                else
                    throw new Exception("No target repositories available to create Import profile.");
            }
            if (targetVault != null)
            {
                // The caller's profile object is modified in place, so ImportProfiles sees the
                // resolved repository on its own data.
                profile.RepositoryID = targetVault.ID;
                profile.RepositoryName = targetVault.Name;
            }

            // Only the repository, Meridian 360 name, name, description and default permissions
            // are stored. Mappings, templates and other permissions are set later through
            // UpdateImportProfile and UpdateImportProfileTemplate.
            ImportProfile created = dao.CreateImportProfile(profile.RepositoryID, profile.Meridian360Name, profile.Name, profile.Description, permissions);

            // The repository name resolved above is copied onto the created record before it is
            // returned.
            created.RepositoryName = profile.RepositoryName;

            string repoComment = string.Empty;
            if (isTargetNotAvailable)
            {
                repoComment = String.Format("Target repository was not resolved properly, {0} used", profile.RepositoryName);
            }

            string auditComment = String.Empty;
            // Passing a null package makes WriteAuditTrail build a profile-level record with
            // context "IMPORT_PROFILE_<id>".
            WriteAuditTrail(bcUserID, null, created, AuditActionType.ImportProfileCreate, auditComment, repoComment);

            return created;

        }


        /// <summary>
        /// Saves profile settings, mappings and permissions. Every mapping row is first stamped
        /// with the profile's ID.
        /// </summary>
        public void UpdateImportProfile(int bcUserID, ImportProfile profile, List<ImportProfileMapping> mapping, List<ImportProfilePermissionLink> permissions, bool validateDocumentNumberField)
        {
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();

            if (mapping != null)
            {
                foreach (ImportProfileMapping row in mapping)
                {
                    row.ProfileID = profile.ID;
                }
            }

            ImportProfile profileData = dao.GetImportProfile(profile.ID);

            // This check looks at the stored profile. When it already has document source fields,
            // the incoming profile gives no document number field, and validation is on, the save
            // is refused. ImportProfiles passes false to skip the check.
            if (profileData != null && profileData.DocSourceFields.Count > 0 && String.IsNullOrWhiteSpace(profile.KeyMappings.DocumentNumberField) & validateDocumentNumberField)
            {
                throw new Exception(ImportPackageResources.ERR_ProfileNoDocumentNumberDefined);
            }
            dao.UpdateImportProfile(profile, mapping, permissions);

            string auditComment = String.Empty;
            WriteAuditTrail(bcUserID, null, profile, AuditActionType.ImportProfileSave, auditComment, "");
        }

        /// <summary>
        /// The template is parsed first, and a parse failure stops the call before anything is
        /// stored. Non-spreadsheet files are stored with empty sheet names and no columns.
        /// </summary>
        public void UpdateImportProfileTemplate(int bcUserID, int profileID, string fileName, byte[] content)
        {
            DbImportProfileDao dao = PersistanceHelper.GetDao<DbImportProfileDao>();
            string docTable = String.Empty;
            string refTable = String.Empty;
            List<DmsMetaDataDefinition> docColumns = new List<DmsMetaDataDefinition>();
            List<DmsMetaDataDefinition> refColumns = new List<DmsMetaDataDefinition>();

            this.ReadTemplateSheet(fileName, content, out docTable, out refTable, docColumns, refColumns);

            //--- Write sheet definitions and template file
            dao.UpdateImportPackageTemplate(profileID, fileName, content, docTable, refTable, docColumns, refColumns);

            // The file name goes into the audit record's third argument, such as "Package template
            // T.xlsx updated".
            string auditComment = string.Format(@"Package template {0} updated", fileName);
            WriteAuditTrail(bcUserID, null, GetImportProfile(profileID), AuditActionType.ImportProfileSave, auditComment, "");
        }

        public void DeleteImportProfile(int bcUserID, int profileID)
        {
            string auditComment = String.Empty;
            // The audit record is built from the profile before deletion, because its name and
            // repository are looked up here. The package DAO is handed to the delete, alongside
            // the profile ID.
            WriteAuditTrail(bcUserID, null, GetImportProfile(profileID), AuditActionType.ImportProfileDelete, auditComment, "");
            PersistanceHelper.GetDao<DbImportProfileDao>().DeleteImportProfile(profileID, PersistanceHelper.GetDao<DbImportPackageDao>());
        }

        /// <summary>
        /// Returns the IDs of profiles where any of the user's groups holds requirePermission. The
        /// groups come from the remote user management client by default, or from the local catalog
        /// service when useClientService is false. Every caller here uses the default. If the
        /// service is unavailable, an empty list is returned and logged.
        /// </summary>
        private List<int> GetAllowedProfileIDs(int userID, ImportProfilePermission requirePermission, bool useClientService = true)
        {
            List<int> profileIds = new List<int>();

            if (useClientService == true)
            {
                using (ServiceClientWrapper<IUserManagementService> userService = Catalog.GetServiceClientInPrimaryES<IUserManagementService>())
                {
                    if (userService != null)
                    {
                        List<EnterpriseUserGroup> groups = userService.Client.GetFilteredGroupsForUser(userID, true, null) ?? new List<EnterpriseUserGroup>();
                        List<int> groupIDs = groups.Select(g => g.BCID).ToList();

                        profileIds = PersistanceHelper.GetDao<DbImportProfileDao>().GetProfileIDsForUser(groupIDs, requirePermission);
                        profileIds = profileIds ?? new List<int>();
                    }
                    else
                    {
                        LogFacade.WriteError("User Management service not available.", LogCategory.DataAccess);
                    }
                }
            }
            else
            {
                IUserManagementService userService = Catalog.GetService<IUserManagementService>();
                if (userService != null)
                {
                    List<EnterpriseUserGroup> groups = userService.GetFilteredGroupsForUser(userID, true, null) ?? new List<EnterpriseUserGroup>();
                    List<int> groupIDs = groups.Select(g => g.BCID).ToList();

                    profileIds = PersistanceHelper.GetDao<DbImportProfileDao>().GetProfileIDsForUser(groupIDs, requirePermission);
                    profileIds = profileIds ?? new List<int>();
                }
                else
                {
                    LogFacade.WriteError("User Management service not available.", LogCategory.DataAccess);
                }
            }
            return profileIds;
        }

        /// <summary>
        /// A null package throws ArgumentNullException before any permission lookup. Otherwise the
        /// check runs against the package's profile.
        /// </summary>
        private void CheckPermission(ImportPackage package, int userID, ImportProfilePermission requirePermission)
        {
            if (package == null)
                throw new ArgumentNullException("package");

            CheckPermissionForProfile(package.ProfileID, userID, requirePermission);
        }

        private void CheckPermission(ImportProfile profile, int userID, ImportProfilePermission requirePermission)
        {
            if (profile == null)
                throw new ArgumentNullException("profile");

            CheckPermissionForProfile(profile.ID, userID, requirePermission);
        }

        /// <summary>
        /// Access is granted only if some permission link on the profile has exactly
        /// requirePermission and belongs to one of the user's groups. For example, a user in groups
        /// 3 and 7 with a link (7, Read) passes Read but fails Update with "Access denied
        /// (Update).". An unavailable user service also denies access.
        /// </summary>
        private void CheckPermissionForProfile(int profileID, int userID, ImportProfilePermission requirePermission, bool useClientService = true)
        {
            if (useClientService == true)
            {
                using (ServiceClientWrapper<IUserManagementService> userService = Catalog.GetServiceClientInPrimaryES<IUserManagementService>())
                {
                    if (userService != null)
                    {
                        List<EnterpriseUserGroup> groups = userService.Client.GetFilteredGroupsForUser(userID, true, null) ?? new List<EnterpriseUserGroup>();

                        List<int> groupIDs = groups.Select(g => g.BCID).ToList();
                        List<ImportProfilePermissionLink> profilePermissions = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfilePermissions(profileID);
                        // Permissions are compared for equality, so an Admin link does not grant
                        // Read, Create or any other permission.
                        ImportProfilePermissionLink permission = profilePermissions.Where(p => p.Permission == requirePermission && groupIDs.Any(g => g == p.GroupID)).ToList().FirstOrDefault();
                        if (permission == null)
                            throw new System.Security.SecurityException(String.Format("Access denied ({0}).", requirePermission));
                    }
                    else
                    {
                        LogFacade.WriteError("The User Management service is not available.", LogCategory.DataAccess);
                        throw new System.Security.SecurityException(String.Format("Access denied ({0}).", requirePermission));
                    }
                }
            }
            else
            {
                IUserManagementService userService = Catalog.GetService<IUserManagementService>();
                if (userService != null)
                {
                    List<EnterpriseUserGroup> groups = userService.GetFilteredGroupsForUser(userID, true, null) ?? new List<EnterpriseUserGroup>();

                    List<int> groupIDs = groups.Select(g => g.BCID).ToList();
                    List<ImportProfilePermissionLink> profilePermissions = PersistanceHelper.GetDao<DbImportProfileDao>().GetImportProfilePermissions(profileID);
                    ImportProfilePermissionLink permission = profilePermissions.Where(p => p.Permission == requirePermission && groupIDs.Any(g => g == p.GroupID)).ToList().FirstOrDefault();
                    if (permission == null)
                        throw new System.Security.SecurityException(String.Format("Access denied ({0}).", requirePermission));
                }
                else
                {
                    LogFacade.WriteError("The User Management service is not available.", LogCategory.DataAccess);
                    throw new System.Security.SecurityException(String.Format("Access denied ({0}).", requirePermission));
                }
            }
        }

        /// <summary>
        /// A null filter is replaced with a new one, and a filter the caller passed in is changed
        /// in place. An empty allowed list still adds the IN clause.
        /// </summary>
        private PropertyFilter AddPermissionFilter(PropertyFilter filters, int userID, ImportProfilePermission requirePermission)
        {
            filters = filters ?? new PropertyFilter();
            List<int> profileIds = GetAllowedProfileIDs(userID, requirePermission);
            filters.AddFilter("ProfileID", profileIds, OperatorKind.In);
            return filters;
        }

        /// <summary>
        /// Returns -1 when no system with that name is registered in the category.
        /// GetImportProfilesCore treats any value of 0 or below as unknown.
        /// </summary>
        private int ResolveRepositoryID(string repositoryName, DmsCategory category)
        {
            int repositoryID = -1;
            DmsSpecification spec = PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystem(repositoryName, category);
            if (spec != null)
            {
                repositoryID = spec.ID;
            }
            return repositoryID;
        }

        /// <summary>
        /// Throws when the profile's repository is not registered at all. A registered system that
        /// is not a MeridianSpecification is returned as null by the cast.
        /// </summary>
        private MeridianSpecification ResolveMeridianSpecification(ImportProfile profile)
        {
            DmsSpecification spec = PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystemByID(profile.RepositoryID);
            if (spec != null)
            {
                return spec as MeridianSpecification;
            }
            throw new Exception("No destination vault for Profile: " + profile.Name);
        }

        #endregion Profiles

        #region AuditTrail

        /// <summary>
        /// Internal audit log.
        /// </summary>
        protected internal static void WriteAuditTrail(int bcUserID, ImportPackage package, ImportProfile profile, AuditActionType actionType, string arg3, string comment)
        {
            // A package-level record is built when a package is given, and a profile-level record
            // otherwise. The arg3 value goes into ActionArg3 and comment goes into ActionArg1.
            // Either builder returns null when the user or profile cannot be found. The record is
            // appended and committed to the audit trail store immediately.
            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(bcUserID);
            AuditRecord auditRecord = (package != null) ? GetAuditRecordForPackage(user, package, profile, actionType, arg3, comment) : GetAuditRecordForProfile(user, profile, actionType, arg3, comment);

            // Save audit record to DB
            AuditTrailManager auditManager = new AuditTrailManager();
            auditManager.AppendRecord(auditRecord);
            auditManager.Commit(PersistanceHelper.GetAuditTrail());
        }

        private void WriteAuditTrail_StateChange(int bcUserID, ImportPackage package, ImportProfile profile, ImportPackageState changedFrom, ImportPackageState changedTo, string comment)
        {
            // Produces text such as "Approved" => "Importing", with the enum names in quotes.
            string actionArg1 = String.Format(@"""{0}"" => ""{1}""", changedFrom, changedTo);
            WriteAuditTrail(bcUserID, package, profile, AuditActionType.ImportStateChange, actionArg1, comment);
        }

        private void WriteAuditTrail_StartTask(int bcUserID, ImportPackage package, ImportProfile profile, string taskName, string comment)
        {
            // The task name is inserted into the AUDIT_StartTask resource format.
            string actionArg1 = String.Format(ImportPackageResources.AUDIT_StartTask, taskName);
            WriteAuditTrail(bcUserID, package, profile, AuditActionType.ImportStartTask, actionArg1, comment);
        }

        private void WriteAuditTrail_Create(int bcUserID, ImportPackage package, ImportProfile profile, string comment)
        {
            string actionArg1 = String.Empty;
            WriteAuditTrail(bcUserID, package, profile, AuditActionType.ImportPackageCreate, actionArg1, comment);
        }

        private void WriteAuditTrail_Delete(int bcUserID, ImportPackage package, ImportProfile profile, string comment)
        {
            string actionArg1 = String.Empty;
            WriteAuditTrail(bcUserID, package, profile, AuditActionType.ImportPackageDelete, actionArg1, comment);
        }

        private static AuditRecord GetAuditRecordForPackage(
            EnterpriseUser bcUser,
            ImportPackage package,
            ImportProfile profile,
            AuditActionType actionType,
            string actionArg3,
            string comment = null)
        {
            // Without the user, package and profile there is not enough data for a record, so null
            // is returned.
            if (package == null || bcUser == null || profile == null)
                return null;

            AuditRecord auditRecord = new AuditRecord();
            auditRecord.ActionType = actionType;

            auditRecord.UserName = bcUser.Name;
            auditRecord.UserFullName = bcUser.DisplayName;

            // The context ties entries to a package, for example "IMPORT_42" for package 42.
            auditRecord.Context = String.Format("IMPORT_{0}", package.ID);
            auditRecord.ActionArg1 = String.IsNullOrWhiteSpace(comment) ? String.Empty : comment;
            // Records both names, for example "Batch A (Standard)" for package "Batch A" under
            // profile "Standard".
            auditRecord.ActionArg2 = String.Format("{0} ({1})", package.Name, profile.Name);
            auditRecord.ActionArg3 = actionArg3;

            // These are not relevant for Import Packages
            auditRecord.ObjectName = String.Empty;
            auditRecord.ObjectID = String.Empty;
            auditRecord.ObjectPath = String.Empty;
            auditRecord.ObjectRevision = String.Empty;

            try
            {
                // If the repository is no longer registered, the lookup fails. The exception is
                // swallowed and RepositoryName is left unset instead of losing the record.
                auditRecord.RepositoryName = PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystemByID(profile.RepositoryID).Name;
            }
            catch
            {
            }

            return auditRecord;
        }

        private static AuditRecord GetAuditRecordForProfile(
            EnterpriseUser bcUser,
            ImportProfile profile,
            AuditActionType actionType,
            string actionArg3,
            string comment = null)
        {
            if (bcUser == null || profile == null)
                return null;

            AuditRecord auditRecord = new AuditRecord();
            auditRecord.ActionType = actionType;

            auditRecord.UserName = bcUser.Name;
            auditRecord.UserFullName = bcUser.DisplayName;

            // Profile entries use their own context prefix, for example "IMPORT_PROFILE_5".
            auditRecord.Context = String.Format("IMPORT_PROFILE_{0}", profile.ID);
            auditRecord.ActionArg1 = String.IsNullOrWhiteSpace(comment) ? String.Empty : comment;
            auditRecord.ActionArg2 = profile.Name;
            auditRecord.ActionArg3 = actionArg3;

            // These are not relevant for Import Packages
            auditRecord.ObjectName = String.Empty;
            auditRecord.ObjectID = String.Empty;
            auditRecord.ObjectPath = String.Empty;
            auditRecord.ObjectRevision = String.Empty;

            try
            {
                // The lookup failure is swallowed here too, so deleting or editing a profile whose
                // repository is gone still writes its audit record.
                auditRecord.RepositoryName = PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystemByID(profile.RepositoryID).Name;
            }
            catch
            {
            }

            return auditRecord;
        }

        #endregion AuditTrail

        #region Import and Export Profiles

        /// <summary>
        /// Reads every group in a single page, starting at 0 with int.MaxValue as the page size. An
        /// unavailable service returns an empty list, which makes ExportProfiles fail on the first
        /// permission and makes ImportProfiles drop every permission.
        /// </summary>
        private List<EnterpriseUserGroup> GetAllUserGroups(bool useClientService = true)
        {
            if (useClientService == true)
            {
                using (ServiceClientWrapper<IUserManagementService> userService = Catalog.GetServiceClientInPrimaryES<IUserManagementService>())
                {
                    if (userService != null)
                    {
                        return userService.Client.GetGroups(0, int.MaxValue, null).Items;
                    }
                    else
                    {
                        LogFacade.WriteError("User Management service not available.", LogCategory.DataAccess);
                        return new List<EnterpriseUserGroup>();
                    }
                }
            }
            else
            {
                IUserManagementService userService = Catalog.GetService<IUserManagementService>();
                if (userService != null)
                {
                    return userService.GetGroups(0, int.MaxValue, null).Items;
                }
                else
                {
                    LogFacade.WriteError("User Management service not available.", LogCategory.DataAccess);
                    return new List<EnterpriseUserGroup>();
                }
            }
        }

        /// <summary>
        /// Builds an export entry for each named profile, holding the profile with its repository
        /// name, mappings, permissions with group names, and template bytes. An unknown profile, a
        /// repository that is not a registered Meridian system, or a permission for a missing group
        /// throws ArgumentException, and nothing is returned.
        /// </summary>
        public ProfilesList ExportProfiles(List<string> profileCodes)
        {
            // Get all targer repositories
            IList<DmsSpecification> targetRepositories = this.GetImportTargetRepositories();
            // get the user groups
            List<EnterpriseUserGroup> groups = GetAllUserGroups();

            ProfilesList profilesData = new ProfilesList();
            foreach (string profileName in profileCodes)
            {
                ImportProfile profile = GetImportProfileByName(profileName);
                if (profile == null)
                    throw new System.ArgumentException("Package profile name");

                // spec is null both when the repository is not registered and when it is not a
                // MeridianSpecification. Both cases throw.
                DmsSpecification targetRepository = targetRepositories.FirstOrDefault(p => p.ID == profile.RepositoryID);
                MeridianSpecification spec = targetRepository as MeridianSpecification;
                if (spec == null)
                    throw new System.ArgumentException("Package profile RepositoryID");
                profile.RepositoryName = targetRepository.Name;

                ImportProfileData profileData = new ImportProfileData();
                profileData.Profile = profile;

                List<ImportProfileMapping> mappings = GetImportProfileMapping(profile.ID);
                mappings = mappings ?? new List<ImportProfileMapping>();
                profileData.Mappings = mappings;

                List<ImportProfilePermissionLink> permissions = GetImportProfilePermissions(profile.ID);
                permissions = permissions ?? new List<ImportProfilePermissionLink>();
                foreach (ImportProfilePermissionLink perm in permissions)
                {
                    EnterpriseUserGroup group = groups.FirstOrDefault(p => p.BCID == perm.GroupID);
                    if (group == null)
                    {
                        throw new System.ArgumentException("Package profile GroupID");
                    }
                    // Group names are added so that ImportProfiles can match permissions by name
                    // rather than by ID on the receiving side.
                    perm.GroupName = group.Name;
                }
                profileData.Permissions = permissions;

                // The template bytes are exported as stored. ImportProfiles later replaces a null
                // template with an empty array.
                profileData.Template = GetImportProfileTemplate(profile.ID);

                profilesData.Add(profileData);
            }

            return profilesData;
        }

        /// <summary>
        /// Imports each profile in turn. Its ID is reset, it is either matched to an existing
        /// profile or renamed to avoid a clash, its permissions and repository are resolved, a
        /// missing profile is created, and the template and settings are saved. A failure throws
        /// InvalidOperationException and stops the remaining profiles. Profiles processed earlier
        /// stay saved.
        /// </summary>
        public void ImportProfiles(ProfilesList profilesDataList, int requestedByUserId, bool updateExistingProfiles)
        {
            // The list is read once, for all repositories and without a permission filter.
            // Profiles created during this loop are not added to it.
            IList<ImportProfile> existingProfiles = this.GetImportProfiles(String.Empty);
            foreach (ImportProfileData pd in profilesDataList)
            {
                // If we need to update an existing profiles set the profile to an existing one
                // but if not - assign new unique profile name
                pd.Profile.ID = -1;
                // In update mode a profile is matched to an existing one by name, ignoring case.
                // If none matches, the ID stays -1 and a new profile is created below.
                if (updateExistingProfiles)
                {

                    ImportProfile existingProfile = existingProfiles.FirstOrDefault(c => c.Name.Equals(pd.Profile.Name, StringComparison.OrdinalIgnoreCase));                   
                    pd.Profile.ID = existingProfile?.ID ?? -1;
                }
                else
                {
                    // check if it's a new or existing package there
                    bool checkResult = !existingProfiles.Any(c => c.Name.Equals(pd.Profile.Name, StringComparison.OrdinalIgnoreCase));
                    // A clashing name gets the first free numeric suffix. With "Std" and "Std 1"
                    // already present, an incoming "Std" becomes "Std 2".
                    int i = 1;
                    while (!checkResult)
                    {
                        string tempName = String.Format("{0} {1}", pd.Profile.Name, i);
                        if (!existingProfiles.Any(c => c.Name.Equals(tempName, StringComparison.OrdinalIgnoreCase)))
                        {
                            pd.Profile.Name = tempName;
                            checkResult = true;
                        }
                        i++;
                    }
                }

                try
                {
                    // get existing system groups - keep only the permissions whose group exists
                    List<EnterpriseUserGroup> groups = GetAllUserGroups();

                    List<ImportProfilePermissionLink> validPermissions = new List<ImportProfilePermissionLink>();
                    foreach (ImportProfilePermissionLink perm in pd.Permissions)
                    {
                        // A permission with a group name is matched by name, ignoring case. One
                        // without a name is matched by group ID. Permissions whose group does not
                        // exist here are dropped without an error.
                        EnterpriseUserGroup group = string.IsNullOrWhiteSpace(perm.GroupName) ? groups.FirstOrDefault(p => perm.GroupID == p.BCID) : groups.FirstOrDefault(p => perm.GroupName.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                        if (group != null)
                        {
                            perm.GroupID = group.BCID;
                            validPermissions.Add(perm);
                        }
                    }

                    // resolve target repository
                    IList<DmsSpecification> repositoryList = this.GetImportTargetRepositories();
                    // The vault name must contain '@'. The part before the first '@' is compared,
                    // ignoring case, with the specification's DataStore. For example "Main@host"
                    // matches a repository whose DataStore is "MAIN".
                    Func<DmsSpecification, string, bool> isSameDatastoreName = (spec, vaultName) =>
                    {
                        MeridianSpecification repoSpec = spec as MeridianSpecification;
                        if (repoSpec == null)
                            return false;
                        if (string.IsNullOrWhiteSpace(vaultName))
                            return false;
                        if (!vaultName.Contains('@'))
                            return false;
                        string storeName = vaultName.Substring(0, vaultName.IndexOf('@'));
                        return repoSpec.DataStore.Equals(storeName, StringComparison.OrdinalIgnoreCase);
                    };
                    // Without a repository name, the profile's stored repository ID is used
                    // instead. Either way the result must be a registered MeridianSpecification.
                    MeridianSpecification targetRepository = (
                        string.IsNullOrEmpty(pd.Profile.RepositoryName)
                        ? repositoryList.FirstOrDefault(p => p.ID == pd.Profile.RepositoryID)
                        : repositoryList.FirstOrDefault(p => isSameDatastoreName(p, pd.Profile.RepositoryName))
                        ) as MeridianSpecification;
                    // An unresolved repository becomes -1 with an empty name. For a new profile,
                    // CreateImportProfile then applies its fallback target.
                    pd.Profile.RepositoryID = (targetRepository == null) ? -1 : targetRepository.ID;
                    pd.Profile.RepositoryName = (targetRepository == null) ? string.Empty : targetRepository.Name;

                    // create and update
                    if (pd.Profile.ID < 0)
                    {
                        // The new profile starts with the default Everyone permissions. The
                        // imported valid permissions are passed on afterwards through
                        // UpdateImportProfile.
                        ImportProfile newProfile = CreateImportProfile(requestedByUserId, pd.Profile);
                        pd.Profile.ID = newProfile.ID;
                        pd.Profile.RepositoryName = newProfile.RepositoryName;
                    }

                    // A missing template becomes an empty array. ReadTemplateSheet returns early
                    // for empty content, so no columns or sheet names are derived from it.
                    UpdateImportProfileTemplate(requestedByUserId, pd.Profile.ID, pd.Profile.TemplateName, pd.Template ?? new byte[0]);
                    // false turns off the document number field check, so profiles are imported
                    // even without that mapping.
                    UpdateImportProfile(requestedByUserId, pd.Profile, pd.Mappings, validPermissions, false);
                }
                catch (Exception e)
                {// get a detail message and return to the client
                    // The message names the profile, after any renaming, along with the inner
                    // error. It is logged as a warning before being rethrown to the client.
                    string errMsg = String.Format(ImportPackageResources.ERR_ImportProfileFailed, pd.Profile.Name, e.Message);
                    LogFacade.WriteWarning(errMsg, LogCategory.DataAccess);
                    throw new InvalidOperationException(errMsg, e);
                }
            }
        }

        #endregion Import and Export profiles
    }
}
