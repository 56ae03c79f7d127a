/*
 * Reads package content from local or UNC paths. All file access runs inside an Impersonation
 * scope built from the stored user name and password. Download copies files with File.Copy, maps
 * Uri-escaped names back to file names and adds long-path prefixes when needed. Listing walks the
 * folder recursively and returns paths relative to it. Failures are wrapped in
 * PackageImporterException with ImportSkipped.FolderOrArchiveNotAccessible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Services;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class PackageContentUncFolder : PackageContent
    {
        public PackageContentUncFolder(int packageID, Uri address, string userName, string password)
            : base(packageID, address, userName, password) { }

        protected override List<string> Download(
            List<string> fileNames, string targetfolder, string sourceSubfolder)
        {
            // Holds the name being processed so the error message can say which file failed.
            var currentName = string.Empty;
            try
            {
                var result = new List<string>();

                //Impersonality Stamp
                using (new Impersonation(this.UserName, this.Password))
                {
                    foreach (var fileName in fileNames)
                    {
                        currentName = fileName;

                        // With a subfolder, the source name becomes '<subfolder>\<fileName>',
                        // adding a backslash unless one is present. For example, 'Input' and
                        // 'a\b.txt' give 'Input\a\b.txt'. The target still uses only fileName, so
                        // the tree is mirrored under targetfolder.
                        if (!string.IsNullOrEmpty(sourceSubfolder))
                        {
                            if (sourceSubfolder.EndsWith(@"\"))
                            {
                                currentName = sourceSubfolder + fileName;
                            }
                            else
                            {
                                currentName = string.Format(@"{0}\{1}",
                                    sourceSubfolder, fileName);
                            }
                        }



                        string sourcePath = "";
                        string targetPath = "";

                        // Without an Address, fileName is itself the source path, and the copy
                        // lands flat in targetfolder under its bare file name.
                        if (Address == null)
                        {
                            sourcePath = fileName;
                            targetPath = Path.Combine(targetfolder,
                                Path.GetFileName(fileName));
                        }
                        else
                        {
                            // Uri parses a '#' in a file name as a fragment and leaves it out of
                            // LocalPath. For example, 'a#1.txt' gives LocalPath '...\a' and
                            // Fragment '#1.txt', so the two are joined again.
                            var sourceUri = new Uri(Address, currentName);

                            //Ajuste Necessario para tratar o Nome dos Arquivos
                            //Com caracteres especiais
                            //Oarametro sourceUri.LocalPath converte os caracteres de escape para os valores corretos
                            sourcePath = sourceUri.LocalPath + sourceUri.Fragment;

                            //Tratamento do Nome dos Arquivos com caracteres especiais
                            if (!File.Exists(sourcePath) &&
                                sourceUri.Scheme == Uri.UriSchemeFile)
                            {
                                // This is the fallback when the escaped fragment matches no file;
                                // for example, '#1%20x.txt' becomes '#1 x.txt'.
                                sourcePath = sourceUri.LocalPath +
                                    Uri.UnescapeDataString(sourceUri.Fragment);
                            }

                            targetPath = Path.Combine(targetfolder, fileName);
                        }

                        // This allow >> [MAX_PATH] 260 character path names
                        string longPathPrefix = @"\\?\";
                        // At 254 characters or more the extended-length prefix is added. A UNC
                        // path needs the '\\?\UNC\' form, so '\\srv\share\f' becomes
                        // '\\?\UNC\srv\share\f'.
                        if (sourcePath.Length >= 254 && !sourcePath.StartsWith(longPathPrefix))
                        {
                            sourcePath = sourcePath.StartsWith(@"\\")
                                ? @"\\?\UNC\" + sourcePath.Substring(2)
                                : sourcePath.Insert(0, longPathPrefix);
                        }
                        if (targetPath.Length >= 254 && !targetPath.StartsWith(longPathPrefix))
                        {
                            targetPath = targetPath.Insert(0, longPathPrefix);
                        }

                        var directoryName = Path.GetDirectoryName(targetPath);

                        // Intermediate folders are created so nested relative names can be copied.
                        if (!Directory.Exists(directoryName))
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        // An existing target is kept, not overwritten, and is still returned.
                        if (!File.Exists(targetPath))
                        {
                            File.Copy(sourcePath, targetPath);
                        }

                        result.Add(targetPath);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the Impersonation scope, is reported with the
                // current name and Address.
                throw new PackageImporterException(ImportSkipped.FolderOrArchiveNotAccessible,
                    string.Format(ImportPackageResources.ERR_DownloadFailed,
                    currentName, Address?.ToString(), ex.Message), ex);
            }

        }

        protected override List<string> GetAllRelativeFilePathsFromFolder(string folderPath)
        {
            try
            {
                // Joins Address and the folder name; the result's LocalPath is the root the
                // listing is made relative to.
                var address = new Uri(this.Address, folderPath);

                //Impersonality Stamp
                using (new Impersonation(UserName, Password))
                {
                    var list = new List<string>();
                    var rootPath = address.LocalPath;
                    foreach (var file in System.IO.Directory.EnumerateFiles(
                        address.LocalPath, "*", SearchOption.AllDirectories))
                    {
                        // Example: root '\\srv\pkgs\Input' and file '\\srv\pkgs\Input\sub\a.txt'
                        // give 'sub\a.txt' once the leading separator is trimmed, which also
                        // covers roots that already end in a separator.
                        var relativePath = file.Substring(rootPath.Length).
                            TrimStart(new char[]{'\\', '/'});
                        list.Add(relativePath);
                    }

                    return list;
                }
            }
            catch (PackageImporterException)
            {
                // Errors that are already PackageImporterException pass through unwrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new PackageImporterException(
                    ImportSkipped.FolderOrArchiveNotAccessible,
                    string.Format(ImportPackageResources.
                        ERR_GetAllRelativeFilePathsFromFolder,
                        ex.Message), ex);
            }
        }

        public static bool FileExists(Uri contentAddress, string userName,
            string password)
        {
            using (new Impersonation(userName, password))
            {
                // Checks the Uri's LocalPath under the stored credentials; File.Exists also
                // returns false when the file cannot be accessed.
                if (!File.Exists(contentAddress.LocalPath))
                {
                    return false;
                }
                return true;
            }
        }

        public static bool FolderExists(Uri contentAddress, string userName,
            string password)
        {
            using (new Impersonation(userName, password))
            {
                // Checks the Uri's LocalPath under the stored credentials; Directory.Exists also
                // returns false when the folder cannot be accessed.
                if (!System.IO.Directory.Exists(contentAddress.LocalPath))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
