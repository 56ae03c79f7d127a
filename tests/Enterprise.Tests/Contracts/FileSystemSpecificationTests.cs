/*
 * Checks that a FileSystemSpecification, including the table name in its nested MetaDataOleDb
 * object, comes back intact from a BinaryFormatter round trip through memory.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class FileSystemSpecificationTests
    {
        [Fact]
        public void SpecificationSurvivesBinarySerialization()
        {
            var spec = new FileSystemSpecification { Name = "docs", FolderPath = @"C:\docs" };
            // The constructor must already have created MetaDataOleDb, or this line throws.
            spec.MetaDataOleDb.TableName = "Files";

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, spec);
            // Rewinds the stream so that Deserialize reads from the start rather than from the end
            // left by Serialize.
            stream.Position = 0;
            var copy = Assert.IsType<FileSystemSpecification>(new BinaryFormatter().Deserialize(stream));

            Assert.Equal(@"C:\docs", copy.FolderPath);
            Assert.Equal("Files", copy.MetaDataOleDb.TableName);
        }
    }
}
