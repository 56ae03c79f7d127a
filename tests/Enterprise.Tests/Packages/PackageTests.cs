using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.IxvoRa.Meridian.Server;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using Manifest = FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData;

namespace Enterprise.Tests.Packages
{
    public class PackageTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "pkgtest_" + Guid.NewGuid().ToString("N"));

        public PackageTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "content", "docs"));
            File.WriteAllText(Path.Combine(_root, "content", "docs", "A-100.txt"), "pump");
        }

        public void Dispose()
        {
            try { Directory.Delete(_root, true); } catch { }
        }

        private static ImportProfile Profile(string contentAddress)
        {
            var profile = new ImportProfile { ContentSourceAddress = contentAddress };
            profile.KeyMappings = new KeyMappings
            {
                DocumentNumberField = "Document Number",
                RevisionNumberField = "Revision Number",
                DocumentNameField = "Document Name",
                SourcePathField = "Source Path",
            };
            return profile;
        }

        /// <summary>
        /// The scan's first steps: the Excel manifest (written through ManifestIO) loads into
        /// document and reference rows, and the content folder's files are listed from its
        /// file:// address.
        /// </summary>
        [Fact]
        public void ScanReadsExcelManifestAndListsContentFolder()
        {
            var manifest = new Manifest.Package { Name = "P1" };
            var doc = new Manifest.Document { DocumentNumber = "A-100", RevisionNumber = "1", DocumentName = "Pump" };
            doc.Files.Add(new Manifest.File { FilePath = @"docs\A-100.txt", FileKind = Manifest.FileKind.Source });
            doc.Properties.Add(new PropertyValue { Name = "Discipline", Value = "Mech" });
            manifest.Documents.Add(doc);
            manifest.References.Add(new Manifest.Reference { SourceDocumentNumber = "A-100", SourceRevisionNumber = "1", TargetDocumentNumber = "B-200", TargetRevisionNumber = "2", TypeName = "Ref" });

            // A path without an Excel extension is written as .xlsx.
            string path = ManifestIO.WriteManifestToFile(manifest, Path.Combine(_root, "manifest"), true);
            Assert.Equal(".xlsx", Path.GetExtension(path));

            var profile = Profile(new Uri(Path.Combine(_root, "content")).ToString());
            var data = new ImportPackageData();
            data.LoadExcelFile(File.ReadAllBytes(path), profile);

            var row = Assert.Single(data.DocumentRows);
            Assert.Equal("A-100", row.ValueDocumentNumber);
            Assert.Equal("Pump", row.ValueDocumentName);
            Assert.Equal(@"docs\A-100.txt", row.ValueSourceContentPath);
            Assert.Equal("Mech", row.ValueCustom.First(v => v.Name == "Discipline").Value);

            var content = PackageContent.GetInstance(1, profile);
            Assert.IsType<PackageContentUncFolder>(content);
            Assert.True(content.FolderOrArchiveExists("docs"));
            Assert.Equal(new[] { "A-100.txt" }, content.GetAllRelativePaths("docs"));
        }

        /// <summary>
        /// Every filled row of an uploaded workbook is imported: past a missing row, with only its
        /// first cell filled, and with a formula giving a number; the header has a blank column.
        /// </summary>
        [Fact]
        public void UploadedWorkbookImportsEveryFilledRow()
        {
            var book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Documents");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Document Number");
            sheet.GetRow(0).CreateCell(2).SetCellValue("Weight");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("A-1");
            sheet.GetRow(1).CreateCell(2).SetCellFormula("2*3");
            sheet.CreateRow(2).CreateCell(0).SetCellValue("B-2");
            sheet.CreateRow(4).CreateCell(0).SetCellValue("C-3");
            book.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
            var bytes = new MemoryStream();
            book.Write(bytes);

            var data = new ImportPackageData();
            data.LoadExcelFile(bytes.ToArray(), new ImportProfile { KeyMappings = new KeyMappings { DocumentNumberField = "Document Number" } });

            Assert.Equal(new[] { "A-1", "B-2", "C-3" }, data.DocumentRows.Select(r => r.ValueDocumentNumber));
            Assert.Equal(6.0, data.DocumentRows[0].ValueCustom.First(v => v.Name == "Weight").Value);
        }

        /// <summary>
        /// A manifest whose document sheet lacks the profile's document number column is refused.
        /// </summary>
        [Fact]
        public void ManifestWithoutDocumentNumberColumnIsRefused()
        {
            var profile = Profile(null);
            profile.KeyMappings = new KeyMappings { DocumentNumberField = "DocNo" };
            string path = ManifestIO.WriteManifestToFile(new Manifest.Package(), Path.Combine(_root, "empty.xlsx"), true);

            var refused = Assert.Throws<System.Data.DataException>(() => new ImportPackageData().LoadExcelFile(File.ReadAllBytes(path), profile));
            Assert.Contains("document number", refused.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The export of imported documents: the import makes a document with its revision number;
        /// the export's change state gives that revision number, and the package lock goes on the
        /// document itself (current project copy), and on none where the master has no project copy.
        /// </summary>
        [Fact]
        public void ExportReadsChangeStateAndLocksImportedDocuments()
        {
            string number = "E-" + Guid.NewGuid().ToString("N");
            var user = new EnterpriseUser { DefaultAccountName = "exporter" };
            var row = new ImportPackageDocumentRow { ValueDocumentNumber = number, ValueRevisionNumber = "P2::B", ValueDocumentName = "E-300.txt", ValueSourceContentPath = @"docs/A-100.txt", ValueFileType = "", ValueRenditionContentPath = "", ValueRenditionFormat = "" };
            string id = null;
            using (var importer = new PackageImporter(new MeridianSpecification { DataStore = "Meridian" }, new ImportPackage { ID = 2, Name = "P2" }, Profile(null), user, Path.Combine(_root, "content")))
            {
                importer.ImportRevision(DocumentImportAction.ImportAsNew, ref id, new List<Tuple<string, ImportPackageReferenceRow>>(), new List<ImportPackageDocumentRow>(), row, "\\Package " + number,
                    out var audit, out var performed, out var skipped, out var feedback);
                importer.CommitChanges();
            }
            string globalID;
            using (var repository = new BCRepository("Meridian"))
            {
                globalID = repository.GetFSObject(id).GlobalID;
            }

            var exporter = new PackageExporter(new MeridianContext { Vault = "Meridian", Server = "", ProjectID = "" }, user, 2);
            var state = Assert.Single(exporter.GetDocumentChangeState(new List<string> { globalID }));
            Assert.Equal("B", state.RevisionNumber);

            exporter.LockDocumentForPackage(globalID, "$PKG\\2", "P2", false, false, true, true);
            using (var repository = new BCRepository("Meridian"))
            {
                Assert.Null(repository.LoadPropertyValue(repository.GetFSObject(id), "AMDocumentPropertySet._DOCLOCKID"));
            }
            exporter.LockDocumentForPackage(globalID, "$PKG\\2", "P2", true, false, true, true);
            using (var repository = new BCRepository("Meridian"))
            {
                var document = repository.GetFSObject(id);
                Assert.Equal("$PKG\\2", repository.LoadPropertyValue(document, "AMDocumentPropertySet._DOCLOCKID"));
                Assert.Equal("P2", repository.LoadPropertyValue(document, "AMDocumentPropertySet._LOCKPACKNAME"));
            }
            // The lock is written with change detection off: the document is not changed by it.
            Assert.Equal(state.Modified, Assert.Single(exporter.GetDocumentChangeState(new List<string> { globalID })).Modified);
        }

        /// <summary>
        /// Imports a package row as a new document into the stand-in vault, with its content from
        /// the package's content folder, which the document then holds, and its reference row's
        /// reference to another document of the vault.
        /// </summary>
        [Fact]
        public void ImportRevisionCreatesDocumentInVault()
        {
            var profile = Profile(null);
            var vault = new MeridianSpecification { DataStore = "Meridian" };
            var user = new EnterpriseUser { DefaultAccountName = "tester" };
            var row = new ImportPackageDocumentRow { ValueDocumentNumber = "A-100", ValueDocumentName = "A-100.txt", ValueSourceContentPath = @"docs/A-100.txt", ValueFileType = "", ValueRenditionContentPath = "", ValueRenditionFormat = "" };
            string target, refType = "Ref " + Guid.NewGuid().ToString("N");
            using (var repository = new BCRepository("Meridian"))
            {
                repository.Environment.NewDocRefType(refType);
                target = repository.Root.NewFolder("Target " + Guid.NewGuid().ToString("N")).NewDocument(null).ID;
                repository.Commit();
            }
            var references = new List<Tuple<string, ImportPackageReferenceRow>> { Tuple.Create(target, new ImportPackageReferenceRow { ReferenceName = "Pump", ReferenceType = refType }) };

            string id = null;
            using (var importer = new PackageImporter(vault, new ImportPackage { ID = 1, Name = "P1" }, profile, user, Path.Combine(_root, "content")))
            {
                importer.ImportRevision(DocumentImportAction.ImportAsNew, ref id, references, new List<ImportPackageDocumentRow>(), row, "\\Package P1",
                    out var audit, out var performed, out var skipped, out var feedback);
                // Without a file type in the row, it is named after the document name's extension.
                Assert.Equal("TXT File", importer.Repository.LoadPropertyValue(importer.Repository.GetFSObject(id), "AMFSObjectPropertySet._FILETYPE"));
                importer.CommitChanges();

                Assert.Equal(DocumentImportAction.ImportAsNew, performed);
                Assert.Equal(AuditActionType.Packaged_imported_as_is, audit.Records[0].ActionType);
            }

            using (var repository = new BCRepository("Meridian"))
            {
                var document = repository.GetFSObject(id);
                Assert.Equal("\\Package P1\\A-100.txt", document.Path);
                // The content file "pump" is the document's content.
                Assert.Equal(4, document.Size);
                var reference = Assert.Single(((BCDocument)document).GetDocReferences());
                Assert.Equal(new[] { target, "Pump" }, new[] { reference.Destination.ID, reference.DisplayName });
            }
        }

        /// <summary>
        /// A second package brings a new revision of the same document numbers: the scan's lookup
        /// finds each document of the first import by its number property and the row's document type
        /// within the import folder (a blank number finds the one whose number is empty), and the
        /// import revises it with the new content. A document locked by its project copy, which is
        /// locked for a package, is found as that copy.
        /// </summary>
        [Fact]
        public void SecondImportFindsThePreviousDocumentsByNumberAndRevisesThem()
        {
            var vault = new MeridianSpecification { DataStore = "Meridian" };
            var user = new EnterpriseUser { DefaultAccountName = "tester" };
            string folder = "\\Package " + Guid.NewGuid().ToString("N");
            string[] numbers = { "A-" + Guid.NewGuid().ToString("N"), "B-" + Guid.NewGuid().ToString("N"), "" };
            File.WriteAllText(Path.Combine(_root, "content", "docs", "rev2.txt"), "pump, rev 2");
            string type = "Sheet " + Guid.NewGuid().ToString("N");
            using (var repository = new BCRepository("Meridian"))
            {
                // The rows name a type of their own; a document of another type with the first number is not theirs.
                repository.Environment.NewDocumentType(type);
                repository.SavePropertyValue(repository.Root.NewFolder(folder.Substring(1)).NewDocument(null), "Custom.DocumentNumber", numbers[0]);
                repository.Commit();
            }
            Func<int, string, string, ImportPackageDocumentRow> row = (i, revision, content) =>
            {
                var r = new ImportPackageDocumentRow { ValueDocumentType = type, ValueDocumentNumber = numbers[i], ValueRevisionNumber = revision, ValueDocumentName = "Doc" + i + ".txt", ValueSourceContentPath = content, ValueFileType = "", ValueRenditionContentPath = "", ValueRenditionFormat = "" };
                // The scan maps the document number to the vault's number property.
                r.ValueCustom.Add(new PropertyValue("Custom.DocumentNumber", numbers[i]));
                return r;
            };

            var ids = new string[numbers.Length];
            using (var importer = new PackageImporter(vault, new ImportPackage { ID = 1, Name = "P1" }, Profile(null), user, Path.Combine(_root, "content")))
            {
                for (int i = 0; i < numbers.Length; i++)
                    importer.ImportRevision(DocumentImportAction.ImportAsNew, ref ids[i], new List<Tuple<string, ImportPackageReferenceRow>>(), new List<ImportPackageDocumentRow>(), row(i, "1", "docs/A-100.txt"), folder,
                        out var audit, out var performed, out var skipped, out var feedback);
                importer.CommitChanges();
            }
            // The first document is locked for an earlier package, as the export does.
            var exporter = new PackageExporter(new MeridianContext { Vault = "Meridian", Server = "", ProjectID = "" }, user, 1);
            string globalID;
            using (var repository = new BCRepository("Meridian"))
                globalID = repository.GetFSObject(ids[0]).GlobalID;
            exporter.LockDocumentForPackage(globalID, "$PKG\\1", "P1", true, false, true, true);
            var before = exporter.GetDocumentChangeState(new List<string> { globalID })[0];

            using (var importer = new PackageImporter(vault, new ImportPackage { ID = 2, Name = "P2" }, Profile(null), user, Path.Combine(_root, "content")))
            {
                for (int i = 0; i < numbers.Length; i++)
                {
                    string id = importer.FindDocumentByDocumentNumber(numbers[i], "Custom.DocumentNumber", folder, string.Empty, type, out string path);
                    Assert.Equal(ids[i], id);
                    Assert.Equal(folder + "\\Doc" + i + ".txt", path);
                    importer.ImportRevision(DocumentImportAction.ConvertToRevision, ref id, new List<Tuple<string, ImportPackageReferenceRow>>(), new List<ImportPackageDocumentRow>(), row(i, "2", "docs/rev2.txt"), folder,
                        out var audit, out var performed, out var skipped, out var feedback);
                    Assert.Equal(DocumentImportAction.ConvertToRevision, performed);
                }
                importer.CommitChanges();
            }

            using (var repository = new BCRepository("Meridian"))
            {
                // Each document now holds the new revision's content.
                Assert.All(ids, id => Assert.Equal(11, repository.GetFSObject(id).Size));
                // The revision cleared the package lock.
                var first = (BCDocument)repository.GetFSObject(ids[0]);
                Assert.Null(first.LockID);
                Assert.Null(repository.LoadPropertyValue(first, "AMDocumentPropertySet._LOCKPACKNAME"));
            }
            // The change state gives the time of the revision.
            var after = exporter.GetDocumentChangeState(new List<string> { globalID })[0];
            Assert.True(after.Modified > before.Modified && after.FTUpdated > before.FTUpdated);

            string copyID;
            using (var repository = new BCRepository("Meridian"))
            {
                var copy = repository.Root.NewFolder("Project " + Guid.NewGuid().ToString("N")).NewDocument(null);
                copy.LockID = "$PKG\\3";
                copyID = copy.ID;
                ((BCDocument)repository.GetFSObject(ids[1])).LockID = "$PRJ\\" + copyID;
                repository.Commit();
            }
            using (var importer = new PackageImporter(vault, new ImportPackage { ID = 3, Name = "P3" }, Profile(null), user, Path.Combine(_root, "content")))
            {
                Assert.Equal(copyID, importer.FindDocumentByDocumentNumber(numbers[1], "Custom.DocumentNumber", folder, string.Empty, type, out string path));
                using (var repository = new BCRepository("Meridian"))
                    Assert.Equal(repository.GetFSObject(copyID).Path, path);
            }
        }

        /// <summary>
        /// Deriving a new version of a document locked for a package first commits its unlock and
        /// starts a fresh repository; the import helper then works on that repository too. (The
        /// stand-in vault keeps no versions, so the derive itself is refused.)
        /// </summary>
        [Fact]
        public void DeriveOfADocumentLockedForAPackageWorksOnTheFreshRepository()
        {
            var row = new ImportPackageDocumentRow { ValueDocumentNumber = "D-1", ValueDocumentName = "D-1.txt", ValueSourceContentPath = @"docs/A-100.txt", ValueFileType = "", ValueRenditionContentPath = "", ValueRenditionFormat = "" };
            string id = null;
            using (var importer = new PackageImporter(new MeridianSpecification { DataStore = "Meridian" }, new ImportPackage { ID = 4, Name = "P4" }, Profile(null), new EnterpriseUser { DefaultAccountName = "tester" }, Path.Combine(_root, "content")))
            {
                importer.ImportRevision(DocumentImportAction.ImportAsNew, ref id, new List<Tuple<string, ImportPackageReferenceRow>>(), new List<ImportPackageDocumentRow>(), row, "\\Package " + Guid.NewGuid().ToString("N"),
                    out var audit, out var performed, out var skipped, out var feedback);
                ((BCDocument)importer.Repository.GetFSObject(id)).LockID = "$PKG\\4";

                Assert.IsType<PackageImporterException>(Record.Exception(() => importer.ImportRevision(DocumentImportAction.DeriveNewVersion, ref id, new List<Tuple<string, ImportPackageReferenceRow>>(), new List<ImportPackageDocumentRow>(), row, null,
                    out var audit2, out var performed2, out var skipped2, out var feedback2)));
                Assert.Same(importer.Repository, importer.Import.Repository);
            }
        }

        /// <summary>
        /// Two importers alive at once each read the document types of their own repository, so
        /// disposing one leaves the types the other holds usable.
        /// </summary>
        [Fact]
        public void EachImporterHoldsTheDocumentTypesOfItsOwnRepository()
        {
            var vault = new MeridianSpecification { DataStore = "Meridian" };
            var user = new EnterpriseUser { DefaultAccountName = "tester" };
            using (var first = new PackageImporter(vault, new ImportPackage { ID = 1, Name = "P1" }, Profile(null), user, _root))
            using (var second = new PackageImporter(vault, new ImportPackage { ID = 2, Name = "P2" }, Profile(null), user, _root))
            {
                first.GetAllDocumentTypes();
                var types = second.GetAllDocumentTypes();
                first.Dispose();

                Assert.NotEmpty(types);
                Assert.All(types, t => Assert.Same(second.Repository, t.Item3.Repository));
            }
        }

        /// <summary>
        /// The scan finds the target project of a row by the project-number property of its folder;
        /// a number that no folder holds, or that several hold, is refused.
        /// </summary>
        [Fact]
        public void FindTargetProjectFindsTheFolderWithTheProjectNumber()
        {
            string number = "P-" + Guid.NewGuid().ToString("N");
            string target;
            using (var repository = new BCRepository("Meridian"))
            {
                BCFolder projects = repository.Root.NewFolder("Projects " + number);
                BCFolder plant = projects.NewFolder("Plant");
                repository.SavePropertyValue(plant, "Custom.ProjectNumber", number);
                repository.SavePropertyValue(projects.NewFolder("Old plant"), "Custom.ProjectNumber", number + "-2");
                repository.SavePropertyValue(projects.NewFolder("New plant"), "Custom.ProjectNumber", number + "-2");
                target = plant.ID;
                repository.Commit();
            }

            using (var importer = new PackageImporter(new MeridianSpecification { DataStore = "Meridian" }, new ImportPackage { ID = 1, Name = "P1" }, Profile(null), new EnterpriseUser { DefaultAccountName = "tester" }, _root))
            {
                Assert.Equal(target, importer.FindTargetProject("Custom.ProjectNumber", " " + number + " "));

                var several = Assert.Throws<PackageImporterException>(() => importer.FindTargetProject("Custom.ProjectNumber", number + "-2"));
                Assert.Equal(ImportSkipped.TargetProjectNotFound, several.ImportSkippedReason);
                Assert.StartsWith("2 target projects found", several.Message);
                var none = Assert.Throws<PackageImporterException>(() => importer.FindTargetProject("Custom.ProjectNumber", number + "-3"));
                Assert.Equal(ImportSkipped.TargetProjectNotFound, none.ImportSkippedReason);
                Assert.StartsWith("Cannot find target project", none.Message);
            }
        }
    }
}
