using System;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scanning;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.Services.Scanning;
using Xunit;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// The scanning service as 010's scan task calls it (through the service catalog, where the
    /// host enlists it): each file goes to the document accessor that reads it.
    /// </summary>
    public class ScanningServiceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid().ToString("N"));

        public ScanningServiceTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(_folder, true); } catch { }
        }

        private ScanFileActivity Activity(string name, string content)
        {
            File.WriteAllText(Path.Combine(_folder, name), content);
            // As the scan task assembles each file of the package.
            return new ScanFileActivity { Name = name, Path = Path.Combine(_folder, name), IsScanReferencesRequired = true };
        }

        /// <summary>
        /// A package with a drawing and a text file: the DWG accessor takes the drawing and stops
        /// at the drawing library's activation, which is refused; no accessor reads the text file,
        /// so it stays unprocessed.
        /// </summary>
        [Fact]
        public void ScanTaskManifestGoesToTheDwgAccessorWhichStopsAtActivation()
        {
            if (!Wcf.Catalog.EnlistedServices.Contains(typeof(ScanningService)))
                Wcf.Catalog.EnlistService(typeof(ScanningService));
            var manifest = new ScanActivityManifest();
            manifest.ScanFilesActivities.Add(Activity("house.dwg", "AC1021"));
            manifest.ScanFilesActivities.Add(Activity("notes.txt", "no drawing"));

            var result = Wcf.Catalog.GetService<IScanningService>().Scan(manifest);

            var drawing = result.ScanFilesActivities[0];
            Assert.True(drawing.Processed);
            Assert.True(drawing.HasError);
            Assert.Contains("not activated", drawing.ErrorMessage);
            Assert.NotEmpty(drawing.SupportedRefTypes);
            Assert.Empty(drawing.References);

            var text = result.ScanFilesActivities[1];
            Assert.False(text.Processed);
            Assert.False(text.HasError);
        }
    }
}
