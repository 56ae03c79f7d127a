using System.IO;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// Import packages and their profiles, read from the Enterprise Service's import package
    /// service. The content handler (UserRes) downloads a profile's Excel template and a package's
    /// manifest through it.
    /// </summary>
    public sealed class ImportPackagesApi : JsonServiceBase
    {
        /// <summary>
        /// Returns the Excel template stored with the profile, and its file name in requestName.
        /// An unknown profile gives null and an empty name.
        /// </summary>
        public byte[] LoadImportProfileTemplate(int importProfileID, out string requestName)
        {
            using (var client = ProxyFacade.GetPackageImportClientContract())
            {
                var profile = client.Client.GetImportProfile(importProfileID);
                if (profile == null)
                {
                    requestName = string.Empty;
                    return null;
                }

                requestName = profile.TemplateName ?? string.Empty;
                return client.Client.GetImportProfileTemplate(importProfileID);
            }
        }

        /// <summary>
        /// Returns the package's manifest (its input file; once scanned, the service adds the scan
        /// and import results to it), and the input file's name in requestName. The package is read
        /// for the current user first, so the service checks that user's Read permission on its
        /// profile; an unknown package gives null and an empty name.
        /// </summary>
        public byte[] LoadImportPackageManifest(int importPackageID, out string requestName)
        {
            var userID = SecurityUtils.User.BCID;
            using (var client = ProxyFacade.GetPackageImportClientContract())
            {
                var package = client.Client.GetImportPackage(userID, importPackageID);
                if (package == null)
                {
                    requestName = string.Empty;
                    return null;
                }

                requestName = Path.GetFileName(package.InputFilePath ?? string.Empty);
                return client.Client.GetImportPackageInputFile(userID, importPackageID);
            }
        }
    }
}
