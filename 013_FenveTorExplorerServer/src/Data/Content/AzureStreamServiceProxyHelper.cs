/*
 * Creates a new AzureStreamService on every call, passes the blob name and size to its
 * GetReadOnlyFileForBlob, and logs any exception before rethrowing it with its original stack
 * trace.
 */
namespace FenveTor.ExplorerServer.Data.Content
{
    public static class AzureStreamServiceProxyHelper
    {
        public static string GetReadOnlyFileForBlob(string blobName, long blobSize)
        {
            try
            {
                IAzureStreamService streamService = new AzureStreamService();
                return streamService.GetReadOnlyFileForBlob(blobName, blobSize);
            }
            catch (System.Exception ex)
            {
                LogFacade.WriteError(ex);
                throw;
            }
        }
    }
}
