using System;
using System.IO;
using FenveTor.ExplorerServer.Data.Content;
using Xunit;

namespace Enterprise.Tests.ExplorerServer
{
    public class StreamServiceTests
    {
        [Fact]
        public void ExplorerServerReadsBlobsThroughTheStreamServer()
        {
            string blobs = Path.Combine(Path.GetTempPath(), "Nebula.AzureStreamService", "blobs");
            Directory.CreateDirectory(blobs);
            string name = Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(blobs, name), "rendition");

            string file = AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 9);

            Assert.Equal("rendition", File.ReadAllText(file));
            Assert.Throws<InvalidDataException>(() => AzureStreamServiceProxyHelper.GetReadOnlyFileForBlob(name, 3));
        }
    }
}
