/*
 * Builds an in-memory .xlsx workbook from a DataTable and returns its bytes. ConvertToExcelFile
 * writes a styled header row, then one row per table row, sizes columns to their longest text and
 * can turn one column into hyperlinks. The three style helpers are each called once to make cell
 * styles that all cells share. Progress covers the second half of the 0–100 range, starting at 50
 * and ending at 100 once the workbook has been written.
 */
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using NPOI.XSSF;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Threading;


namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.DataExport
{
    internal sealed class NPOIHelper
    {
        public const string ReferenceName = "ReferenceName";
        public const string ReferenceTypeDisplayName = "ReferenceTypeDisplayName";

        /// <summary>
        /// allExportedItems is read at the same index as each table row, so it must hold at least
        /// as many items as dataTable has rows, or the list indexer throws.
        /// </summary>
        internal static byte[] ConvertToExcelFile(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context, List<ItemBase> allExportedItems, int totalCount, DataExportTask.CustomizedDataColumn urlColumn, DataTable dataTable)
        {
            // Passing totalCount*2 as the total makes this first report 50 percent; the row loop
            // advances from there.
            context.Progress.ReportProgress(GetPercentage(totalCount * 2, totalCount), "Writing items into file.");
            XSSFWorkbook hssfworkbook = new XSSFWorkbook();

            ISheet sheet1 = hssfworkbook.CreateSheet(GetWorkBookName());

            List<string> dataColumns = new List<string>();
            List<int> columnWidth = new List<int>();

            IRow headerRow = sheet1.CreateRow(0);
            int currentColumnIndex = 0;
            var headerStyle = GetHeaderStyle(hssfworkbook);
            // Both columns must exist for the two extra leading columns to be written. The loop
            // below still visits every table column, so these two values also appear again at
            // their own position under their own captions.
            if (dataTable.Columns.Contains(ReferenceName) && dataTable.Columns.Contains(ReferenceTypeDisplayName))
            {
                ICell referenceCell = headerRow.CreateCell(currentColumnIndex++);
                const string Reference = "Reference";
                referenceCell.SetCellValue(Reference);
                // Each width starts at its header length plus two characters and can only grow in
                // the row loop.
                columnWidth.Add(Reference.Length + 2);
                referenceCell.CellStyle = headerStyle;

                ICell referenceTypeCell = headerRow.CreateCell(currentColumnIndex++);
                const string ReferenceType = "ReferenceType";
                referenceTypeCell.SetCellValue(ReferenceType);
                columnWidth.Add(ReferenceType.Length + 2);
                referenceTypeCell.CellStyle = headerStyle;

                dataColumns.Add(ReferenceName);
                dataColumns.Add(ReferenceTypeDisplayName);
            }

            for (int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
            {
                var column = dataTable.Columns[columnIndex];
                ICell cell = headerRow.CreateCell(currentColumnIndex++);
                cell.SetCellValue(column.Caption);
                columnWidth.Add(column.Caption.Length + 2);
                cell.CellStyle = headerStyle;

                dataColumns.Add(column.ColumnName);
            }

            // These styles are made once and shared by all cells, so the workbook's style count
            // stays fixed whatever the row count.
            var dataStyle = GetDataStyle(hssfworkbook);
            var groupDataStyle = GetGroupDataStyle(hssfworkbook);
            for (int currentRowIndex = 0; currentRowIndex < dataTable.Rows.Count; currentRowIndex++)
            {
                IRow row = sheet1.CreateRow(currentRowIndex + 1);
                // The column index restarts for each row and follows the dataColumns order, so
                // cell positions line up with the header row.
                currentColumnIndex = 0;

                foreach (string columnName in dataColumns)
                {
                    if (dataTable.Columns.Contains(columnName))
                    {
                        // DBNull becomes an empty string, so a null cell writes blank text and
                        // counts as zero length for the width.
                        string text = dataTable.Rows[currentRowIndex][columnName] == System.DBNull.Value ? string.Empty : dataTable.Rows[currentRowIndex][columnName].ToString();
                        int cellLength = text.Length;
                        if (columnWidth[currentColumnIndex] < cellLength)
                        {
                            columnWidth[currentColumnIndex] = cellLength;
                        }

                        ICell cell = row.CreateCell(currentColumnIndex++);
                        cell.SetCellValue(text);
                        // With a GroupStatus column, a row whose value prints as "0" gets the
                        // plain style and any other value, including DBNull, gets the group style;
                        // without that column every cell is plain.
                        if (dataTable.Columns.Contains("GroupStatus"))
                        {
                            if (dataTable.Rows[currentRowIndex]["GroupStatus"].ToString() == "0")
                            {
                                cell.CellStyle = dataStyle;
                            }
                            else
                            {
                                cell.CellStyle = groupDataStyle;
                            }
                        }
                        else
                        {
                            cell.CellStyle = dataStyle;
                        }

                        // The name match is ordinal and case-sensitive, and the link address is
                        // the cell text as written, even when it is empty.
                        if (urlColumn != null && columnName.Equals(urlColumn.ColumnName, System.StringComparison.Ordinal))
                        {
                            cell.Hyperlink = new XSSFHyperlink(HyperlinkType.Url)
                            {
                                Address = text
                            };
                        }
                    }
                }

                var item = allExportedItems[currentRowIndex];
               string name = item.Name;
                // Reports once every 100 rows; with totalCount 400, row 0 gives 401*100/800 = 50
                // and row 200 gives 601*100/800 = 75.
                if (currentRowIndex % 100 == 0)
                {
                            context.Progress.ReportProgress(GetPercentage(totalCount * 2, currentRowIndex + 1 + totalCount), "Creating Excel sheet...");
                }
            }

            for (int i = 0; i < columnWidth.Count; i++)
            {
                // SetColumnWidth takes units of 1/256 of a character, and widths are capped at 255
                // characters, so a 300-character column gives 255*256 = 65280.
                sheet1.SetColumnWidth(i, System.Math.Min(255, columnWidth[i]) * 256);
            }

            // Freezes the header row only; no columns are frozen.
            sheet1.CreateFreezePane(0, 1);

            var ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // Completion is reported only after Write has returned.
            context.Progress.ReportProgress(100, "Finished exporting.");
            return ms.ToArray();
        }

        /// <summary>
        /// Returns the integer percentage of passed over total, truncated toward zero; a
        /// non-positive total yields 0 instead of dividing by zero.
        /// </summary>
        private static int GetPercentage(int total, int passed)
        {
            if (total <= 0)
            {
                return 0;
            }

            return passed * 100 / total;
        }

        private static string GetWorkBookName()
        {
            return "Explorer";
        }

        /// <summary>
        /// Each call makes a new font, so every style below owns its own font, and changing one
        /// style's font leaves the others unchanged.
        /// </summary>
        private static IFont GetFont(IWorkbook workbook)
        {
            return workbook.CreateFont();
        }

        /// <summary>
        /// Bold light grey text on a solid dark grey fill; the solid fill pattern is what makes the
        /// foreground fill colour show.
        /// </summary>
        public static ICellStyle GetHeaderStyle(IWorkbook workbook)
        {
            var font = GetFont(workbook);
            font.IsBold = true;
            font.Color = HSSFColor.Grey25Percent.Index;

            var style1 = workbook.CreateCellStyle();
            style1.SetFont(font);
            style1.FillForegroundColor = HSSFColor.Grey80Percent.Index;
            style1.FillPattern = FillPattern.SolidForeground;

            return style1;
        }

        public static ICellStyle GetDataStyle(IWorkbook workbook)
        {
            var font = GetFont(workbook);

            var style1 = workbook.CreateCellStyle();
            style1.SetFont(font);

            return style1;
        }

        /// <summary>
        /// Uses the reverse of the header colours, dark grey bold text on a light grey fill, for
        /// rows whose GroupStatus is not "0".
        /// </summary>
        public static ICellStyle GetGroupDataStyle(IWorkbook workbook)
        {
            var font = GetFont(workbook);
            font.Color = HSSFColor.Grey80Percent.Index;
            font.IsBold = true;

            var style1 = workbook.CreateCellStyle();
            style1.SetFont(font);
            style1.FillForegroundColor = HSSFColor.Grey25Percent.Index;
            style1.FillPattern = FillPattern.SolidForeground;

            return style1;
        }
    }
}
