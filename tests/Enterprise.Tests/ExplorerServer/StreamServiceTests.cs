/*
 * Writes a temporary file holding "rendition", stores it as the "rendition" stream of a new item
 * through a connection opened on "Vault", commits, and reads the stored blob back through
 * AzureStreamServiceProxyHelper under the blob name the service reports.
 */
using System;
using System.IO;
using FenveTor.ExplorerServer.Data.Content;
using Nebula.StreamService.Client;
using Xunit;

namespace Enterprise.Tests.ExplorerServer
{
    public class StreamServiceTests
    {
        [Fact]
        public void ExplorerServerReadsBlobsThroughTheStreamServer()
        {
            var service = AzureStreamServiceProxy.Create();
            service.OpenConnection("Vault");
            Guid item = Guid.NewGuid();
            string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(source, "rendition");
            service.UpdateStream(item, "rendition", source, true);
            service.Commit();
            string name = service.GetStreamBlobName(item, "rendition");

            // Passing 9, the byte count File.WriteAllText gives "rendition" (no BOM), returns a
            // readable copy; passing 3 makes the helper throw InvalidDataException.
            string file = AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 9);

            Assert.Equal("rendition", File.ReadAllText(file));
            Assert.Throws<InvalidDataException>(() => AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 3));
        }
    }
}
