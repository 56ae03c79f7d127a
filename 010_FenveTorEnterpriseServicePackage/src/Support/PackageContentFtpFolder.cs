/*
 * Reads package content from an FTP or FTPS location. Each file is fetched in its own request
 * built by PackageContent.CreateFtpWebRequest, written to a '.part' file and renamed once
 * complete. Files already at the target are skipped. Existence checks send one FTP command and
 * return true when it succeeds. Listing folder contents is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class PackageContentFtpFolder : PackageContent
    {
        public PackageContentFtpFolder(int packageID, Uri address, string userName, string password)
            : base(packageID, address, userName, password)
        { }

        protected override List<string> Download(
            List<string> fileNames, string targetfolder, string sourceSubfolder)
        {
            var result = new List<string>();

            // With no content address there is nothing to fetch, and the caller gets an empty
            // list.
            if (Address == null)
            {
                return result;
            }

            foreach (var fileName in fileNames)
            {
                // Each name resolves against Address, which ends in '/', and is reused as the
                // relative path under targetfolder. The target's directory must already exist for
                // the file stream to open.
                Uri sourcePath = new Uri(Address, fileName);
                string targetPath = Path.Combine(targetfolder, fileName);

                //Download apenas se não existir
                if (!File.Exists(targetPath))
                {

                    // Skipping existing files lets repeated calls reuse earlier downloads.
                    Download(sourcePath, targetPath);
                }

                // The target path is returned whether it was downloaded now or earlier.
                result.Add(targetPath);
            }

            return result;
        }

        private void Download(Uri source, string target)
        {
            FtpWebRequest request = PackageContent.CreateFtpWebRequest(source);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            // Credentials are attached only for a non-empty user name.
            if (!string.IsNullOrEmpty(UserName))
            {
                request.Credentials = new NetworkCredential(UserName, Password);
            }
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            using (FtpWebResponse response = (FtpWebResponse)(request.GetResponse()))
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    using (FileStream fileStream = new System.IO.FileStream(
                        target + ".part", System.IO.FileMode.Create))
                    {
                        // Copies in 64 KB (0x10000 byte) chunks. FileMode.Create truncates any
                        // existing partial file.
                        byte[] bytes = new byte[0x10000];
                        int bytesRead = responseStream.Read(bytes, 0, bytes.Length);
                        while (bytesRead > 0)
                        {
                            fileStream.Write(bytes, 0, bytesRead);
                            bytesRead = responseStream.Read(bytes, 0, bytes.Length);
                        }
                        fileStream.Flush();
                        fileStream.Close();
                    }
                    responseStream.Close();
                }
                response.Close();
            }
            // The file appears under its final name only after the full copy, which keeps the
            // File.Exists skip above from accepting a half-written download.
            File.Move(target + ".part", target);

        }

        protected override List<string> GetAllRelativeFilePathsFromFolder(string folderPath)
        {
            throw new NotSupportedException(
                "Listing the files of an FTP folder is not supported.");
        }

        public static bool FileExists(Uri address, string userName, string password)
        {
            // The modification-time command probes a single file.
            return ResourceExists(address, userName, password, WebRequestMethods.Ftp.GetDateTimestamp);
        }

        public static bool FolderExists(Uri address, string userName, string password)
        {
            // A directory listing command probes a folder.
            return ResourceExists(address, userName, password, WebRequestMethods.Ftp.ListDirectory);
        }

        private static bool ResourceExists(
            Uri address, string userName, string password, string method)
        {
            FtpWebRequest request = PackageContent.CreateFtpWebRequest(address);

            if (!string.IsNullOrEmpty(userName))
            {
                request.Credentials = new NetworkCredential(userName, password);
            }

            request.Method = method;

            // A rejected command surfaces as an exception from GetResponse, so reaching the return
            // means the server accepted it.
            using (var response = request.GetResponse())
            {
                response.Close();
            }

            return true;
        }
    }
}
