/*
 * Abstract base for reading a package's content from a file/UNC, FTP(S) or HTTP(S) location.
 * GetInstance picks the subclass from the profile address's scheme and makes the address end in
 * '/', so names resolved against it land inside that folder. Content is staged under a per-package
 * temp folder. ZIP archives are downloaded there through the subclass's Download and then listed
 * or extracted. Plain folders are listed through GetAllRelativeFilePathsFromFolder and then
 * downloaded. Files already present are reused by later downloads, and FreeDiskSpace removes the
 * whole temp folder after use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.Logging;
using System.Security.Cryptography.X509Certificates;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Services;
using FenveTor.Afx.Extensions.AppConfiguration;

namespace FenveTor.EnterpriseService.Packages.Support
{
    /// <summary>
    /// Provides content of a package from any location, either local file system or FTP/HTTP.
    /// </summary>
    public abstract class PackageContent
    {
        /// <summary>
        /// Custom scheme name for FTP over TLS. WebRequest does not know it, so CreateFtpWebRequest
        /// rewrites it to ftp and sets EnableSsl instead.
        /// </summary>
        public const string UriSchemeFtps = "ftps";

        protected PackageContent(int packageID, Uri address, string userName, string password)
        {
            PackageID = packageID;
            Address = address;
            UserName = userName;
            Password = password;
        }

        public int PackageID { get; private set; }
        /// <summary>
        /// Null when the profile has no content source address. The UNC reader then treats names as
        /// local paths, and several members return false or empty results instead of resolving
        /// against it.
        /// </summary>
        public Uri Address { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        /// <summary>
        /// Chooses the subclass by address scheme, compared case-insensitively: file goes to the
        /// UNC/local reader, ftp or ftps to FTP, and http or https to HTTP. Any other scheme throws
        /// NotSupportedException. An empty or whitespace address yields a UNC reader with a null
        /// Address and empty credentials.
        /// </summary>
        public static PackageContent GetInstance(
            int packageID, ImportProfile profile)
        {
            //Resgata apenas o Path do Package
            if (string.IsNullOrWhiteSpace(profile.ContentSourceAddress))
            {
                return new PackageContentUncFolder(packageID, null, string.Empty, string.Empty);
            }


            Uri packageContentPath = new Uri(
                    new Uri(profile.ContentSourceAddress).ToString().TrimEnd('/') +
                    "/");

            string userName = profile.ContentSourceUserName;
            //A senha está encofrada no servico Get Package
            string password = profile.GetUnsafeUserPassword();

            if (packageContentPath.Scheme.Equals(Uri.UriSchemeFile,
                StringComparison.OrdinalIgnoreCase))
                return new PackageContentUncFolder(packageID, packageContentPath, userName, password);

            if ((packageContentPath.Scheme.Equals(Uri.UriSchemeFtp,
                    StringComparison.OrdinalIgnoreCase)) ||
                (packageContentPath.Scheme.Equals(UriSchemeFtps,
                    StringComparison.OrdinalIgnoreCase)))
            {
                return new PackageContentFtpFolder(packageID, packageContentPath, userName, password);
            }

            if ((packageContentPath.Scheme.Equals(Uri.UriSchemeHttp,
                    StringComparison.OrdinalIgnoreCase)) ||
                (packageContentPath.Scheme.Equals(Uri.UriSchemeHttps,
                    StringComparison.OrdinalIgnoreCase)))
            {
                return new PackageContentHttpFolder(packageID, packageContentPath, userName, password);
            }

            throw new NotSupportedException(
                string.Format("Unsupported content address '{0}'.",
                packageContentPath.ToString()));
        }

        /// <summary>
        /// Faz a Verificacao se um determinado caminho, de qualquer um dos tres tipos de
        /// pastas suportados (FTP, HTTP ou Local) existe.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool CheckIfFolderOrFileExists(
            Uri address, string userName, string password)
        {
            // A trailing '/' marks the address as a folder, and anything else is checked as a
            // file. Each scheme goes to the matching subclass's static check, so FTP and HTTP
            // checks go over the network and UNC checks run inside an Impersonation scope.
            if (address.Scheme.Equals(Uri.UriSchemeFile,
                StringComparison.OrdinalIgnoreCase))
            {
                if(address.ToString().EndsWith("/"))
                    return PackageContentUncFolder.FolderExists(address, userName, password);
                else
                    return PackageContentUncFolder.FileExists(address, userName, password);

            }

            if ((address.Scheme.Equals(Uri.UriSchemeFtp,
                StringComparison.OrdinalIgnoreCase)) ||
                address.Scheme.Equals(UriSchemeFtps,
                    StringComparison.OrdinalIgnoreCase))
            {
                if (address.ToString().EndsWith("/"))
                    return PackageContentFtpFolder.FolderExists(address, userName, password);
                else
                    return PackageContentFtpFolder.FileExists(address, userName, password);
            }

            if ((address.Scheme.Equals(Uri.UriSchemeHttp,
                StringComparison.OrdinalIgnoreCase)) ||
                (address.Scheme.Equals(Uri.UriSchemeHttps,
                    StringComparison.OrdinalIgnoreCase)))
            {
                if (address.ToString().EndsWith("/"))
                    return PackageContentHttpFolder.FolderExists(address, userName, password);
                else
                    return PackageContentHttpFolder.FileExists(address, userName, password);

            }

            throw new NotSupportedException(
                string.Format("Unsupported content address '{0}'.",
                address.ToString()));
        }

        /// <summary>
        /// Faz a Verificacao se um determinado caminho, de qualquer um dos tres tipos de
        /// pastas suportados (FTP, HTTP ou Local) existe.
        /// </summary>
        /// <param name="folderOrArchiveName"></param>
        /// <returns></returns>
        public bool FolderOrArchiveExists(string folderOrArchiveName)
        {
            if (string.IsNullOrEmpty(folderOrArchiveName))
            {
                throw new ArgumentException("folderOrArchiveName");
            }

            // A '.zip' extension, in any case, means an archive file; any other name is treated as
            // a folder.
            bool isZip = Path.GetExtension(folderOrArchiveName).Equals(
                ".zip", StringComparison.OrdinalIgnoreCase);

            if (isZip)
            {
                // An archive given as a local path, absolute or relative to the current directory,
                // counts as present without consulting Address.
                if (File.Exists(folderOrArchiveName))
                {
                    return true;
                }
            }

            // With no content address there is nothing else to check, so the answer is false.
            if (Address == null)
            {
                return false;
            }

            var address = new Uri(Address, folderOrArchiveName);

            // Folder names get a single trailing '/' so CheckIfFolderOrFileExists runs the folder
            // check, while archive names keep none and get the file check. For example,
            // 'Input_20121217' is checked as '<Address>Input_20121217/'.
            if (!isZip)
            {
                address = new Uri(address.ToString().TrimEnd('/') + "/");
            }

            return CheckIfFolderOrFileExists(address, UserName, Password);
        }

        /// <summary>
        /// Returns the list of full paths of individual lowest-level files from a package
        /// folder or package archive (ZIP).
        /// </summary>
        /// <param name="folderOrArchiveName"></param>
        /// <returns></returns>
        public List<string> GetAllRelativePaths(string folderOrArchiveName)
        {
            // A null or empty name returns null, not an empty list.
            if (string.IsNullOrEmpty(folderOrArchiveName))
            {
                return null;
            }

            if (Path.GetExtension(folderOrArchiveName).Equals(".zip",
                StringComparison.OrdinalIgnoreCase))
            {
                // The archive is first downloaded into the package temp folder. An empty path
                // returned for a failed download fails the File.Exists test and raises the error.
                var archiveLocalPath = GetLocalArchivePath(folderOrArchiveName);
                if (!File.Exists(archiveLocalPath))
                {
                    throw new Exception(
                        string.Format(Properties.ImportPackageResources.
                        ERR_GetLocalPackageContentFolder,
                        archiveLocalPath));
                }

                // Archive listing returns entry names as stored in the ZIP, without directory
                // entries. Folder listing comes from the subclass, and the FTP and HTTP subclasses
                // throw NotSupportedException there.
                return ZIPGetFilePaths(archiveLocalPath);
            }

            return GetAllRelativeFilePathsFromFolder(folderOrArchiveName);
        }

        protected abstract List<string> GetAllRelativeFilePathsFromFolder(string folderName);

        private string GetLocalArchivePath(string archiveName)
        {
            // Downloads the archive into the per-package temp folder, creating it if absent, with
            // no source subfolder so the name resolves directly against Address. Returns the first
            // local path, or an empty string when Download returned nothing, as FTP or HTTP
            // content does with a null Address.
            string localArchiveFolderPath = GetTempFolderPathForPackage(true);
            var files = this.Download(new List<string> { archiveName }, localArchiveFolderPath, null);
            if (files.Count <= 0)
            {
                return "";
            }
            return files[0];
        }

        /// <summary>
        /// If a package folder specified sample "Input_20121217/", copies the folder to
        /// local disk, extracted from any ZIP file, and returns the local path.
        /// If a package ZIP file is specified instead, it is copied to local disk and
        /// extracted, and the path of the local output folder is returned.
        /// If the Package is hosted, the method returms the Hosted path
        /// </summary>
        /// <returns></returns>
        public string GetLocalPackageContentFolder(string folderOrArchiveName)
        {
            // Extracted or downloaded content goes to '<temp
            // directory>\ImpPack\PC_<PackageID>\Content', and a downloaded archive itself sits one
            // level up in PC_<PackageID>.
            string localFolderPath = Path.Combine(GetTempFolderPathForPackage(true), "Content");

            if (Path.GetExtension(folderOrArchiveName).Equals(
                ".zip", StringComparison.OrdinalIgnoreCase))
            {
                var archiveLocalPath = GetLocalArchivePath(folderOrArchiveName);

                if (!File.Exists(archiveLocalPath))
                {
                    throw new Exception(
                        string.Format(Properties.ImportPackageResources.
                        ERR_GetLocalPackageContentFolder,
                        folderOrArchiveName));
                }

                // Extraction overwrites files already in Content, so a rerun with a changed
                // archive replaces the earlier copies.
                ZIPUnPack(archiveLocalPath, localFolderPath);
            }
            else
            {
                //If the package is HOSTED the folder exists inside the Nebula server
                if (Common.Supports.Nebula.Custom.IsHosted)
                {
                    // Hosted packages are used in place: the result is the folder's local path
                    // under Address, and nothing is copied.
                    localFolderPath = new Uri(Address, folderOrArchiveName).LocalPath;
                }
                else
                {
                    // Downloading is the default when no ImportPackageOptions configuration
                    // exists.
                    bool doNotDownloadFromFolderFlag = false;

                    if (AppConfigManager.HasConfiguration<ImportPackageOptions>())
                    {
                        doNotDownloadFromFolderFlag =
                            AppConfigManager.
                                GetConfiguration<ImportPackageOptions>().
                                    DoNotDownloadFromFolder;
                    }

                    //Bypass the download of the Package Files
                    if (doNotDownloadFromFolderFlag)
                    {
                        localFolderPath = new Uri(Address, folderOrArchiveName).LocalPath;
                    }
                    else
                    {
                        // Lists every file below the folder, then copies each into Content under
                        // its relative path. The folder name is passed as sourceSubfolder so the
                        // UNC reader resolves each source as '<folder>\<relative path>'.
                        var files = GetAllRelativeFilePathsFromFolder(folderOrArchiveName);
                        Download(files, localFolderPath, folderOrArchiveName);
                    }
                }
            }

            // Every branch returns a local folder path, but only the archive and download branches
            // place it inside the temp folder that FreeDiskSpace deletes.
            return localFolderPath;
        }

        /// <summary>
        /// Cached per instance and reused until it is emptied or the directory disappears.
        /// </summary>
        private string TempFolder { get; set; }

        protected string GetTempFolderPathForPackage(bool createIfNotExist)
        {
            // The path is recomputed only when the cached value is empty or no longer exists, as
            // after DeleteTempFolder. For example, PackageID 42 gives '<temp
            // directory>\ImpPack\PC_42'. The ImpPack parent is always created, but the package
            // folder only when createIfNotExist is true.
            if (string.IsNullOrEmpty(TempFolder) || (!Directory.Exists(TempFolder)))
            {
                TempFolder = string.Empty;
                string tempFolder = Path.Combine(
                    CommonUtilities.GetTempDirectory(),
                    "ImpPack");
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }
                TempFolder = Path.Combine(tempFolder,
                    string.Format("PC_{0}", PackageID));
                if (!Directory.Exists(TempFolder) & createIfNotExist)
                {
                    Directory.CreateDirectory(TempFolder);
                }
            }
            return TempFolder;
        }

        /// <summary>
        /// Removes the package temp folder and everything staged in it; failures are logged, not
        /// thrown.
        /// </summary>
        public void FreeDiskSpace()
        {
            DeleteTempFolder();
        }

        protected void DeleteTempFolder()
        {
            // Passes false so clean-up never creates the folder it is about to delete.
            string tempFolderPath = GetTempFolderPathForPackage(false);
            if (!string.IsNullOrEmpty(tempFolderPath) &&
                (Directory.Exists(tempFolderPath)))
            {
                try
                {
                    DeleteTempDirectory(tempFolderPath);
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so a locked file can leave the folder
                    // partly deleted without failing the caller.
                    LogFacade.WriteError(ex, LogCategory.Boostrap);
                }
            }
        }

        private void DeleteTempDirectory(string path)
        {
            // Refuses any path not under the system temp path, compared case-insensitively. The
            // ArgumentOutOfRangeException reaches DeleteTempFolder's catch and is logged.
            if (!path.StartsWith(Path.GetTempPath(),
                StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentOutOfRangeException(path);
            }
            // Works depth-first, emptying subfolders before this folder's own files and the folder
            // itself, because Directory.Delete fails on a non-empty directory.
            foreach (var item in Directory.GetDirectories(path))
            {
                DeleteTempDirectory(item);
            }
            foreach (var item in Directory.GetFiles(path))
            {
                // Clears attributes such as read-only, which would otherwise make File.Delete
                // throw UnauthorizedAccessException.
                File.SetAttributes(item, FileAttributes.Normal);
                File.Delete(item);
            }
            Directory.Delete(path);
        }

        /// <summary>
        /// As the subclasses implement it, copies each name in fileNames, resolved against Address,
        /// to the matching path under targetfolder. Files already present are skipped, and the
        /// local target paths are returned in input order.
        /// </summary>
        protected abstract List<string> Download(
            List<string> fileNames, string targetfolder, string sourceSubfolder);

        private void ZIPUnPack(string archivePath, string targetPath)
        {
            try
            {
                // Entry names are decoded as UTF-8.
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(archivePath,
                    System.Text.Encoding.UTF8))
                {
                    // Every entry is checked before anything is extracted, so an archive with one
                    // escaping entry writes nothing. For example, with target 'C:\T\Content\',
                    // entry '..\x.txt' resolves to 'C:\T\x.txt', lacks the prefix and is rejected.
                    string basePath = Path.GetFullPath(targetPath);
                    // The trailing separator stops a sibling such as 'C:\T\Content2\a' from
                    // passing the prefix test for 'C:\T\Content'.
                    if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        basePath += Path.DirectorySeparatorChar;
                    }
                    foreach (var entry in zip.Entries)
                    {
                        string entryPath = Path.GetFullPath(
                            Path.Combine(basePath, entry.FileName));
                        if (!entryPath.StartsWith(basePath,
                            StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException(string.Format(
                                "Archive entry '{0}' is outside the target folder.",
                                entry.FileName));
                        }
                    }
                    zip.ExtractAll(targetPath, Ionic.Zip.ExtractExistingFileAction.
                        OverwriteSilently);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the outside-target IOException, is rethrown as a plain
                // Exception whose message carries the archive path and the inner message.
                throw new Exception(
                    string.Format(Properties.ImportPackageResources.
                    ERR_ZIPUnPack, archivePath, ex.Message), ex);
            }
        }

        private List<string> ZIPGetFilePaths(string archivePath)
        {
            var list = new List<string>();
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(archivePath,
                    System.Text.Encoding.UTF8))
                {
                    // Collects entry names relative to the archive root, skipping directory
                    // entries.
                    foreach (var item in zip.Entries)
                    {
                        if (!item.IsDirectory)
                        {
                            list.Add(item.FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(Properties.ImportPackageResources.ERR_ZIPGetFilePaths, archivePath, ex.Message), ex);
            }
            return list;
        }

        public static FtpWebRequest CreateFtpWebRequest(Uri requestUri)
        {
            // WebRequest.Create maps only ftp to FtpWebRequest, so ftps is rewritten to ftp and
            // TLS is requested through EnableSsl.
            bool useSsl = false;
            if (requestUri.Scheme.Equals(UriSchemeFtps,
                StringComparison.OrdinalIgnoreCase))
            {
                useSsl = true;
                requestUri = new UriBuilder(requestUri)
                {
                    Scheme = Uri.UriSchemeFtp
                }.Uri;
            }

            FtpWebRequest result = (FtpWebRequest)WebRequest.Create(requestUri);
            // KeepAlive false closes the control connection after each request. UseBinary asks for
            // binary transfer so file bytes are not altered, and UsePassive has the client open
            // the data connection.
            result.KeepAlive = false;
            result.UseBinary = true;
            result.EnableSsl = useSsl;
            result.UsePassive = true;

            return result;
        }

    }
}
