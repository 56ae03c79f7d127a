/*
 * Wraps reading a text file by path and checking whether a file exists.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    public interface IFileSystemOperationsWrapper
    {
        string ReadTextFile(string path);
        bool DoesFileExist(string path);
    }
}
