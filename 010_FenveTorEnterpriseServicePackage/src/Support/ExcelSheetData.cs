/*
 * Records per-document scan results and import details into one named sheet of an NPOI workbook.
 * PrepareSheetDetails reads header row 0 to find the document-number and revision columns and adds
 * the scan column when it is absent. IsValid checks that the sheet name, scan column and document
 * column are set, through PrepareSheetColumn or CloneSheet, before SetDocScanResult and
 * SetDocImportDetails write anything. Rows are found by document and revision, using a cache that
 * one full sheet scan fills on the first miss. Detail texts go in the columns right of the scan
 * column, and the CleanUp methods remove those cells again; two instances linked by CloneSheet
 * both tag their text with the document and revision.
 */
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using MISC = FenveTor.EnterpriseService.Common;

namespace FenveTor.EnterpriseService.Packages.Support {

    #region ExcelSheetData [PUBLIC]


    public class ExcelSheetData {

        #region Declarations

        /// <summary>
        /// Lazily created cache from DocRevToRow_Key keys to sheet row indexes; it is null after
        /// NewSheet, and only the first row seen for a key is kept.
        /// </summary>
        private Dictionary<string, int> m_DocRevToRowNum;
        private string m_sheetName;
        /// <summary>
        /// Zero-based column indexes found in header row 0; -1 means not located.
        /// </summary>
        private int m_colDocNumb;
        private int m_colRevNumb;
        /// <summary>
        /// Scan-result column; detail texts are written into the columns immediately to its right.
        /// </summary>
        private int m_colScanErr;
        /// <summary>
        /// Set on both instances linked by CloneSheet; when true, written text gets a " [doc
        /// (rev)]" suffix.
        /// </summary>
        private bool m_isClonned;

        #endregion

        #region Constructors

        public ExcelSheetData() {
            NewSheet(null);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The revision column is not checked: without it, rows match on document number alone.
        /// </summary>
        public bool IsValid() {
            if (string.IsNullOrWhiteSpace(this.m_sheetName))
                return false;
            if (this.m_colScanErr < 0)
                return false;
            if (this.m_colDocNumb < 0)
                return false;
            return true;
        }

        /// <summary>
        /// Resets the column indexes to -1, meaning "not located", and clears the row cache.
        /// </summary>
        public void NewSheet(string sheetName = null) {
            this.m_sheetName = sheetName;
            this.m_DocRevToRowNum = null;
            this.m_colDocNumb = -1;
            this.m_colRevNumb = -1;
            this.m_colScanErr = -1;
            this.m_isClonned = false;
        }

        /// <summary>
        /// Returns the index of the first header cell whose string value equals colName ignoring
        /// case, or -1 for a null row, a blank name or no match.
        /// </summary>
        private int GetColumnNameIndex(IRow headerRow, string colName) {
            int iCol = -1;
            if (headerRow == null)
                return iCol;
            if (string.IsNullOrWhiteSpace(colName))
                return iCol;
            for (short iCell = headerRow.FirstCellNum; iCell >= 0 && iCell < headerRow.LastCellNum; iCell++) {
                ICell cell = headerRow.GetCell(iCell);
                if (cell != null && colName.Equals(cell.StringCellValue, StringComparison.InvariantCultureIgnoreCase)) {
                    iCol = iCell;
                    break;
                }
            }
            return iCol;
        }

        /// <summary>
        /// Finds columnTitle in the header row or appends it as a new last cell, and returns
        /// whether it already existed. With docNumbers given, its non-negative document and
        /// revision indexes and this title's column become the sheet's scan setup. With null, only
        /// the header cell is ensured.
        /// </summary>
        public bool PrepareSheetColumn(string columnTitle, IWorkbook WorkBook, IRow headerRow, DocumentNumbers docNumbers) {
            var iCol = this.GetColumnNameIndex(headerRow, columnTitle);
            bool exists = iCol >= 0;
            if (!exists) {
                // LastCellNum is one past the last cell, so the new column goes after every
                // existing header cell, even with gaps.
                iCol = headerRow.LastCellNum > 0 ? headerRow.LastCellNum - 1 : -1;
                // Example: cells 0..4 give LastCellNum 5, so the style comes from cell 4 and the
                // title is created at 5, which becomes iCol; an empty row gives -1, so the title
                // lands at 0 with a default style.
                ICellStyle srcCellStyle = iCol < 0 ? null : headerRow.GetCell(iCol).CellStyle;
                ICell cell = headerRow.CreateCell(iCol = iCol + 1);
                // The header cell gets its own new style object, cloned from the neighbour when
                // there is one.
                ICellStyle trgCellStyle = WorkBook.CreateCellStyle();
                if (srcCellStyle != null) { trgCellStyle.CloneStyleFrom(srcCellStyle); }
                cell.CellStyle = trgCellStyle;
                cell.SetCellValue(columnTitle);
            }
            if (docNumbers != null) {
                if (docNumbers.DocNumber >= 0)
                    this.m_colDocNumb = docNumbers.DocNumber;
                if (docNumbers.RevNumber >= 0)
                    this.m_colRevNumb = docNumbers.RevNumber;
                this.m_colScanErr = iCol;
            }
            return exists;
        }

        /// <summary>
        /// Matches m_sheetName ignoring case; null when the workbook or name is missing or no sheet
        /// matches.
        /// </summary>
        private ISheet GetThisSheet(IWorkbook workBook) {
            ISheet theSheet = null;
            if (workBook != null && !string.IsNullOrEmpty(this.m_sheetName)) {
                for (int iSheet = 0; iSheet < workBook.NumberOfSheets; iSheet++) {
                    ISheet wsSheet = workBook.GetSheetAt(iSheet);
                    if (wsSheet != null && this.m_sheetName.Equals(wsSheet.SheetName, StringComparison.InvariantCultureIgnoreCase)) {
                        theSheet = wsSheet;
                        break;
                    }
                }
            }
            return theSheet;
        }

        /// <summary>
        /// Auto-sizes every column that has a cell in header row 0; does nothing when the sheet or
        /// that row is absent.
        /// </summary>
        public void AutoSizeSheetColumns(IWorkbook workBook) {
            ISheet wsSheet = this.GetThisSheet(workBook);
            var wsRow0 = wsSheet == null ? null : wsSheet.GetRow(0);
            if (wsRow0 == null)
                return;
            for (short iCell = wsRow0.FirstCellNum; iCell >= 0 && iCell < wsRow0.LastCellNum; iCell++) {
                wsSheet.AutoSizeColumn(iCell);
            }
        }

        /// <summary>
        /// Creates a freeze pane with zero columns and rows, and only when header row 0 exists.
        /// </summary>
        public void SetAutoFilters(IWorkbook workBook) {
            ISheet wsSheet = this.GetThisSheet(workBook);
            var wsRow0 = wsSheet == null ? null : wsSheet.GetRow(0);
            if (wsRow0 != null) {
                wsSheet.CreateFreezePane(0, 0);
            }
        }

        /// <summary>
        /// Locates the document and revision columns by header name for the sheet set by NewSheet,
        /// then ensures the scan column and records it. False means a missing input, sheet or
        /// document column, or that the scan column had to be created.
        /// </summary>
        public bool PrepareSheetDetails(string scanColTitle, List<string> addTitles, IWorkbook workBook, string docNumberName, string revNumberName) {
            if (workBook == null)
                return false;
            if (string.IsNullOrWhiteSpace(docNumberName))
                return false;
            if (string.IsNullOrWhiteSpace(this.m_sheetName))
                return false;
            ISheet csSheet = this.GetThisSheet(workBook);
            if (csSheet == null)
                return false;
            IRow headerRow = csSheet.GetRow(0);
            int iDocNumb = this.GetColumnNameIndex(headerRow, docNumberName);
            // A missing revision column gives -1, which PrepareSheetColumn leaves unrecorded.
            int iRevNumb = this.GetColumnNameIndex(headerRow, revNumberName);
            if (iDocNumb < 0)
                return false;
            bool exists = this.PrepareSheetColumn(scanColTitle, workBook, headerRow, new DocumentNumbers() { DocNumber = iDocNumb, RevNumber = iRevNumb });
            // The addTitles columns are ensured only when the scan column already existed, in list
            // order and without touching the recorded indexes.
            if(! exists || addTitles == null)
                return exists;
            foreach (string addTitle in addTitles)  {
                this.PrepareSheetColumn(addTitle, workBook, headerRow, null);
            }
            return exists;
        }

        private void SetClonned(bool isClonned) {
            this.m_isClonned = isClonned;
        }

        /// <summary>
        /// Points this instance at the source's sheet and scan column with its own document and
        /// revision columns, and marks both instances as cloned so their text carries a document
        /// tag. The column indexes are set even when sourceSheet is null.
        /// </summary>
        public void CloneSheet(ExcelSheetData sourceSheet, int docNumber, int revNumder) {
            if (sourceSheet != null) {
                this.m_sheetName = sourceSheet.m_sheetName;
                this.m_colScanErr = sourceSheet.m_colScanErr;
                this.m_isClonned = true;
                sourceSheet.SetClonned(this.m_isClonned);
            }
            this.m_colDocNumb = docNumber;
            this.m_colRevNumb = revNumder;
        }

        /// <summary>
        /// With scanColumnExist the existing scan cell is fetched, and a missing one is skipped;
        /// otherwise a cell is created there. Non-blank text is replaced by an empty string.
        /// </summary>
        public void PrepareCell(bool scanColumnExist, IRow thisRow) {
            ICell oCell  = scanColumnExist ? thisRow.GetCell(this.m_colScanErr) : thisRow.CreateCell(this.m_colScanErr);
            if (!string.IsNullOrWhiteSpace(oCell?.ToString()))
                oCell.SetCellValue("");
        }

        /// <summary>
        /// Removes the numberDetails cells right of the scan column in every row, header row 0
        /// included, falling back to the markerTitle header when no scan column is recorded.
        /// Example: scan column 5 and numberDetails 2 clear columns 6 and 7; returns true if any
        /// cell was removed.
        /// </summary>
        public bool CleanUpImportDetails(IWorkbook workBook, string markerTitle, int numberDetails) {
            var wsSheet = workBook.GetSheet(this.m_sheetName);
            if (wsSheet == null)
                return false;
            int iScan = this.m_colScanErr;
            if (iScan < 0)
                iScan = GetColumnNameIndex(wsSheet.GetRow(0), markerTitle);
            if (iScan < 0)
                return false;
            int cleaned = 0;
            for (int iRow = 0; iRow <= wsSheet.LastRowNum; iRow++) {
                IRow wsRow = wsSheet.GetRow(iRow);
                if (wsRow == null)
                    continue;
                for (int i = 1; i <= numberDetails; i++) {
                    ICell thisCell = wsRow.GetCell(iScan + i);
                    if (thisCell != null) {
                        wsRow.RemoveCell(thisCell);
                        cleaned++;
                    }
                }
            }
            return cleaned > 0;
        }

        /// <summary>
        /// Creates the cache on first use unless bCreate is false.
        /// </summary>
        private Dictionary<string, int> DocRevToRow_Map(bool bCreate = true) {
            if (this.m_DocRevToRowNum == null & bCreate)
                this.m_DocRevToRowNum = new Dictionary<string, int>();

            return this.m_DocRevToRowNum;
        }

        /// <summary>
        /// Nulls become empty and both parts are upper-cased and joined by '|', so ("ab-1", null)
        /// gives "AB-1|".
        /// </summary>
        public string DocRevToRow_Key(string docNumber, string revNumber) {
            if (docNumber == null) {
                docNumber = "";
            }
            if (revNumber == null) {
                revNumber = "";
            }
            return docNumber.ToUpper() + "|" + revNumber.ToUpper();
        }

        /// <summary>
        /// Adds the key only if absent, so the first row index for a document and revision wins;
        /// returns false for a duplicate.
        /// </summary>
        public bool DocRevToRow_Add(string docNumber, string revNumber, int rowInd) {
            bool addItem = false;
            var docRevToRowNum = DocRevToRow_Map();
            string docRevKey = DocRevToRow_Key(docNumber, revNumber);
            int sheetRow = -1;
            if (! docRevToRowNum.TryGetValue(docRevKey, out sheetRow)) {    // No existemos
                docRevToRowNum.Add(docRevKey, rowInd);
                addItem = true;
            }
            return addItem;
        }

        /// <summary>
        /// Returns -1 when no cache exists or it is empty; otherwise a missed key yields 0, because
        /// TryGetValue writes the default on failure.
        /// </summary>
        public int DocRevToRow_Get(string docNumber, string revNumber) {
            int sheetRow = -1;

            if (m_DocRevToRowNum != null && m_DocRevToRowNum.Count > 0) {
                string docRevKey = DocRevToRow_Key(docNumber, revNumber);
                this.m_DocRevToRowNum.TryGetValue(docRevKey, out sheetRow);
            }

            return sheetRow;
        }

        /// <summary>
        /// Returns the data row for a document and revision, or null, and needs IsValid. A cached
        /// index above 0 is used directly; both miss values (0 and -1) fall through to a scan,
        /// which starts at row 1 below the header.
        /// </summary>
        private IRow GetDocumentRevisionRow(IWorkbook workBook, string docNumber, string revNumber) {
            if (!this.IsValid())
                return null;
            IRow theRow = null;
            ISheet wsSheet = workBook.GetSheet(this.m_sheetName);
            if (wsSheet == null)
                return theRow;
            if (docNumber == null) 
                docNumber = "";
            if (revNumber == null) 
                revNumber = "";
            int iRow = DocRevToRow_Get(docNumber, revNumber);
            if (iRow > 0) {
                theRow = wsSheet.GetRow(iRow);
            }
            if (theRow == null) {
                // The scan runs through every row even after a match, caching each row's key so
                // later lookups hit the cache; the first matching row is the one returned.
                for (iRow = 1; iRow <= wsSheet.LastRowNum; iRow++) {
                    IRow wsRow = wsSheet.GetRow(iRow);
                    string wsDocNumber = GetCellString(wsRow, this.m_colDocNumb);
                    bool byDocNumber = docNumber.Equals(wsDocNumber, StringComparison.InvariantCultureIgnoreCase);
                    string wsRevNumber = "";
                    // Without a revision column any revision matches, and rows are cached under
                    // their document with an empty revision.
                    bool byRevNumber = this.m_colRevNumb < 0;
                    if (! byRevNumber) {
                        wsRevNumber = GetCellString(wsRow, this.m_colRevNumb);
                        byRevNumber = revNumber.Equals(wsRevNumber, StringComparison.InvariantCultureIgnoreCase);
                    }
                    if (theRow == null & byDocNumber & byRevNumber) {
                        theRow = wsRow;
                    }
                    DocRevToRow_Add(wsDocNumber, wsRevNumber, iRow);
                }
            }
            return theRow;
        }

        /// <summary>
        /// Writes details[k-1] into column m_colScanErr + k, so entries fill the columns right of
        /// the scan column in order. Blank entries still use up their column but write nothing.
        /// Returns false when the row is not found, which makes PackageExcelFile try the reference
        /// sheets.
        /// </summary>
        public bool SetDocImportDetails(IWorkbook workBook, string docNumber, string revNumber, List<string> details) {
            IRow thisRow = this.GetDocumentRevisionRow(workBook, docNumber, revNumber);
            if (thisRow == null)
                return false;
            int iThisCell = this.m_colScanErr;
            string markerText;

            foreach (string thisPiece in details) {
                ICell thisCell = thisRow.GetCell(++iThisCell);
                if (thisCell == null)
                    thisCell = thisRow.CreateCell(iThisCell);
                if (thisCell == null)
                    continue;
                markerText = thisPiece;
                if (string.IsNullOrWhiteSpace(thisPiece))
                    continue;
                // Entries containing CR LF switch the cell to a cloned wrap-text style and are
                // appended on a new line instead of after a space.
                bool wrapText = thisPiece.Contains("\r\n");
                if (wrapText && ! thisCell.CellStyle.WrapText) {
                    ICellStyle newCellStyle = workBook.CreateCellStyle();
                    newCellStyle.CloneStyleFrom(thisCell.CellStyle);
                    newCellStyle.WrapText = true;
                    thisCell.CellStyle = newCellStyle;
                }
                if (m_isClonned) {
                    markerText = markerText + " [" + docNumber + " (" + revNumber + ")]";
                }
                string cellText = thisCell.StringCellValue.Trim();
                if (string.IsNullOrWhiteSpace(cellText)) {
                    cellText = markerText;
                }
                else {
                    // Existing text is kept: "Locked" plus entry "Missing" gives "Locked,
                    // Missing".
                    cellText = cellText + "," + (wrapText ? "\r\n" : " ") + markerText;
                }
                thisCell.SetCellValue(cellText);
            }
            return true;
        }

        /// <summary>
        /// Removes the scan column's cell from every row starting at row 0, so the header title
        /// goes as well; returns true if anything was removed.
        /// </summary>
        public bool CleanUpScanResult(IWorkbook WorkBook, string markerTitle) {
            var wsSheet = WorkBook.GetSheet(this.m_sheetName);
            if (wsSheet == null)
                return false;
            int iScan = this.m_colScanErr;
            if (iScan < 0) 
                iScan = GetColumnNameIndex(wsSheet.GetRow( 0), markerTitle);
            if (iScan < 0)
                return false;
            int cleaned = 0;
            for (int iRow = 0; iRow <= wsSheet.LastRowNum; iRow++) {
                IRow wsRow = wsSheet.GetRow(iRow);
                if (wsRow == null)
                    continue;
                ICell wsCell = wsRow.GetCell(iScan); 
                if (wsCell != null) {
                    wsRow.RemoveCell(wsCell);
                    cleaned++;
                }
            }
            return cleaned > 0;
        }

        /// <summary>
        /// Appends the text form of scanResult to the row's scan cell, after ", " when it already
        /// has text, so "A" then "B" gives "A, B"; returns false only when the row is not found.
        /// </summary>
        public bool SetDocScanResult(IWorkbook WorkBook, string docNumber, string revNumber, ImportSkipped scanResult) {
            IRow thisRow = this.GetDocumentRevisionRow(WorkBook, docNumber, revNumber);
            if (thisRow == null)
                return false;
            // A missing scan cell is created, so the result is recorded and the caller does not
            // fall through to the reference sheets.
            ICell thisCell = thisRow.GetCell(this.m_colScanErr);
            if (thisCell == null)
                thisCell = thisRow.CreateCell(this.m_colScanErr);
            string markerText = scanResult.ToString();
            if (this.m_isClonned) {
                markerText = markerText + " [" + docNumber + " (" + revNumber + ")]";
            }
            string cellText = thisCell.StringCellValue.Trim();
            if (string.IsNullOrWhiteSpace(cellText)) {
                cellText = markerText;
            }
            else {
                cellText = cellText + ", " + markerText;
            }
            thisCell.SetCellValue(cellText);
            return true;
        }

        /// <summary>
        /// Returns the trimmed display text of a cell, or an empty string when the row or cell is
        /// missing.
        /// </summary>
        protected static string GetCellString(IRow theRow, int colInd) {
            ICell theCell = theRow != null ? theRow.GetCell(colInd) : null;
            if (theCell != null) {
                return theCell.ToString().Trim();
            }
            return "";
        }


        #endregion Public Methods

    }

    #endregion ExcelSheetData [PUBLIC]

} // namespace FenveTor.EnterpriseService.Packages.Support
