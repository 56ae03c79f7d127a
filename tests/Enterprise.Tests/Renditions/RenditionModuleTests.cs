/*
 * Tests the rendition modules and the drawing helpers against their libraries with no licence or
 * activation in place, so several tests check that work stops with a clear message at that point.
 * Jobs are built through PublishJob from a single RenderingConfiguration, so the type of the
 * settings decides which module the job makes. All helpers write into one temporary folder. xUnit
 * makes a new instance for each test, so Dispose deletes the folder after every test, and the
 * helpers create it again when they need it. TargetFile is a minimal ITargetFileActivity that asks
 * for every scan and keeps what the DWG accessor sets on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.Accessor;
using FenveTor.Accessors.TeighaDwgNative;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Modules;
using FenveTor.Renditions.Aspose;
using FenveTor.Renditions.AutoCADUtils;
using FenveTor.Renditions.Teigha;
using FenveTor.Renditions.TeighaDwg;
using Xunit;

namespace Enterprise.Tests.Renditions
{
    public class RenditionModuleTests : IDisposable
    {
        // The host loads the rendition assemblies at start; the job finds modules among them.
        private static readonly Type[] Modules = { typeof(TeighaDwgModule), typeof(TeighaModule), typeof(AsposeModule) };

        /// <summary>
        /// Static, so the path is the same for every test in the class; unique file names keep the
        /// theory cases apart.
        /// </summary>
        private static readonly string Temp = Path.Combine(Path.GetTempPath(), "renditions-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Errors are swallowed so that cleanup never fails a test, for example when no helper
            // created the folder.
            try { Directory.Delete(Temp, true); } catch { }
        }

        private static JobConfiguration NewJobConfiguration()
        {
            // Created here as well, because a test may build a job before it writes any file.
            Directory.CreateDirectory(Temp);
            var publishing = new PublishingConfiguration { Name = "renditions", CommonJobSettings = new CommonJobSettings() };
            var source = new FileSystemSpecification { Name = "src", Category = DmsCategory.LocalFileSystem };
            var target = new FileSystemSpecification { Name = "tgt", Category = DmsCategory.LocalFileSystem };
            return new JobConfiguration(publishing, source, target, null, Temp);
        }

        // The job makes its rendition module from the settings' engine kind, as the publisher does.
        private static PublishJob NewJob(RenderingModuleSettings settings)
        {
            return new PublishJob(NewJobConfiguration(), new[] { new RenderingConfiguration { Name = "render", EngineSettings = settings } });
        }

        /// <summary>
        /// Without content the item has only a name, which is enough for module selection. With
        /// content, a real file is written for Process to open.
        /// </summary>
        private static PublishWorkItem NewWorkItem(string name, string content = null)
        {
            var item = new PublishWorkItem(new QueueItem { ItemId = name, DocumentPath = name }, null);
            if (content != null)
            {
                item.Source.ContentFilePath = Path.Combine(Temp, name);
                File.WriteAllText(item.Source.ContentFilePath, content);
            }
            return item;
        }

        private static string WriteFile(string name, string content)
        {
            Directory.CreateDirectory(Temp);
            var path = Path.Combine(Temp, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// The version comes from the file's header prefix: AC1027 maps to 2013, AC1032 to 2018 and
        /// AC1021 to Old. Another prefix, or a file as short as "AC10", gives Unknown.
        /// </summary>
        [Theory]
        [InlineData("AC1027xxxx", AcadDrawingVersion.AcadDrawing2013)]
        [InlineData("AC1032xxxx", AcadDrawingVersion.AcadDrawing2018)]
        [InlineData("AC1021xxxx", AcadDrawingVersion.AcadDrawingOld)]
        [InlineData("XY1027xxxx", AcadDrawingVersion.AcadDrawingUnknown)]
        [InlineData("AC10", AcadDrawingVersion.AcadDrawingUnknown)]
        public void GetDrawingVersion_ReadsTheHeader(string header, AcadDrawingVersion expected)
        {
            using (var utils = new AcadUtils())
                Assert.Equal(expected, utils.GetDrawingVersion(WriteFile("v" + Guid.NewGuid().ToString("N") + ".dwg", header)));
        }

        [Fact]
        public void GetRefPathList_WithoutTheLinkServer_LogsAndReturnsNoReferences()
        {
            var log = new WorkItemLog();
            using (var utils = new AcadUtils())
            {
                utils.SetLog("Mod", log);
                // With no link server available, the call logs the failure and returns an empty
                // list instead of throwing.
                Assert.Empty(utils.GetRefPathList(WriteFile("root.dwg", "AC1027"), false));
            }
            // The entry has the form "{FAIL}[name]: message{FAIL}", where the name is the one
            // given to SetLog.
            Assert.Contains("{FAIL}[Mod]: Cannot create AmLink object.{FAIL}", log.ToString());
        }

        [Fact]
        public void TeighaDwgModule_TakesConfiguredDrawingsOnly()
        {
            var job = NewJob(new TeighaDwgSettings { InputFileExtensions = "dwg" });
            // TeighaDwgSettings makes the job build a TeighaDwgModule as its only module.
            Assert.IsType<TeighaDwgModule>(job.RenderModules.Single());

            // The configured extensions decide which items are taken, ignoring case. "plan.DWG"
            // matches, while dxf is refused even though the capability lists it.
            Assert.NotNull(job.SelectRenderModule(NewWorkItem("plan.DWG")));
            Assert.Null(job.SelectRenderModule(NewWorkItem("plan.dxf")));
            Assert.Null(job.SelectRenderModule(NewWorkItem("plan.dgn")));

            var capability = job.RenderModules[0].GetCapability();
            // The capability lists what the engine can read, which is wider than the configured
            // "dwg".
            Assert.Equal(new[] { "dwg", "dxf", "dwf" }, capability.InputFileTypes.SelectMany(g => g.Items).Select(t => t.Extension));
            Assert.Equal(new[] { "pdf" }, capability.OutputFileTypes.SelectMany(g => g.Items).Select(t => t.Extension));
        }

        [Fact]
        public void TeighaDwgModule_Process_StopsAtTheLibraryActivation()
        {
            var job = NewJob(new TeighaDwgSettings { InputFileExtensions = "dwg" });
            var item = NewWorkItem("house.dwg", "AC1021");

            // Process stops at library activation, before any rendering, with an
            // InvalidOperationException.
            var error = Assert.Throws<InvalidOperationException>(() => job.RenderModules[0].Process(item));
            Assert.Contains("Cannot initialize", error.Message);
            job.RenderModules[0].Dispose();
        }

        [Fact]
        public void TeighaModule_ListsDgn_AndTheJobStopsAtTheLibraryActivation()
        {
            using (var module = new TeighaModule())
            {
                // A module made without a job or settings takes no dwg item.
                Assert.False(module.CanProcess(NewWorkItem("plan.dwg")));
                var capability = module.GetCapability();
                Assert.Equal(new[] { "dgn" }, capability.InputFileTypes.SelectMany(g => g.Items).Select(t => t.Extension));
                Assert.Equal(new[] { "pdf" }, capability.OutputFileTypes.SelectMany(g => g.Items).Select(t => t.Extension));
            }

            // With TeighaSettings the failure comes while the job builds its module, as an
            // OdError, not later in Process.
            var error = Assert.Throws<Teigha.Core.OdError>(() => NewJob(new TeighaSettings { InputFileExtensions = "dgn" }));
            Assert.Contains("not activated", error.Message);
        }

        [Fact]
        public void AsposeModule_TakesOfficeAndImageFiles()
        {
            // Extensions are separated by ";".
            var job = NewJob(new AsposeSettings { InputFileExtensions = "docx;png" });
            Assert.IsType<AsposeModule>(job.RenderModules.Single());

            Assert.NotNull(job.SelectRenderModule(NewWorkItem("memo.docx")));
            // "photo.PNG" matches "png" because case is ignored.
            Assert.NotNull(job.SelectRenderModule(NewWorkItem("photo.PNG")));
            // The Office groups in the capability include xlsx, yet it is refused because it is
            // not configured.
            Assert.Null(job.SelectRenderModule(NewWorkItem("sheet.xlsx")));
            Assert.Null(job.SelectRenderModule(NewWorkItem("plan.dwg")));

            var inputs = job.RenderModules[0].GetCapability().InputFileTypes;
            // Input groups come back in this fixed order, named by group rather than by extension.
            Assert.Equal(new[] { "Microsoft Office Files", "Microsoft Visio Files", "Email Files", "Image Files" }, inputs.Select(g => g.Name));
        }

        [Fact]
        public void AsposeModule_Process_StopsAtTheLicence()
        {
            var job = NewJob(new AsposeSettings { InputFileExtensions = "docx" });
            var item = NewWorkItem("letter.docx", "text");

            // Process stops at the licence check with an InvalidOperationException.
            var error = Assert.Throws<InvalidOperationException>(() => job.RenderModules[0].Process(item));
            Assert.Contains("licence", error.Message);
        }

        [Theory]
        [InlineData("a.DWG", true)]
        [InlineData("a.dwg.bak", false)]
        public void DwgAccessor_ReadsDwgFilesOnly(string path, bool expected)
        {
            // Only the final extension counts, ignoring case, so "a.dwg.bak" is refused.
            using (var accessor = new DwgDocumentAccessor())
                Assert.Equal(expected, accessor.CanRead(path));
        }

        [Theory]
        [InlineData("AC1027", "not activated")]
        [InlineData("plain text", "not a supported drawing")]
        public void DwgAccessor_Read_ReportsWhyTheDrawingCannotBeOpened(string content, string expected)
        {
            using (var accessor = new DwgDocumentAccessor())
            {
                // The accessor is initialized with null before Read is called.
                accessor.Initialize(null);
                var target = new TargetFile { Path = WriteFile("r" + Guid.NewGuid().ToString("N") + ".dwg", content) };

                // An inactive library and a file that is not a drawing both come back as
                // InvalidOperationException, with the reason in the message.
                var error = Assert.Throws<InvalidOperationException>(() => accessor.Read(target));
                Assert.Contains(expected, error.Message);
                // Read has already set four supported reference types on the target by the time it
                // fails.
                Assert.Equal(4, target.SupportedRefTypes.Count);
            }
        }

        /// <summary>
        /// Every scan flag is true, so Read attempts references, properties and text. Properties
        /// starts as an empty list, and the other lists are left for the accessor to set.
        /// </summary>
        private sealed class TargetFile : ITargetFileActivity
        {
            public string Path { get; set; }
            public bool IsScanReferencesRequired => true;
            public bool IsScanPropertiesRequired => true;
            public bool IsScanTextRequired => true;
            public IList<string> SupportedRefTypes { get; set; }
            public IList<IReference> References { get; set; }
            public IList<IProperty> Properties { get; set; } = new List<IProperty>();
            public IList<ITextBit> TextBits { get; set; }
            public void SetProgress(string message, int current, int total) { }
        }
    }
}
