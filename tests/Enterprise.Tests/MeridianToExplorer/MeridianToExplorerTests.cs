using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Meridian;
using Xunit;

namespace Enterprise.Tests.MeridianToExplorer
{
    public class DTableRulesTests
    {
        [Fact]
        public void SourcePropertyIndexFollowsMappedSourceNameIgnoringCase()
        {
            // A plain column at index 0 and a mapped column at index 1, whose source name differs
            // from its column name.
            var columns = new List<DColumn>
            {
                new DColumn("AMID", DataType.String),
                new MappedDColumn("ExternalId", DataType.String, "CommonPropertySet._DISPLAYNAME"),
            };
            // The lookup goes by source name and ignores case, so the lower-case display name
            // still finds index 1.
            Assert.Equal(1, columns.GetSourcePropertyIndex("commonpropertyset._displayname"));
            // "ExternalId" is only the mapped column's own name, not a source name, so the lookup
            // that tolerates misses returns -1.
            Assert.Equal(-1, columns.GetSourcePropertyIndexIfAvailable("ExternalId"));
            // The table's strict lookup throws ArgumentException for an unknown name instead of
            // returning -1.
            Assert.Throws<ArgumentException>(() => new DTable(columns).GetSourcePropertyIndex("Missing"));
        }

        [Fact]
        public void CalculatedColumnIsFilledForEveryRecordAndSetColumnsDropsRecords()
        {
            var table = new DTable(new[] { new DColumn("AMID", DataType.String) });
            table.AppendRecords(new[] { new DRecord(new object[] { "a" }), new DRecord(new object[] { "bb" }) });
            // The calculated value is appended to each existing record, so "bb" gets 2 as its last
            // value.
            table.AddCalculatedColumnWithValues(new DColumn("Length", DataType.Int32), r => r.GetStringValue(0).Length);
            Assert.Equal(new object[] { "bb", 2 }, table.DataRecords[1].Values.ToArray());

            // Replacing the columns leaves the table with no records, since the old values no
            // longer fit the new schema.
            table.SetColumns(new[] { new DColumn("X", DataType.String) });
            Assert.Equal(0, table.RowCount);
        }
    }

    public class BulkCopyColumnTests
    {
        /// <summary>The bulk copy fills the mapped and plain columns of a staging table from the source names, never its null columns.</summary>
        [Fact]
        public void BulkCopyLeavesOutNullColumnsAndMapsPlainOnesToThemselves()
        {
            // The first argument is null because the test reads only TargetTableColumns.
            var copy = new FenveTor.MeridianToExplorer.Sql.SqlBcBulkCopy(null, new DColumn[]
            {
                new MappedDColumn("ExternalID", DataType.String, "AMID"),
                new NullDColumn("ID", DataType.Int),
                new DColumn("ContentType", DataType.Int),
            });
            // The mapped column takes its source "AMID" and the plain column maps to its own name.
            // The NullDColumn "ID" is left out, and the input order is kept.
            Assert.Equal(new[] { "AMID>ExternalID", "ContentType>ContentType" },
                copy.TargetTableColumns.Select(c => c.SourcePropertyName + ">" + c.ColumnName));
        }
    }

    public class ExportDataFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps parallel or repeated runs apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "m2e-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check is needed because a test may end before anything has created the
            // folder.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>A data file as the exporter writes it is found, dated and read back whole by the importer's calls.</summary>
        [Fact]
        public void DataFileWrittenByExporterIsFoundAndReadBack()
        {
            var vault = new MeridianSpecification { DataStore = "Vault_1", Server = "127.0.0.1" };
            // The file is number 1 of 2, and that number is part of the file name checked below.
            var data = new ExplorerSyncData { ExportStartTime = 636000000000000000, FileNumber = 1, TotalNumberOfFiles = 2 };
            data.Settings.PublishJobName = "Sync job";
            data.Source.MeridianVault = vault;
            data.ObsoleteFsObjects.Add("{OLD}");
            data.DocumentData.PropertiesPerDocument.SetColumns(new[] { new DColumn("AMID", DataType.String), new DColumn("_FTUPDATED", DataType.Ticks) });
            data.DocumentData.PropertiesPerDocument.AppendRecord(new DRecord(new object[] { "{D1}", 5L }));

            // WriteToFile returns the path it wrote, and the assertions below compare against that
            // path.
            var path = data.WriteToFile(_folder);
            // Another job's file in the same folder is not taken.
            File.WriteAllText(FileHelper.GetFilePathOfDataFile(_folder, 1, "Other", vault, 0), "x");

            // Only files of "Sync job" for this vault are listed, so the "Other" file is not among
            // them.
            var files = FileHelper.GetAllDataFileNamesFromFolder(_folder, "Sync job", vault, -1);
            Assert.Equal(new[] { path }, files);
            // The name can be rebuilt from start time, job, vault and file number 1, so it carries
            // all four.
            Assert.Equal(path, FileHelper.GetFilePathOfDataFile(_folder, data.ExportStartTime, "Sync job", vault, 1));
            // The start ticks are parsed back out of the file name.
            Assert.Equal(data.ExportStartTime, FileHelper.ExportedDateFromFileName(path));

            var read = ExplorerSyncData.LoadFromFile(path);
            // The vault reads back as DataStore@Server.
            Assert.Equal("Vault_1@127.0.0.1", read.Source.MeridianVault.ToString());
            Assert.Equal(new[] { "{OLD}" }, read.ObsoleteFsObjects);
            var table = read.DocumentData.PropertiesPerDocument;
            // The Ticks column comes back as the Int64 5 it was written with.
            Assert.Equal(5L, table.DataRecords[0].GetInt64Value(table.GetSourcePropertyIndex("_FTUPDATED"), 0));
        }
    }

    public class ExporterBaselineTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "m2e-" + Guid.NewGuid().ToString("N"));
        private readonly MeridianSpecification _vault = new MeridianSpecification { DataStore = "Vault", Server = "127.0.0.1" };
        private readonly ExplorerSpecification _repository = new ExplorerSpecification { Name = "Repo" };
        /// <summary>
        /// DataFolder points at the temp folder, so every baseline these tests write goes under it.
        /// </summary>
        private readonly MeridianDmsSettings _settings;

        public ExporterBaselineTests()
        {
            _settings = new MeridianDmsSettings();
            _settings.ExplorerSync.DataFolder = _folder;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Helper: creates the baseline at 1000 ticks, then adds one retry item per ID and a
        /// running export with the two pending documents P1 and P2, and saves it again.
        /// </summary>
        private void WriteBaselineWithFailures(params string[] failedIds)
        {
            // When no baseline exists yet, UpdateBaseline creates one that ReadFromFile can load.
            MeridianExporter.UpdateBaseline(_settings, "Job", _vault, "Repo", 1000);
            var folder = MeridianExporter.GetOutputFolder(_settings, "Repo");
            var baseline = ExplorerSyncBaseline.ReadFromFile(folder, "Job", _vault, "Repo");
            baseline.DocumentsToBeRetried.AddRange(failedIds.Select(id => new IncrementalPublishingItem { ItemId = id }));
            baseline.RunningExport = new RunningExport { PendingDocuments = new List<string> { "P1", "P2" } };
            baseline.WriteToFile(folder);
        }

        [Fact]
        public void SyncStatusReadsBaselineCounts()
        {
            WriteBaselineWithFailures("F1", "F2", "F3");
            // The expected counts trace back to the helper: last sync is 1000, running is the 2
            // pending documents, failed is the 3 retry items.
            MeridianExporter.GetSyncStatus(_settings, "Job", _vault, _repository, out var lastSync, out var running, out var failed);
            Assert.Equal(1000, lastSync);
            Assert.Equal(2, running);
            Assert.Equal(3, failed);
        }

        [Fact]
        public void UpdateBaselineDropsRunningExportAndOnlyLowersFullBaseline()
        {
            WriteBaselineWithFailures("F1");
            // A later update at 2000 clears the running export and the retries. Last-completed
            // moves to 2000, while the full baseline stays at the lower 1000.
            MeridianExporter.UpdateBaseline(_settings, "Job", _vault, "Repo", 2000);
            var baseline = ExplorerSyncBaseline.ReadFromFile(MeridianExporter.GetOutputFolder(_settings, "Repo"), "Job", _vault, "Repo");
            Assert.Null(baseline.RunningExport);
            Assert.Empty(baseline.DocumentsToBeRetried);
            Assert.Equal(2000, baseline.LastCompletedExportBaseline);
            Assert.Equal(1000, baseline.FullExportBaseline);

            // A baseline time later than now is refused.
            Assert.Throws<ArgumentException>(() => MeridianExporter.UpdateBaseline(_settings, "Job", _vault, "Repo", DateTime.UtcNow.AddDays(1).Ticks));
        }

        [Fact]
        public void FailedItemsArePagedAndRemovedIgnoringCase()
        {
            WriteBaselineWithFailures("F1", "F2", "F3");
            // Page 1 with size 2 skips F1 and F2, so pages count from zero, while total still
            // reports all 3 items.
            var page = MeridianExporter.GetBaselineFailedItems(_settings, "Job", _vault, "Repo", 1, 2, out var total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { "F3" }, page.Select(p => p.ItemId));

            // "f2" removes "F2" because IDs are compared ignoring case.
            MeridianExporter.UpdateBaselineRemoveFailedItems(_settings, "Job", _vault, "Repo", new List<string> { "f2" });
            // With page 0 and size 0 the call returns every item that is left.
            var rest = MeridianExporter.GetBaselineFailedItems(_settings, "Job", _vault, "Repo", 0, 0, out total);
            Assert.Equal(new[] { "F1", "F3" }, rest.Select(p => p.ItemId));
        }

        /// <summary>A single-document export takes only the document asked for, not the saved interrupted full export.</summary>
        [Fact]
        public void SingleDocumentExportDoesNotResumeSavedFullExport()
        {
            string documentId;
            using (var repository = new FenveTor.IxvoRa.Meridian.Server.BCRepository("Meridian", "127.0.0.1"))
            {
                // The folder name is made unique so that repeated runs do not clash in the vault.
                documentId = repository.Root.NewFolder("Single " + Guid.NewGuid().ToString("N")).NewDocument(null).ID;
                repository.Commit();
            }
            var data = new ExplorerSyncData { ExportStartTime = DateTime.UtcNow.Ticks };
            data.Settings.PublishJobName = "Job";
            data.Source.MeridianVault = new MeridianSpecification { DataStore = "Meridian", Server = "127.0.0.1" };
            // The saved export was interrupted at file 1 of 2 with P1 pending; a resume would pick
            // P1 up.
            var baseline = new ExplorerSyncBaseline { JobName = "Job", DatastoreName = "Meridian",
                RunningExport = new RunningExport { ExportStartTime = 1000, FileNumber = 1, TotalNumberOfFiles = 2, PendingDocuments = new List<string> { "P1" } } };
            Directory.CreateDirectory(_folder);
            // A data file of that saved export exists, so the only thing that keeps the export
            // from resuming is the single-document argument.
            File.WriteAllText(FileHelper.GetFilePathOfDataFile(_folder, 1000, baseline, 0), "x");

            // LoadPendingDocuments is private, so it is reached by reflection; documentId is its
            // last argument.
            typeof(MeridianExporter).GetMethod("LoadPendingDocuments", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new MeridianExporter(_settings, null, null, null, null), new object[] { _folder, data, baseline, 100, 0, null, documentId });
            // The pending list now holds only the requested document, and P1 is gone.
            Assert.Equal(new[] { documentId }, baseline.RunningExport.PendingDocuments);
        }

        [Fact]
        public void DeleteBaselineKeepsBackup()
        {
            WriteBaselineWithFailures();
            MeridianExporter.DeleteBaseline(_settings, "Job", _vault, "Repo");
            var folder = MeridianExporter.GetOutputFolder(_settings, "Repo");
            // After the delete, ReadFromFile returns null.
            Assert.Null(ExplorerSyncBaseline.ReadFromFile(folder, "Job", _vault, "Repo"));
            // Exactly one backup file with the .blback extension is left behind.
            Assert.Single(Directory.GetFiles(folder, "*.blback"));
        }
    }

    public class ProjectCopyRelationTests
    {
        /// <summary>Once one duplicate of a relation is unreleased, the merged relation stays unreleased with no release revision.</summary>
        [Fact]
        public void UnreleasedDuplicateLeavesMergedRelationUnreleased()
        {
            // Builds one relation; only a released relation carries the release revision "R".
            Func<bool, FenveTor.MeridianToExplorer.Meridian.Readers.MasterProjectCopyRelation> relation = released => new FenveTor.MeridianToExplorer.Meridian.Readers.MasterProjectCopyRelation
                { MasterId = "M", ProjectCopyId = "P", IsReleased = released, MasterReleaseRevisionId = released ? "R" : null };
            // Three duplicates of the same pair merge into one relation, even though two of them
            // are released.
            var merged = Assert.Single(FenveTor.MeridianToExplorer.Meridian.Readers.MasterProjectCopyRelation.MergeDuplicateRelations(new[] { relation(true), relation(false), relation(true) }));
            // Values come in the order project copy, master, two empty fields, released flag; a
            // single unreleased duplicate makes the merged relation false.
            Assert.Equal(new object[] { "P", "M", null, null, false }, merged.Values);
        }
    }

    public class VaultExportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "m2e-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>The exporter's folder read of the stand-in vault goes to a data file that the importer's calls read back.</summary>
        [Fact]
        public void FoldersExportedFromVaultAreReadBackFromDataFile()
        {
            string parentId, childId;
            using (var repository = new FenveTor.IxvoRa.Meridian.Server.BCRepository("Meridian", "127.0.0.1"))
            {
                var parent = repository.Root.NewFolder("Export " + Guid.NewGuid().ToString("N"));
                parentId = parent.ID;
                childId = parent.NewFolder("Area 10").ID;
            }
            var data = new ExplorerSyncData { ExportStartTime = DateTime.UtcNow.Ticks };
            data.Settings.PublishJobName = "Sync job";
            data.Source.MeridianVault = new MeridianSpecification { DataStore = "Meridian", Server = "127.0.0.1" };
            data.Source.MeridianVaultSettings = new VaultRegSettingsData();
            data.Source.Configuration = new MeridianVaultConfiguration();
            // Default settings are used, and the other dependencies are null because the folder
            // export does not need them here.
            var exporter = new MeridianExporter(new MeridianDmsSettings(), null, null, null, null);
            // ExportFoldersAndProjects is private and is invoked by reflection, filling
            // data.FolderTable.
            typeof(MeridianExporter).GetMethod("ExportFoldersAndProjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(exporter, new object[] { data, null, true });

            var read = ExplorerSyncData.LoadFromFile(data.WriteToFile(_folder));
            var table = read.FolderTable;
            // The child folder's record is found by its AMID.
            var child = table.DataRecords.Single(r => r.GetStringValue(table.GetSourcePropertyIndex("AMID")) == childId);
            Assert.Equal("Area 10", child.GetStringValue(table.GetSourcePropertyIndex("CommonPropertySet._DISPLAYNAME")));
            // The child's record stores the parent's ID under this source property.
            Assert.Equal(parentId, child.GetStringValue(table.GetSourcePropertyIndex("*XC4800880716f11d1b47b000000000000%")));
            // The vault root is exported as well, and its record is found by CLSID "ROOT".
            Assert.Contains(table.DataRecords, r => r.GetStringValue(table.GetSourcePropertyIndex("CLSID")) == "ROOT");

            // An incremental run lists a document deleted in the vault after its baseline as obsolete, not the folder kept.
            using (var repository = new FenveTor.IxvoRa.Meridian.Server.BCRepository("Meridian", "127.0.0.1"))
            {
                var parent = (FenveTor.IxvoRa.Meridian.Server.BCFolder)repository.GetFSObject(parentId);
                string documentId = parent.NewDocument(null).ID;
                // The baseline is taken after the document exists and before it is deleted, so the
                // deletion falls after the baseline.
                DateTime baseline = repository.ServerTime;
                parent.DeleteFSObjectWithID(documentId);
                System.Threading.Thread.Sleep(200);
                // The query lists objects deleted since the baseline, so it contains the document
                // and not the folder that still exists.
                var obsolete = FenveTor.MeridianToExplorer.Meridian.Readers.DocumentReader.GetObsoleteFSObjects(baseline, repository, 1).ToList();
                Assert.Contains(documentId, obsolete);
                Assert.DoesNotContain(childId, obsolete);
            }
        }
    }

    public class RevisionTableTests
    {
        /// <summary>Stored revisions that a batch supersedes are flagged not latest before the index keeps only latest revisions.</summary>
        [Fact]
        public void SupersededRevisionsAreFlaggedBeforeIndexCleanup()
        {
            var dao = new RecordingDao();
            var category = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document;
            // The proxy stands in for the whole IRepositoryDao, and every call is routed to
            // RecordingDao.Invoke.
            var table = new FenveTor.MeridianToExplorer.Sql.Tables.SqlRevisionTable((IRepositoryDao)dao.GetTransparentProxy(), category);
            table.CreateTempTables();
            var obsolete = new List<int>();
            // The obsolete list starts empty and is filled by Import.
            table.Import(new List<string>(), obsolete);

            // 7 is the single row the fake EXCEPT query returns.
            Assert.Equal(new[] { 7 }, obsolete);
            int flagged = dao.Commands.IndexOf($"UPDATE {category}Revision SET IsLatestRevision=0 WHERE ID=7");
            // The update must exist and come before the index delete: a missing update gives
            // IndexOf -1, which falls outside the range.
            Assert.InRange(flagged, 0, dao.Commands.IndexOf($"DELETE {category}RevisionIndex") - 1);
        }

        /// <summary>Records the commands run; the query for superseded revisions finds revision 7.</summary>
        private sealed class RecordingDao : RealProxy
        {
            /// <summary>
            /// Commands are kept in call order, which the ordering assertion depends on.
            /// </summary>
            public readonly List<string> Commands = new List<string>();

            public RecordingDao() : base(typeof(IRepositoryDao)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // Calls not handled below return the default of their return type: 0 or false for
                // value types, null otherwise.
                object result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                // EnsureTempTableExists returns its second argument. The Except getter returns
                // "EXCEPT", and the reader branch matches on that word to find the
                // superseded-revision query.
                if (call.MethodName == "EnsureTempTableExists") result = call.Args[1];
                else if (call.MethodName == "get_Except") result = "EXCEPT";
                else if (call.MethodName == "Execute")
                {
                    var delete = call.Args[0] as BCDeleteWhereExistsCommandBuilder;
                    // A delete builder is recorded as "DELETE" plus its table name, a string
                    // command as itself, and anything else by its type name.
                    Commands.Add(delete != null ? "DELETE " + delete.DeleteTableName : call.Args[0] as string ?? call.Args[0].GetType().Name);
                }
                else if (call.MethodName == "ExecuteReader" && ((string)call.Args[0]).Contains("EXCEPT"))
                {
                    // A one-row table with ID 7; each row is passed to the callback given as the
                    // second argument.
                    var rows = new DataTable();
                    rows.Columns.Add("ID", typeof(int));
                    rows.Rows.Add(7);
                    using (var reader = rows.CreateDataReader())
                        while (reader.Read()) ((Action<IDataReader>)call.Args[1])(reader);
                }
                // The result is returned with no out arguments, under the caller's call context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
