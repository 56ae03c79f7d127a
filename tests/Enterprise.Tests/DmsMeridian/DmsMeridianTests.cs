using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Dms.Meridian.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Dms.Meridian.Services;
using FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Modules;
using Xunit;
using ExecutionContext = FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext;

namespace Enterprise.Tests.DmsMeridian
{
    /// <summary>
    /// The vault DMS module (009) on the in-memory stand-in vault.
    /// </summary>
    public class DmsMeridianTests
    {
        private static readonly MeridianSpecification Vault = new MeridianSpecification { Name = "Meridian", DataStore = "Meridian", Server = "127.0.0.1" };

        [Fact]
        public void ConfigurationService_ListsTheSubFoldersOfAVaultFolder()
        {
            // The vault is the whole process's: a folder of this test's own.
            string plantName = "Plant " + Guid.NewGuid().ToString("N");
            using (var repository = new BCRepository("Meridian"))
            {
                BCFolder plant = repository.Root.NewFolder(plantName);
                plant.NewFolder("Pumps");
                plant.NewFolder("Valves");
                repository.Commit();
            }

            var service = new BCMeridianConfigurationService();

            Assert.Equal(new[] { "Pumps", "Valves" }, service.GetSubFolderNames(Vault, "\\" + plantName).OrderBy(name => name));
            // A path that names no folder gives an empty ID rather than an error.
            Assert.Equal(string.Empty, service.GetFolderIDFromPath(Vault, "\\No Such Folder"));
        }

        // A sync job from the local file system (the memory source adapter of the Publisher tests)
        // to the vault.
        internal static JobConfiguration SyncJobConfiguration(string name, ExecutionContext context)
        {
            var configuration = new PublishingConfiguration { Name = name, Behavior = PublishBehavior.IncrementalSync, SourceDmsCategory = DmsCategory.LocalFileSystem, TargetDmsCategory = DmsCategory.Meridian };
            var source = new FileSystemSpecification { Name = "src", Category = DmsCategory.LocalFileSystem };
            var temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vaultsync-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(temp);
            return new JobConfiguration(configuration, source, Vault, context, temp);
        }

        [Fact]
        public void SyncPublishJob_TakesTheItemThroughTheVaultTargetAdapter_UpToItsContent()
        {
            using (var job = new PublishJob(SyncJobConfiguration("vault sync", new CustomExecutionContext(new PublishingTaskInput { JobName = "vault sync" })), new RenderingConfiguration[0]))
            {
                job.Initialize(null, null);
                Assert.IsType<TargetAdapter>(job.TargetAdapter);

                var log = new WorkItemLog();
                // A name of its own: no other test's document is at that path of the shared vault.
                string name = "Sync " + Guid.NewGuid().ToString("N") + ".txt";
                var item = new PublishWorkItem(new QueueItem { ItemId = name, DocumentPath = name }, log);
                job.ProcessWorkItem(item);

                // The target adapter finds no document at the path, makes it in the vault and checks
                // it out. Loading its content goes through the vault's client component (a Windows
                // COM server), which is not on this machine, so the item ends there.
                string steps = log.ToString();
                Assert.Contains("The document path '" + name + "' was not found.", steps);
                Assert.Contains("Creating the document '" + name + "' of type 'Document'.", steps);
                Assert.Contains("Checking out the document", steps);
                Assert.Contains("Loading the document content from", steps);
                Assert.Equal(WorkItemStatus.Failed, item.Status);
            }
        }

        [Fact]
        public void TargetAdapter_CopyingCommentsWithoutRevisions_IsInvalid()
        {
            var job = SyncJobConfiguration("comments", new CustomExecutionContext(new PublishingTaskInput { JobName = "comments" }));
            job.Publishing.MerdianAdaptorSettings.CopyRevisions = false;
            job.Publishing.MerdianAdaptorSettings.CopyRevisionsWithComment = true;

            using (var adapter = new TargetAdapter())
            {
                adapter.Initialize(job);
                Assert.False(adapter.Valid);
                Assert.Equal("Copying the revisions is disabled.", adapter.ValidationMessage);
            }
            System.IO.Directory.Delete(job.TemporaryPath, true);
        }

        /// <summary>
        /// The Enterprise Service's vault configuration service, whose vault registrations (kept in
        /// its database) are the stand-in vault while a test sets them.
        /// </summary>
        private sealed class RegisteredVaults : BCMeridianConfigurationService, IMeridianConfiguration
        {
            internal static MeridianSpecification Registered;

            public new List<MeridianSpecification> GetVaultCollection(string server) { return Registered == null ? new List<MeridianSpecification>() : new List<MeridianSpecification> { Registered }; }

            public new DmsSpecification LoadRegisteredSystem(string name, DmsCategory dmsCategory) { return null; }
        }

        /// <summary>
        /// A job's vault source adapter, asked for the items of a global ID, finds the document by a
        /// property filter on the global ID property and lists it before its folders, by their global
        /// IDs. A target DMS job reads a reference between two documents from both ends, one of them
        /// made without a type (as the package import makes them), and gives the item its document's
        /// type.
        /// </summary>
        [Fact]
        public void SourceAdapter_ListsTheDocumentOfARequestedGlobalID()
        {
            string globalID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            string folderName = "Linked " + Guid.NewGuid().ToString("N"), refType = "Ref " + Guid.NewGuid().ToString("N"), docType = "Sheet " + Guid.NewGuid().ToString("N"), id, otherId, otherGlobalID;
            string[] folderIDs;
            using (var repository = new BCRepository("Meridian"))
            {
                BCFolder folder = repository.Root.NewFolder(folderName);
                folderIDs = new[] { folder.GlobalID, repository.Root.GlobalID };
                BCDocument other = folder.NewDocument(null);
                other.GlobalID = otherGlobalID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
                BCDocument document = folder.NewDocument(repository.Environment.NewDocumentType(docType));
                document.GlobalID = globalID;
                id = document.ID;
                otherId = other.ID;
                document.NewDocRef(otherId, repository.Environment.NewDocRefType(refType));
                repository.Commit();
            }

            if (!Wcf.Catalog.EnlistedServices.Contains(typeof(RegisteredVaults)))
                Wcf.Catalog.EnlistService(typeof(RegisteredVaults));
            RegisteredVaults.Registered = Vault;
            string previousDataPath = AppConfigManager.DataPath;
            // The adapter keeps its publisher settings in the data folder.
            string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vault-source-" + Guid.NewGuid().ToString("N"));
            AppConfigManager.DataPath = dataPath;
            try
            {
                var job = new JobConfiguration(new PublishingConfiguration { Name = "by global ID", SourceDmsCategory = DmsCategory.Meridian, TargetDmsCategory = DmsCategory.LocalFileSystem },
                    Vault, new FileSystemSpecification { Name = "target", Category = DmsCategory.LocalFileSystem }, new CustomExecutionContext(new PublishingTaskInput { JobName = "by global ID", DocumentID = globalID }), System.IO.Path.GetTempPath());
                var adapter = new SourceAdapter();
                adapter.Initialize(job);

                var items = ((IPublishSourceItemProvider)adapter).GetModifiedItems(null, null);
                Assert.Equal(id, items[0].ItemID);
                Assert.Equal(folderName, items[1].Name);
                Assert.All(folderIDs, Assert.NotNull);
                Assert.Equal(folderIDs, items.Skip(1).Select(i => i.ItemID));

                // The reading of an item's references (a whole item's reading first loads the vault registration from SQL Server).
                job.Publishing.TargetDmsCategory = DmsCategory.TargetDms;
                typeof(SourceAdapter).GetMethod("InitializeAimSettings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(adapter, null);
                Func<string, string> references = itemID =>
                {
                    var item = new PublishWorkItem(new QueueItem { ItemId = itemID }, null);
                    using (var repository = new BCRepository("Meridian"))
                        typeof(SourceAdapter).GetMethod("ReadReferences", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(adapter, new object[] { item, repository.GetFSObject(itemID), repository, (Action<string>)(m => { }) });
                    return string.Join(";", item.ExtendedData.Relations.Cast<DmsEntityReference>().Select(r => r.RelatedGlobalID + " " + r.Direction + " " + r.TypeName));
                };
                Assert.Equal(otherGlobalID + " " + DmsEntityReferenceDirection.Outgoing + " " + refType, references(id));
                Assert.Equal(globalID + " " + DmsEntityReferenceDirection.Incoming + " " + refType, references(otherId));

                var typed = new PublishWorkItem(new QueueItem { ItemId = id }, null);
                using (var repository = new BCRepository("Meridian"))
                    typeof(SourceAdapter).GetMethod("ReadEntityType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(adapter, new object[] { typed, repository.GetFSObject(id) });
                Assert.Equal(new[] { docType, docType }, new[] { typed.ExtendedData.ItemTypeName, typed.ExtendedData.ItemTypeDisplayName });
            }
            finally
            {
                RegisteredVaults.Registered = null;
                AppConfigManager.DataPath = previousDataPath;
                try { System.IO.Directory.Delete(dataPath, true); } catch { }
            }
        }

        // Saving group or field mappings while the cache file cannot be read (a rebuild left it
        // half written) fails, rather than losing the edits without a word.
        [Fact]
        public void SavingMappings_OverAnUnreadableCache_Fails()
        {
            string previous = AppConfigManager.DataPath;
            AppConfigManager.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ad-cache-" + Guid.NewGuid().ToString("N"));
            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppConfigManager.DataPath, "ADDataCache"));
                System.IO.File.WriteAllText(ADCacheBuildTask.GetADGroupsCachedFilePath(), "<ADUserGroupsCache><Mappings>");
                System.IO.File.WriteAllText(ADCacheBuildTask.GetADUserFieldsCachedFilePath(), "<ADUserFieldsMapCache><Mappings>");
                var service = new BCMeridianConfigurationService();

                Assert.ThrowsAny<Exception>(() => service.UpdateADUserGroupCacheItem(new[] { new UserGroupMapStorageItem { BCID = 1, SourceGroup = "Engineers", TargetGroup = new List<string> { "Editors" } } }));
                Assert.ThrowsAny<Exception>(() => service.UpdateADUserFieldCacheItem(new[] { new UserFieldMapStorageItem { BCID = 1, TargetField = "Email" } }));
            }
            finally
            {
                try { System.IO.Directory.Delete(AppConfigManager.DataPath, true); } catch { }
                AppConfigManager.DataPath = previous;
            }
        }

        [Fact]
        public void ConfigurationService_UnknownVault_FailsToOpen()
        {
            var service = new BCMeridianConfigurationService();
            var unknown = new MeridianSpecification { Name = "NoSuchVault", DataStore = "NoSuchVault", Server = "127.0.0.1" };

            var failed = Assert.Throws<InvalidOperationException>(() => service.GetSubFolderNames(unknown, string.Empty));
            Assert.Contains("NoSuchVault", failed.Message);
        }

        // A client of the hosted configuration service asks which of a list of object IDs are in the
        // vault (as the folder archival utility does) and gets back the ones that are.
        [Fact]
        public void ConfigurationService_HostedOverHttp_ReturnsTheExistingObjectIDs()
        {
            string folderID;
            using (var repository = new BCRepository("Meridian"))
            {
                folderID = repository.Root.NewFolder("Archived " + Guid.NewGuid().ToString("N")).ID;
                repository.Commit();
            }

            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/BCMeridianConfigurationService";
            listener.Stop();
            using (var host = new System.ServiceModel.ServiceHost(typeof(BCMeridianConfigurationService)))
            {
                host.AddServiceEndpoint(typeof(IMeridianConfiguration), new System.ServiceModel.BasicHttpBinding(), address);
                // No Windows accounts here to be trusted by the service's caller check.
                host.Description.Behaviors.Remove<FenveTor.EnterpriseService.ServerUtility.Inspectors.BCProtectedServiceBehaviorAttribute>();
                host.Open();
                var factory = new System.ServiceModel.ChannelFactory<IMeridianConfiguration>(new System.ServiceModel.BasicHttpBinding(), address);
                try
                {
                    Assert.Equal(new[] { folderID }, factory.CreateChannel().ReturnExistingFsObjectIDs(Vault, new List<string> { folderID, "{00000000-0000-0000-0000-000000000001}" }));
                }
                finally
                {
                    factory.Abort();
                }
            }
        }
    }
}
