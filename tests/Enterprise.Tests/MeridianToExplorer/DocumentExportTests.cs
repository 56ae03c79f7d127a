using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Meridian;
using FenveTor.MeridianToExplorer.Meridian.Readers;
using FenveTor.MeridianToExplorer.Meridian.Support;
using Xunit;

namespace Enterprise.Tests.MeridianToExplorer
{
    public class DocumentExportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "m2e-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The exporter's document read: the documents changed in the stand-in vault are found by
        /// its change query, read by the parallel reader through a stored property collection, and
        /// go to the data file with their names. The vault is the whole process's, so only this
        /// test's two documents are looked at among those found: the one changed since the time
        /// asked, not the one made before it. The reference reader lists the reference between
        /// them from both ends.
        /// </summary>
        [Fact]
        public void DocumentsChangedInVaultAreExportedToDataFile()
        {
            var vault = new MeridianSpecification { DataStore = "Meridian", Server = "127.0.0.1" };
            string earlierId, documentId, refTypeId;
            DateTime since;
            using (var repository = new BCRepository(vault.DataStore, vault.Server))
            {
                var folder = repository.Root.NewFolder("Export " + Guid.NewGuid().ToString("N"));
                earlierId = folder.NewDocument(null).ID;
                var refType = repository.Environment.NewDocRefType("Ref " + Guid.NewGuid().ToString("N"));
                refTypeId = refType.ID;
                repository.Commit();
                Thread.Sleep(20);
                since = repository.ServerTime.ToUniversalTime();
                Thread.Sleep(20);
                var document = folder.NewDocument(null);
                document.DisplayName = "P-101.dwg";
                documentId = document.ID;
                document.NewDocRef(earlierId, refType).DisplayName = "Pump";
                repository.Commit();
            }
            var data = new ExplorerSyncData { ExportStartTime = DateTime.UtcNow.Ticks };
            data.Settings.PublishJobName = "Sync job";
            // The document has no content; the exporter's setting lets it go without.
            data.Settings.IgnoreMissingStreams = true;
            data.Source.MeridianVault = vault;
            data.Source.MeridianVaultSettings = new VaultRegSettingsData();
            // The vault's configuration: its one document type, the vault's default.
            data.Source.Configuration = new MeridianVaultConfiguration { DocumentTypes = new List<DmsMetaDataDefinition> { new DmsMetaDataDefinition("Document") }, DocumentReferenceTypesNamesByID = { { refTypeId, "Xref" } } };
            data.Settings.Mappings = new List<MetaDataMapCollection> { new MetaDataMapCollection { MapCategory = MetadataCategory.Document }, new MetaDataMapCollection { MapCategory = MetadataCategory.Asset } };
            CombinedDocumentReader.SetDocumentDataColumns(data, new List<DmsMetaDataDefinition>(), new List<DmsMetaDataDefinition>());
            MeridianUtils.CreateStoredPropertyDefCollection(vault.DataStore, vault.Server, MeridianExporter.CustomDocumentProperties_StoredPropertyDefCollectionName,
                DocumentVersionedPropertiesReader.ColumnsReadFromTableView.Select(p => new DmsMetaDataDefinition(p.ColumnName)).ToList());

            List<string> ids;
            using (var repository = new BCRepository(vault.DataStore, vault.Server))
            {
                ids = DocumentReader.GetModifiedDocuments(since, "", repository, 1).Where(id => id == earlierId || id == documentId).ToList();
            }
            Assert.Equal(new[] { documentId }, ids);
            var log = new ParallelDocumentReader(new WorkerInput(data, Guid.NewGuid()) { CustomPropertyNames = new List<string>() }, (a, b, c, d) => { }, new CancellationTokenSource(), 1)
                .ReadDocuments(ids, data);
            Assert.Empty(log.GetFailedDocumentIds());

            var read = ExplorerSyncData.LoadFromFile(data.WriteToFile(_folder)).DocumentData;
            var table = read.PropertiesPerDocument;
            var row = Assert.Single(table.DataRecords);
            Assert.Equal(documentId, row.GetStringValue(table.GetSourcePropertyIndex("AMID")));
            Assert.Equal("P-101.dwg", row.GetStringValue(table.GetSourcePropertyIndex("CommonPropertySet._DISPLAYNAME")));
            // Source and destination with their versions, type name, name; the other end reads it as incoming.
            var outgoing = Assert.Single(read.ReferencesPerRevision.DataRecords).Values.Take(6).Select(Convert.ToString).ToList();
            Assert.Equal(new[] { documentId, earlierId, "Xref", "Pump" }, new[] { outgoing[0], outgoing[2], outgoing[4], outgoing[5] });
            Assert.All(outgoing, Assert.NotEmpty);
            var incoming = new List<DRecord>();
            using (var repository = new BCRepository(vault.DataStore, vault.Server))
                new DocumentReferenceReader(data.Source.Configuration).Read(earlierId, null, (BCDocument)repository.GetFSObject(earlierId), incoming);
            Assert.Equal(outgoing, Assert.Single(incoming).Values.Take(6).Select(Convert.ToString));
        }
    }
}
