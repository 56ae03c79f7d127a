/*
 * Tests LayoutDefaults.SetDefaultSettings. It fills a RepositoryLayoutConfiguration with a
 * repository view, result, advanced-search and page schemas, and page mappings for document types.
 * DefaultLayout builds a layout from one document type, one tag type, one area type and three
 * precondition strings. The tests check that the view refers to the schemas by name, what a second
 * call adds, and that ExplorerCommonUtilities.Clone keeps the command subclasses and schema
 * contents.
 */
using System.Collections.Generic;
using System.Linq;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Explorer.Common.Supports;
using Xunit;

namespace Enterprise.Tests.ExplorerCommon
{
    public class LayoutDefaultsTests
    {
        static RepositoryLayoutConfiguration DefaultLayout()
        {
            var layout = new RepositoryLayoutConfiguration { RepositoryName = "Repo" };
            // The last three strings are preconditions. Only the document one is checked below,
            // where it appears as the view's PreconditionID.
            LayoutDefaults.SetDefaultSettings(layout,
                new List<DocumentType> { new DocumentType { Name = "Drawing" } },
                new List<ObjectTagType> { new ObjectTagType { Name = "Pump" } },
                new List<AreaType> { new AreaType { Name = "Project" } },
                "docPre", "tagPre", "areaPre");
            return layout;
        }

        [Fact]
        public void DefaultLayoutIsConsistent()
        {
            var layout = DefaultLayout();

            var view = Assert.Single(layout.RepositoryViews).DocumentViewSchema;
            // The view refers to schemas by name, so its grid entry must equal the name of the
            // single result schema.
            Assert.Equal(layout.DocumentResultSchemas.Single().Name, view.GridSchemas.Single());
            Assert.Equal(layout.DocumentAdvancedSearchSchemas.Single().Name, view.AdvancedSearchSchemas.Single());
            // The view name starts with the repository name followed by an underscore.
            Assert.StartsWith("Repo_", view.Name);
            Assert.Equal("docPre", view.PreconditionID);
            // The commands come in a fixed order: download first, then Excel export.
            Assert.Equal(new[] { "DownloadFile", "ExporttoExcel" }, view.Commands.Select(c => c.Name));
            Assert.IsType<DownloadCommand>(view.Commands[0]);

            var map = Assert.Single(layout.DocumentTypePageMapping);
            Assert.Equal("Drawing", map.TypeName);
            Assert.Equal(layout.DocumentPageSchemas.Select(p => p.Name), map.PropertyPageNames);
            // The mapping lists every page schema by name, seven different ones.
            Assert.Equal(7, map.PropertyPageNames.Distinct().Count());
        }

        [Fact]
        public void SecondCallKeepsSchemasButAddsMaps()
        {
            var layout = DefaultLayout();
            // The second call passes empty tag and area lists and null preconditions but the same
            // document type name.
            LayoutDefaults.SetDefaultSettings(layout, new List<DocumentType> { new DocumentType { Name = "Drawing" } },
                new List<ObjectTagType>(), new List<AreaType>(), null, null, null);

            Assert.Single(layout.RepositoryViews);
            Assert.Single(layout.DocumentResultSchemas);
            // Views and result schemas stay at one each, but the repeated "Drawing" type adds a
            // second page mapping instead of replacing the first.
            Assert.Equal(2, layout.DocumentTypePageMapping.Count);
        }

        [Fact]
        public void DefaultLayoutSurvivesXmlStorage()
        {
            // Layouts are exchanged as XML (the configuration import reads them so).
            var layout = DefaultLayout();
            var copy = ExplorerCommonUtilities.Clone(layout);

            var commands = copy.RepositoryViews[0].DocumentViewSchema.Commands;
            // Each command comes back as its own subclass, so the XML keeps the concrete type of
            // each command.
            Assert.IsType<DownloadCommand>(commands[0]);
            Assert.IsType<ExcelExportCommand>(commands[1]);
            Assert.Equal(layout.DocumentAdvancedSearchSchemas[0].Properties[0].DefaultExpression,
                copy.DocumentAdvancedSearchSchemas[0].Properties[0].DefaultExpression);
            Assert.Equal(layout.DocumentPageSchemas.Count, copy.DocumentPageSchemas.Count);
        }
    }
}
