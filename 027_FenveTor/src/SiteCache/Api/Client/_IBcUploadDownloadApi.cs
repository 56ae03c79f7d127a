/*
 * Moves content to and from a SiteCache server set by SetSiteCacheUrl: three getters return
 * source, rendition or hybrid-part content as untyped objects, and three post methods send such
 * data back. Hybrid parts are fetched by part name instead of document ID.
 */
using System.Runtime.InteropServices;

namespace FenveTor.SiteCache.Api.Client
{
    [ComVisible(true)]
    [Guid("41443291-0793-4141-8DCE-704636BF769C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _IBcUploadDownloadApi
    {
        void SetSiteCacheUrl(string siteCacheUrl);
        object GetSourceContent(string repositoryName, string documentID, string revisionID);
        object GetRenditionContent(string repositoryName, string documentID, string revisionId);
        object GetHybridPartContent(string repositoryName, string partName, string revisionID);

        void PostSourceContent(object data, string repositoryName, string revisionID);
        void PostRenditionContent(object data, string repositoryName, string revisionID);
        void PostHybridPartContent(object data, string repositoryName, string revisionID, string partName);
    }
}
