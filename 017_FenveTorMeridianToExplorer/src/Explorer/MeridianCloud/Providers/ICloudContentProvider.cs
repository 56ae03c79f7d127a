/*
 * Uploads a revision's named content stream to a content service and returns a string result.
 */
using System.Threading.Tasks;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface ICloudContentProvider
    {
        Task<string> UploadRevisionContentToContentService(System.Guid revisionId, string streamName, string fileName, long fileSize);
    }
}
