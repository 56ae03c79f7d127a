using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FenveTor.EnterpriseService.Packages.Support {
    /// <summary>
    /// Writes a package manifest as an Excel workbook laid out like the import template
    /// (<see cref="ImportPackageTemplate"/>): a document sheet, one row per document with its
    /// properties as further columns, and a reference sheet.
    /// </summary>
    public class ExcelManifestWriter {
        /// <summary>
        /// Writes the manifest; a path without an .xls or .xlsx extension gets .xlsx.
        /// </summary>
        /// <returns>the path of the written file</returns>
        public string WriteToExcelFile(string filePath, Package manifest) {
            var ext = Path.GetExtension(filePath).ToUpperInvariant();
            if (ext != ".XLS" && ext != ".XLSX") {
                filePath = Path.ChangeExtension(filePath, ".xlsx");
                ext = ".XLSX";
            }

            var template = new ImportPackageTemplate();
            IWorkbook wb = ext == ".XLS" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();

            // Document sheet: the template's fixed columns, then each property name once.
            var fixedColumns = new[] { "Document Number", "Revision Number", "Document Name", "Document Type", "Source Path", "Rendition Path", "GlobalID" };
            var propertyNames = new List<string>();
            foreach (var p in manifest.Documents.SelectMany(d => d.Properties)) {
                if (!fixedColumns.Contains(p.Name, StringComparer.OrdinalIgnoreCase) && !propertyNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                    propertyNames.Add(p.Name);
            }
            var ds = wb.CreateSheet(template.DocumentSheetName);
            WriteRow(ds, 0, fixedColumns.Concat(propertyNames).Cast<object>());
            int r = 1;
            foreach (var d in manifest.Documents) {
                var values = new List<object> {
                    d.DocumentNumber, d.RevisionNumber, d.DocumentName, d.TypeName,
                    d.Files.FirstOrDefault(f => f.FileKind != FileKind.Rendition)?.FilePath,
                    d.Files.FirstOrDefault(f => f.FileKind == FileKind.Rendition)?.FilePath,
                    d.GlobalID
                };
                values.AddRange(propertyNames.Select(n => d.Properties.FirstOrDefault(p => n.Equals(p.Name, StringComparison.OrdinalIgnoreCase))?.Value));
                WriteRow(ds, r++, values);
            }

            // Reference sheet: source and destination document and revision, and the type.
            var rs = wb.CreateSheet(template.ReferenceSheetName);
            WriteRow(rs, 0, template.ReferenceColumns.Select(c => (object)c.Name));
            r = 1;
            foreach (var rf in manifest.References) {
                WriteRow(rs, r++, new object[] { rf.SourceDocumentNumber, rf.SourceRevisionNumber, rf.TargetDocumentNumber, rf.TargetRevisionNumber, rf.TypeName });
            }

            using (var fs = new FileStream(filePath, FileMode.Create)) {
                wb.Write(fs);
            }
            return filePath;
        }

        private static void WriteRow(ISheet sheet, int rowIndex, IEnumerable<object> values) {
            var row = sheet.CreateRow(rowIndex);
            int c = 0;
            foreach (var v in values) {
                var cell = row.CreateCell(c++);
                if (v is DateTime dt)
                    cell.SetCellValue(dt);
                else if (v is bool b)
                    cell.SetCellValue(b);
                else if (v is int || v is long || v is double || v is float || v is decimal)
                    cell.SetCellValue(Convert.ToDouble(v));
                else
                    cell.SetCellValue(v?.ToString() ?? string.Empty);
            }
        }
    }
}
