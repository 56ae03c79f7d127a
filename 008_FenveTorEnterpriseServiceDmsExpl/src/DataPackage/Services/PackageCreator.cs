using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Supports;
using Ionic.Zip;
using MetaData = FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData;

namespace FenveTor.Publisher.Services
{
    /// <summary>A package step failed (a missing folder or manifest, an unreachable destination).</summary>
    [Serializable]
    public class PackageException : Exception
    {
        public PackageException(string message) : base(message) { }

        public PackageException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Turns a published data package into its deliverable: the manifest (CreatePackage), the
    /// content zip archives (CreateArchives) and the hand-over to the recipient (TransmitPackage).
    /// </summary>
    public abstract class PackageCreator
    {
        protected PackageCreator(PublishingConfiguration job, ExplorerDataPackage sourcePackage, DmsSpecification targetDms)
        {
            Job = job;
            SourcePackage = sourcePackage;
            TargetDms = targetDms;
            ArchivePaths = new List<string>();
        }

        public PublishingConfiguration Job { get; }
        public ExplorerDataPackage SourcePackage { get; }
        public DmsSpecification TargetDms { get; }

        public string ContentAchiveLocation { get; set; }
        public string ContentFolderPath { get; set; }
        public string InputManifestPath { get; set; }
        public string OutputManifestPath { get; set; }
        public List<string> ArchivePaths { get; }

        public abstract void CreatePackage(bool useExcel);

        public abstract void CreateArchives();

        public abstract List<string> TransmitPackage();

        /// <summary>The key that pairs a manifest document with its package entry.</summary>
        public virtual string UniqueDocumentKey(MetaData.Document document)
        {
            return (document.DocumentNumber ?? string.Empty).Trim() + "|" + (document.RevisionNumber ?? string.Empty).Trim();
        }

        /// <summary>
        /// The package name as a file name (invalid characters become '_'); with the ID it is
        /// unique among the repository's packages.
        /// </summary>
        public string InternalPackageName(bool withPackageID)
        {
            string name = SourcePackage.PackageName ?? string.Empty;
            Path.GetInvalidFileNameChars().ToList().ForEach(c => name = name.Replace(c, '_'));
            return withPackageID ? string.Format("{0}_{1}", name, SourcePackage.PackageID) : name;
        }

        /// <summary>Zips the folder into ContentAchiveLocation and adds the zip to ArchivePaths.</summary>
        protected void PackContentIntoZipArchive(string folderPath)
        {
            string zipPath = Path.Combine(ContentAchiveLocation, InternalPackageName(false).Trim() + ".zip");
            if (File.Exists(zipPath))
                File.Delete(zipPath);
            using (var zip = new ZipFile())
            {
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                zip.AddDirectory(folderPath);
                zip.Save(zipPath);
            }
            ArchivePaths.Add(zipPath);
        }

        /// <summary>
        /// Reads the manifest the publish wrote (or starts an empty one), completes it with the
        /// package's name, recipient, archives, documents and references, and writes it to
        /// OutputManifestPath (Excel or XML).
        /// </summary>
        protected void CreateUpdatedManifestFile(string inputManifestPath, bool useExcel)
        {
            MetaData.Package manifest = File.Exists(inputManifestPath) ? ManifestIO.ReadManifestFromFile(inputManifestPath, null) : new MetaData.Package();
            var package = SourcePackage.ExplorerPackage;
            manifest.Name = package.Name;
            manifest.Recipient = package.Recipient;
            manifest.SourceRepository = SourcePackage.Dms.Name;
            manifest.ContentArchives = ArchivePaths.Select(p => Path.GetFileName(p)).ToList();

            var keys = new HashSet<string>(manifest.Documents.Select(UniqueDocumentKey));
            var properties = new List<string> { SystemProperty.GlobalID.ToString(), SystemProperty.DOCUMENT_NUMBER.ToString(), SystemProperty.REVISION.ToString() };
            foreach (StaticCollectionEntry entry in SourcePackage.GetPackageDocuments(properties))
            {
                var document = new MetaData.Document
                {
                    GlobalID = entry.Item.GetPropertyValueString(SystemProperty.GlobalID),
                    DocumentNumber = entry.Item.GetPropertyValueString(SystemProperty.DOCUMENT_NUMBER),
                    RevisionNumber = entry.Item.GetPropertyValueString(SystemProperty.REVISION),
                    DocumentName = entry.Item.Name,
                    IssueReason = entry.Options == null ? null : entry.Options.IssueReason
                };
                if (keys.Add(UniqueDocumentKey(document)))
                    manifest.Documents.Add(document);
                foreach (var reference in SourcePackage.GetAllDocumentReferences(entry))
                {
                    if (!manifest.References.Contains(reference))
                        manifest.References.Add(reference);
                }
            }

            string outputPath = Path.Combine(Path.GetDirectoryName(inputManifestPath), InternalPackageName(false).Trim() + (useExcel ? ".xlsx" : ".manifest"));
            OutputManifestPath = ManifestIO.WriteManifestToFile(manifest, outputPath, useExcel);
        }
    }
}
