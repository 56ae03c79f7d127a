/*
 * Reads package content from an HTTP or HTTPS location. Downloads share one WebClient, which uses
 * the given credentials, or the process's default credentials when there is no user name. Files
 * already present are skipped. Existence checks send a HEAD request. For HTTPS,
 * CertificateValidator is attached to the static ServicePointManager callback around each request
 * and detached in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.Logging;
using System.Security.Cryptography.X509Certificates;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class PackageContentHttpFolder : PackageContent
    {
        public PackageContentHttpFolder(int packageID, Uri address, string userName, string password)
            : base(packageID, address, userName, password)
        { }

        protected override List<string> Download(List<string> fileNames, string targetfolder, string sourceSubfolder)
        {
            var result = new List<string>();

            // With no content address there is nothing to fetch, so an empty list is returned.
            if (Address == null)
            {
                return result;
            }

            using (WebClient webClient = new WebClient())
            {
                //Armazena as Credenciais de Autenticacao
                if (!string.IsNullOrEmpty(UserName))
                {
                    webClient.Credentials = new NetworkCredential(UserName, Password);
                }
                else //Usa as Higienicas Basica da maquina Local
                {
                    webClient.UseDefaultCredentials = true;
                }

                foreach (var fileName in fileNames)
                {
                    // Each name resolves against Address and is reused as the relative path under
                    // targetfolder.
                    Uri sourceUri = new Uri(Address, fileName);
                    string targetPath = Path.Combine(targetfolder, fileName);

                    if (!File.Exists(targetPath))
                    {

                        //Adiciona validacao do certificado digital, caso seja Https
                        if (sourceUri.Scheme == Uri.UriSchemeHttps)
                        {
                            // The handler is attached only while this download runs. Because the
                            // callback is static, other HTTPS requests in the process also see it
                            // during that time.
                            ServicePointManager.ServerCertificateValidationCallback +=
                                CertificateValidator;
                        }

                        //Faz o download do arquivo
                        try
                        {
                            webClient.DownloadFile(sourceUri, targetPath);
                        }
                        finally
                        {
                            //Remove a validacao de certificado digital, caso seja Https
                            if (sourceUri.Scheme == Uri.UriSchemeHttps)
                            {
                                ServicePointManager.ServerCertificateValidationCallback -=
                                  CertificateValidator;
                            }
                        }


                    }
                    // The target path is returned whether it was downloaded now or earlier.
                    result.Add(targetPath);
                }
            }

            return result;
        }

        protected override List<string> GetAllRelativeFilePathsFromFolder(string folderPath)
        {
            throw new NotSupportedException(
                "Listing the files of an HTTP folder is not supported.");
        }

        public static bool FileExists(Uri address, string userName, string password)
        {
            // Files and folders are probed the same way; the trailing '/' only changes the URL
            // requested.
            return ResourceExists(address, userName, password);
        }

        public static bool FolderExists(Uri address, string userName, string password)
        {
            return ResourceExists(address, userName, password);
        }

        private static bool ResourceExists(
            Uri address, string userName, string password)
        {
            // A HEAD request with a 5-second timeout transfers no body.
            HttpWebRequest request = WebRequest.Create(address) as HttpWebRequest;
            request.Timeout = 5 * 1000; // 5 seconds
            request.Method = "HEAD";

            if (!string.IsNullOrEmpty(userName))
            {
                request.Credentials = new NetworkCredential(userName, password);
            }
            else
            {
                request.UseDefaultCredentials = true;
            }

            //Adiciona validacao do certificado digital, caso seja Https
            if (address.Scheme == Uri.UriSchemeHttps)
            {
                ServicePointManager.ServerCertificateValidationCallback +=
                    CertificateValidator;
            }

            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    HttpStatusCode status = response.StatusCode;
                    response.Close();
                    // A status from 500 to 510 becomes an exception naming the address and code;
                    // any other status reaching this point counts as existing.
                    if ((int)status >= 500 && (int)status <= 510)
                    {
                        throw new Exception(String.Format(
                            ImportPackageResources.ERR_HttpServerError, address,
                            ((int)status).ToString()));
                    }
                }
            }
            //NOTE: Do not handle Exceptions
            finally
            {
                //Remove a validacao de certificado digital, caso seja Https
                if (address.Scheme == Uri.UriSchemeHttps)
                {
                    ServicePointManager.ServerCertificateValidationCallback -=
                      CertificateValidator;
                }
            }


            return true;
        }

        static bool CertificateValidator(object sender, X509Certificate certificate,
            X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            // Accepts a certificate only when validation reported no errors. Otherwise it logs the
            // SslPolicyErrors flags and returns false, which fails the request.
            if (errors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }
            LogFacade.WriteError(
                $"Certificate error in {nameof(PackageContentHttpFolder)}: {errors}",
                LogCategory.Boostrap);
            return false;
        }

    }
}
