using System;
using System.IO;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Services.Meridian360;
using Xunit;

namespace Enterprise.Tests.EnterpriseService
{
    /// <summary>
    /// The purge of imported portal packages past the database (which needs SQL Server): the
    /// profiles and packages it reads are given.
    /// </summary>
    public class ImportedPortalPackagePurgeTaskTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, which
        /// Dispose removes.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "purge-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A cleanup failure is swallowed so that it cannot replace the test's own result.
            try { Directory.Delete(_root, true); } catch { }
        }

        [Fact]
        public void OnlyPortalPackageContentInsideThePortalFolderIsDeleted()
        {
            string portal = Path.Combine(_root, "Meridian360", "Import");
            string elsewhere = Path.Combine(_root, "elsewhere");
            // The name differs from Import only in case. On a case-insensitive file system, this
            // folder is portal\x.
            string sibling = Path.Combine(_root, "Meridian360", "import", "x");
            Directory.CreateDirectory(Path.Combine(portal, "p1"));
            Directory.CreateDirectory(Path.Combine(portal, "p2"));
            Directory.CreateDirectory(elsewhere);
            Directory.CreateDirectory(sibling);
            // Profile 2 has no Meridian360Name, so its package p2 stays.
            var profiles = new[] { new ImportProfile { ID = 1, Meridian360Name = "acme" }, new ImportProfile { ID = 2 } };
            var packages = new[]
            {
                new ImportPackage { ProfileID = 1, Status = ImportPackageState.Imported, ContentFolderOrFile = "p1" },
                new ImportPackage { ProfileID = 2, Status = ImportPackageState.Imported, ContentFolderOrFile = "p2" },
                new ImportPackage { ProfileID = 1, Status = ImportPackageState.Closed, ContentFolderOrFile = elsewhere },
                new ImportPackage { ProfileID = 1, Status = ImportPackageState.Imported, ContentFolderOrFile = "./" },
                new ImportPackage { ProfileID = 1, Status = ImportPackageState.Imported, ContentFolderOrFile = "x/../" },
                new ImportPackage { ProfileID = 1, Status = ImportPackageState.Imported, ContentFolderOrFile = "../import/x" },
            };

            // Only p1 counts. p2's profile has no portal name, and the Closed package is skipped.
            // "./" is the portal folder itself, and "x/../" resolves to it too. "../import/x"
            // leads back to the sibling.
            Assert.Equal(1, new ImportedPortalPackagePurgeTask().Purge(portal, profiles, packages));
            Assert.False(Directory.Exists(Path.Combine(portal, "p1")));
            Assert.True(Directory.Exists(Path.Combine(portal, "p2")));
            Assert.True(Directory.Exists(elsewhere));
            Assert.True(Directory.Exists(sibling));
        }
    }
}
