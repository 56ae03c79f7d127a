/*
 * Holds one NPOI workbook and three sheet trackers: the document sheet, a source reference sheet
 * and a target reference sheet. Scan results and import details go to the document sheet first,
 * and to both reference sheets when its document row is not found. GetExcelFileBytes formats the
 * sheets and serialises the workbook to bytes.
 */
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.IO;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using MISC = FenveTor.EnterpriseService.Common;

namespace FenveTor.EnterpriseService.Packages.Support {
    #region PackageExcelFile [PUBLIC]

    public class PackageExcelFile {

        /// <summary>
        /// Writes through a tracker succeed only after it has a sheet name and columns, set by
        /// NewSheet with PrepareSheetDetails or by CloneSheet.
        /// </summary>
        public ExcelSheetData docSheet   = new ExcelSheetData();
        public ExcelSheetData refSheetSrc = new ExcelSheetData();
        public ExcelSheetData refSheetTrg = new ExcelSheetData();

        public PackageExcelFile() {
            this.NewFile(null);
        }

        /// <summary>
        /// Only docSheet is reset here; refSheetSrc and refSheetTrg keep their sheet names, columns
        /// and row caches.
        /// </summary>
        public void NewFile(IWorkbook workBook = null) {
            this.WorkBook = workBook;
            this.docSheet.NewSheet(null);
        }

        public void SetDocScanResult(string docNumber, string revNumber, ImportSkipped scanResult) {
            if (this.WorkBook == null)
                return;
            // A true result stops here; otherwise the same value goes to both reference sheets,
            // each of which skips documents it cannot find.
            if (this.docSheet.SetDocScanResult(this.WorkBook, docNumber, revNumber, scanResult))
                return;
            this.refSheetSrc.SetDocScanResult(this.WorkBook, docNumber, revNumber, scanResult);
            this.refSheetTrg.SetDocScanResult(this.WorkBook, docNumber, revNumber, scanResult);
        }

        public void SetDocImportDetails(string docNumber, string revNumber, List<string> details) {
            if (this.WorkBook == null)
                return;
            if (this.docSheet.SetDocImportDetails(this.WorkBook, docNumber, revNumber, details))
                return;
            this.refSheetSrc.SetDocImportDetails(this.WorkBook, docNumber, revNumber, details);
            this.refSheetTrg.SetDocImportDetails(this.WorkBook, docNumber, revNumber, details);
        }

        /// <summary>
        /// Only docSheet gets the freeze pane, and only docSheet and refSheetSrc are auto-sized
        /// before writing. Returns null without a workbook; newFile resets state in either case.
        /// </summary>
        public byte[] GetExcelFileBytes(bool newFile = false) {
            byte[] docxBytes = null;
            if (this.WorkBook != null) {
                MemoryStream excelBinary = new MemoryStream();
                this.docSheet.AutoSizeSheetColumns(this.WorkBook);
                this.docSheet.SetAutoFilters(this.WorkBook);
                this.refSheetSrc.AutoSizeSheetColumns(this.WorkBook);
                this.WorkBook.Write(excelBinary);
                docxBytes = excelBinary.ToArray();
            }
            if (newFile) {
                this.NewFile(null);
            }
            return docxBytes;
        }

        public IWorkbook WorkBook { get; private set; }
    }

    #endregion PackageExcelFile [PUBLIC]
}  // namespace FenveTor.EnterpriseService.Packages.Support
