using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Explorer;
using Xunit;

namespace Enterprise.Tests.MeridianProxy
{
    public class MeridianExplorerClientTests
    {
        /// <summary>The web viewer finds the cloud model of a document by its version's ID alone.</summary>
        [Fact]
        public void ForgeIdOfADocumentIsFoundByItsVersion()
        {
            var context = new MeridianClientContext { Vault = new MeridianSpecification { DataStore = "Meridian", Server = "" } };
            string version;
            using (var repository = new BCRepository("Meridian", ""))
            {
                var document = repository.Root.NewFolder("Forge " + System.Guid.NewGuid().ToString("N")).NewDocument(null);
                document.ForgeID = "urn:model-1";
                version = document.Versionable.VersionID;
                repository.Commit();
            }

            Assert.Equal("urn:model-1", new MeridianExplorerClient().GetForgeID(context, null, version));
        }

        /// <summary>
        /// The web viewer's watermark of a version is set by the vault script's function for the
        /// version's document; a vault whose script lacks the function gives no watermark.
        /// </summary>
        [Fact]
        public void WatermarkOfAVersionStopsAtTheVaultScriptFunction()
        {
            var context = new MeridianClientContext { Vault = new MeridianSpecification { DataStore = "Meridian", Server = "" } };
            string version;
            using (var repository = new BCRepository("Meridian", ""))
            {
                version = repository.Root.NewFolder("Print " + System.Guid.NewGuid().ToString("N")).NewDocument(null).Versionable.VersionID;
                repository.Commit();
            }

            var error = Assert.Throws<System.MissingMethodException>(() => new MeridianExplorerClient().GetWatermark(context, null, version, null));

            Assert.Contains("DraftPrint_SetWaterMark", error.Message);
        }
    }
}
