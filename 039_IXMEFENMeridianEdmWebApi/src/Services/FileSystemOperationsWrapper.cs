/*
 * Sends text reads and existence checks straight to System.IO.File, behind
 * IFileSystemOperationsWrapper.
 */
using System.IO;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>The file system as the controllers read it.</summary>
    public class FileSystemOperationsWrapper : IFileSystemOperationsWrapper
    {
        public string ReadTextFile(string path)
        {
            // Reads the whole file at once; a missing file throws rather than returning null.
            return File.ReadAllText(path);
        }

        public bool DoesFileExist(string path)
        {
            return File.Exists(path);
        }
    }
}
