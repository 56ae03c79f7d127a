/*
 * Holds the sheet names and column definitions for a two-sheet package import workbook, with
 * built-in defaults that ReadExcel can replace and WriteExcel turns into a blank template.
 * ReadExcel takes the header row of the first sheet as document columns and of the second sheet as
 * reference columns, guessing each document column's data type from the cell under it. WriteExcel
 * builds a new workbook from the current fields: PrepareSheets lays out a header row and a typed
 * sample row on each sheet, GetColumnIndex places each header cell, and ApplyTable wraps each
 * .xlsx sheet in a styled Excel table. Reading first and writing afterwards produces a template
 * that copies an uploaded layout.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Packages.Properties;
using NPOI.HSSF.UserModel;
using NPOI.OpenXmlFormats.Spreadsheet;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenveTor.EnterpriseService.Packages.Support {
    /// <summary>
    /// Excel file import package 
    /// support two types of columns type:
    /// Document Columns:   document column list
    /// Reference Columns:  for Link And Unlink, Convert, Replace, Soft Copies
    /// </summary>
    public class ImportPackageTemplate {
        /// <summary>
        /// Sheet names used when writing; ReadExcel replaces them with the names of the sheets it
        /// reads.
        /// </summary>
        public string DocumentSheetName;
        public string ReferenceSheetName;
        /// <summary>
        /// List order becomes left-to-right header order in the written sheet; after ReadExcel,
        /// names are unique ignoring case.
        /// </summary>
        public List<DmsMetaDataDefinition> DocumentColumns;
        public List<DmsMetaDataDefinition> ReferenceColumns;

        /// <summary>
        /// Defaults apply until ReadExcel finds a usable header row; every default column is typed
        /// STRING.
        /// </summary>
        public ImportPackageTemplate() {
            DocumentSheetName = "Documents";
            ReferenceSheetName = "References";
            //keep consistent with default 
            DocumentColumns = new List<DmsMetaDataDefinition> {
                new DmsMetaDataDefinition {Name = "#", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Document Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Revision Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Document Name", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Document Type", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Source Path", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Rendition Path", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "GlobalID", DataType = DataType.STRING },
                new DmsMetaDataDefinition {Name = "Project Number", DataType = DataType.STRING },
                new DmsMetaDataDefinition {Name = "File Type", DataType = DataType.STRING },
                new DmsMetaDataDefinition {Name = "Rendition Format", DataType = DataType.STRING },
            };

            // Default reference layout: a source and destination document/revision pair plus a
            // Type column.
            ReferenceColumns = new List<DmsMetaDataDefinition> {
                new DmsMetaDataDefinition {Name = "Source Document Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Source Revision Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Destination Document Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Destination Revision Number", DataType = DataType.STRING},
                new DmsMetaDataDefinition {Name = "Type", DataType = DataType.STRING},
            };
        }

        /// <summary>
        /// Read definition from a excel file
        /// First sheet as document defintion sheet
        /// Second sheet as reference definition sheet
        /// </summary>
        /// <param name="fileName">excel file name, its extension determines the file type</param>
        /// <param name="content">excel content</param>
        public void ReadExcel(string fileName, byte[] content) {
            // Bad input returns quietly and leaves the current definitions untouched.
            if (string.IsNullOrWhiteSpace(fileName)) return;
            if ((content == null) || (content.Length == 0)) return;

            // Upper-casing lets ".xlsx" and ".XLSX" both match; a name with no extension yields
            // "", which fails the check below.
            var ext = Path.GetExtension(fileName).ToUpperInvariant();
            if ((ext != ".XLS") && (ext != ".XLSX")) return;

            using (var ms = new MemoryStream(content)) {
                try {
                    // HSSF reads the binary .xls format and XSSF reads .xlsx; content that does
                    // not match its extension throws and is rewrapped at the outer catch.
                    var wbtemp = ext == ".XLS"
                            ? (IWorkbook)new HSSFWorkbook(ms)
                            : new XSSFWorkbook(ms);
                    var wb = wbtemp;

                    ISheet documentSheet = null;
                    ISheet referenceSheet = null;
                    // Sheets are picked by position, not by name, so extra sheets after the second
                    // are ignored.
                    if (wb.NumberOfSheets > 0) documentSheet = wb.GetSheetAt(0);
                    if (wb.NumberOfSheets > 1) referenceSheet = wb.GetSheetAt(1);
                    if (documentSheet != null) {
                        // The document sheet name is taken even when its header row turns out to
                        // be empty.
                        DocumentSheetName = documentSheet.SheetName;

                        var h = documentSheet.GetRow(0);
                        if (h != null) {
                            // Clearing happens only when a header row exists, so a sheet with no
                            // first row keeps the previous columns; a duplicate found later leaves
                            // this list partly rebuilt.
                            DocumentColumns.Clear();

                            IRow sampleRow = null;
                            try {
                                // Row 1 is optional; a null row makes GetCellDataType fall back to
                                // STRING.
                                sampleRow = documentSheet.GetRow(1); //the second row treat as sample data row
                            } catch { }

                            foreach (var cell in h.Cells) {
                                // Blank header cells are skipped, but the sample cell is still
                                // looked up by the header's own column index, so types stay
                                // aligned when gaps exist.
                                if (!string.IsNullOrWhiteSpace(cell.StringCellValue)) {
                                    // The comparison ignores case, so "Document Number" and
                                    // "document number" count as duplicates and stop the read.
                                    if (DocumentColumns.Any(c => c.Name.Equals(cell.StringCellValue, StringComparison.OrdinalIgnoreCase)))
                                        throw new Exception(string.Format(ImportPackageResources.ERR_DuplicateColumnName, cell.StringCellValue));

                                    DocumentColumns.Add(new DmsMetaDataDefinition(cell.StringCellValue) { DataType = GetCellDataType(sampleRow, cell.ColumnIndex) });
                                }
                            }
                        }
                    }

                    if (referenceSheet != null) {
                        var h = referenceSheet.GetRow(0);
                        if (h != null) {
                            ReferenceColumns.Clear();

                            foreach (var cell in h.Cells) {
                                if (!string.IsNullOrWhiteSpace(cell.StringCellValue)) {
                                    if (ReferenceColumns.Any(c => c.Name.Equals(cell.StringCellValue, StringComparison.OrdinalIgnoreCase)))
                                        throw new Exception(string.Format(ImportPackageResources.ERR_DuplicateColumnName, cell.StringCellValue));

                                    // Reference columns carry no inferred type; no sample row is
                                    // read for this sheet.
                                    ReferenceColumns.Add(new DmsMetaDataDefinition(cell.StringCellValue));
                                }
                            }

                            // The sheet name is adopted only when at least one named column was
                            // found, unlike the document sheet, whose name is taken
                            // unconditionally.
                            if (ReferenceColumns.Count > 0)
                                ReferenceSheetName = referenceSheet.SheetName;

                        }
                    }
                } catch (Exception ex) {
                    // Every failure, including the duplicate-column exception, is reported under
                    // the template-read message with the original as inner exception.
                    throw new Exception(string.Format(ImportPackageResources.ERR_ReadTemplateSheet, ex.Message), ex);
                }
            }
        }

        /// <summary>
        /// Generate package import template
        /// </summary>
        /// <param name="fileName">header excel file name, the file type can be .XLS or .XLSX</param>
        /// <returns></returns>
        public byte[] WriteExcel(string fileName) {
            // The file name only selects the format; nothing is written to disk, and an unusable
            // name returns null instead of throwing.
            if (string.IsNullOrWhiteSpace(fileName)) return null;

            var ext = Path.GetExtension(fileName).ToUpperInvariant();
            if ((ext != ".XLS") && (ext != ".XLSX")) return null;

            try {
                var wbtemp = ext == ".XLS"
                            ? (IWorkbook)new HSSFWorkbook()
                            : new XSSFWorkbook();
                var wb = wbtemp;

                // Styles and fonts are created once here and shared, because NPOI cell styles
                // belong to a single workbook.
                var ws = new WorkBookStyle(wb);
                PrepareSheets(wb, ws);

                // PrepareSheets creates the document sheet then the reference sheet, so their
                // tables get ids 1 and 2, which must be distinct within a workbook.
                for (int i = 0, CNT = wb.NumberOfSheets; i < CNT; ++i) {
                    var s = wb.GetSheetAt(i);
                    ApplyTable(s, s.SheetName, (uint)i + 1);
                }

                using (var ms = new MemoryStream()) {
                    // The whole workbook is serialized into memory and returned as bytes.
                    wb.Write(ms);
                    return ms.ToArray();
                }
            } catch (Exception ex) {
                throw new Exception(string.Format(ImportPackageResources.ERR_WriteToExcelFile, ex.Message), ex);
            }
        }

        /// <summary>
        /// Groups the styles that PrepareSheets and GetColumnIndex apply: a bold header font and a
        /// date display format for DATETIME sample cells.
        /// </summary>
        private class WorkBookStyle {
            public ICellStyle HeaderStyle;
            public ICellStyle DateTimeStyle;
            public ICellStyle LabelStyle;

            public WorkBookStyle(IWorkbook workbook) {
                var font = workbook.CreateFont();
                font.IsBold = true;
                HeaderStyle = workbook.CreateCellStyle();
                HeaderStyle.SetFont(font);
                DateTimeStyle = workbook.CreateCellStyle();
                IDataFormat format = workbook.CreateDataFormat();
                DateTimeStyle.DataFormat = format.GetFormat("M/d/yyy");
                var lfont = workbook.CreateFont();
                lfont.IsBold = true;
                LabelStyle = workbook.CreateCellStyle();
                LabelStyle.SetFont(lfont);
            }
        }

        /// <summary>
        /// Prepare import template worksheets
        /// </summary>
        /// <param name="workbook">the workbook object</param>
        /// <param name="wbs">work book styles</param>
        private void PrepareSheets(IWorkbook workbook, WorkBookStyle wbs) {
            // Row 0 holds headers and row 1 holds one empty typed cell per column, which gives
            // ApplyTable a two-row range to cover.
            var documentSheet = workbook.CreateSheet(DocumentSheetName);
            var hRow = documentSheet.CreateRow(0); //header row
            hRow.RowStyle = wbs.HeaderStyle;
            var dRow = documentSheet.CreateRow(1); //sample data row
            foreach (var column in DocumentColumns) {
                var i = GetColumnIndex(hRow, column.Name, wbs);
                // A DATETIME column gets a numeric cell plus the date style, because Excel stores
                // dates as numbers shown through a format.
                var sc = dRow.CreateCell(i, DataType2CellType(column.DataType)); //create the cell according to the data type
                if (column.DataType == DataType.DATETIME) sc.CellStyle = wbs.DateTimeStyle;
            }
            AutoSizeAllColumns(documentSheet);

            var referenceSheet = workbook.CreateSheet(ReferenceSheetName);
            var br = referenceSheet.CreateRow(0); //header row
            br.RowStyle = wbs.HeaderStyle;
            // Blank cells make row 1 span the same columns as the header, which ApplyTable relies
            // on when it reads LastCellNum from the last row.
            IRow er = referenceSheet.CreateRow(1);
            foreach (var column in ReferenceColumns) {
                var i = GetColumnIndex(br, column.Name, wbs);
                er.CreateCell(i, CellType.Blank);
            }
            AutoSizeAllColumns(referenceSheet);
        }

        /// <summary>
        /// Find sheet column index according to column name
        /// If not exist, append a new cell
        /// </summary>
        /// <param name="headerRow">sheet header row</param>
        /// <param name="name">column name</param>
        /// <param name="wbs">work book styles</param>
        /// <returns></returns>
        private int GetColumnIndex(IRow headerRow, string name, WorkBookStyle wbs) {
            // A linear, case-insensitive search; on a row with no cells FirstCellNum is -1, so the
            // i >= 0 test skips the loop entirely.
            for (var i = headerRow.FirstCellNum; (i >= 0) && (i < headerRow.LastCellNum); ++i) {
                if (name.Equals(headerRow.GetCell(i).StringCellValue, StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }

            // LastCellNum is one past the last cell index, so the new header lands right after the
            // existing ones; for example, with headers in columns 0..2 it is 3, and the new cell
            // goes to 3. The -1 of an empty row maps to column 0.
            var c = headerRow.CreateCell(headerRow.LastCellNum > 0 ? headerRow.LastCellNum : 0, CellType.String);
            c.SetCellValue(name);
            c.CellStyle = wbs.HeaderStyle;
            return c.ColumnIndex;
        }

        /// <summary>
        /// Get data type according to the sample data cell data type 
        /// </summary>
        /// <param name="sampleRow">sample row</param>
        /// <param name="columnIndex">column index</param>
        /// <returns></returns>
        private static DataType GetCellDataType(IRow sampleRow, int columnIndex) {
            DataType dt = DataType.STRING;
            if (sampleRow != null) {
                try {
                    var cell = sampleRow.GetCell(columnIndex);
                    if (cell != null) {
                        // A formula is judged by its cached result, so a date-formatted formula
                        // such as one returning today's date yields DATETIME.
                        var ct = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                        switch (ct) {
                            case CellType.String:
                                dt = DataType.STRING;
                                break;
                            case CellType.Numeric:
                                // Numeric cells are split by their display format, because dates
                                // are stored as serial numbers.
                                dt = DateUtil.IsCellDateFormatted(cell) ? DataType.DATETIME : DataType.NUMERIC;
                                break;
                            case CellType.Boolean:
                                dt = DataType.BOOLEAN;
                                break;
                            // Blank, error and any other cell types fall back to STRING.
                            default:
                                dt = DataType.STRING;
                                break;
                        }
                    }
                } catch (Exception) {
                    // Any error while reading the sample cell also falls back to STRING instead of
                    // failing the whole read.
                    dt = DataType.STRING;
                }
            }
            return dt;
        }

        /// <summary>
        /// Convert data type to cell type for sheet cell creation
        /// </summary>
        /// <param name="dt">data type</param>
        /// <returns></returns>
        private static CellType DataType2CellType(DataType dt) {
            // DATETIME and NUMERIC both map to numeric cells; PrepareSheets tells them apart by
            // the date style.
            switch (dt) {
                case DataType.DATETIME:
                case DataType.NUMERIC:
                    return CellType.Numeric;
                case DataType.BOOLEAN:
                    return CellType.Boolean;
            }
            return CellType.String;
        }

        /// <summary>
        /// Resize all columns 
        /// </summary>
        /// <param name="sheet">the spreadsheet</param>
        private static void AutoSizeAllColumns(ISheet sheet) {
            // Only columns covered by the first row's cells are sized, so widths follow the header
            // range.
            if (sheet.FirstRowNum >= 0) {
                var row = sheet.GetRow(sheet.FirstRowNum);
                for (var i = row.FirstCellNum; (i >= 0) && (i < row.LastCellNum); ++i) {
                    sheet.AutoSizeColumn(i);
                }
            }
        }

        /// <summary>
        /// Apply table to the sheet
        /// </summary>
        /// <param name="sheet">sheet</param>
        /// <param name="tableName">table name</param>
        /// <param name="id">table id</param>
        private static void ApplyTable(ISheet sheet, string tableName, UInt32 id) {
            // Excel tables exist only in the .xlsx format; .xls output keeps plain sheets.
            if (!(sheet is XSSFSheet)) return;

            CT_Table table = (sheet as XSSFSheet).CreateTable().GetCTTable();

            //style the table
            table.tableStyleInfo = new CT_TableStyleInfo();
            CT_TableStyleInfo tableStyle = table.tableStyleInfo;
            // A built-in Excel table style with banded rows and no banded columns.
            tableStyle.name = "TableStyleMedium6";
            tableStyle.showColumnStripes = false;
            tableStyle.showRowStripes = true;

            //set the order ref
            var firstRow = sheet.FirstRowNum;
            // The range runs from the first header cell to the last cell of the last row; with the
            // 11 default document columns over rows 0..1 it formats as A1:K2.
            var firstColumn = sheet.GetRow(firstRow).FirstCellNum;
            var lastRow = sheet.LastRowNum;
            // LastCellNum is one past the end, so 1 is subtracted to get the last column index.
            var lastColumn = sheet.GetRow(lastRow).LastCellNum - 1;
            AreaReference orderAreaRef = new AreaReference(
                new CellReference(firstRow, firstColumn),
                new CellReference(lastRow, lastColumn));
            table.@ref = orderAreaRef.FormatAsString();

            //set Properties
            var validName = new string(tableName.Select(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.' ? ch : '_').ToArray());
            // A leading digit or dot gets a '_' prefix, so "1st sheet" becomes "_1st_sheet".
            if (!char.IsLetter(validName[0]) && validName[0] != '_') validName = "_" + validName;
            table.displayName = validName;
            table.name = validName;
            table.id = id;
            table.totalsRowShown = false;
            // Declares one header row, matching row 0 written by PrepareSheets.
            table.headerRowCount = 1;

            //Columns
            table.tableColumns = new CT_TableColumns();
            var tableColumns = table.tableColumns;
            // The column count comes from the range width, for example columns 0..10 give 11.
            uint totalCount = (uint)(lastColumn - firstColumn + 1);
            tableColumns.count = totalCount;
            var ctTableColumnList = new List<CT_TableColumn>();
            for (int i = 0; i < totalCount; ++i) {
                var at = new CT_TableColumn {
                    id = (uint)(i + 1),
                    name = sheet.GetRow(firstRow).GetCell(firstColumn + i).StringCellValue
                };
                ctTableColumnList.Add(at);
            }
            tableColumns.tableColumn = ctTableColumnList;
        }
    }
}
