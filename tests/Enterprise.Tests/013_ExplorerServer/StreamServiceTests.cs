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
        public void ClientKeepsStreamsOnlyWhenCommitted()
        {
            string root = Path.Combine(Path.GetTempPath(), "t9-streams-" + Guid.NewGuid().ToString("N"));
            var service = AzureStreamServiceProxy.Create();
            service.UpdateConfiguration("Vault", root, null, null, null);
            service.OpenConnection("Vault");
            Guid item = Guid.NewGuid();

            string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(source, "drawing");
            service.UpdateStream(item, "main", source, true);
            service.Rollback();
            Assert.Equal(0, service.GetStreamSize(item, "main"));

            File.WriteAllText(source, "drawing");
            service.UpdateStream(item, "main", source, true);
            service.Commit();

            Assert.False(File.Exists(source));
            Assert.Equal("drawing", File.ReadAllText(service.GetReadOnlyFileForStream(item, "main")));
            Assert.Equal(new[] { "main" }, (string[])service.GetStreamNamesForItem(item));
        }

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

            string file = AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 9);

            Assert.Equal("rendition", File.ReadAllText(file));
            Assert.Throws<InvalidDataException>(() => AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 3));
        }
    }
}
