/*
 * Holds two boolean import settings, both false until set, with no logic of its own.
 */
namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportPackageOptions
    {
        public bool SearchTopDirectoryOnly { get; set; }
        public bool DoNotDownloadFromFolder { get; set; }
        public ImportPackageOptions()
        {
        }
    }
}
