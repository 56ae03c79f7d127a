/*
 * Checks that a publish job fails an item when its rendering module needs a licence that the
 * licence server refuses. The test builds a job with local file-system source and target, its own
 * temporary folder and one DWG rendering on cluster render1. It initializes the job and processes
 * a single work item, then reads that item's status and details.
 */
using System;
using System.IO;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Modules;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using Xunit;

namespace Enterprise.Tests.Publisher
{
    public class ModuleLicenceTests
    {
        // The DWG module names the native-application render licence; the licence server refuses
        // it, so the item fails with the refusal before the module opens the drawing.
        [Fact]
        public void ModuleNamingALicence_IsRefused_AndTheItemFailsWithTheRefusal()
        {
            var temp = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            // TargetClusterName is the name the refusal quotes; the last assertion expects "for
            // render1".
            var publishing = new PublishingConfiguration { Name = "licence", TargetClusterName = "render1", CommonJobSettings = new CommonJobSettings() };
            var source = new FileSystemSpecification { Name = "src", Category = DmsCategory.LocalFileSystem };
            var target = new FileSystemSpecification { Name = "tgt", Category = DmsCategory.LocalFileSystem };
            var rendering = new RenderingConfiguration { Name = "dwg", EngineSettings = new TeighaDwgSettings { InputFileExtensions = "dwg" } };

            using (var job = new PublishJob(new JobConfiguration(publishing, source, target, null, temp), new[] { rendering }))
            {
                job.Initialize(null, null);
                var item = new PublishWorkItem(new QueueItem { ItemId = "house.dwg", DocumentPath = "house.dwg" }, new WorkItemLog());

                job.ProcessWorkItem(item);

                Assert.Equal(WorkItemStatus.Failed, item.Status);
                // StartsWith pins the job's own message as the start of StatusDetails. Contains,
                // on the next line, only needs the licence server's reason to appear somewhere
                // after it.
                Assert.StartsWith("No '" + LicenseCodes.PublisherRenderNativeApp + "' license available.", item.StatusDetails);
                Assert.Contains("refuses the claim of product " + LicenseCodes.PublisherRenderNativeApp + " for render1", item.StatusDetails);
            }
        }
    }
}
