/*
 * Reads a package spreadsheet from a file path or a byte array with NPOI. It fills DocumentRows
 * from a document sheet and, when the profile names one, ReferenceRows from a reference sheet.
 * LoadExcelFile builds the workbook and ReadWorkbook lists its sheets in order. ReadSheets then
 * finds each sheet by a case-insensitive name and registers it in metaData before reading it. Each
 * sheet reader maps header titles to column indexes, checks the columns the profile requires, and
 * turns each data row into a row object, with GetCellValue converting every cell by its type. The
 * two lists are only ever added to here, so repeated loads on one instance accumulate rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using FenveTor.EnterpriseService.Packages.Properties;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportPackageData
    {

        /// <summary>
        /// Header title handed to PrepareSheetColumn for both the document sheet and the source
        /// reference sheet.
        /// </summary>
        public const string _scanStatusColumnTitle = "Scan Error";

        /// <summary>
        /// One entry per kept data row of the document sheet, in sheet order; filled only by
        /// ReadDocumentSheet.
        /// </summary>
        public List<ImportPackageDocumentRow> DocumentRows { get; private set; }
        /// <summary>
        /// Holds only reference rows that have both a source and a target document number; filled
        /// by ReadReferencesSheet.
        /// </summary>
        public List<ImportPackageReferenceRow> ReferenceRows { get; private set; }
        /// <summary>
        /// Shared workbook tracking: the byte-array loader gives it the workbook through NewFile,
        /// and the sheet readers register sheets, header columns, rows and doc/revision positions
        /// in it.
        /// </summary>
        public PackageExcelFile metaData = new PackageExcelFile();
        public ImportPackageData()
        {
            DocumentRows = new List<ImportPackageDocumentRow>();
            ReferenceRows = new List<ImportPackageReferenceRow>();
        }

        /// <summary>
        /// The document sheet name falls back to "Documents" when DocumentTable is null or
        /// whitespace. The reference sheet is read only when ReferenceTable is non-empty, so the
        /// "References" fallback applies only to a whitespace-only value. A missing sheet gives a
        /// null from FirstOrDefault, and the reader then adds no rows.
        /// </summary>
        private void ReadSheets(List<ISheet> allSheets, ImportProfile profile) {
            try
            {
                string documentSheetName = (profile.DocumentTable).IfNullOrWhiteSpace("Documents");
                var dSheet = allSheets.FirstOrDefault(p => p.SheetName.CompareCultureInvariantIgnoreCase(documentSheetName));

                // The sheet is registered in metaData before reading, even when no sheet with that
                // name exists.
                metaData.docSheet.NewSheet(documentSheetName);
                ReadDocumentSheet(dSheet, profile);
                if (!String.IsNullOrEmpty(profile.ReferenceTable)){
                    string referenceSheetName = (profile.ReferenceTable).IfNullOrWhiteSpace("References");
                    var rSheet = allSheets.FirstOrDefault(p => p.SheetName.CompareCultureInvariantIgnoreCase(referenceSheetName));
                    metaData.refSheetSrc.NewSheet(referenceSheetName);
                    metaData.refSheetTrg.NewSheet(referenceSheetName);
                    ReadReferencesSheet(rSheet, profile);
                }
            } catch (Exception ex) {
                // Any failure, including the DataExceptions thrown by the sheet readers, is
                // wrapped again with the workbook-read message.
                throw new DataException(String.Format(ImportPackageResources.ERR_ReadWorkbook, ex.Message), ex);
            }
        }

        //XSSFworkbook
        private void ReadWorkbook(XSSFWorkbook workbook, ImportProfile profile) {
            // A null workbook or profile makes this a silent no-op, so no rows are produced.
            if(workbook==null || profile == null) return;

            try
            {
                List<ISheet> allSheets = new List<ISheet>();
                // Sheets are listed in workbook order, so when two sheets match a name
                // case-insensitively, the first one wins.
                for (int sheetIndex = 0; sheetIndex < workbook.NumberOfSheets; sheetIndex++)
                {
                    allSheets.Add(workbook.GetSheetAt(sheetIndex));
                }
                ReadSheets(allSheets, profile);
            } catch (Exception ex) {
                throw new DataException(String.Format(ImportPackageResources.ERR_ReadWorkbook, ex.Message), ex);
            }
        }
        
        //HSSFWorkbook
        private void ReadWorkbook(HSSFWorkbook workbook, ImportProfile profile){
            if(workbook==null || profile == null) return;

            try
            {
                List<ISheet> allSheets = new List<ISheet>();
                for (int sheetIndex = 0; sheetIndex < workbook.NumberOfSheets; sheetIndex++)
                {
                    allSheets.Add(workbook.GetSheetAt(sheetIndex));
                }
                ReadSheets(allSheets, profile);
            } catch (Exception ex) {
                throw new DataException(String.Format(ImportPackageResources.ERR_ReadWorkbook, ex.Message), ex);
            }
        }

        /// <summary>
        /// Row 0 is the header and data starts at row 1. Profile-mapped columns and five
        /// fixed-title columns are located by a trimmed, case-insensitive title match, and every
        /// non-blank title also becomes a custom column.
        /// </summary>
        private void ReadDocumentSheet(ISheet sheet, ImportProfile profile)
        {
            if (sheet == null) return;

            IRow headerRow = sheet.GetRow(0);

            int idxDocNum = -1, idxDocNam = -1, idxDocTyp = -1,
                idxRevnum = -1, idxREVSORT = -1, idxBothSort = -1, idxPathPhys = -1,
                idxPathRendition = -1, idxModelspace = -1, idxWorkflow_State = -1,
                idxGlobalID = -1, idxPRJNUM = -1, idxChgPortal = -1, idxFILE_TYPE = -1,
                idxRendFrmat = -1;

            var columnNameMap = profile.KeyMappings;
            Dictionary<string, int> customColumns = new Dictionary<string, int>();
            bool hasScanError;
            // FirstCellNum is -1 for a row with no cells, so the i >= 0 guard skips the loop.
            // LastCellNum is one past the last cell, hence the strict less-than.
            for (short i = headerRow.FirstCellNum; i >= 0 && i < headerRow.LastCellNum; i++)
            {
                var cell = headerRow.GetCell(i);
                if (cell == null) continue;

                var colName = cell.StringCellValue;
                if (string.IsNullOrWhiteSpace(colName)) continue;
                colName = colName.Trim();

                // Each check is independent, so one header can fill several indexes when the
                // profile maps two fields to the same title.
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.DocumentNumberField))
                {
                    idxDocNum = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.DocumentNameField))
                {
                    idxDocNam = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.DocumentTypeField))
                {
                    idxDocTyp = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.RevisionNumberField))
                {
                    idxRevnum = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.RevisionSortField))
                {
                    idxREVSORT = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.HybridSortField))
                {
                    idxBothSort = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.SourcePathField))
                {
                    idxPathPhys = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.RenditionPathField))
                {
                    idxPathRendition = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.ImportFolderField))
                {
                    idxModelspace = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase(columnNameMap.WorkflowStateField))
                {
                    idxWorkflow_State = i;
                }
                // These titles are fixed rather than taken from the profile; they are optional and
                // stay -1 when absent.
                if (colName.CompareCultureInvariantIgnoreCase("GlobalID"))
                {
                    idxGlobalID = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase("Project Number"))
                {
                    idxPRJNUM = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase("Changed By Portal"))
                {
                    idxChgPortal = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase("File Type"))
                {
                    idxFILE_TYPE = i;
                }
                if (colName.CompareCultureInvariantIgnoreCase("Rendition Format"))
                {
                    idxRendFrmat = i;
                }
                //custom
                if (!string.IsNullOrWhiteSpace(colName)) {
                    if (customColumns.Keys.Any(k => k.Equals(colName, StringComparison.OrdinalIgnoreCase)))
                        throw new DataException(String.Format(ImportPackageResources.ERR_DuplicateColumnName, colName));
                    customColumns.Add(colName, i);
                }
            }

            // The document number column is always required. The message differs depending on
            // whether the profile names no field or the sheet lacks the named column.
            if (idxDocNum < 0)
            {
                if(String.IsNullOrEmpty(columnNameMap.DocumentNumberField))
                    throw new DataException(ImportPackageResources.ERR_ProfileNoDocumentNumberDefined);
                else
                    throw new DataException(ImportPackageResources.ERR_TEMPLATEDOCNUMCOLUMN_MISSING);
            }

            // The other mapped columns are required only when the profile names them; a blank
            // field name leaves the index at -1 and its values empty.
            if(!String.IsNullOrWhiteSpace(columnNameMap.DocumentNameField) && idxDocNam < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.DocumentNameField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.RevisionNumberField) && idxRevnum < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.RevisionNumberField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.RevisionSortField) && idxREVSORT < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.RevisionSortField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.HybridSortField) && idxBothSort < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.HybridSortField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.DocumentTypeField) && idxDocTyp < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.DocumentTypeField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.SourcePathField) && idxPathPhys < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.SourcePathField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.RenditionPathField) && idxPathRendition < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.RenditionPathField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.ImportFolderField) && idxModelspace < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.ImportFolderField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.WorkflowStateField) && idxWorkflow_State < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING, columnNameMap.WorkflowStateField));

            //Prepare Excel sheet columns and cells,
            hasScanError = metaData.docSheet.PrepareSheetColumn(_scanStatusColumnTitle, metaData.WorkBook, headerRow, new DocumentNumbers() { DocNumber = idxDocNum, RevNumber = idxRevnum });

            // The loop runs to LastRowNum, so gaps in the sheet do not leave the last rows unread.
            for (int i = 1; i <= sheet.LastRowNum; i++)
            {
                // GetRow returns null for rows that do not exist in the sheet; such rows are
                // skipped below.
                IRow row = sheet.GetRow(i);
                // The empty-row test runs only when Meridian360Name is blank; otherwise a row of
                // blank cells still becomes an item. A row counts as empty when every existing
                // cell is Blank or an empty String, and any number, boolean, formula or non-empty
                // text keeps it.
                if (string.IsNullOrWhiteSpace(profile.Meridian360Name) && row != null)//Checking for empty rows
                {
                    bool isRowNull = true;
                    // Every existing cell of the row is looked at when deciding whether the row
                    // is empty.
                    for (int j = 0; j < row.PhysicalNumberOfCells; j++)
                    {
                        // Cells[j] walks physical cells only, so ColumnIndex turns position j into
                        // the real column for GetCell.
                        int colIndex = row.Cells[j].ColumnIndex;
                        ICell cell = row.GetCell(colIndex);
                        if (cell != null)
                        {
                            if ((cell.CellType != CellType.Blank && cell.CellType != CellType.String) || !string.IsNullOrEmpty(cell.StringCellValue))
                            {
                                isRowNull = false;
                                break;
                            }
                        }
                    }
                    if (isRowNull)
                        row = null;
                }

                if (row != null)
                {
                    var item = new ImportPackageDocumentRow();
                    // When the document number is blank, a unique placeholder is used: "AUTO"
                    // followed by an uppercase GUID in braces, in the form
                    // AUTO{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}.
                    item.ValueDocumentNumber = GetCellStringValue(row, idxDocNum);
                    if (string.IsNullOrWhiteSpace(item.ValueDocumentNumber))
                    {
                        //GENERATE GUID IF NO DOCUMENT NUMBER
                        item.ValueDocumentNumber = "AUTO" + Guid.NewGuid().ToString("B").ToUpper();
                    }
                    // Columns that were not found have index -1, which GetCellStringValue turns
                    // into an empty string.
                    item.ValueDocumentName = GetCellStringValue(row, idxDocNam);
                    item.ValueDocumentType = GetCellStringValue(row, idxDocTyp);
                    item.ValueRevisionNumber = GetCellStringValue(row, idxRevnum);
                    item.ValueRevisionSort = GetCellStringValue(row, idxREVSORT);
                    item.ValueHybridSort = GetCellStringValue(row, idxBothSort);
                    item.ValueSourceContentPath = GetCellStringValue(row, idxPathPhys);
                    item.ValueRenditionContentPath = GetCellStringValue(row, idxPathRendition);
                    item.ValueImportFolder = GetCellStringValue(row, idxModelspace);
                    item.ValueWorkflowState = GetCellStringValue(row, idxWorkflow_State);

                    item.ValueGlobalID = GetCellStringValue(row, idxGlobalID);
                    item.ValueProjectNumber = GetCellStringValue(row, idxPRJNUM);
                    item.ValueChangedByPortal = GetCellStringValue(row, idxChgPortal);
                    item.ValueFileType = GetCellStringValue(row, idxFILE_TYPE);
                    item.ValueRenditionFormat = GetCellStringValue(row, idxRendFrmat);

                    // A missing name is taken from the source path's file part, e.g. a source path
                    // of C:\in\a.pdf gives the name a.pdf.
                    if (string.IsNullOrEmpty(item.ValueDocumentName) && !string.IsNullOrEmpty(item.ValueSourceContentPath))
                    {
                        item.ValueDocumentName = Path.GetFileName(item.ValueSourceContentPath);
                    }

                    //ID Mapping to Row
                    metaData.docSheet.DocRevToRow_Add(item.ValueDocumentNumber, item.ValueRevisionNumber, i);

                    //Custom Column value assignment
                    foreach (string colName in customColumns.Keys)
                    {
                        // No default is passed, so blank cells give null, and values keep their
                        // type: double, DateTime, bool or trimmed string.
                        item.ValueCustom.Add(new PropertyValue() { Name = colName, Value = GetCellValue(row, customColumns[colName]) });
                    }

                    DocumentRows.Add(item);
                    // Called only for rows that were kept, after the item is added.
                    metaData.docSheet.PrepareCell(hasScanError, row);
                }
            }
            
        }

        /// <summary>
        /// Header titles here are neither trimmed nor checked for case-insensitive duplicates. The
        /// profile fields claim columns through getColumnIndex, and a row is kept only when both
        /// document numbers are present.
        /// </summary>
        private void ReadReferencesSheet(ISheet sheet, ImportProfile profile)
        {
            if (sheet == null) return;

            IRow headerRow = sheet.GetRow(0);
            var propertyColumnIndexes = new Dictionary<string, int>();

            //Get ALL Available Properties in a dictionary
            for (short i = headerRow.FirstCellNum; i >= 0 && i < headerRow.LastCellNum; i++)
            {
                var cell = headerRow.GetCell(i);
                if (cell == null) continue;

                var colName = cell.StringCellValue;
                if (!string.IsNullOrWhiteSpace(colName))
                {
                    // An exact repeat of a title makes Dictionary.Add throw, while titles
                    // differing only in case are both kept.
                    propertyColumnIndexes.Add(colName, i);
                }
            }
            // Without any titled header cell, the method returns before validation and metadata
            // preparation.
            if (propertyColumnIndexes.Count == 0) return;

            // The first case-insensitive match is removed once claimed, so each header column
            // serves one field. If two profile fields name the same title, the second gets -1 and
            // fails its missing-column check.
            Func<string, int> getColumnIndex = (fieldName) =>
            {
                int fieldIndex = -1;
                if (propertyColumnIndexes.Any(p => p.Key.CompareCultureInvariantIgnoreCase(fieldName)))
                {
                    var fieldPropertyIndex = propertyColumnIndexes.First(p => p.Key.CompareCultureInvariantIgnoreCase(fieldName));
                    fieldIndex = fieldPropertyIndex.Value;
                    propertyColumnIndexes.Remove(fieldPropertyIndex.Key);
                }
                return fieldIndex;
            };

            var columnNameMap = profile.KeyMappings;

            int idxSrcDocNum = getColumnIndex(columnNameMap.SourceDocumentNumberField);
            int idxTrgDocNum = getColumnIndex(columnNameMap.TargetDocumentNumberField);
            int idxSrcRevNum = getColumnIndex(columnNameMap.SourceRevisionNumberField);
            int idxTrgRevNum = getColumnIndex(columnNameMap.TargetRevisionNumberField);
            int idxRefName = getColumnIndex(columnNameMap.ReferenceNameField);
            int idxRefType = getColumnIndex(columnNameMap.ReferenceTypeField);

            // As in the document sheet, a column is required only when the profile names its
            // field.
            if (!String.IsNullOrWhiteSpace(columnNameMap.SourceDocumentNumberField) && idxSrcDocNum < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.SourceDocumentNumberField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.TargetDocumentNumberField) && idxTrgDocNum < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.TargetDocumentNumberField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.SourceRevisionNumberField) && idxSrcRevNum < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.SourceRevisionNumberField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.TargetRevisionNumberField) && idxTrgRevNum < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.TargetRevisionNumberField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.ReferenceNameField) && idxRefName < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.ReferenceNameField));

            if (!String.IsNullOrWhiteSpace(columnNameMap.ReferenceTypeField) && idxRefType < 0)
                throw new DataException(String.Format(ImportPackageResources.ERR_TEMPLATECOLUMN_MISSING_REFS, columnNameMap.ReferenceTypeField));

            //Prepare Excel sheet columns and cells,
            var hasScanError = metaData.refSheetSrc.PrepareSheetColumn(_scanStatusColumnTitle, metaData.WorkBook, headerRow, new DocumentNumbers() { DocNumber = idxSrcDocNum, RevNumber = idxSrcRevNum });
            // The target sheet copy is made after the source sheet's columns are prepared, using
            // the target document and revision indexes.
            metaData.refSheetTrg.CloneSheet(metaData.refSheetSrc, idxTrgDocNum, idxTrgRevNum);

            for (int i = 1; i <= sheet.LastRowNum; i++)
            {
                // No empty-row check is made here; rows missing from the sheet are skipped.
                IRow row = sheet.GetRow(i);
                if (row == null) continue;

                //Attach all properties
                var item = new ImportPackageReferenceRow();
                item.SourceDocumentNumber = GetCellStringValue(row, idxSrcDocNum);
                item.TargetDocumentNumber = GetCellStringValue(row, idxTrgDocNum);
                item.SourceRevisionNumber = GetCellStringValue(row, idxSrcRevNum);
                item.TargetRevisionNumber = GetCellStringValue(row, idxTrgRevNum);
                item.ReferenceName = GetCellStringValue(row, idxRefName);
                item.ReferenceType = GetCellStringValue(row, idxRefType);

                // Revision, name and type may be blank; only a missing source or target document
                // number drops the row. PrepareCell still runs for dropped rows.
                var srcDNMissing = string.IsNullOrWhiteSpace(item.SourceDocumentNumber);
                var trgDNMissing = string.IsNullOrWhiteSpace(item.TargetDocumentNumber);
                if (!srcDNMissing && !trgDNMissing)
                {
                    ReferenceRows.Add(item);
                }

                metaData.refSheetSrc.PrepareCell(hasScanError, row);
            }
        }

        /// <summary>
        /// Returns the first header column whose raw text equals name, ignoring case but without
        /// trimming, or -1 when none matches.
        /// </summary>
        private int GetColumnIndex(IRow headerRow, string name) {
            for (short i = headerRow.FirstCellNum; i >= 0 && i < headerRow.LastCellNum; i++) {
                var cell = headerRow.GetCell(i);
                if (cell != null && name.Equals(cell.StringCellValue, StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Return string value of selected cell. If value doesn't exist, return empty string.
        /// </summary>
        private string GetCellStringValue(IRow row, int columnIndex)
        {
            // Blank cells and a missing column both end as "". Other values use the current
            // culture's ToString, e.g. a numeric cell 1001 gives "1001" and 1.5 gives "1.5".
            return (GetCellValue(row, columnIndex, string.Empty))?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Return value of selected cell. If value doesn't exist, return defaultValue.
        /// </summary>
        private object GetCellValue(IRow row, int columnIndex, object defaultValue = null)
        {
            var value = defaultValue;
            // A negative index marks a column absent from the header, so the default is returned
            // without touching the row.
            if (columnIndex < 0) return value;
            var cell = row.GetCell(columnIndex);
            if (cell == null) return value;

            switch (cell.CellType)
            {
                case CellType.Numeric:
                    // Date-formatted numbers become DateTime; if that conversion throws, the raw
                    // numeric serial value is returned instead.
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        try
                        {
                            value = cell.DateCellValue;
                        }
                        catch (Exception)
                        {
                            value = cell.NumericCellValue;
                        }
                    }
                    else
                    {
                        value = cell.NumericCellValue;
                    }
                    break;
                case CellType.Boolean:
                    value = cell.BooleanCellValue;
                    break;

                case CellType.Blank:
                    // A Blank cell yields null rather than defaultValue, so callers that need text
                    // rely on GetCellStringValue's null handling.
                    value = null;
                    break;

                default:
                    // Formula cells with a numeric result are read as numbers; other formula and
                    // error cells fall through here too, so StringCellValue may throw for them.
                    if (cell.CellType == CellType.Formula && cell.CachedFormulaResultType == CellType.Numeric)
                    {
                        value = cell.NumericCellValue;
                        break;
                    }
                    var strValue = cell.StringCellValue.Trim();
                    // Text that is empty after trimming yields defaultValue, which is null for
                    // custom columns and "" for the string reader.
                    value = (string.IsNullOrEmpty(strValue)) ? defaultValue : strValue;
                    break;
            }

            return value;
        }

        /// <summary>
        /// The path overload only accepts the XSSF format and does not call metaData.NewFile. The
        /// stream opens with FileMode.Open and default read/write access, and it is closed before
        /// the sheets are read.
        /// </summary>
        public void LoadExcelFile(string fileName, ImportProfile profile) {
            //XSSFWorkbook 
            XSSFWorkbook workbook = null;

            try
            {
                using (var fileData = new FileStream(fileName, FileMode.Open)) {
                    workbook = new XSSFWorkbook(fileData);
                }
            } catch (Exception ex) {
                throw new DataException(String.Format(ImportPackageResources.ERR_LoadExcelFile, ex.Message), ex);
            }

            // ReadWorkbook runs outside the try, so its own DataException reaches the caller
            // without the load-file wrapper.
            ReadWorkbook(workbook, profile);
        }

        /// <summary>
        /// The data is tried as XSSF first. A failure whose HResult equals the checked value
        /// retries the same bytes as HSSF, and any other failure is wrapped and rethrown. The catch
        /// also covers errors raised while reading the XSSF sheets, not only while parsing.
        /// </summary>
        public void LoadExcelFile(byte[] data, ImportProfile profile) {
            try
            {
                using (var fileData = new MemoryStream(data, false)) {
                    try
                    {
                        //XSSFWorkbook 
                        XSSFWorkbook workbook = null;
                        workbook = new XSSFWorkbook(fileData);
                        metaData.NewFile(workbook);
                        ReadWorkbook(workbook, profile);
                    }
                    catch (Exception ex)
                    {
                        if (ex.HResult == -2146232832)
                        {
                            //HSSFWorkbook 
                            try
                            {
                                HSSFWorkbook workbook = null;
                                // A fresh stream over the data is read here; any failure here is
                                // reported with its own message.
                                workbook = new HSSFWorkbook(new MemoryStream(data, false));
                                // The HSSF workbook replaces whatever NewFile received in the
                                // failed XSSF attempt, before its sheets are read.
                                metaData.NewFile(workbook);
                                ReadWorkbook(workbook, profile);
                            }
                            catch (Exception ex2)
                            {
                                throw new DataException(String.Format(ImportPackageResources.ERR_LoadExcelFile, ex2.Message), ex2);
                            }
                        }
                        else
                        {
                            throw new DataException(String.Format(ImportPackageResources.ERR_LoadExcelFile, ex.Message), ex);
                        }
                    }
                }
            } catch (Exception ex1) {
                // Every failure, including the DataExceptions from the inner catches, is wrapped
                // once more, so messages nest.
                throw new DataException(String.Format(ImportPackageResources.ERR_LoadExcelFile, ex1.Message), ex1);
            }

            
        }
    }
}
