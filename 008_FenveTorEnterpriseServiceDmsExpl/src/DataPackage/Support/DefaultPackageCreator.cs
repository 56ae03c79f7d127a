using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.FileSystem;
using FenveTor.Publisher.Services;

namespace FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support
{
    /// <summary>
    /// The package of a file system data package job: the publish wrote the package's files into
    /// the target folder under the package name; the manifest and zip are made there and sent to
    /// the job's destination (a folder, FTP or HTTP address) when it has one.
    /// </summary>
    public class DefaultPackageCreator : PackageCreator
    {
        public DefaultPackageCreator(PublishingConfiguration job, ExplorerDataPackage sourcePackage, DmsSpecification targetDms) : base(job, sourcePackage, targetDms)
        {
            var fileSystem = targetDms as FileSystemSpecification;
            string root = fileSystem != null ? fileSystem.FolderPath : Path.GetTempPath();
            ContentAchiveLocation = Path.Combine(root, InternalPackageName(true).Trim());
            ContentFolderPath = Path.Combine(ContentAchiveLocation, "Files");
            InputManifestPath = Path.Combine(ContentAchiveLocation, InternalPackageName(false).Trim() + ".xml");
        }

        private DataPackageSetttings Settings => Job.FileSystemAdaptorSettings.DataPackageSetttings;

        public override void CreatePackage(bool useExcel)
        {
            Directory.CreateDirectory(ContentAchiveLocation);
            CreateUpdatedManifestFile(InputManifestPath, useExcel);
        }

        public override void CreateArchives()
        {
            if (!Directory.Exists(ContentFolderPath))
                throw new PackageException(string.Format("Package content folder not found. '{0}'. ", ContentFolderPath));
            PackContentIntoZipArchive(ContentFolderPath);
        }

        /// <summary>
        /// Copies the archives and the manifest to the destination (in a folder named after the
        /// recipient when the job asks so) and returns where they went; with no destination the
        /// package stays where it was made.
        /// </summary>
        public override List<string> TransmitPackage()
        {
            var files = new List<string>(ArchivePaths) { OutputManifestPath };
            if (string.IsNullOrWhiteSpace(Settings.DestinationUriString))
                return files;

            string destination = Settings.DestinationUriString.TrimEnd('/', '\\');
            if (Settings.RecipientFolder && !string.IsNullOrEmpty(SourcePackage.ExplorerPackage.Recipient))
                destination = Combine(destination, SourcePackage.ExplorerPackage.Recipient);

            var sent = new List<string>();
            foreach (var file in files)
            {
                string target = Combine(destination, Path.GetFileName(file));
                var uri = new Uri(target);
                if (uri.IsFile || uri.IsUnc)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(uri.LocalPath));
                    File.Copy(file, uri.LocalPath, true);
                }
                else
                {
                    using (var client = new WebClient())
                    {
                        client.Credentials = Credentials(Settings.UserName, Settings.Password);
                        client.UploadFile(uri, file);
                    }
                }
                sent.Add(target);
            }
            return sent;
        }

        /// <summary>
        /// Checks that the destination can be reached with these credentials: a folder must exist,
        /// an FTP or HTTP address must answer. Throws a PackageException when it cannot.
        /// </summary>
        public static void TestPackageUri(string targeturi, string userName, string password)
        {
            try
            {
                var uri = new Uri(targeturi);
                if (uri.IsFile || uri.IsUnc)
                {
                    if (!Directory.Exists(uri.LocalPath))
                        throw new DirectoryNotFoundException(uri.LocalPath);
                    return;
                }
                var request = WebRequest.Create(uri);
                request.Credentials = Credentials(userName, password);
                if (request is FtpWebRequest)
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                else
                    request.Method = WebRequestMethods.Http.Head;
                using (request.GetResponse()) { }
            }
            catch (Exception ex)
            {
                throw new PackageException(string.Format("The package destination '{0}' is not reachable. {1}", targeturi, ex.Message), ex);
            }
        }

        private static ICredentials Credentials(string userName, string password)
        {
            return string.IsNullOrEmpty(userName) ? CredentialCache.DefaultCredentials : new NetworkCredential(userName, password);
        }

        private static string Combine(string uri, string name)
        {
            return uri.Contains("://") ? uri + "/" + Uri.EscapeDataString(name) : Path.Combine(uri, name);
        }
    }
}
