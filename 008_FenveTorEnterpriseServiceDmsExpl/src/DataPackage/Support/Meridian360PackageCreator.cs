/*
 * Builds an export package for a Meridian 360 tenancy and sends it there. Initialize resolves the
 * project, package number, recipient and local folder paths, and the other methods rely on those
 * values. CreatePackage rewrites the input manifest. CreateArchives zips the content folder,
 * uploads it and swaps the local archive paths for storage IDs. TransmitPackage uploads the output
 * manifest and registers the package, returning its link. A static flag decides whether local
 * files are deleted after each upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.Afx.Extensions;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Publisher.Services;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Dms.Explorer.Services;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support
{
    public class Meridian360PackageCreator : PackageCreator
    {


        public Meridian360PackageCreator(Contracts.DataContracts.Meridian360Specification tenancy, Contracts.DataContracts.Publishing.PublishingConfiguration job, ExplorerDataPackage sourcePackage, Contracts.DataContracts.DmsSpecification targetDms) : base(job, sourcePackage, targetDms)
        {
            Tenancy = tenancy;
            // The flag is static, so it holds the value from the most recently constructed
            // instance for all instances.
            _DeleteOutput = !ServicesFacade.GetPublishCapabilities().KeepPackageTempFiles;
        }

        public Contracts.DataContracts.Meridian360Specification Tenancy { get; set; }
        public string ProjectNumber { get; set; }
        public string PackageNumber { get; set; }
        public Guid ProjectId { get; set; }
        public Guid RecipientId { get; set; }
        public string IssueReasonId { get; set; }
        public bool ForReview { get; set; }
        public DateTime? DueDate { get; set; }
        public bool IsReadOnly { get; set; }

        private static bool _DeleteOutput { get; set; }




        public void Initialize()
        {
            // The project name is the fallback project number. The lookup tries the project ID
            // first when it is non-negative, then the name. It replaces the fallback only with a
            // non-empty result.
            ProjectNumber = SourcePackage.ExplorerPackage.ProjectName;
            string name = String.Empty;
            int id = SourcePackage.ExplorerPackage.ProjectID;
            if (id >= 0)
                name = ExplorerSystem.ExplorerServerHelper.ExplorerService.GetProjectNumberByProjectID(SourcePackage.Dms.Name, id);
            if (string.IsNullOrEmpty(name))
                name = ExplorerSystem.ExplorerServerHelper.ExplorerService.GetProjectNumberByName(SourcePackage.Dms.Name, SourcePackage.ExplorerPackage.ProjectName);
            if(!string.IsNullOrEmpty(name)) //Ensure default, is source package name
                ProjectNumber = name;

            var center = WcfServiceCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>();
            ProjectId = center.GetProjectId(Tenancy.TenancySubDomain, ProjectNumber);
            // Bit 0 of Options marks a read-only package: Options = 3 gives 3 & 1 = 1, so
            // IsReadOnly is true, while Options = 2 gives 0, so it is false.
            bool isEditable = (SourcePackage.ExplorerPackage.Options & 1) != 1;
            IsReadOnly = !isEditable;
            ForReview = false;

            // The package number is generated after ProjectId is resolved, because it takes the
            // project GUID as input.
            PackageNumber = center.GeneratePackageNumber(Tenancy.TenancySubDomain, ProjectId, ProjectNumber, ForReview);
            RecipientId = center.GetRecipientId(Tenancy.TenancySubDomain, ProjectId, SourcePackage.ExplorerPackage.Recipient);
            String contentAchiveLocation = center.GetLocalFolderForMeridian360ExportPackage(Tenancy.TenancySubDomain, InternalPackageName(true).Trim());
            ContentAchiveLocation = contentAchiveLocation;
            // Content files are expected in a "Files" subfolder, and the input manifest is an XML
            // file named from the internal package name, both inside the archive location.
            ContentFolderPath = Path.Combine(contentAchiveLocation, "Files");
            InputManifestPath = Path.Combine(contentAchiveLocation, InternalPackageName(false).Trim() + ".xml");
            OutputManifestPath = String.Empty;
            IssueReasonId = null;
            DueDate = null;
        }

        public override void CreateArchives()
        {
            if (!Directory.Exists(ContentFolderPath))
                throw new PackageException(string.Format("Package content folder not found. '{0}'. ", ContentFolderPath));
            PackContentIntoZipArchive(ContentFolderPath);
            var manifest = WcfServiceCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>();
            // After the upload, ArchivePaths holds storage IDs as strings instead of local file
            // paths, so any later use must treat them as IDs.
            var ids = manifest.UploadFiles(Tenancy.TenancySubDomain, ProjectId, PackageNumber, ArchivePaths, ForReview);
            List<string> list = ids.Select(p => p.ToString()).ToList();
            if (_DeleteOutput)
            {
                // Local zip files are removed only when temporary files are not kept. The content
                // folder is removed the same way, recursively.
                ArchivePaths.ForEach(p => File.Delete(p));
            }
            ArchivePaths.Clear();
            ArchivePaths.AddRange(list);
            if (_DeleteOutput)
                Directory.Delete(ContentFolderPath, true);
        }

        /// <summary>
        /// Documents with a null or blank number all get the empty key, so they share one key.
        /// </summary>
        public override string UniqueDocumentKey(Contracts.DataContracts.Packages.MetaData.Document document)
        {
            if (!string.IsNullOrWhiteSpace(document.DocumentNumber))
                return document.DocumentNumber.Trim();
            return string.Empty;
        }

        public override void CreatePackage(bool useExcel)
        {
            // Throws if Initialize's input manifest is not on disk. The input file is deleted
            // after the updated manifest is written, unless temp files are kept.
            if (!File.Exists(InputManifestPath))
                throw new PackageException(string.Format("Package manifest not found. '{0}'. ", InputManifestPath));
            CreateUpdatedManifestFile(InputManifestPath, useExcel);
            if (_DeleteOutput)
                File.Delete(InputManifestPath);
        }

        public override List<string> TransmitPackage()
        {
            var manifest = WcfServiceCatalog.Wcf.Catalog.GetService<IBCMeridian360Service>();
            // Only the output manifest is uploaded here, and the first returned storage ID
            // identifies it. First throws if no IDs come back.
            Guid manifestStorageId = manifest.UploadFiles(Tenancy.TenancySubDomain, ProjectId, PackageNumber, new List<string> { OutputManifestPath }, ForReview).First();
            if (_DeleteOutput)
                File.Delete(OutputManifestPath);
            string packageLink = manifest.UploadPackage(Tenancy.TenancySubDomain, ProjectId, RecipientId, ProjectNumber, PackageNumber, manifestStorageId, ForReview, IssueReasonId, DueDate, IsReadOnly);

            // Deleting the archive location recursively also removes the content folder and input
            // manifest if they are still there.
            if (_DeleteOutput)
                Directory.Delete(ContentAchiveLocation, true);
            return new List<string> {packageLink};
        }
    }
}
